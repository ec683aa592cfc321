/*
 * Maps each row of the database table NEBLT.取込管理Ｄ to one object for LINQ to SQL, with one property
 * per column. Five of the ten columns form the primary key, and the rest are a nullable flag and
 * four update columns. Each setter skips equal values, and otherwise raises PropertyChanging
 * before and PropertyChanged after storing the new value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model.DataAccess.Transactions
{
	/// <summary>
	/// The composite key is 会社コード, 請求年月, 請求郡, マッピングＮｏ and 請求番号. A tracking DataContext treats rows
	/// as the same object only when all five match, and LINQ to SQL does not allow these members to
	/// change on an object it already tracks.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.取込管理Ｄ")]
	public class 取込管理Ｄ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _会社コード;
		
		private string _請求年月;
		
		private char _請求郡;
		
		/// <summary>
		/// Non-nullable, so a new object starts at 0, and that value is stored silently if the key
		/// is never set. Decimal(3,0) allows whole numbers from -999 to 999, so 999 fits but 1000
		/// does not.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		private string _請求番号;
		
		private System.Nullable<decimal> _集計実施区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 取込管理Ｄ()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 会社コード
		{
			get
			{
				return this._会社コード;
			}
			set
			{
				if ((this._会社コード != value))
				{
					this.SendPropertyChanging();
					this._会社コード = value;
					this.SendPropertyChanged("会社コード");
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求郡", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 請求郡
		{
			get
			{
				return this._請求郡;
			}
			set
			{
				if ((this._請求郡 != value))
				{
					this.SendPropertyChanging();
					this._請求郡 = value;
					this.SendPropertyChanged("請求郡");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL", IsPrimaryKey=true)]
		public decimal マッピングＮｏ
		{
			get
			{
				return this._マッピングＮｏ;
			}
			set
			{
				if ((this._マッピングＮｏ != value))
				{
					this.SendPropertyChanging();
					this._マッピングＮｏ = value;
					this.SendPropertyChanged("マッピングＮｏ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求番号
		{
			get
			{
				return this._請求番号;
			}
			set
			{
				if ((this._請求番号 != value))
				{
					this.SendPropertyChanging();
					this._請求番号 = value;
					this.SendPropertyChanged("請求番号");
				}
			}
		}
		
		/// <summary>
		/// Decimal(1,0) allows a single digit from -9 to 9. Null stays distinct from 0, and a
		/// change from one to the other raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_集計実施区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 集計実施区分
		{
			get
			{
				return this._集計実施区分;
			}
			set
			{
				if ((this._集計実施区分 != value))
				{
					this.SendPropertyChanging();
					this._集計実施区分 = value;
					this.SendPropertyChanged("集計実施区分");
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
		/// A plain column without IsVersion, so LINQ to SQL does not increment it; whoever updates
		/// the row must set it.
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
		/// The name given here must match the property that changed, because listeners receive it
		/// as is.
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
