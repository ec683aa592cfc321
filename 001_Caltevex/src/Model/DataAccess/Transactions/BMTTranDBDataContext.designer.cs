#pragma warning disable 1591

namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="TRANDB1")]
	public partial class BMTTranDBDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public BMTTranDBDataContext() : 
				base(global::Caltevex.Bmt.Model.Properties.Settings.Default.TRANDB1ConnectionString, mappingSource)
		{
		}

        public BMTTranDBDataContext(string connection) :
                base(connection, mappingSource)
        {
        }

        public BMTTranDBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public BMTTranDBDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public BMTTranDBDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
        #region テーブル定義

        public System.Data.Linq.Table<ホスト課金Ｄ> ホスト課金Ｄ
		{
			get
			{
				return this.GetTable<ホスト課金Ｄ>();
			}
		}
		
		public System.Data.Linq.Table<利用料金内訳Ｆ> 利用料金内訳Ｆ
		{
			get
			{
				return this.GetTable<利用料金内訳Ｆ>();
			}
		}
		
		public System.Data.Linq.Table<会社別利用料金Ｆ> 会社別利用料金Ｆ
		{
			get
			{
				return this.GetTable<会社別利用料金Ｆ>();
			}
		}
		
		public System.Data.Linq.Table<割引額表示Ｆ> 割引額表示Ｆ
		{
			get
			{
				return this.GetTable<割引額表示Ｆ>();
			}
		}
		
		public System.Data.Linq.Table<取込管理Ｄ> 取込管理Ｄ
		{
			get
			{
				return this.GetTable<取込管理Ｄ>();
			}
		}
		
		public System.Data.Linq.Table<番号明細Ｄ> 番号明細Ｄ
		{
			get
			{
				return this.GetTable<番号明細Ｄ>();
			}
		}
		
		public System.Data.Linq.Table<部課回線情報リンクＦ> 部課回線情報リンクＦ
		{
			get
			{
				return this.GetTable<部課回線情報リンクＦ>();
			}
		}
		
		public System.Data.Linq.Table<部課情報Ｆ> 部課情報Ｆ
		{
			get
			{
				return this.GetTable<部課情報Ｆ>();
			}
		}
		
		public System.Data.Linq.Table<部課情報リンクＦ> 部課情報リンクＦ
		{
			get
			{
				return this.GetTable<部課情報リンクＦ>();
			}
		}
		
		public System.Data.Linq.Table<明細按分Ｄ> 明細按分Ｄ
		{
			get
			{
				return this.GetTable<明細按分Ｄ>();
			}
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
		
		public System.Data.Linq.Table<CommonCodeMaster> 各種コードＭ
		{
			get
			{
				return this.GetTable<CommonCodeMaster>();
			}
		}
		
		public System.Data.Linq.Table<BillingSubcategoryNameMaster> 請求小分類名称Ｍ
		{
			get
			{
				return this.GetTable<BillingSubcategoryNameMaster>();
			}
		}
		
		public System.Data.Linq.Table<BillingBreakdownCategoryCodeMaster> 請求内訳分類コードＭ
		{
			get
			{
				return this.GetTable<BillingBreakdownCategoryCodeMaster>();
			}
		}
		
		public System.Data.Linq.Table<BillingBreakdownExternalInfoDetail> 請求内訳分類外部情報Ｄ
		{
			get
			{
				return this.GetTable<BillingBreakdownExternalInfoDetail>();
			}
		}
		
		public System.Data.Linq.Table<BillingCategoryCodeTableMaster> 請求分類対コード表Ｍ
		{
			get
			{
				return this.GetTable<BillingCategoryCodeTableMaster>();
			}
		}
		
		public System.Data.Linq.Table<BillingCategoryMappingMaster> 請求分類対マッピングＭ
		{
			get
			{
				return this.GetTable<BillingCategoryMappingMaster>();
			}
		}
		
		public System.Data.Linq.Table<BillingCategoryNameMaster> 請求分類名称Ｍ
		{
			get
			{
				return this.GetTable<BillingCategoryNameMaster>();
			}
		}
		
		public System.Data.Linq.Table<通話明細Ｄ> 通話明細Ｄ
		{
			get
			{
				return this.GetTable<通話明細Ｄ>();
			}
		}
		
		public System.Data.Linq.Table<通話明細内訳Ｆ> 通話明細内訳Ｆ
		{
			get
			{
				return this.GetTable<通話明細内訳Ｆ>();
			}
		}

        public System.Data.Linq.Table<通話明細内訳Ｆ01> 通話明細内訳Ｆ01
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ01>();
            }
        }
        
        public System.Data.Linq.Table<通話明細内訳Ｆ02> 通話明細内訳Ｆ02
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ02>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ03> 通話明細内訳Ｆ03
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ03>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ04> 通話明細内訳Ｆ04
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ04>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ05> 通話明細内訳Ｆ05
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ05>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ06> 通話明細内訳Ｆ06
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ06>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ07> 通話明細内訳Ｆ07
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ07>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ08> 通話明細内訳Ｆ08
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ08>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ09> 通話明細内訳Ｆ09
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ09>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ10> 通話明細内訳Ｆ10
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ10>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ11> 通話明細内訳Ｆ11
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ11>();
            }
        }

        public System.Data.Linq.Table<通話明細内訳Ｆ12> 通話明細内訳Ｆ12
        {
            get
            {
                return this.GetTable<通話明細内訳Ｆ12>();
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

        #endregion 
    }
}
#pragma warning restore 1591
