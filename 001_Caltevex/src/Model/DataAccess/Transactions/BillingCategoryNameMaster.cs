/*
 * Maps each row of NEBLT.請求分類名称Ｍ to an object through LINQ to SQL attributes, pairing the non-null
 * 請求分類 number with two optional VarChar(50) text columns and the shared audit columns.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求分類名称Ｍ")]
	public class BillingCategoryNameMaster
	{
		
		private decimal _請求分類;
		
		private string _大分類名称;
		
		private string _中分類名称;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		/// <summary>
		/// Queries build instances through this parameterless constructor and then fill the fields
		/// via Storage, so no property setter runs while rows load.
		/// </summary>
		public BillingCategoryNameMaster()
		{
		}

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
		/// VarChar(50) without NOT NULL: the property can be null, and text over 50 characters does
		/// not fit the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_大分類名称", DbType="VarChar(50)")]
		public string 大分類名称
		{
			get
			{
				return this._大分類名称;
			}
			set
			{
				// For strings != compares contents, not references, so assigning an equal string
				// held in a different object skips the write.
				if ((this._大分類名称 != value))
				{
					this._大分類名称 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_中分類名称", DbType="VarChar(50)")]
		public string 中分類名称
		{
			get
			{
				return this._中分類名称;
			}
			set
			{
				if ((this._中分類名称 != value))
				{
					this._中分類名称 = value;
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
		
		/// <summary>
		/// Name ties this English property to its Japanese column; properties without Name rely on
		/// their own name matching the column exactly, so renaming them breaks the mapping.
		/// </summary>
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
