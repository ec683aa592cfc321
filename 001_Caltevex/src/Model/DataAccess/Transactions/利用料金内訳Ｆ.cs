/*
 * Maps one row of table NEBLT.利用料金内訳Ｆ for LINQ to SQL, holding nullable decimal, string and
 * single-character columns plus four 更新 columns, keyed by eight columns. Every property follows
 * one setter sequence. Equal values are ignored; otherwise the Changing hook runs,
 * PropertyChanging is raised, the field is written, PropertyChanged is raised with the property
 * name and the Changed hook runs. A tracking DataContext captures original values during
 * PropertyChanging, so that event must precede the write. The hooks of three properties carry an
 * underscore in their names, and any implementing part must copy each spelling exactly.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.利用料金内訳Ｆ")]
	public partial class 利用料金内訳Ｆ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Allocated once and reused for every PropertyChanging raised by any instance. Its empty
		/// name carries no property information.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _利用会社名;
		
		private string _請求内訳;
		
		private string _ソートキー;
		
		private System.Nullable<decimal> _請求企業利用金額;
		
		private System.Nullable<decimal> _請求年度;
		
		private string _税区分名;
		
		private System.Nullable<decimal> _内訳金額;
		
		private System.Nullable<decimal> _小計;
		
		/// <summary>
		/// The four Nullable&lt;char&gt; fields map Char(1) columns that may be NULL. Null and any
		/// character, such as '0', are distinct values to the setters.
		/// </summary>
		private System.Nullable<char> _減算不能区分;
		
		private System.Nullable<char> _再掲表示;
		
		private System.Nullable<decimal> _子番号集計区分;
		
		private char _ダイヤルイン区分;
		
		private string _擬似内訳コード;
		
		private System.Nullable<decimal> _親子区分;
		
		private System.Nullable<char> _請求会社コード;
		
		private System.Nullable<char> _グラフ集計区分;
		
		private string _請求番号;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
    #region 拡張可能ﾒｿｯﾄﾞ定義
    /// <summary>
    /// These hooks have no body. A call to one does nothing unless another part of this partial
    /// class implements it with the same name and parameter type, and an implementation whose name
    /// matches no declaration here does not compile.
    /// </summary>
    partial void OnCreated();
    partial void On電話番号Changing(string value);
    partial void On電話番号Changed();
    partial void On請求年月Changing(string value);
    partial void On請求年月Changed();
    partial void On請求企業名Changing(string value);
    partial void On請求企業名Changed();
    partial void On利用会社名Changing(string value);
    partial void On利用会社名Changed();
    partial void On請求内訳Changing(string value);
    partial void On請求内訳Changed();
    /// <summary>
    /// The ソートキー hooks end in an underscore, unlike most hooks here, and the setter calls these
    /// exact names.
    /// </summary>
    partial void Onソートキー_Changing(string value);
    partial void Onソートキー_Changed();
    partial void On請求企業利用金額Changing(System.Nullable<decimal> value);
    partial void On請求企業利用金額Changed();
    partial void On請求年度Changing(System.Nullable<decimal> value);
    partial void On請求年度Changed();
    partial void On税区分名Changing(string value);
    partial void On税区分名Changed();
    partial void On内訳金額Changing(System.Nullable<decimal> value);
    partial void On内訳金額Changed();
    partial void On小計Changing(System.Nullable<decimal> value);
    partial void On小計Changed();
    partial void On減算不能区分Changing(System.Nullable<char> value);
    partial void On減算不能区分Changed();
    partial void On再掲表示Changing(System.Nullable<char> value);
    partial void On再掲表示Changed();
    partial void On子番号集計区分Changing(System.Nullable<decimal> value);
    partial void On子番号集計区分Changed();
    partial void Onダイヤルイン区分Changing(char value);
    /// <summary>
    /// This Changed hook has an underscore that the Changing hook on the line above lacks, so an
    /// implementation must match each spelling separately.
    /// </summary>
    partial void Onダイヤルイン区分_Changed();
    partial void On擬似内訳コードChanging(string value);
    partial void On擬似内訳コードChanged();
    partial void On親子区分Changing(System.Nullable<decimal> value);
    partial void On親子区分Changed();
    partial void On請求会社コードChanging(System.Nullable<char> value);
    partial void On請求会社コードChanged();
    partial void Onグラフ集計区分_Changing(System.Nullable<char> value);
    partial void Onグラフ集計区分_Changed();
    partial void On請求番号Changing(string value);
    partial void On請求番号Changed();
    partial void On更新日時Changing(System.Nullable<System.DateTime> value);
    partial void On更新日時Changed();
    partial void On更新ユーザＩＤChanging(string value);
    partial void On更新ユーザＩＤChanged();
    partial void On更新業務ＩＤChanging(string value);
    partial void On更新業務ＩＤChanged();
    partial void On更新カウンタChanging(System.Nullable<decimal> value);
    partial void On更新カウンタChanged();
    #endregion
		
		public 利用料金内訳Ｆ()
		{
			// Fields stay at their defaults until set: null for strings and nullable values, and
			// '\0' for ダイヤルイン区分. Loading a row writes the Storage fields directly, so this hook
			// runs but no change events do.
			OnCreated();
		}
		
		/// <summary>
		/// One of eight IsPrimaryKey columns: 電話番号, 請求年月, 請求企業名, 利用会社名, 請求内訳, 税区分名, ダイヤルイン区分 and
		/// 擬似内訳コード. The same number and month can therefore have many rows that differ only in the
		/// other key columns. Char(16) values come back space-padded to 16 characters.
		/// </summary>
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
		/// VarChar(50) is not padded, so a loaded name reads back exactly as stored. A value longer
		/// than 50 characters does not fit the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業名", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求企業名
		{
			get
			{
				return this._請求企業名;
			}
			set
			{
				if ((this._請求企業名 != value))
				{
					this.On請求企業名Changing(value);
					this.SendPropertyChanging();
					this._請求企業名 = value;
					this.SendPropertyChanged("請求企業名");
					this.On請求企業名Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社名", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 利用会社名
		{
			get
			{
				return this._利用会社名;
			}
			set
			{
				if ((this._利用会社名 != value))
				{
					this.On利用会社名Changing(value);
					this.SendPropertyChanging();
					this._利用会社名 = value;
					this.SendPropertyChanged("利用会社名");
					this.On利用会社名Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求内訳
		{
			get
			{
				return this._請求内訳;
			}
			set
			{
				if ((this._請求内訳 != value))
				{
					this.On請求内訳Changing(value);
					this.SendPropertyChanging();
					this._請求内訳 = value;
					this.SendPropertyChanged("請求内訳");
					this.On請求内訳Changed();
				}
			}
		}

		/// <summary>
		/// Not a key and may be NULL. It is a fixed-length Char(16), so loaded values are
		/// space-padded like 電話番号.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(16)")]
		public string ソートキー
		{
			get
			{
				return this._ソートキー;
			}
			set
			{
				if ((_ソートキー != value))
				{
					this.Onソートキー_Changing(value);
					this.SendPropertyChanging();
					this._ソートキー = value;
					this.SendPropertyChanged("ソートキー");
					this.Onソートキー_Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(20,6) allows up to 14 integer and 6 fractional digits. The setter compares by
		/// value, so assigning 1234.5m over a loaded 1234.500000m raises nothing, while changing
		/// null to 0 does raise events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業利用金額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 請求企業利用金額
		{
			get
			{
				return this._請求企業利用金額;
			}
			set
			{
				if ((this._請求企業利用金額 != value))
				{
					this.On請求企業利用金額Changing(value);
					this.SendPropertyChanging();
					this._請求企業利用金額 = value;
					this.SendPropertyChanged("請求企業利用金額");
					this.On請求企業利用金額Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(4,0) holds a whole number of at most four digits, or null.
		/// </summary>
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
		
		/// <summary>
		/// A key column even though it sits among nullable ones. It is NOT NULL with
		/// CanBeNull=false, so it needs a value before insert, and that value becomes part of the
		/// row's identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_税区分名", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 税区分名
		{
			get
			{
				return this._税区分名;
			}
			set
			{
				if ((this._税区分名 != value))
				{
					this.On税区分名Changing(value);
					this.SendPropertyChanging();
					this._税区分名 = value;
					this.SendPropertyChanged("税区分名");
					this.On税区分名Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_内訳金額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 内訳金額
		{
			get
			{
				return this._内訳金額;
			}
			set
			{
				if ((this._内訳金額 != value))
				{
					this.On内訳金額Changing(value);
					this.SendPropertyChanging();
					this._内訳金額 = value;
					this.SendPropertyChanged("内訳金額");
					this.On内訳金額Changed();
				}
			}
		}
		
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
					this.On小計Changing(value);
					this.SendPropertyChanging();
					this._小計 = value;
					this.SendPropertyChanged("小計");
					this.On小計Changed();
				}
			}
		}
		
		/// <summary>
		/// Lifted != on Nullable&lt;char&gt; treats null against null as equal but null against any
		/// character as a change. Clearing a flag to null therefore raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_減算不能区分", DbType="Char(1)")]
		public System.Nullable<char> 減算不能区分
		{
			get
			{
				return this._減算不能区分;
			}
			set
			{
				if ((this._減算不能区分 != value))
				{
					this.On減算不能区分Changing(value);
					this.SendPropertyChanging();
					this._減算不能区分 = value;
					this.SendPropertyChanged("減算不能区分");
					this.On減算不能区分Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_再掲表示", DbType="Char(1)")]
		public System.Nullable<char> 再掲表示
		{
			get
			{
				return this._再掲表示;
			}
			set
			{
				if ((this._再掲表示 != value))
				{
					this.On再掲表示Changing(value);
					this.SendPropertyChanging();
					this._再掲表示 = value;
					this.SendPropertyChanged("再掲表示");
					this.On再掲表示Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(1,0) holds a single digit, 0 to 9 for non-negative values, or null; 親子区分 is
		/// declared the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_子番号集計区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 子番号集計区分
		{
			get
			{
				return this._子番号集計区分;
			}
			set
			{
				if ((this._子番号集計区分 != value))
				{
					this.On子番号集計区分Changing(value);
					this.SendPropertyChanging();
					this._子番号集計区分 = value;
					this.SendPropertyChanged("子番号集計区分");
					this.On子番号集計区分Changed();
				}
			}
		}
		
		/// <summary>
		/// A key column stored as a non-nullable char. A new object holds '\0' here, which is sent
		/// as a character value rather than NULL if the row is inserted unset.
		/// </summary>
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
					this.Onダイヤルイン区分Changing(value);
					this.SendPropertyChanging();
					this._ダイヤルイン区分 = value;
					this.SendPropertyChanged("ダイヤルイン区分");
					// Calls the underscore-suffixed Changed hook, while its Changing call above
					// uses the plain name.
					this.Onダイヤルイン区分_Changed();
				}
			}
		}
		
		/// <summary>
		/// A Char(4) key column. Loaded values are space-padded to four characters, so assigning
		/// back a shorter code counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 擬似内訳コード
		{
			get
			{
				return this._擬似内訳コード;
			}
			set
			{
				if ((this._擬似内訳コード != value))
				{
					this.On擬似内訳コードChanging(value);
					this.SendPropertyChanging();
					this._擬似内訳コード = value;
					this.SendPropertyChanged("擬似内訳コード");
					this.On擬似内訳コードChanged();
				}
			}
		}
		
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
					this.On親子区分Changing(value);
					this.SendPropertyChanging();
					this._親子区分 = value;
					this.SendPropertyChanged("親子区分");
					this.On親子区分Changed();
				}
			}
		}
		
		/// <summary>
		/// Another nullable single-character column, compared and tracked the same way as 減算不能区分.
		/// </summary>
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
					this.On請求会社コードChanging(value);
					this.SendPropertyChanging();
					this._請求会社コード = value;
					this.SendPropertyChanged("請求会社コード");
					this.On請求会社コードChanged();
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
					// The グラフ集計区分 hooks use the underscore-suffixed names declared for them.
					this.Onグラフ集計区分_Changing(value);
					this.SendPropertyChanging();
					this._グラフ集計区分 = value;
					this.SendPropertyChanged("グラフ集計区分");
					this.Onグラフ集計区分_Changed();
				}
			}
		}

		/// <summary>
		/// A nullable Char(16), padded like the other fixed-length columns when loaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求番号", DbType="Char(16)")]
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
					this.On請求番号Changing(value);
					this.SendPropertyChanging();
					this._請求番号 = value;
					this.SendPropertyChanged("請求番号");
					this.On請求番号Changed();
				}
			}
		}
		
		/// <summary>
		/// SQL Server datetime stores time to about 3.33 ms, so a DateTime read back can differ in
		/// ticks from the one that was set. Assigning the unrounded value again then counts as a
		/// change.
		/// </summary>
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
		/// No column is marked IsVersion and none sets UpdateCheck, so updates check every mapped
		/// column's original value. This counter gets no special handling in that mapping.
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
		/// Does nothing without subscribers. Listeners get the shared empty-name args, so they
		/// learn which object is changing but not which property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates new args on each call so that every notification names its property, letting
		/// bound views refresh only that property.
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
