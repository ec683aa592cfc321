using Caltevex.Bmt.Model.DataAccess.Entity;
#pragma warning disable 1591

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Work {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;
	
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="WKDB")]
	public partial class BMWKDBDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region 拡張ポイント
    partial void OnCreated();
    #endregion
		
		public BMWKDBDataContext() : 
				base(global::Caltevex.Bmt.Model.Properties.Settings.Default.WKDBConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public BMWKDBDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public BMWKDBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public BMWKDBDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public BMWKDBDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<ファイル読込ワークＤ> ファイル読込ワークＤ
		{
			get
			{
				return this.GetTable<ファイル読込ワークＤ>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="NEBLT.ESPRTL_V2")]
		public int ESPRTL_V2([global::System.Data.Linq.Mapping.ParameterAttribute(Name="WK年月", DbType="Int")] System.Nullable<int> wK年月, [global::System.Data.Linq.Mapping.ParameterAttribute(Name="WK終了年月", DbType="Int")] System.Nullable<int> wK終了年月, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Char(8)")] string 更新業務ＩＤ)
		{
			return ((int)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), wK年月, wK終了年月, 更新業務ＩＤ).ReturnValue));
		}
	}
}
#pragma warning restore 1591
