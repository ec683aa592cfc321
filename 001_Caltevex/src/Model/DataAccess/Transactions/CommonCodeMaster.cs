/*
 * Maps each row of NEBLT.各種コードＭ to an object through LINQ to SQL attributes, pairing a Char(8)
 * テーブル区分コード and a VarChar(4) コード with up to three name columns and the shared audit columns. Only
 * the first name column is mandatory. The second and third name columns and all audit columns
 * accept NULL.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.各種コードＭ")]
	public class CommonCodeMaster
	{
		
		private string _テーブル区分コード;
		
		private string _コード;
		
		private string _コード名称１;
		
		private string _コード名称２;

		private string _コード名称３;

		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public CommonCodeMaster()
		{
		}

		/// <summary>
		/// Char(8) pads shorter values with trailing spaces, while コード below is VarChar and keeps
		/// its stored length. The two therefore behave differently when compared with unpadded
		/// strings.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_テーブル区分コード", DbType="Char(8) NOT NULL", CanBeNull=false)]
		public string テーブル区分コード
		{
			get
			{
				return this._テーブル区分コード;
			}
			set
			{
				if ((this._テーブル区分コード != value))
				{
					this._テーブル区分コード = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_コード", DbType="VarChar(4) NOT NULL", CanBeNull=false)]
		public string コード
		{
			get
			{
				return this._コード;
			}
			set
			{
				if ((this._コード != value))
				{
					this._コード = value;
				}
			}
		}
		
		/// <summary>
		/// CodeName1 is NOT NULL and allows 24 characters, while CodeName2 and CodeName3 are
		/// nullable and allow only 22.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="コード名称１", Storage="_コード名称１", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
		public string CodeName1
		{
			get
			{
				return this._コード名称１;
			}
			set
			{
				if ((this._コード名称１ != value))
				{
					this._コード名称１ = value;
				}
			}
		}
		
		/// <summary>
		/// Name links this property to column コード名称２; without it LINQ to SQL would use the property
		/// name as the column name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="コード名称２", Storage="_コード名称２", DbType="VarChar(22)")]
		public string CodeName2
		{
			get
			{
				return this._コード名称２;
			}
			set
			{
				if ((this._コード名称２ != value))
				{
					this._コード名称２ = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="コード名称３", Storage="_コード名称３", DbType="VarChar(22)")]
		public string CodeName3
		{
			get
			{
				return this._コード名称３;
			}
			set
			{
				if ((this._コード名称３ != value))
				{
					this._コード名称３ = value;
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
		/// The setter compares lifted nullable values, so changing 5 to null or null to 5 stores
		/// the new value, while null to null leaves the field untouched.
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
