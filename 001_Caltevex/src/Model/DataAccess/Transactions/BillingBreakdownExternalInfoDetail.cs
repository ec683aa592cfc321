/*
 * Maps each row of NEBLT.請求内訳分類外部情報Ｄ to an object through LINQ to SQL attributes, pairing every
 * column with a private field and a property. It carries the same 請求分類, 小分類コード and 利用内訳コード columns
 * as BillingBreakdownCategoryCodeMaster, but holds 請求内訳コード as VarChar(62) instead of Char(3) and
 * adds two flag columns. Queries fill the fields directly through Storage, and the setters assign
 * only when the value differs.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求内訳分類外部情報Ｄ")]
	public class BillingBreakdownExternalInfoDetail
	{
		
		private decimal _請求分類;
		
		private string _小分類コード;
		
		private string _除きフラグ;
		
		private string _請求内訳コード;
		
		private string _利用内訳コード;
		
		private string _再作成フラグ;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public BillingBreakdownExternalInfoDetail()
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
		
		/// <summary>
		/// VarChar(1) without NOT NULL, so this property can be null, unlike 再作成フラグ, whose mapping
		/// forbids null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_除きフラグ", DbType="VarChar(1)")]
		public string 除きフラグ
		{
			get
			{
				return this._除きフラグ;
			}
			set
			{
				if ((this._除きフラグ != value))
				{
					this._除きフラグ = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar keeps the length as stored, so no trailing spaces are added as with the Char
		/// columns, and text longer than 62 characters does not fit the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="VarChar(62) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用内訳コード", DbType="Char(2) NOT NULL", CanBeNull=false)]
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
		/// The column is NOT NULL, so a row needs a value here before it is written, and a
		/// one-character flag comes back padded with one trailing space because the type is
		/// Char(2).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_再作成フラグ", DbType="Char(2) NOT NULL", CanBeNull=false)]
		public string 再作成フラグ
		{
			get
			{
				return this._再作成フラグ;
			}
			set
			{
				if ((this._再作成フラグ != value))
				{
					this._再作成フラグ = value;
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

		/// <summary>
		/// Decimal(6,0) allows whole numbers up to 999999 in magnitude, and the property is null
		/// whenever the column is NULL.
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
