#pragma warning disable 1591

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Masters
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.利用用途Ｍ")]
	public class 利用用途Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _利用用途;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public 利用用途Ｍ() { }
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用用途", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 利用用途
		{
			get
			{
				return this._利用用途;
			}
			set
			{
				if ((this._利用用途 != value))
				{
					this.SendPropertyChanging();
					this._利用用途 = value;
					this.SendPropertyChanged("利用用途");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ダイヤルイン税区分コードＭ")]
	public class ダイヤルイン税区分コードＭ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _擬似内訳コード;
		
		private string _税区分コード;
		
		private string _請求内訳コード;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public ダイヤルイン税区分コードＭ() { }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_税区分コード", DbType="Char(2)")]
		public string 税区分コード
		{
			get
			{
				return this._税区分コード;
			}
			set
			{
				if ((this._税区分コード != value))
				{
					this.SendPropertyChanging();
					this._税区分コード = value;
					this.SendPropertyChanged("税区分コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="Char(3)")]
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
					this.SendPropertyChanging();
					this._請求内訳コード = value;
					this.SendPropertyChanged("請求内訳コード");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ドコモテーブルＭ")]
	public class ドコモテーブルＭ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _種目コード;
		
		private string _種目名;
		
		private string _税区分;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public ドコモテーブルＭ() { }
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_種目コード", DbType="VarChar(3) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 種目コード
		{
			get
			{
				return this._種目コード;
			}
			set
			{
				if ((this._種目コード != value))
				{
					this.SendPropertyChanging();
					this._種目コード = value;
					this.SendPropertyChanged("種目コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_種目名", DbType="VarChar(50)")]
		public string 種目名
		{
			get
			{
				return this._種目名;
			}
			set
			{
				if ((this._種目名 != value))
				{
					this.SendPropertyChanging();
					this._種目名 = value;
					this.SendPropertyChanged("種目名");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_税区分", DbType="VarChar(30)")]
		public string 税区分
		{
			get
			{
				return this._税区分;
			}
			set
			{
				if ((this._税区分 != value))
				{
					this.SendPropertyChanging();
					this._税区分 = value;
					this.SendPropertyChanged("税区分");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.各種コードＭ")]
	public class 各種コードＭ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _テーブル区分コード;
		
		private string _コード;
		
		private string _コード名称１;
		
		private string _コード名称２;
		
		private string _コード名称３;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public 各種コードＭ() { }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_テーブル区分コード", DbType="Char(8) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._テーブル区分コード = value;
					this.SendPropertyChanged("テーブル区分コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_コード", DbType="VarChar(4) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._コード = value;
					this.SendPropertyChanged("コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_コード名称１", DbType="VarChar(24) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string コード名称１
		{
			get
			{
				return this._コード名称１;
			}
			set
			{
				if ((this._コード名称１ != value))
				{
					this.SendPropertyChanging();
					this._コード名称１ = value;
					this.SendPropertyChanged("コード名称１");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_コード名称２", DbType="VarChar(22)")]
		public string コード名称２
		{
			get
			{
				return this._コード名称２;
			}
			set
			{
				if ((this._コード名称２ != value))
				{
					this.SendPropertyChanging();
					this._コード名称２ = value;
					this.SendPropertyChanged("コード名称２");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_コード名称３", DbType="VarChar(22)")]
		public string コード名称３
		{
			get
			{
				return this._コード名称３;
			}
			set
			{
				if ((this._コード名称３ != value))
				{
					this.SendPropertyChanging();
					this._コード名称３ = value;
					this.SendPropertyChanged("コード名称３");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求小分類名称Ｍ")]
	public class 請求小分類名称Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _小分類コード;
		
		private string _請求名称;
		
		private System.Nullable<decimal> _フィールド位置;
		
		private System.Nullable<decimal> _表示順;
		
		private System.Nullable<char> _グラフ集計区分;
		
		private System.Nullable<decimal> _請求分類;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public 請求小分類名称Ｍ() { }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小分類コード", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求名称", DbType="VarChar(50)")]
		public string 請求名称
		{
			get
			{
				return this._請求名称;
			}
			set
			{
				if ((this._請求名称 != value))
				{
					this.SendPropertyChanging();
					this._請求名称 = value;
					this.SendPropertyChanged("請求名称");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_フィールド位置", DbType="Decimal(3,0)")]
		public System.Nullable<decimal> フィールド位置
		{
			get
			{
				return this._フィールド位置;
			}
			set
			{
				if ((this._フィールド位置 != value))
				{
					this.SendPropertyChanging();
					this._フィールド位置 = value;
					this.SendPropertyChanged("フィールド位置");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_表示順", DbType="Decimal(3,0)")]
		public System.Nullable<decimal> 表示順
		{
			get
			{
				return this._表示順;
			}
			set
			{
				if ((this._表示順 != value))
				{
					this.SendPropertyChanging();
					this._表示順 = value;
					this.SendPropertyChanged("表示順");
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求内訳分類コードＭ")]
	public class 請求内訳分類コードＭ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _請求分類;
		
		private string _小分類コード;
		
		private string _請求内訳コード;
		
		private string _利用内訳コード;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;

        public 請求内訳分類コードＭ() { }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求分類", DbType="Decimal(3,0) NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._請求分類 = value;
					this.SendPropertyChanged("請求分類");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_小分類コード", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="Char(3) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._請求内訳コード = value;
					this.SendPropertyChanged("請求内訳コード");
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
