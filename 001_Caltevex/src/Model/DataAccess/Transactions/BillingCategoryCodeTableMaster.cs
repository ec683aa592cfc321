/*
 * Maps each row of NEBLT.請求分類対コード表Ｍ to an object through LINQ to SQL attributes, with one private
 * field and one property per column. Every column except 請求分類 accepts NULL, so all the string
 * properties and the nullable audit values can come back null.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求分類対コード表Ｍ")]
	public class BillingCategoryCodeTableMaster
	{
		
		/// <summary>
		/// Plain decimal, not nullable, because the mapped column is NOT NULL; LINQ to SQL cannot
		/// put a NULL from the database into this field.
		/// </summary>
		private decimal _請求分類;
		
		private string _ファイル名;
		
		private string _テーブル名称;
		
		private string _サービス区分コード;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public BillingCategoryCodeTableMaster()
		{
		}

		/// <summary>
		/// Storage names the private field, so LINQ to SQL writes query results straight into it
		/// and bypasses this setter.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ファイル名", DbType="VarChar(50)")]
		public string ファイル名
		{
			get
			{
				return this._ファイル名;
			}
			set
			{
				if ((this._ファイル名 != value))
				{
					this._ファイル名 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_テーブル名称", DbType="VarChar(50)")]
		public string テーブル名称
		{
			get
			{
				return this._テーブル名称;
			}
			set
			{
				if ((this._テーブル名称 != value))
				{
					this._テーブル名称 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(8) pads shorter codes with trailing spaces, so a six-character code reads back
		/// eight characters long.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス区分コード", DbType="Char(8)")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_更新日時", DbType="DateTime")]
		public System.Nullable<System.DateTime> 更新日時
		{
			get
			{
				return this._更新日時;
			}
			set
			{
				// The nullable != is lifted: null compared with a date counts as different and
				// triggers the write, while null compared with null does not.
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
