/*
 * Maps one row of NEBLT.請求分類名称Ｍ for LINQ to SQL. The row is keyed by the single decimal 請求分類 and
 * holds two VarChar(50) name columns plus the update-audit columns. Values that are loaded go
 * straight into the Storage fields. Property setters announce an edit with a PropertyChanging and
 * PropertyChanged pair only when the assigned value differs from the current one.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求分類名称Ｍ")]
	public class 請求分類名称Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _請求分類;

		private string _大分類名称;

		private string _中分類名称;

		private System.Nullable<System.DateTime> _更新日時;

		private string _更新ユーザＩＤ;

		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		#region コンストラクター
    public 請求分類名称Ｍ()
    {
    }
		#endregion

    #region プロパティ
		/// <summary>
		/// 請求分類 has the same Decimal(3,0) type and sole-key role here as in the other 請求分類 tables
		/// in this folder. Values reach at most 999, and a fresh instance holds 0.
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
		/// This column is nullable. The string != used in the setter is ordinal and case-sensitive,
		/// so changing only the letter case still counts as a change and raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_大分類名称", DbType="VarChar(50)")]
		public string 大分類名称
		{
			get
			{
				return this._大分類名称;
			}
			set
			{
				if ((this._大分類名称 != value))
				{
					this.SendPropertyChanging();
					this._大分類名称 = value;
					this.SendPropertyChanged("大分類名称");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_中分類名称", DbType="VarChar(50)")]
		public string 中分類名称
		{
			get
			{
				return this._中分類名称;
			}
			set
			{
				if ((this._中分類名称 != value))
				{
					this.SendPropertyChanging();
					this._中分類名称 = value;
					this.SendPropertyChanged("中分類名称");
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
		/// Decimal(6,0) allows whole counts up to 999999. The field starts null, so setting it to 0
		/// raises both events, because the lifted comparison null != 0 is true.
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
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The setters pass their property names as string literals. Renaming a property without
		/// updating its literal would leave listeners receiving the old name.
		/// </summary>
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
