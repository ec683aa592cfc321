/*
 * Maps each row of the database table NEBLT.会社別利用料金Ｆ to one object for LINQ to SQL. Each property
 * stands for one column, and its ColumnAttribute gives the column's type, length and key role.
 * Each setter does nothing when the new value equals the stored one; otherwise it raises
 * PropertyChanging, stores the value, then raises PropertyChanged with the property's name. The
 * class holds no logic of its own, and no property derives from or checks another.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model.DataAccess.Transactions
{
	/// <summary>
	/// The composite primary key is the six properties marked IsPrimaryKey, from 部課＿電話区分 through
	/// 請求項目. A DataContext treats two rows as the same object only when all six values match. LINQ
	/// to SQL does not allow a key member of an object it already tracks to be changed.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.会社別利用料金Ｆ")]
	public class 会社別利用料金Ｆ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by every object of this class and every property, so raising
		/// PropertyChanging allocates nothing. Listeners learn the property's name only from the
		/// PropertyChanged that follows.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private char _部課＿電話区分;
		
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求会社;
		
		private string _サービス;
		
		private string _請求項目;
		
		private string _ソートキー;
		
		private System.Nullable<decimal> _請求年度;
		
		private System.Nullable<decimal> _請求項目毎金額;
		
		private string _小分類コード;
		
		private System.Nullable<char> _請求会社コード;
		
		private System.Nullable<char> _グラフ集計区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		/// <summary>
		/// Leaves every field at its default, so the string key fields start as null even though
		/// their columns are NOT NULL. All six key properties have to be set before the object is
		/// inserted.
		/// </summary>
		public 会社別利用料金Ｆ()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_部課＿電話区分", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 部課＿電話区分
		{
			get
			{
				return this._部課＿電話区分;
			}
			set
			{
				// String != compares by content, so assigning an equal string raises no events and
				// does not mark a tracked object as changed.
				if ((this._部課＿電話区分 != value))
				{
					// Runs before the field is overwritten, so a tracking DataContext can record
					// the old value. Moving it after the assignment would lose the original value
					// that the update is built from.
					this.SendPropertyChanging();
					this._部課＿電話区分 = value;
					this.SendPropertyChanged("部課＿電話区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 電話番号
		{
			get
			{
				return this._電話番号;
			}
			set
			{
				if ((this._電話番号 != value))
				{
					this.SendPropertyChanging();
					this._電話番号 = value;
					this.SendPropertyChanged("電話番号");
				}
			}
		}
		
		/// <summary>
		/// Char(6) is fixed length, so a shorter value is padded by the database. It can come back
		/// with trailing spaces and then compare unequal to the unpadded string in the setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求年月
		{
			get
			{
				return this._請求年月;
			}
			set
			{
				if ((this._請求年月 != value))
				{
					this.SendPropertyChanging();
					this._請求年月 = value;
					this.SendPropertyChanged("請求年月");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求会社", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求会社
		{
			get
			{
				return this._請求会社;
			}
			set
			{
				if ((this._請求会社 != value))
				{
					this.SendPropertyChanging();
					this._請求会社 = value;
					this.SendPropertyChanged("請求会社");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string サービス
		{
			get
			{
				return this._サービス;
			}
			set
			{
				if ((this._サービス != value))
				{
					this.SendPropertyChanging();
					this._サービス = value;
					this.SendPropertyChanged("サービス");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求項目", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求項目
		{
			get
			{
				return this._請求項目;
			}
			set
			{
				if ((this._請求項目 != value))
				{
					this.SendPropertyChanging();
					this._請求項目 = value;
					this.SendPropertyChanged("請求項目");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(16)")]
		public string ソートキー
		{
			get
			{
				return this._ソートキー;
			}
			set
			{
				if ((this._ソートキー != value))
				{
					this.SendPropertyChanging();
					this._ソートキー = value;
					this.SendPropertyChanged("ソートキー");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年度", DbType="Decimal(4,0)")]
		public System.Nullable<decimal> 請求年度
		{
			get
			{
				return this._請求年度;
			}
			set
			{
				if ((this._請求年度 != value))
				{
					this.SendPropertyChanging();
					this._請求年度 = value;
					this.SendPropertyChanged("請求年度");
				}
			}
		}
		
		/// <summary>
		/// Decimal(20,6) keeps six places after the point and at most fourteen before it. For
		/// example, 12345.678901 fits exactly, but a value with a seventh decimal place cannot be
		/// stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求項目毎金額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 請求項目毎金額
		{
			get
			{
				return this._請求項目毎金額;
			}
			set
			{
				if ((this._請求項目毎金額 != value))
				{
					this.SendPropertyChanging();
					this._請求項目毎金額 = value;
					this.SendPropertyChanged("請求項目毎金額");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小分類コード", DbType="Char(2)")]
		public string 小分類コード
		{
			get
			{
				return this._小分類コード;
			}
			set
			{
				if ((this._小分類コード != value))
				{
					this.SendPropertyChanging();
					this._小分類コード = value;
					this.SendPropertyChanged("小分類コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求会社コード", DbType="Char(1)")]
		public System.Nullable<char> 請求会社コード
		{
			get
			{
				return this._請求会社コード;
			}
			set
			{
				if ((this._請求会社コード != value))
				{
					this.SendPropertyChanging();
					this._請求会社コード = value;
					this.SendPropertyChanged("請求会社コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_グラフ集計区分", DbType="Char(1)")]
		public System.Nullable<char> グラフ集計区分
		{
			get
			{
				return this._グラフ集計区分;
			}
			set
			{
				if ((this._グラフ集計区分 != value))
				{
					this.SendPropertyChanging();
					this._グラフ集計区分 = value;
					this.SendPropertyChanged("グラフ集計区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新日時", DbType="DateTime")]
		public System.Nullable<System.DateTime> 更新日時
		{
			get
			{
				return this._更新日時;
			}
			set
			{
				if ((this._更新日時 != value))
				{
					this.SendPropertyChanging();
					this._更新日時 = value;
					this.SendPropertyChanged("更新日時");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新ユーザＩＤ", DbType="Char(16)")]
		public string 更新ユーザＩＤ
		{
			get
			{
				return this._更新ユーザＩＤ;
			}
			set
			{
				if ((this._更新ユーザＩＤ != value))
				{
					this.SendPropertyChanging();
					this._更新ユーザＩＤ = value;
					this.SendPropertyChanged("更新ユーザＩＤ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新業務ＩＤ", DbType="Char(8)")]
		public string 更新業務ＩＤ
		{
			get
			{
				return this._更新業務ＩＤ;
			}
			set
			{
				if ((this._更新業務ＩＤ != value))
				{
					this.SendPropertyChanging();
					this._更新業務ＩＤ = value;
					this.SendPropertyChanged("更新業務ＩＤ");
				}
			}
		}
		
		/// <summary>
		/// Mapped as an ordinary column without IsVersion, so LINQ to SQL neither generates nor
		/// increments it, and code that wants it to count updates must set it itself. No column
		/// names an UpdateCheck, so the default check compares the original values of the mapped
		/// columns when an update is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新カウンタ", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> 更新カウンタ
		{
			get
			{
				return this._更新カウンタ;
			}
			set
			{
				if ((this._更新カウンタ != value))
				{
					this.SendPropertyChanging();
					this._更新カウンタ = value;
					this.SendPropertyChanged("更新カウンタ");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates new event args on each call, carrying the name passed in by the setter. That
		/// name is a string literal that has to match the property name, so renaming a property
		/// without changing its literal leaves listeners waiting for a name that is never raised.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
