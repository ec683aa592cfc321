/*
 * Maps each row of the NEBLT.請求内訳分類コードＭ table to an object through LINQ to SQL attributes, with
 * one private field per column and a property over it. Queries fill the fields directly through
 * each Storage setting, and the setters store a value only when it differs from the current one.
 * No change notification is raised.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	/// <summary>
	/// No column in this class sets IsPrimaryKey, so LINQ to SQL does not track changes to these
	/// objects and refuses to insert or delete them through SubmitChanges.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求内訳分類コードＭ")]
	public class BillingBreakdownCategoryCodeMaster
	{
		
		private decimal _請求分類;
		
		private string _小分類コード;
		
		private string _請求内訳コード;
		
		private string _利用内訳コード;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		/// <summary>
		/// LINQ to SQL calls this parameterless constructor when it materializes rows, so it has to
		/// stay public and take no arguments.
		/// </summary>
		public BillingBreakdownCategoryCodeMaster()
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
				// The comparison only skips a redundant write; no event or flag records that the
				// value changed.
				if ((this._請求分類 != value))
				{
					this._請求分類 = value;
				}
			}
		}
		
		/// <summary>
		/// Char(2) is fixed length, so SQL Server pads a one-character code with a trailing space,
		/// and the string read back then differs under != from the unpadded one.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="Char(3) NOT NULL", CanBeNull=false)]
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
