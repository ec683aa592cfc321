/*
 * Maps rows of two database tables, NEBLT.通話明細内訳Ｆ08 and NEBLT.通話明細内訳Ｆ09, onto plain LINQ to SQL
 * entity classes that a DataContext fills when it queries them. The two classes declare the same
 * 26 columns with the same database types and nullability; only the table name in the Table
 * attribute differs. Each column has a private backing field named in its Column attribute's
 * Storage, and a property whose setter assigns only when the new value differs. No column is
 * marked as a primary key, so LINQ to SQL can read these rows but will refuse to insert, update or
 * delete them through SubmitChanges.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	/// <summary>
	/// The Table attribute's Name carries the schema prefix, and LINQ to SQL uses it as written in
	/// the SQL it generates, so renaming the class does not change which table is read.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細内訳Ｆ08")]
	public class 通話明細内訳Ｆ08
	{
		
		/// <summary>
		/// Each backing field is the target of the matching Column attribute's Storage, so a
		/// DataContext writes query results straight into these fields and does not run the
		/// property setters when it builds an instance.
		/// </summary>
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private string _会社コード;
		
		/// <summary>
		/// A non-nullable char maps the NOT NULL Char(1) column; on a freshly constructed instance
		/// it holds '\0' until it is assigned or loaded.
		/// </summary>
		private char _請求郡;
		
		/// <summary>
		/// Non-nullable decimals back the two NOT NULL numeric columns and start at 0 on a new
		/// instance.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		private decimal _枝番;
		
		/// <summary>
		/// Nullable value types back every column without NOT NULL, so a database NULL arrives here
		/// as null rather than as 0 or '\0'.
		/// </summary>
		private System.Nullable<decimal> _請求年度;
		
		private string _通話先電話番号;
		
		private string _通話先地域名;
		
		private string _通話時間;
		
		private System.Nullable<decimal> _通話料金;
		
		/// <summary>
		/// A nullable char matches the nullable Char(1) column, so a one-character code or NULL can
		/// be represented.
		/// </summary>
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
		/// The parameterless constructor is required for LINQ to SQL to create instances while
		/// materializing query results; it sets nothing, so every field starts at its type default.
		/// </summary>
		public 通話明細内訳Ｆ08()
		{
		}

		/// <summary>
		/// Char(16) is fixed-length, so SQL Server pads stored values with trailing spaces: a
		/// 10-character value comes back as 16 characters ending in 6 spaces, and string
		/// comparisons in C# must allow for that. CanBeNull=false matches the NOT NULL constraint.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false)]
		public string 電話番号
		{
			get
			{
				return _電話番号;
			}
			set
			{
				// String != compares by value, so assigning an equal but distinct string instance
				// leaves the field untouched.
				if ((_電話番号 != value))
				{
					_電話番号 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false)]
		public string 請求年月
		{
			get
			{
				return _請求年月;
			}
			set
			{
				if ((_請求年月 != value))
				{
					_請求年月 = value;
				}
			}
		}

		/// <summary>
		/// VarChar(50) is variable-length, so unlike the Char columns these values come back
		/// without padding, up to 50 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業名", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string 請求企業名
		{
			get
			{
				return _請求企業名;
			}
			set
			{
				if ((_請求企業名 != value))
				{
					_請求企業名 = value;
				}
			}
		}

		/// <summary>
		/// Char(4) NOT NULL, so a loaded value is always 4 characters, including any trailing-space
		/// padding.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話月日", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string 通話月日
		{
			get
			{
				return _通話月日;
			}
			set
			{
				if ((_通話月日 != value))
				{
					_通話月日 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話開始時刻", DbType="Char(6) NOT NULL", CanBeNull=false)]
		public string 通話開始時刻
		{
			get
			{
				return _通話開始時刻;
			}
			set
			{
				if ((_通話開始時刻 != value))
				{
					_通話開始時刻 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false)]
		public string 会社コード
		{
			get
			{
				return _会社コード;
			}
			set
			{
				if ((_会社コード != value))
				{
					_会社コード = value;
				}
			}
		}

		/// <summary>
		/// No CanBeNull is given here because the property type is a non-nullable char, which
		/// cannot hold null anyway.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求郡", DbType="Char(1) NOT NULL")]
		public char 請求郡
		{
			get
			{
				return _請求郡;
			}
			set
			{
				if ((_請求郡 != value))
				{
					_請求郡 = value;
				}
			}
		}

		/// <summary>
		/// Decimal(3,0) holds whole numbers from -999 to 999; the scale of 0 means no fractional
		/// digits are stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL")]
		public decimal マッピングＮｏ
		{
			get
			{
				return _マッピングＮｏ;
			}
			set
			{
				if ((_マッピングＮｏ != value))
				{
					_マッピングＮｏ = value;
				}
			}
		}

		/// <summary>
		/// Decimal(6,0) holds whole numbers from -999999 to 999999.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_枝番", DbType="Decimal(6,0) NOT NULL")]
		public decimal 枝番
		{
			get
			{
				return _枝番;
			}
			set
			{
				if ((_枝番 != value))
				{
					_枝番 = value;
				}
			}
		}

		/// <summary>
		/// Decimal(4,0) allows up to four integer digits, for example 2024 fits but 12345 does not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年度", DbType="Decimal(4,0)")]
		public System.Nullable<decimal> 請求年度
		{
			get
			{
				return _請求年度;
			}
			set
			{
				// The lifted != on nullable types treats null and any value as different, so
				// changing from null to 0 or from 0 to null assigns the field.
				if ((_請求年度 != value))
				{
					_請求年度 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話先電話番号", DbType="Char(16)")]
		public string 通話先電話番号
		{
			get
			{
				return _通話先電話番号;
			}
			set
			{
				if ((_通話先電話番号 != value))
				{
					_通話先電話番号 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話先地域名", DbType="VarChar(50)")]
		public string 通話先地域名
		{
			get
			{
				return _通話先地域名;
			}
			set
			{
				if ((_通話先地域名 != value))
				{
					_通話先地域名 = value;
				}
			}
		}

		/// <summary>
		/// Char(8) without NOT NULL: a value is padded to 8 characters, or the property is null
		/// when the column is NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話時間", DbType="Char(8)")]
		public string 通話時間
		{
			get
			{
				return _通話時間;
			}
			set
			{
				if ((_通話時間 != value))
				{
					_通話時間 = value;
				}
			}
		}

		/// <summary>
		/// Decimal(20,6) keeps six fractional digits and up to 14 integer digits; for example 12.5
		/// is stored as 12.500000 and read back as a decimal with that scale.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話料金", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 通話料金
		{
			get
			{
				return _通話料金;
			}
			set
			{
				if ((_通話料金 != value))
				{
					_通話料金 = value;
				}
			}
		}

		/// <summary>
		/// The nullable char carries either the single stored character or null for a NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業コード", DbType="Char(1)")]
		public System.Nullable<char> 請求企業コード
		{
			get
			{
				return _請求企業コード;
			}
			set
			{
				if ((_請求企業コード != value))
				{
					_請求企業コード = value;
				}
			}
		}

		/// <summary>
		/// Decimal(1,0) restricts the column to a single digit, -9 through 9.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_子番号集計区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 子番号集計区分
		{
			get
			{
				return _子番号集計区分;
			}
			set
			{
				if ((_子番号集計区分 != value))
				{
					_子番号集計区分 = value;
				}
			}
		}

		/// <summary>
		/// Char(2) values shorter than two characters come back padded with one trailing space.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス区分", DbType="Char(2)")]
		public string サービス区分
		{
			get
			{
				return _サービス区分;
			}
			set
			{
				if ((_サービス区分 != value))
				{
					_サービス区分 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話元電話番号", DbType="Char(16)")]
		public string 通話元電話番号
		{
			get
			{
				return _通話元電話番号;
			}
			set
			{
				if ((_通話元電話番号 != value))
				{
					_通話元電話番号 = value;
				}
			}
		}

		/// <summary>
		/// Char(3), so a loaded non-null value has exactly three characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話種別コード", DbType="Char(3)")]
		public string 通話種別コード
		{
			get
			{
				return _通話種別コード;
			}
			set
			{
				if ((_通話種別コード != value))
				{
					_通話種別コード = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_県名コード", DbType="Char(2)")]
		public string 県名コード
		{
			get
			{
				return _県名コード;
			}
			set
			{
				if ((_県名コード != value))
				{
					_県名コード = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用内訳コード", DbType="Char(2)")]
		public string 利用内訳コード
		{
			get
			{
				return _利用内訳コード;
			}
			set
			{
				if ((_利用内訳コード != value))
				{
					_利用内訳コード = value;
				}
			}
		}

		/// <summary>
		/// Like 子番号集計区分, this is a single-digit nullable decimal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_集計実施区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 集計実施区分
		{
			get
			{
				return _集計実施区分;
			}
			set
			{
				if ((_集計実施区分 != value))
				{
					_集計実施区分 = value;
				}
			}
		}

		/// <summary>
		/// Maps the DateTime column through a nullable DateTime so a NULL timestamp stays null
		/// rather than becoming DateTime.MinValue.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新日時", DbType="DateTime")]
		public System.Nullable<System.DateTime> 更新日時
		{
			get
			{
				return _更新日時;
			}
			set
			{
				if ((_更新日時 != value))
				{
					_更新日時 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新ユーザＩＤ", DbType="Char(16)")]
		public string 更新ユーザＩＤ
		{
			get
			{
				return _更新ユーザＩＤ;
			}
			set
			{
				if ((_更新ユーザＩＤ != value))
				{
					_更新ユーザＩＤ = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新業務ＩＤ", DbType="Char(8)")]
		public string 更新業務ＩＤ
		{
			get
			{
				return _更新業務ＩＤ;
			}
			set
			{
				if ((_更新業務ＩＤ != value))
				{
					_更新業務ＩＤ = value;
				}
			}
		}

		/// <summary>
		/// Decimal(6,0) nullable, holding whole numbers up to six digits or null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新カウンタ", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> 更新カウンタ
		{
			get
			{
				return _更新カウンタ;
			}
			set
			{
				if ((_更新カウンタ != value))
				{
					_更新カウンタ = value;
				}
			}
		}
	}

	/// <summary>
	/// Declares the same columns, types, lengths and nullability as 通話明細内訳Ｆ08, differing only in
	/// the mapped table name, so a change to either table's column layout has to be mirrored in the
	/// matching class.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細内訳Ｆ09")]
	public class 通話明細内訳Ｆ09
	{
		
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private string _会社コード;
		
		/// <summary>
		/// As in 通話明細内訳Ｆ08, the NOT NULL Char(1) column uses a plain char that defaults to '\0'.
		/// </summary>
		private char _請求郡;
		
		private decimal _マッピングＮｏ;
		
		private decimal _枝番;
		
		private System.Nullable<decimal> _請求年度;
		
		private string _通話先電話番号;
		
		private string _通話先地域名;
		
		private string _通話時間;
		
		private System.Nullable<decimal> _通話料金;

		/// <summary>
		/// Nullable char for the nullable Char(1) column, same as in 通話明細内訳Ｆ08.
		/// </summary>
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
    /// Parameterless constructor that LINQ to SQL needs to instantiate rows; all fields keep their
    /// defaults until loaded or set.
    /// </summary>
    public 通話明細内訳Ｆ09()
		{
		}
		
		/// <summary>
		/// Fixed-length Char(16) NOT NULL, so loaded values are padded with trailing spaces to 16
		/// characters.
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
				// The explicit this qualifier here reads the same field as in 通話明細内訳Ｆ08; the
				// comparison is by string value.
				if ((this._電話番号 != value))
				{
					this._電話番号 = value;
				}
			}
		}
		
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
		/// Decimal(3,0) NOT NULL, whole numbers between -999 and 999.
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
		/// Six decimal places with up to 14 integer digits, or null when the column is NULL.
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
		/// Single-digit Decimal(1,0) column mapped as a nullable decimal.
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
		/// A NULL in the DateTime column is read as null here.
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
		/// Nullable Decimal(6,0), up to six integer digits, with no fractional part stored.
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
