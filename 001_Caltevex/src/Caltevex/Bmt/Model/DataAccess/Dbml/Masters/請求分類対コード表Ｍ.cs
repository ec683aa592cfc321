/*
 * Maps one row of NEBLT.請求分類対コード表Ｍ for LINQ to SQL. It pairs the decimal key 請求分類 with three text
 * columns, ファイル名, テーブル名称 and サービス区分コード, plus the update-audit columns. When a row is read, LINQ to
 * SQL fills the private fields named in each Storage value, so loads raise no events. Assignments
 * through the properties run the sequence that change tracking relies on: compare, notify, write,
 * notify.
 */
#pragma warning disable 1591

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Masters
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求分類対コード表Ｍ")]
	public class 請求分類対コード表Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _請求分類;

		private string _ファイル名;

		private string _テーブル名称;

		private string _サービス区分コード;

		private System.Nullable<System.DateTime> _更新日時;

		private string _更新ユーザＩＤ;

		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		#region コンストラクター
    public 請求分類対コード表Ｍ()
    {
    }
		#endregion

    #region プロパティ
		/// <summary>
		/// This is the only key column. A decimal cannot be null, so a row created with new and
		/// never assigned carries the key 0.
		/// </summary>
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
		
		/// <summary>
		/// VarChar(50) columns such as this one and テーブル名称 accept null, which is also their value
		/// right after construction.
		/// </summary>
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
					this.SendPropertyChanging();
					this._ファイル名 = value;
					this.SendPropertyChanged("ファイル名");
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
					this.SendPropertyChanging();
					this._テーブル名称 = value;
					this.SendPropertyChanged("テーブル名称");
				}
			}
		}
		
		/// <summary>
		/// Char(8) is a fixed-length column, the same width as 更新業務ＩＤ.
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
					this.SendPropertyChanging();
					this._サービス区分コード = value;
					this.SendPropertyChanged("サービス区分コード");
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
		
		/// <summary>
		/// This is a nullable decimal of up to six digits. Setting the same number again, even
		/// written as 3.00 against a stored 3, raises nothing because decimal equality ignores
		/// scale.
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
					this.SendPropertyChanging();
					this._更新カウンタ = value;
					this.SendPropertyChanged("更新カウンタ");
				}
			}
		}
    #endregion

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Both notify methods are protected virtual, so a subclass can override how notices are
		/// raised. Every setter in this class routes through them.
		/// </summary>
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
