#pragma warning disable 1591

namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="TRANDB3")]
	public class BMTTranDB3DataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public BMTTranDB3DataContext() : 
				base(global::Caltevex.Bmt.Model.Properties.Settings.Default.TRANDB3ConnectionString, mappingSource)
		{
		}
		public BMTTranDB3DataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		public BMTTranDB3DataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		public BMTTranDB3DataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		public BMTTranDB3DataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		public System.Data.Linq.Table<番明中間Ｄ> 番明中間Ｄ
		{
			get
			{
				return this.GetTable<番明中間Ｄ>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.番明中間Ｄ")]
	public class 番明中間Ｄ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _会社コード;
		private string _請求年月;
		private char _請求郡;
		private decimal _マッピングＮｏ;
		private string _電話番号;
		private string _請求企業名;
		private string _利用内訳コード;
		private string _利用内訳名;
		private string _擬似内訳コード;
		private string _請求内訳;
		private decimal _枝番;
		private string _税区分名;
		private System.Nullable<decimal> _金額;
		private System.Nullable<decimal> _請求額;
		private System.Nullable<char> _減算不能区分;
		private string _内訳コード;
		private System.Nullable<char> _再掲表示;
		private System.Nullable<char> _会社別集計擬似内訳表示;
		private System.Nullable<char> _通話料表示;
		private System.Nullable<char> _消費税表示;
		private string _ソートキー;
		private System.Nullable<decimal> _請求分類;
		private System.Nullable<decimal> _請求年度;
		private System.Nullable<decimal> _集計実施区分;
		private string _小分類コード;
		private System.Nullable<char> _グラフ集計区分;
		private string _請求番号;
		private System.Nullable<System.DateTime> _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private System.Nullable<decimal> _更新カウンタ;

		public 番明中間Ｄ()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 会社コード
		{
			get
			{
				return this._会社コード;
			}
			set
			{
				if ((this._会社コード != value))
				{
					this.SendPropertyChanging();
					this._会社コード = value;
					this.SendPropertyChanged("会社コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求年月
		{
			get
			{
				return this._請求年月;
			}
			set
			{
				if ((this._請求年月 != value))
				{
					this.SendPropertyChanging();
					this._請求年月 = value;
					this.SendPropertyChanged("請求年月");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求郡", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 請求郡
		{
			get
			{
				return this._請求郡;
			}
			set
			{
				if ((this._請求郡 != value))
				{
					this.SendPropertyChanging();
					this._請求郡 = value;
					this.SendPropertyChanged("請求郡");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL", IsPrimaryKey=true)]
		public decimal マッピングＮｏ
		{
			get
			{
				return this._マッピングＮｏ;
			}
			set
			{
				if ((this._マッピングＮｏ != value))
				{
					this.SendPropertyChanging();
					this._マッピングＮｏ = value;
					this.SendPropertyChanged("マッピングＮｏ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 電話番号
		{
			get
			{
				return this._電話番号;
			}
			set
			{
				if ((this._電話番号 != value))
				{
					this.SendPropertyChanging();
					this._電話番号 = value;
					this.SendPropertyChanged("電話番号");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求企業名", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求企業名
		{
			get
			{
				return this._請求企業名;
			}
			set
			{
				if ((this._請求企業名 != value))
				{
					this.SendPropertyChanging();
					this._請求企業名 = value;
					this.SendPropertyChanged("請求企業名");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用内訳コード", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._利用内訳コード = value;
					this.SendPropertyChanged("利用内訳コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用内訳名", DbType="VarChar(50)")]
		public string 利用内訳名
		{
			get
			{
				return this._利用内訳名;
			}
			set
			{
				if ((this._利用内訳名 != value))
				{
					this.SendPropertyChanging();
					this._利用内訳名 = value;
					this.SendPropertyChanged("利用内訳名");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 擬似内訳コード
		{
			get
			{
				return this._擬似内訳コード;
			}
			set
			{
				if ((this._擬似内訳コード != value))
				{
					this.SendPropertyChanging();
					this._擬似内訳コード = value;
					this.SendPropertyChanged("擬似内訳コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳", DbType="VarChar(50)")]
		public string 請求内訳
		{
			get
			{
				return this._請求内訳;
			}
			set
			{
				if ((this._請求内訳 != value))
				{
					this.SendPropertyChanging();
					this._請求内訳 = value;
					this.SendPropertyChanged("請求内訳");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_枝番", DbType="Decimal(6,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 枝番
		{
			get
			{
				return this._枝番;
			}
			set
			{
				if ((this._枝番 != value))
				{
					this.SendPropertyChanging();
					this._枝番 = value;
					this.SendPropertyChanged("枝番");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_税区分名", DbType="VarChar(50)")]
		public string 税区分名
		{
			get
			{
				return this._税区分名;
			}
			set
			{
				if ((this._税区分名 != value))
				{
					this.SendPropertyChanging();
					this._税区分名 = value;
					this.SendPropertyChanged("税区分名");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_金額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 金額
		{
			get
			{
				return this._金額;
			}
			set
			{
				if ((this._金額 != value))
				{
					this.SendPropertyChanging();
					this._金額 = value;
					this.SendPropertyChanged("金額");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求額", DbType="Decimal(20,6)")]
		public System.Nullable<decimal> 請求額
		{
			get
			{
				return this._請求額;
			}
			set
			{
				if ((this._請求額 != value))
				{
					this.SendPropertyChanging();
					this._請求額 = value;
					this.SendPropertyChanged("請求額");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_減算不能区分", DbType="Char(1)")]
		public System.Nullable<char> 減算不能区分
		{
			get
			{
				return this._減算不能区分;
			}
			set
			{
				if ((this._減算不能区分 != value))
				{
					this.SendPropertyChanging();
					this._減算不能区分 = value;
					this.SendPropertyChanged("減算不能区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_内訳コード", DbType="Char(3)")]
		public string 内訳コード
		{
			get
			{
				return this._内訳コード;
			}
			set
			{
				if ((this._内訳コード != value))
				{
					this.SendPropertyChanging();
					this._内訳コード = value;
					this.SendPropertyChanged("内訳コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_再掲表示", DbType="Char(1)")]
		public System.Nullable<char> 再掲表示
		{
			get
			{
				return this._再掲表示;
			}
			set
			{
				if ((this._再掲表示 != value))
				{
					this.SendPropertyChanging();
					this._再掲表示 = value;
					this.SendPropertyChanged("再掲表示");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社別集計擬似内訳表示", DbType="Char(1)")]
		public System.Nullable<char> 会社別集計擬似内訳表示
		{
			get
			{
				return this._会社別集計擬似内訳表示;
			}
			set
			{
				if ((this._会社別集計擬似内訳表示 != value))
				{
					this.SendPropertyChanging();
					this._会社別集計擬似内訳表示 = value;
					this.SendPropertyChanged("会社別集計擬似内訳表示");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_通話料表示", DbType="Char(1)")]
		public System.Nullable<char> 通話料表示
		{
			get
			{
				return this._通話料表示;
			}
			set
			{
				if ((this._通話料表示 != value))
				{
					this.SendPropertyChanging();
					this._通話料表示 = value;
					this.SendPropertyChanged("通話料表示");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_消費税表示", DbType="Char(1)")]
		public System.Nullable<char> 消費税表示
		{
			get
			{
				return this._消費税表示;
			}
			set
			{
				if ((this._消費税表示 != value))
				{
					this.SendPropertyChanging();
					this._消費税表示 = value;
					this.SendPropertyChanged("消費税表示");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(16)")]
		public string ソートキー
		{
			get
			{
				return this._ソートキー;
			}
			set
			{
				if ((this._ソートキー != value))
				{
					this.SendPropertyChanging();
					this._ソートキー = value;
					this.SendPropertyChanged("ソートキー");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._請求分類 = value;
					this.SendPropertyChanged("請求分類");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年度", DbType="Decimal(4,0)")]
		public System.Nullable<decimal> 請求年度
		{
			get
			{
				return this._請求年度;
			}
			set
			{
				if ((this._請求年度 != value))
				{
					this.SendPropertyChanging();
					this._請求年度 = value;
					this.SendPropertyChanged("請求年度");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_集計実施区分", DbType="Decimal(1,0)")]
		public System.Nullable<decimal> 集計実施区分
		{
			get
			{
				return this._集計実施区分;
			}
			set
			{
				if ((this._集計実施区分 != value))
				{
					this.SendPropertyChanging();
					this._集計実施区分 = value;
					this.SendPropertyChanged("集計実施区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小分類コード", DbType="Char(2)")]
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
					this.SendPropertyChanging();
					this._小分類コード = value;
					this.SendPropertyChanged("小分類コード");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._グラフ集計区分 = value;
					this.SendPropertyChanged("グラフ集計区分");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求番号", DbType="Char(16)")]
		public string 請求番号
		{
			get
			{
				return this._請求番号;
			}
			set
			{
				if ((this._請求番号 != value))
				{
					this.SendPropertyChanging();
					this._請求番号 = value;
					this.SendPropertyChanged("請求番号");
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
					this.SendPropertyChanging();
					this._更新日時 = value;
					this.SendPropertyChanged("更新日時");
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
					this.SendPropertyChanging();
					this._更新ユーザＩＤ = value;
					this.SendPropertyChanged("更新ユーザＩＤ");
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
					this.SendPropertyChanging();
					this._更新業務ＩＤ = value;
					this.SendPropertyChanged("更新業務ＩＤ");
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
					this.SendPropertyChanging();
					this._更新カウンタ = value;
					this.SendPropertyChanged("更新カウンタ");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				 this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
