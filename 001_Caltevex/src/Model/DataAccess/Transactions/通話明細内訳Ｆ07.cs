/*
 * Maps each row of the NEBLT.通話明細内訳Ｆ07 table to one plain object for LINQ to SQL, with the same
 * field names, CLR types, DbType strings and nullability as 通話明細内訳Ｆ06, so a row of one can be
 * copied field by field into the other. A DataContext reads rows into the private fields named by
 * each ColumnAttribute's Storage and reads the same fields back when building SQL. The setters
 * only assign, with no notifications, validation or associations. Because no column is marked
 * IsPrimaryKey, LINQ to SQL supports queries on this table but throws on insert, update or delete
 * through SubmitChanges.
 */
namespace Model.DataAccess.Transactions
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;

	/// <summary>
	/// Only this table name separates the mapping from 通話明細内訳Ｆ06; edits to columns here are not
	/// reflected in that class and have to be repeated there to keep the two layouts identical.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細内訳Ｆ07")]
	public class 通話明細内訳Ｆ07
	{
		
		/// <summary>
		/// Private storage fields are what LINQ to SQL reads and writes, bypassing the property
		/// setters when it loads rows.
		/// </summary>
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private string _会社コード;
		
		/// <summary>
		/// A non-nullable char starts as '\0' in a new object, and that stays the value until it is
		/// set.
		/// </summary>
		private char _請求郡;
		
		/// <summary>
		/// Both non-nullable decimals start at 0; their columns hold integers of at most 3 and 6
		/// digits.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		private decimal _枝番;
		
		/// <summary>
		/// Fields typed Nullable&lt;&gt; correspond to columns that accept NULL, which loads as an
		/// empty Nullable.
		/// </summary>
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
		/// Sets nothing, so string fields stay null even for the NOT NULL columns until a caller
		/// assigns them.
		/// </summary>
		public 通話明細内訳Ｆ07()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false)]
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
					this._電話番号 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(6) NOT NULL is fixed-width; a value shorter than 6 characters is returned padded
		/// with trailing spaces, so comparisons against unpadded strings can fail.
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
		
		/// <summary>
		/// Char(4) behaves the same way: a 3-character value comes back as 4 characters with one
		/// trailing space.
		/// </summary>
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
		/// No CanBeNull flag is needed because char cannot hold null.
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
		
		/// <summary>
		/// Setting null over a stored 5 changes the field, while null over null leaves it, since
		/// Nullable != treats two empty values as equal.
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
		/// Decimal(20,6) holds at most six fractional digits in the database; the setter keeps the
		/// caller's precision as passed.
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
		/// Char(1) without NOT NULL maps to Nullable&lt;char&gt;, so an empty column is
		/// distinguished from any character value, including '\0'.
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
		/// Decimal(1,0) holds only a single digit, 0 to 9, or NULL.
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
		
		/// <summary>
		/// Another single-digit nullable column, shaped like 子番号集計区分.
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
					this._集計実施区分 = value;
				}
			}
		}
		
		/// <summary>
		/// The setter accepts any DateTime, although the database datetime type covers a narrower
		/// range.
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
		/// Decimal(6,0) caps the value at 999999; this class only stores what a caller assigns and
		/// never changes it itself.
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
