/*
 * Maps each row of NEBLT.通話明細内訳Ｆ03 to an entity with exactly the same columns, types and accessors
 * as 通話明細内訳Ｆ02; only the table name differs. LINQ to SQL fills the private fields named in each
 * Storage setting directly while reading rows, and application code changes them through the
 * public setters. Because no change events exist, pending edits are found by comparison with the
 * originally loaded values. Instances share no state, and any property may be read or set in any
 * order.
 */
#pragma warning disable 1591

namespace Model.DataAccess.Transactions {
    using System.Data.Linq.Mapping;
    
    
	/// <summary>
	/// Queries through Table&lt;通話明細内訳Ｆ03&gt; read and write this schema-qualified table.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細内訳Ｆ03")]
	public class 通話明細内訳Ｆ03
	{
		
		/// <summary>
		/// The Storage string on the matching property must name this field exactly. A mismatch is
		/// reported only when LINQ to SQL builds its mapping at run time.
		/// </summary>
		private string _電話番号;
		
		private string _請求年月;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private string _会社コード;
		
		private char _請求郡;
		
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
		/// An empty public constructor is enough for LINQ to SQL, which assigns every column field
		/// right after creating the instance.
		/// </summary>
		public 通話明細内訳Ｆ03()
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
				// The equality check only skips redundant assignments. With no notifications, both
				// branches end with the field holding the new value.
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
		
		/// <summary>
		/// VarChar(50) is variable-length, so unlike the Char columns, values come back without
		/// trailing padding. The 50-character limit is enforced only by the database, not here.
		/// </summary>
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
		/// Decimal(3,0) holds whole numbers from -999 to 999, and a NOT NULL value type here
		/// defaults to 0 when unset.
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
				// Equal decimal values with different scales, such as 2m and 2.00m, compare equal,
				// so the second assignment is ignored.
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
		/// A nullable char maps the single-character column, and null stands for a database NULL.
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
		/// Decimal(1,0) fits only one digit, -9 through 9, and null is allowed.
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
		/// A value assigned with sub-millisecond detail is rounded when stored in SQL Server
		/// datetime, so the copy loaded later may not equal it.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新カウンタ", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> 更新カウンタ
		{
			get
			{
				return this._更新カウンタ;
			}
			set
			{
				// Lifted != treats a held null and an assigned null as equal, while a number
				// replacing null, or null replacing a number, always passes the check.
				if ((this._更新カウンタ != value))
				{
					this._更新カウンタ = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
