/*
 * Maps each row of NEBLT.請求分類対マッピングＭ to an object through LINQ to SQL attributes, holding two
 * non-null Decimal(3,0) numbers plus the four audit columns that the other tables in this
 * namespace also carry.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求分類対マッピングＭ")]
	public class BillingCategoryMappingMaster
	{
		
		private decimal _請求分類;
		
		private decimal _マッピングＮｏ;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public BillingCategoryMappingMaster()
		{
		}

		/// <summary>
		/// Both number columns here are Decimal(3,0), so each holds whole values between -999 and
		/// 999.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求分類", DbType="Decimal(3,0) NOT NULL")]
		public decimal 請求分類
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
		
		/// <summary>
		/// Name is needed because the property name differs from the column name; without it LINQ
		/// to SQL would look for a column called MappingNo.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="マッピングＮｏ", Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL")]
		public decimal MappingNo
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
		
		/// <summary>
		/// Char(16) pads shorter IDs with trailing spaces, so a non-null value reads back 16
		/// characters long.
		/// </summary>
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

		/// <summary>
		/// The column is nullable Decimal(6,0), so this is null when the stored value is NULL and
		/// otherwise a whole number up to 999999 in magnitude.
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
