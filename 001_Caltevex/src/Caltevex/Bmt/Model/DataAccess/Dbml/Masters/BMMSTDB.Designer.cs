#pragma warning disable 1591

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Masters
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="MSTDB")]
	public class BMMSTDBDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public BMMSTDBDataContext() : 
				base(global::Caltevex.Bmt.Model.Properties.Settings.Default.MSTDBConnectionString, mappingSource)
		{
		}
		public BMMSTDBDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		public BMMSTDBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		public BMMSTDBDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		public BMMSTDBDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<システム管理Ｍ> システム管理Ｍ
		{
			get
			{
				return this.GetTable<システム管理Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<利用用途Ｍ> 利用用途Ｍ
		{
			get
			{
				return this.GetTable<利用用途Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<ダイヤルイン税区分コードＭ> ダイヤルイン税区分コードＭ
		{
			get
			{
				return this.GetTable<ダイヤルイン税区分コードＭ>();
			}
		}
		
		public System.Data.Linq.Table<ドコモテーブルＭ> ドコモテーブルＭ
		{
			get
			{
				return this.GetTable<ドコモテーブルＭ>();
			}
		}
		
		public System.Data.Linq.Table<各種コードＭ> 各種コードＭ
		{
			get
			{
				return this.GetTable<各種コードＭ>();
			}
		}
		
		public System.Data.Linq.Table<請求小分類名称Ｍ> 請求小分類名称Ｍ
		{
			get
			{
				return this.GetTable<請求小分類名称Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<請求内訳分類コードＭ> 請求内訳分類コードＭ
		{
			get
			{
				return this.GetTable<請求内訳分類コードＭ>();
			}
		}
		
		public System.Data.Linq.Table<請求内訳分類外部情報Ｄ> 請求内訳分類外部情報Ｄ
		{
			get
			{
				return this.GetTable<請求内訳分類外部情報Ｄ>();
			}
		}
		
		public System.Data.Linq.Table<請求分類対コード表Ｍ> 請求分類対コード表Ｍ
		{
			get
			{
				return this.GetTable<請求分類対コード表Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<請求分類対マッピングＭ> 請求分類対マッピングＭ
		{
			get
			{
				return this.GetTable<請求分類対マッピングＭ>();
			}
		}
		
		public System.Data.Linq.Table<請求分類名称Ｍ> 請求分類名称Ｍ
		{
			get
			{
				return this.GetTable<請求分類名称Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<専用線内訳変換Ｍ> 専用線内訳変換Ｍ
		{
			get
			{
				return this.GetTable<専用線内訳変換Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<内訳コード１Ｍ> 内訳コード１Ｍ
		{
			get
			{
				return this.GetTable<内訳コード１Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<内訳コード２Ｍ> 内訳コード２Ｍ
		{
			get
			{
				return this.GetTable<内訳コード２Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<部課コード採番Ｍ> 部課コード採番Ｍ
		{
			get
			{
				return this.GetTable<部課コード採番Ｍ>();
			}
		}
		
		public System.Data.Linq.Table<利用会社コードＭ> 利用会社コードＭ
		{
			get
			{
				return this.GetTable<利用会社コードＭ>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.システム管理Ｍ")]
	public class システム管理Ｍ
	{
		private System.Nullable<decimal> _接続先DB;

		private System.Nullable<decimal> _データ更新フラグ;

		private string _参照ファイル名;

		private System.Nullable<decimal> _システム起動フラグ;

		private System.Nullable<System.DateTime> _更新日時;

		private string _更新ユーザＩＤ;

		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		public システム管理Ｍ()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_接続先DB", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 接続先DB
		{
			get
			{
				return this._接続先DB;
			}
			set
			{
				if ((this._接続先DB != value))
				{
					this._接続先DB = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ更新フラグ", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> データ更新フラグ
		{
			get
			{
				return this._データ更新フラグ;
			}
			set
			{
				if ((this._データ更新フラグ != value))
				{
					this._データ更新フラグ = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_参照ファイル名", DbType="VarChar(256)")]
		public string 参照ファイル名
		{
			get
			{
				return this._参照ファイル名;
			}
			set
			{
				if ((this._参照ファイル名 != value))
				{
					this._参照ファイル名 = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_システム起動フラグ", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> システム起動フラグ
		{
			get
			{
				return this._システム起動フラグ;
			}
			set
			{
				if ((this._システム起動フラグ != value))
				{
					this._システム起動フラグ = value;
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
				if ((this._更新カウンタ != value))
				{
					this._更新カウンタ = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
