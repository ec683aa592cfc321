/*
 * Maps five NEBLT tables onto plain classes for LINQ to SQL. Each class has a TableAttribute
 * naming its table, and each public property has a ColumnAttribute. That attribute's Storage names
 * the private field behind the property, and its DbType records the column's SQL type and
 * nullability. Rows from a DataContext query are materialized into these objects, and callers then
 * read and write values through the properties. The classes share no state and need no call order.
 * Every class ends with the same four mapped columns (更新日時, 更新ユーザＩＤ, 更新業務ＩＤ, 更新カウンタ), and no
 * column anywhere is marked IsPrimaryKey, IsDbGenerated or IsVersion.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	/// <summary>
	/// Rows of NEBLT.通話明細内訳Ｆ12 map onto this class. No ColumnAttribute sets Name, so each column
	/// name defaults to its property name, and renaming a property changes which column LINQ to SQL
	/// looks for. With no IsPrimaryKey column, LINQ to SQL can query this table but refuses
	/// inserts, updates and deletes submitted through a DataContext.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細内訳Ｆ12")]
	public class 通話明細内訳Ｆ12
	{
		
		/// <summary>
		/// Each private field is the target named by Storage in its property's ColumnAttribute. The
		/// two spellings must match exactly, or mapping fails when the DataContext builds its
		/// model.
		/// </summary>
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private string _会社コード;
		
		/// <summary>
		/// Declared as plain char, so it can never be null. A newly constructed instance holds '\0'
		/// until a value is assigned or loaded.
		/// </summary>
		private char _請求郡;
		
		/// <summary>
		/// Starts at 0m on a new instance. Decimal(3,0) allows at most three whole digits, so 999
		/// is the largest positive value the column can hold.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		private decimal _枝番;
		
		private System.Nullable<decimal> _請求年度;
		
		private string _通話先電話番号;
		
		private string _通話先地域名;
		
		private string _通話時間;
		
		private System.Nullable<decimal> _通話料金;
		
		private System.Nullable<char> _請求企業コード;
		
		private System.Nullable<decimal> _子番号集計区分;
		
		private string _サービス区分;
		
		private string _通話元電話番号;
		
		private string _通話種別コード;
		
		private string _県名コード;
		
		private string _利用内訳コード;
		
		private System.Nullable<decimal> _集計実施区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor to create instances for query rows.
		/// Every field starts at its default and is filled in afterwards through the Storage
		/// fields.
		/// </summary>
		public 通話明細内訳Ｆ12()
		{
		}
		
		/// <summary>
		/// Because Storage is set, LINQ to SQL writes loaded values straight into _電話番号 and skips
		/// this setter. CanBeNull=false matches the NOT NULL column, so null here is not a valid
		/// value to submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false)]
		public string 電話番号
		{
			get
			{
				return this._電話番号;
			}
			set
			{
				// Assigns only when the value differs. For strings, != compares content ordinally,
				// so reassigning an equal string does nothing. No event is raised on change, so
				// the class offers no change notification a DataContext could listen to.
				if ((this._電話番号 != value))
				{
					this._電話番号 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(6) is fixed width, so SQL Server pads shorter values with spaces. For example, "AB"
		/// written comes back as "AB" plus four spaces, which this setter's != then treats as a
		/// different string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false)]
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
					this._請求年月 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業名", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
					this._請求企業名 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話月日", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string 通話月日
		{
			get
			{
				return this._通話月日;
			}
			set
			{
				if ((this._通話月日 != value))
				{
					this._通話月日 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話開始時刻", DbType="Char(6) NOT NULL", CanBeNull=false)]
		public string 通話開始時刻
		{
			get
			{
				return this._通話開始時刻;
			}
			set
			{
				if ((this._通話開始時刻 != value))
				{
					this._通話開始時刻 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false)]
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
					this._会社コード = value;
				}
			}
		}
		
		/// <summary>
		/// A Char(1) column mapped to a non-nullable char. It needs no CanBeNull setting, because a
		/// value type can never carry null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求郡", DbType="Char(1) NOT NULL")]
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
					this._請求郡 = value;
				}
			}
		}
		
		/// <summary>
		/// As a non-nullable decimal, a missing value is indistinguishable from 0 on the C# side.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL")]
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
					this._マッピングＮｏ = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(6,0) holds whole numbers of up to six digits, so 999999 is the top positive
		/// value. A fractional C# value has no place in a scale-0 column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_枝番", DbType="Decimal(6,0) NOT NULL")]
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
					this._枝番 = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable columns map to System.Nullable so that database NULL comes back as null. The
		/// lifted != treats null-to-null as equal (no assignment) and null-to-5 as different
		/// (assigned).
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
					this._請求年度 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話先電話番号", DbType="Char(16)")]
		public string 通話先電話番号
		{
			get
			{
				return this._通話先電話番号;
			}
			set
			{
				if ((this._通話先電話番号 != value))
				{
					this._通話先電話番号 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話先地域名", DbType="VarChar(50)")]
		public string 通話先地域名
		{
			get
			{
				return this._通話先地域名;
			}
			set
			{
				if ((this._通話先地域名 != value))
				{
					this._通話先地域名 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話時間", DbType="Char(8)")]
		public string 通話時間
		{
			get
			{
				return this._通話時間;
			}
			set
			{
				if ((this._通話時間 != value))
				{
					this._通話時間 = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(20,6) keeps 6 fractional digits and 20 − 6 = 14 whole digits, so its largest
		/// value is 99999999999999.999999. A C# decimal can carry more precision than that.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 通話料金
		{
			get
			{
				return this._通話料金;
			}
			set
			{
				if ((this._通話料金 != value))
				{
					this._通話料金 = value;
				}
			}
		}
		
		/// <summary>
		/// A nullable Char(1): null for database NULL, otherwise exactly one character.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業コード", DbType="Char(1)")]
		public System.Nullable<char> 請求企業コード
		{
			get
			{
				return this._請求企業コード;
			}
			set
			{
				if ((this._請求企業コード != value))
				{
					this._請求企業コード = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(1,0) holds a single whole digit, so only −9 through 9 fit.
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
					this._子番号集計区分 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス区分", DbType="Char(2)")]
		public string サービス区分
		{
			get
			{
				return this._サービス区分;
			}
			set
			{
				if ((this._サービス区分 != value))
				{
					this._サービス区分 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話元電話番号", DbType="Char(16)")]
		public string 通話元電話番号
		{
			get
			{
				return this._通話元電話番号;
			}
			set
			{
				if ((this._通話元電話番号 != value))
				{
					this._通話元電話番号 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話種別コード", DbType="Char(3)")]
		public string 通話種別コード
		{
			get
			{
				return this._通話種別コード;
			}
			set
			{
				if ((this._通話種別コード != value))
				{
					this._通話種別コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_県名コード", DbType="Char(2)")]
		public string 県名コード
		{
			get
			{
				return this._県名コード;
			}
			set
			{
				if ((this._県名コード != value))
				{
					this._県名コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用内訳コード", DbType="Char(2)")]
		public string 利用内訳コード
		{
			get
			{
				return this._利用内訳コード;
			}
			set
			{
				if ((this._利用内訳コード != value))
				{
					this._利用内訳コード = value;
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
					this._集計実施区分 = value;
				}
			}
		}
		
		/// <summary>
		/// SQL Server's datetime covers a narrower range than System.DateTime, so DateTime.MinValue
		/// cannot be stored. Null maps to NULL.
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
		/// <summary>
		/// An ordinary nullable Decimal(6,0) column, since IsVersion is not set. LINQ to SQL
		/// neither checks nor increments it, and any value above 999999 cannot be stored.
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
					this._更新カウンタ = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Rows of NEBLT.内訳コード１Ｍ. The columns match 内訳コード２Ｍ except that this class has no サービス区分コード.
	/// Lacking an IsPrimaryKey column, it is likewise query-only through a DataContext.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.内訳コード１Ｍ")]
	public class 内訳コード１Ｍ
	{
		
		private string _擬似内訳コード;
		
		private string _請求内訳コード;
		
		private string _擬似請求内訳種別名;
		
		/// <summary>
		/// 再掲表示, 通話料表示, 消費税表示 and 会社別集計擬似内訳表示 are each a nullable single character mapped from
		/// Char(1).
		/// </summary>
		private System.Nullable<char> _再掲表示;
		
		private System.Nullable<char> _通話料表示;
		
		private System.Nullable<char> _消費税表示;
		
		private string _ソートキー;
		
		private System.Nullable<char> _会社別集計擬似内訳表示;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 内訳コード１Ｍ()
		{
		}
		
		/// <summary>
		/// The only NOT NULL column of this class. It is a Char(4), so shorter codes come back
		/// space-padded to four characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false)]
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
					this._擬似内訳コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="Char(3)")]
		public string 請求内訳コード
		{
			get
			{
				return this._請求内訳コード;
			}
			set
			{
				if ((this._請求内訳コード != value))
				{
					this._請求内訳コード = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar(36) is variable width and not padded, unlike the Char columns. At most 36
		/// characters are stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似請求内訳種別名", DbType="VarChar(36)")]
		public string 擬似請求内訳種別名
		{
			get
			{
				return this._擬似請求内訳種別名;
			}
			set
			{
				if ((this._擬似請求内訳種別名 != value))
				{
					this._擬似請求内訳種別名 = value;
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
					this._再掲表示 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話料表示", DbType="Char(1)")]
		public System.Nullable<char> 通話料表示
		{
			get
			{
				return this._通話料表示;
			}
			set
			{
				if ((this._通話料表示 != value))
				{
					this._通話料表示 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_消費税表示", DbType="Char(1)")]
		public System.Nullable<char> 消費税表示
		{
			get
			{
				return this._消費税表示;
			}
			set
			{
				if ((this._消費税表示 != value))
				{
					this._消費税表示 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(8) fixed width, so values shorter than eight characters are returned with trailing
		/// spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(8)")]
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
					this._ソートキー = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社別集計擬似内訳表示", DbType="Char(1)")]
		public System.Nullable<char> 会社別集計擬似内訳表示
		{
			get
			{
				return this._会社別集計擬似内訳表示;
			}
			set
			{
				if ((this._会社別集計擬似内訳表示 != value))
				{
					this._会社別集計擬似内訳表示 = value;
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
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
					this._更新カウンタ = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Rows of NEBLT.内訳コード２Ｍ. It has the same columns as 内訳コード１Ｍ plus サービス区分コード, so here two
	/// columns are NOT NULL. It is also query-only, since no column is a primary key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.内訳コード２Ｍ")]
	public class 内訳コード２Ｍ
	{
		
		private string _サービス区分コード;
		
		private string _擬似内訳コード;
		
		private string _請求内訳コード;
		
		private string _擬似請求内訳種別名;
		
		private System.Nullable<char> _再掲表示;
		
		private System.Nullable<char> _通話料表示;
		
		private System.Nullable<char> _消費税表示;
		
		private string _ソートキー;
		
		private System.Nullable<char> _会社別集計擬似内訳表示;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 内訳コード２Ｍ()
		{
		}
		
		/// <summary>
		/// A Char(8) NOT NULL column with CanBeNull=false. It is the column this class has and
		/// 内訳コード１Ｍ lacks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス区分コード", DbType="Char(8) NOT NULL", CanBeNull=false)]
		public string サービス区分コード
		{
			get
			{
				return this._サービス区分コード;
			}
			set
			{
				if ((this._サービス区分コード != value))
				{
					this._サービス区分コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false)]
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
					this._擬似内訳コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="Char(3)")]
		public string 請求内訳コード
		{
			get
			{
				return this._請求内訳コード;
			}
			set
			{
				if ((this._請求内訳コード != value))
				{
					this._請求内訳コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似請求内訳種別名", DbType="VarChar(36)")]
		public string 擬似請求内訳種別名
		{
			get
			{
				return this._擬似請求内訳種別名;
			}
			set
			{
				if ((this._擬似請求内訳種別名 != value))
				{
					this._擬似請求内訳種別名 = value;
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
					this._再掲表示 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話料表示", DbType="Char(1)")]
		public System.Nullable<char> 通話料表示
		{
			get
			{
				return this._通話料表示;
			}
			set
			{
				if ((this._通話料表示 != value))
				{
					this._通話料表示 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_消費税表示", DbType="Char(1)")]
		public System.Nullable<char> 消費税表示
		{
			get
			{
				return this._消費税表示;
			}
			set
			{
				if ((this._消費税表示 != value))
				{
					this._消費税表示 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(8)")]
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
					this._ソートキー = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社別集計擬似内訳表示", DbType="Char(1)")]
		public System.Nullable<char> 会社別集計擬似内訳表示
		{
			get
			{
				return this._会社別集計擬似内訳表示;
			}
			set
			{
				if ((this._会社別集計擬似内訳表示 != value))
				{
					this._会社別集計擬似内訳表示 = value;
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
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
					this._更新カウンタ = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Rows of NEBLT.部課コード採番Ｍ: one data column plus the four shared 更新 columns. With no primary key
	/// mapped, LINQ to SQL will read this table but not submit changes to it.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.部課コード採番Ｍ")]
	public class 部課コード採番Ｍ
	{
		
		private decimal _最新部課コード;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 部課コード採番Ｍ()
		{
		}
		
		/// <summary>
		/// Decimal(16,0) allows sixteen whole digits, well within System.Decimal's range. A new
		/// instance starts at 0m because the field is non-nullable.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_最新部課コード", DbType="Decimal(16,0) NOT NULL")]
		public decimal 最新部課コード
		{
			get
			{
				return this._最新部課コード;
			}
			set
			{
				if ((this._最新部課コード != value))
				{
					this._最新部課コード = value;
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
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
					this._更新カウンタ = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Rows of NEBLT.利用会社コードＭ: a two-character code, two text columns and the shared 更新 columns. No
	/// member is mapped as a primary key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.利用会社コードＭ")]
	public class 利用会社コードＭ
	{
		
		private string _利用会社コード;
		
		private string _利用会社名;
		
		private string _利用会社;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 利用会社コードＭ()
		{
		}
		
		/// <summary>
		/// Char(2) NOT NULL, so a one-character code such as "1" is read back as "1" followed by
		/// one space.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社コード", DbType="Char(2) NOT NULL", CanBeNull=false)]
		public string 利用会社コード
		{
			get
			{
				return this._利用会社コード;
			}
			set
			{
				if ((this._利用会社コード != value))
				{
					this._利用会社コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社名", DbType="VarChar(50)")]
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
					this._利用会社名 = value;
				}
			}
		}
		
		/// <summary>
		/// 利用会社 and 利用会社名 are separate nullable VarChar(50) columns. Each is read and written
		/// independently, and nothing here keeps them consistent with each other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社", DbType="VarChar(50)")]
		public string 利用会社
		{
			get
			{
				return this._利用会社;
			}
			set
			{
				if ((this._利用会社 != value))
				{
					this._利用会社 = value;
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
		/// <summary>
		/// The same unchecked Decimal(6,0) counter as in the other four classes. Any increment must
		/// be done by the caller before changes are submitted.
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
					this._更新カウンタ = value;
				}
			}
		}
	}
}
