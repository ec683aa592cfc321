/*
 * Maps each row of the database table NEBLT.会社別利用料金Ｆ's neighbour table NEBLT.割引額表示Ｆ to one object
 * for LINQ to SQL. Each property stands for one column, with the column's type, size and key role
 * in its ColumnAttribute. Most columns are nullable Decimal(20,6) amounts. Each setter returns
 * early on an equal value; otherwise it raises PropertyChanging, assigns the field and raises
 * PropertyChanged, and that order lets a tracking DataContext snapshot the old value. Nothing here
 * computes or validates one column from another.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model.DataAccess.Transactions
{
	/// <summary>
	/// Four properties form the composite primary key: 電話番号, 請求年月, 子番号集計区分 and ダイヤルイン区分. Rows are
	/// the same identity in a DataContext only when all four match, so two objects differing only
	/// in 子番号集計区分 are separate rows.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.割引額表示Ｆ")]
	public class 割引額表示Ｆ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _電話番号;
		
		private string _請求年月;
		
		private System.Nullable<decimal> _請求年度;
		
		private string _利用用途;
		
		private System.Nullable<decimal> _基本料金;
		
		private System.Nullable<decimal> _県内通話＿通信料;
		
		private System.Nullable<decimal> _県内割引額;
		
		private System.Nullable<decimal> _携帯通話＿通信料;
		
		private System.Nullable<decimal> _携帯割引額;
		
		private System.Nullable<decimal> _携帯料金;
		
		private System.Nullable<decimal> _PHS等料金;
		
		private System.Nullable<decimal> _専用線料金;
		
		private System.Nullable<decimal> _その他料金;
		
		private System.Nullable<decimal> _消費税料金;
		
		private System.Nullable<decimal> _小計;
		
		/// <summary>
		/// A non-nullable decimal backs a NOT NULL key column, so a new object starts at 0. Because
		/// 0 is a storable value, forgetting to set this key inserts a row keyed by 0 instead of
		/// failing.
		/// </summary>
		private decimal _子番号集計区分;
		
		/// <summary>
		/// Starts as '\0' on a new object and cannot be null, matching its Char(1) NOT NULL column.
		/// </summary>
		private char _ダイヤルイン区分;
		
		private System.Nullable<decimal> _親子区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		/// <summary>
		/// Leaves the string key fields 電話番号 and 請求年月 null, although their columns are NOT NULL, so
		/// they must be set before an insert.
		/// </summary>
		public 割引額表示Ｆ()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用用途", DbType="VarChar(50)")]
		public string 利用用途
		{
			get
			{
				return this._利用用途;
			}
			set
			{
				if ((this._利用用途 != value))
				{
					this.SendPropertyChanging();
					this._利用用途 = value;
					this.SendPropertyChanged("利用用途");
				}
			}
		}
		
		/// <summary>
		/// Like every amount from here through 小計, this column is nullable, so null means no value
		/// was stored and is not the same as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_基本料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 基本料金
		{
			get
			{
				return this._基本料金;
			}
			set
			{
				// The lifted != on nullable decimals treats null and 0 as different and two nulls
				// as equal. So going from null to 0 raises both events, while assigning null over
				// null raises neither.
				if ((this._基本料金 != value))
				{
					this.SendPropertyChanging();
					this._基本料金 = value;
					this.SendPropertyChanged("基本料金");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_県内通話＿通信料", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 県内通話＿通信料
		{
			get
			{
				return this._県内通話＿通信料;
			}
			set
			{
				if ((this._県内通話＿通信料 != value))
				{
					// Runs before the assignment so a tracking DataContext can still read the
					// original amount; reversing the two steps would make the old value
					// unrecoverable when the update is built.
					this.SendPropertyChanging();
					this._県内通話＿通信料 = value;
					this.SendPropertyChanged("県内通話＿通信料");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_県内割引額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 県内割引額
		{
			get
			{
				return this._県内割引額;
			}
			set
			{
				if ((this._県内割引額 != value))
				{
					this.SendPropertyChanging();
					this._県内割引額 = value;
					this.SendPropertyChanged("県内割引額");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_携帯通話＿通信料", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 携帯通話＿通信料
		{
			get
			{
				return this._携帯通話＿通信料;
			}
			set
			{
				if ((this._携帯通話＿通信料 != value))
				{
					this.SendPropertyChanging();
					this._携帯通話＿通信料 = value;
					this.SendPropertyChanged("携帯通話＿通信料");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_携帯割引額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 携帯割引額
		{
			get
			{
				return this._携帯割引額;
			}
			set
			{
				if ((this._携帯割引額 != value))
				{
					this.SendPropertyChanging();
					this._携帯割引額 = value;
					this.SendPropertyChanged("携帯割引額");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_携帯料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 携帯料金
		{
			get
			{
				return this._携帯料金;
			}
			set
			{
				if ((this._携帯料金 != value))
				{
					this.SendPropertyChanging();
					this._携帯料金 = value;
					this.SendPropertyChanged("携帯料金");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PHS等料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> PHS等料金
		{
			get
			{
				return this._PHS等料金;
			}
			set
			{
				if ((this._PHS等料金 != value))
				{
					this.SendPropertyChanging();
					this._PHS等料金 = value;
					this.SendPropertyChanged("PHS等料金");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_専用線料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 専用線料金
		{
			get
			{
				return this._専用線料金;
			}
			set
			{
				if ((this._専用線料金 != value))
				{
					this.SendPropertyChanging();
					this._専用線料金 = value;
					this.SendPropertyChanged("専用線料金");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_その他料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> その他料金
		{
			get
			{
				return this._その他料金;
			}
			set
			{
				if ((this._その他料金 != value))
				{
					this.SendPropertyChanging();
					this._その他料金 = value;
					this.SendPropertyChanged("その他料金");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_消費税料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 消費税料金
		{
			get
			{
				return this._消費税料金;
			}
			set
			{
				if ((this._消費税料金 != value))
				{
					this.SendPropertyChanging();
					this._消費税料金 = value;
					this.SendPropertyChanged("消費税料金");
				}
			}
		}
		
		/// <summary>
		/// 小計 is stored exactly as assigned. No property in this class sums the other amounts into
		/// it, so changing one amount leaves 小計 as it was until it is set too.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小計", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 小計
		{
			get
			{
				return this._小計;
			}
			set
			{
				if ((this._小計 != value))
				{
					this.SendPropertyChanging();
					this._小計 = value;
					this.SendPropertyChanged("小計");
				}
			}
		}
		
		/// <summary>
		/// Decimal(1,0) holds one whole digit, from -9 to 9. For example, 1 fits, while 10 or 0.5
		/// cannot be stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_子番号集計区分", DbType="Decimal(1,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 子番号集計区分
		{
			get
			{
				return this._子番号集計区分;
			}
			set
			{
				if ((this._子番号集計区分 != value))
				{
					this.SendPropertyChanging();
					this._子番号集計区分 = value;
					this.SendPropertyChanged("子番号集計区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ダイヤルイン区分", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char ダイヤルイン区分
		{
			get
			{
				return this._ダイヤルイン区分;
			}
			set
			{
				if ((this._ダイヤルイン区分 != value))
				{
					this.SendPropertyChanging();
					this._ダイヤルイン区分 = value;
					this.SendPropertyChanged("ダイヤルイン区分");
				}
			}
		}
		
		/// <summary>
		/// Same single-digit range as 子番号集計区分, but nullable and outside the key, so it can be left
		/// empty.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_親子区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 親子区分
		{
			get
			{
				return this._親子区分;
			}
			set
			{
				if ((this._親子区分 != value))
				{
					this.SendPropertyChanging();
					this._親子区分 = value;
					this.SendPropertyChanged("親子区分");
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
		/// Mapped without IsVersion, so LINQ to SQL neither generates nor increments this counter,
		/// and callers must set it. With no UpdateCheck given on any column, the default check
		/// compares the original column values when an update is submitted.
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
		
		/// <summary>
		/// Each setter calls this just before changing a field. The null check skips the call when
		/// nothing is subscribed, and because it is virtual a subclass can replace or extend the
		/// notification.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The name passed here is a literal in each setter that must match its property name; a
		/// mismatch would notify listeners about a property that does not exist.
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
