/*
 * Maps rows of the NEBLT.通話明細Ｄ table for LINQ to SQL. It holds the same kind of call-detail
 * columns as the other classes here, minus 請求企業コード and 子番号集計区分. The DataContext populates and
 * reads the private fields named in each Storage setting, while callers use the public properties.
 * Each setter assigns only when the new value differs from the stored one. No notification is
 * raised, so the DataContext tracks edits by comparing objects with its own copy of each loaded
 * row.
 */
namespace Model.DataAccess.Transactions {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	
	/// <summary>
	/// The NEBLT schema prefix in Name puts it into the generated SQL, so queries target that
	/// schema explicitly.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.通話明細Ｄ")]
	public class 通話明細Ｄ
	{
		
		/// <summary>
		/// The database fills this directly through the Storage mapping. The 会社コード setter is not
		/// involved when rows load.
		/// </summary>
		private string _会社コード;
		
		private string _請求年月;
		
		/// <summary>
		/// A NOT NULL Char(1) column held as char, which stays '\0' on a new object until assigned.
		/// </summary>
		private char _請求郡;
		
		/// <summary>
		/// A non-nullable decimal starts at 0, matching a NOT NULL column, so an unassigned
		/// instance carries 0.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		private string _電話番号;
		
		private string _請求企業名;
		
		private string _通話月日;
		
		private string _通話開始時刻;
		
		private decimal _枝番;
		
		private string _通話先電話番号;
		
		private string _通話先地域名;
		
		private string _通話時間;
		
		private System.Nullable<decimal> _通話料金;
		
		private string _サービス区分;
		
		private string _通話元電話番号;
		
		private string _通話種別コード;
		
		private string _県名コード;
		
		private string _利用内訳コード;
		
		/// <summary>
		/// Nullable so that a NULL in the Decimal(4,0) column comes back as null rather than 0.
		/// </summary>
		private System.Nullable<decimal> _請求年度;
		
		private System.Nullable<decimal> _集計実施区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

		#region プロパティ

		/// <summary>
		/// Fields are declared in a different order than in the other call-detail classes. LINQ to
		/// SQL matches columns by name, so the order of members does not affect mapping.
		/// CanBeNull=false marks the Char(16) column as non-nullable, yet the string can still hold
		/// null in memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false)]
		public string 会社コード
		{
			get
			{
				return this._会社コード;
			}
			set
			{
				// String value equality decides whether to assign. Identical text is a no-op, but
				// "ABC" and the space-padded "ABC" read back from Char(16) count as different.
				if ((this._会社コード != value))
				{
					this._会社コード = value;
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
		/// The one-character database value is converted to char and back. No CanBeNull is needed
		/// because char cannot be null.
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
		/// Decimal(3,0) holds whole numbers up to 999 in magnitude. A larger or fractional C#
		/// decimal does not fit.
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
		
		/// <summary>
		/// Decimal(6,0) accepts whole numbers up to 999999 in magnitude.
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
		/// Decimal(20,6) stores six digits after the point and at most fourteen before it. For
		/// example, 1.0000001 needs a seventh fractional digit the column does not keep.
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
				// The comparison is lifted to decimal?. Null versus a value is a change, null
				// versus null is not, and scale is ignored, so 7.5m over a stored 7.50m is
				// skipped.
				if ((this._通話料金 != value))
				{
					this._通話料金 = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新日時", DbType="DateTime")]
		public System.Nullable<System.DateTime> 更新日時
		{
			get
			{
				return this._更新日時;
			}
			set
			{
				// DateTime equality compares ticks only. Assigning the same instant with a
				// different DateTimeKind is skipped, and the old Kind stays.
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
		/// Decimal(6,0) caps this at 999999. This class never changes it on its own.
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
		#endregion
		/// <summary>
		/// LINQ to SQL requires this public parameterless constructor to create an object for each
		/// materialized row.
		/// </summary>
		public 通話明細Ｄ()
		{
		}
	}
}
