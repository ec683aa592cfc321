/*
 * Maps each row of NEBLT.請求小分類名称Ｍ to an object through LINQ to SQL attributes, with 小分類コード as its
 * only non-null column. Unlike the other tables in this namespace, it holds 請求分類 as a nullable
 * decimal. It also maps a Char(1) column to a nullable char rather than a string.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求小分類名称Ｍ")]
	public class BillingSubcategoryNameMaster
	{
		
		private string _小分類コード;
		
		private string _請求名称;
		
		/// <summary>
		/// フィールド位置 and 表示順 are Decimal(3,0) columns without NOT NULL, so loaded values are whole
		/// numbers from -999 to 999, or null.
		/// </summary>
		private System.Nullable<decimal> _フィールド位置;
		
		private System.Nullable<decimal> _表示順;
		
		/// <summary>
		/// Held as char?, so a NULL column gives null and a one-character value gives that single
		/// char instead of a string.
		/// </summary>
		private System.Nullable<char> _グラフ集計区分;
		
		private System.Nullable<decimal> _請求分類;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public BillingSubcategoryNameMaster()
		{
		}

		/// <summary>
		/// Char(2) NOT NULL: a one-character code is stored and read back with one trailing space.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小分類コード", DbType="Char(2) NOT NULL", CanBeNull=false)]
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
					this._小分類コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求名称", DbType="VarChar(50)")]
		public string 請求名称
		{
			get
			{
				return this._請求名称;
			}
			set
			{
				if ((this._請求名称 != value))
				{
					this._請求名称 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_フィールド位置", DbType="Decimal(3,0)")]
		public System.Nullable<decimal> フィールド位置
		{
			get
			{
				return this._フィールド位置;
			}
			set
			{
				if ((this._フィールド位置 != value))
				{
					this._フィールド位置 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_表示順", DbType="Decimal(3,0)")]
		public System.Nullable<decimal> 表示順
		{
			get
			{
				return this._表示順;
			}
			set
			{
				if ((this._表示順 != value))
				{
					this._表示順 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(1) fits exactly one character and needs no padding, which lets the value map onto a
		/// single char.
		/// </summary>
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
					this._グラフ集計区分 = value;
				}
			}
		}
		
		/// <summary>
		/// Unlike the NOT NULL 請求分類 of the other tables, this column accepts NULL, so code that
		/// joins on it has to handle rows with no value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求分類", DbType="Decimal(3,0)")]
		public System.Nullable<decimal> 請求分類
		{
			get
			{
				return this._請求分類;
			}
			set
			{
				if ((this._請求分類 != value))
				{
					this._請求分類 = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="更新ユーザＩＤ", Storage="_更新ユーザＩＤ", DbType="Char(16)")]
		public string UpdateUserId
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="更新業務ＩＤ", Storage="_更新業務ＩＤ", DbType="Char(8)")]
		public string UpdateBusinessId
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
}
