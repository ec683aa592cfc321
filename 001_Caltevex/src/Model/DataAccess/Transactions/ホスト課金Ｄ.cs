/*
 * Maps one row of table NEBLT.ホスト課金Ｄ for LINQ to SQL. The row is keyed by six columns and also
 * holds two nullable amounts, two further nullable decimals and four 更新 columns. Each setter
 * ignores an equal value. Otherwise it runs the On...Changing hook, raises PropertyChanging,
 * writes the field, raises PropertyChanged with the property name and runs the On...Changed hook.
 * A DataContext tracking the object handles PropertyChanging to copy original values before the
 * first change, which is why that event fires before the field is written. When rows are loaded,
 * LINQ to SQL writes the Storage fields directly, so loading raises no change events.
 */
#pragma warning disable 1591

namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ホスト課金Ｄ")]
	public partial class ホスト課金Ｄ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by every object and every change, so raising PropertyChanging
		/// allocates nothing. Its empty name tells a listener only that some property of this
		/// object is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _会社コード;
		
		private string _請求年月;
		
		private char _請求郡;
		
		private decimal _マッピングＮｏ;
		
		private string _電話番号;
		
		private decimal _枝番;
		
		private System.Nullable<decimal> _県内割引額;
		
		private System.Nullable<decimal> _携帯割引額;
		
		private System.Nullable<decimal> _請求年度;
		
		private System.Nullable<decimal> _集計実施区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
    #region 拡張可能ﾒｿｯﾄﾞ定義
    /// <summary>
    /// These hooks have no body here. Unless another part of this partial class implements one with
    /// exactly the same name and parameter type, each call to it does nothing.
    /// </summary>
    partial void OnCreated();
    partial void On会社コードChanging(string value);
    partial void On会社コードChanged();
    partial void On請求年月Changing(string value);
    partial void On請求年月Changed();
    partial void On請求郡Changing(char value);
    partial void On請求郡Changed();
    partial void OnマッピングＮｏChanging(decimal value);
    partial void OnマッピングＮｏChanged();
    partial void On電話番号Changing(string value);
    partial void On電話番号Changed();
    partial void On枝番Changing(decimal value);
    partial void On枝番Changed();
    partial void On県内割引額Changing(System.Nullable<decimal> value);
    partial void On県内割引額Changed();
    partial void On携帯割引額Changing(System.Nullable<decimal> value);
    partial void On携帯割引額Changed();
    partial void On請求年度Changing(System.Nullable<decimal> value);
    partial void On請求年度Changed();
    partial void On集計実施区分Changing(System.Nullable<decimal> value);
    partial void On集計実施区分Changed();
    partial void On更新日時Changing(System.Nullable<System.DateTime> value);
    partial void On更新日時Changed();
    partial void On更新ユーザＩＤChanging(string value);
    partial void On更新ユーザＩＤChanged();
    partial void On更新業務ＩＤChanging(string value);
    partial void On更新業務ＩＤChanged();
    partial void On更新カウンタChanging(System.Nullable<decimal> value);
    partial void On更新カウンタChanged();
    #endregion
		
		public ホスト課金Ｄ()
		{
			// Only runs the creation hook. Fields keep their defaults until set or loaded: null
			// strings, '\0' for 請求郡, 0 for the key decimals and null for the nullable ones.
			OnCreated();
		}
		
		/// <summary>
		/// First of six IsPrimaryKey columns; 会社コード, 請求年月, 請求郡, マッピングＮｏ, 電話番号 and 枝番 together
		/// identify the row LINQ to SQL updates or deletes. Char(16) is fixed-length, so SQL Server
		/// returns values padded with trailing spaces. Assigning "A1" over a loaded "A1" plus 14
		/// spaces therefore counts as a change and raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 会社コード
		{
			get
			{
				return this._会社コード;
			}
			set
			{
				// String != compares contents, so assigning an equal string, even a different
				// instance, raises nothing and leaves the object unchanged for SubmitChanges.
				if ((this._会社コード != value))
				{
					this.On会社コードChanging(value);
					// Must come before the assignment below, because a tracking DataContext copies
					// the old value during this event and the write would overwrite it.
					this.SendPropertyChanging();
					this._会社コード = value;
					this.SendPropertyChanged("会社コード");
					this.On会社コードChanged();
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
					this.On請求年月Changing(value);
					this.SendPropertyChanging();
					this._請求年月 = value;
					this.SendPropertyChanged("請求年月");
					this.On請求年月Changed();
				}
			}
		}
		
		/// <summary>
		/// A non-nullable char with no CanBeNull setting; a new object holds '\0' here until a
		/// value is set.
		/// </summary>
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
					this.On請求郡Changing(value);
					this.SendPropertyChanging();
					this._請求郡 = value;
					this.SendPropertyChanged("請求郡");
					this.On請求郡Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(3,0) holds whole numbers of up to three digits, e.g. 999. Decimal equality
		/// ignores scale, so assigning 5.0m over 5m is no change.
		/// </summary>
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
					this.OnマッピングＮｏChanging(value);
					this.SendPropertyChanging();
					this._マッピングＮｏ = value;
					this.SendPropertyChanged("マッピングＮｏ");
					this.OnマッピングＮｏChanged();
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
					this.On電話番号Changing(value);
					this.SendPropertyChanging();
					this._電話番号 = value;
					this.SendPropertyChanged("電話番号");
					this.On電話番号Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_枝番", DbType="Decimal(6,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 枝番
		{
			get
			{
				return this._枝番;
			}
			set
			{
				if ((this._枝番 != value))
				{
					this.On枝番Changing(value);
					this.SendPropertyChanging();
					this._枝番 = value;
					this.SendPropertyChanged("枝番");
					this.On枝番Changed();
				}
			}
		}
		
		/// <summary>
		/// Nullable != is lifted: null against null is equal, but null against 0 is not. Setting 0
		/// over a loaded null, or null over 0, therefore raises both events. Decimal(20,6) keeps
		/// six fractional digits.
		/// </summary>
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
					this.On県内割引額Changing(value);
					this.SendPropertyChanging();
					this._県内割引額 = value;
					this.SendPropertyChanged("県内割引額");
					this.On県内割引額Changed();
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
					this.On携帯割引額Changing(value);
					this.SendPropertyChanging();
					this._携帯割引額 = value;
					this.SendPropertyChanged("携帯割引額");
					this.On携帯割引額Changed();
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
					this.On請求年度Changing(value);
					this.SendPropertyChanging();
					this._請求年度 = value;
					this.SendPropertyChanged("請求年度");
					this.On請求年度Changed();
				}
			}
		}
		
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
					this.On集計実施区分Changing(value);
					this.SendPropertyChanging();
					this._集計実施区分 = value;
					this.SendPropertyChanged("集計実施区分");
					this.On集計実施区分Changed();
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
					this.On更新日時Changing(value);
					this.SendPropertyChanging();
					this._更新日時 = value;
					this.SendPropertyChanged("更新日時");
					this.On更新日時Changed();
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
					this.On更新ユーザＩＤChanging(value);
					this.SendPropertyChanging();
					this._更新ユーザＩＤ = value;
					this.SendPropertyChanged("更新ユーザＩＤ");
					this.On更新ユーザＩＤChanged();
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
					this.On更新業務ＩＤChanging(value);
					this.SendPropertyChanging();
					this._更新業務ＩＤ = value;
					this.SendPropertyChanged("更新業務ＩＤ");
					this.On更新業務ＩＤChanged();
				}
			}
		}
		
		/// <summary>
		/// No column here sets IsVersion or UpdateCheck, so on update LINQ to SQL checks every
		/// mapped column against its original value. This counter has no special role in that
		/// check.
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
					this.On更新カウンタChanging(value);
					this.SendPropertyChanging();
					this._更新カウンタ = value;
					this.SendPropertyChanged("更新カウンタ");
					this.On更新カウンタChanged();
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;
		
        public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Skipped when nothing subscribes. A listener receives the shared empty-name args, not the
		/// name of the changing property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, this allocates new args carrying the property name, so a
		/// binding can refresh just that property.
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
#pragma warning restore 1591
