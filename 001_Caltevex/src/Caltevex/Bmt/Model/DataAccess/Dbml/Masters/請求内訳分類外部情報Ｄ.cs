/*
 * Maps one row of NEBLT.請求内訳分類外部情報Ｄ for LINQ to SQL. A row is identified by a five-part key: the
 * decimal 請求分類 plus the strings 小分類コード, 請求内訳コード, 利用内訳コード and 再作成フラグ. 除きフラグ and the four
 * update-audit columns sit outside the key. Each setter compares the assigned value with the
 * stored field. Only on a real change does it raise PropertyChanging, write the field and raise
 * PropertyChanged, and this is how a change-tracking context notices edits.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.請求内訳分類外部情報Ｄ")]
	public class 請求内訳分類外部情報Ｄ : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// Shared by all instances, so PropertyChanging notices from this class carry this nameless
		/// args object rather than the name of the column about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _請求分類;

		private string _小分類コード;

		private string _除きフラグ;

		private string _請求内訳コード;

		private string _利用内訳コード;

		private string _再作成フラグ;

		private System.Nullable<System.DateTime> _更新日時;

		private string _更新ユーザＩＤ;

		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		#region コンストラクター
    public 請求内訳分類外部情報Ｄ()
    {
    }
		#endregion

    #region プロパティ
    /// <summary>
    /// Uses the short Column alias of the same ColumnAttribute that the other properties spell out
    /// in full, so this mapping works the same way as theirs.
    /// </summary>
    [Column(Storage = "_請求分類", DbType = "Decimal(3,0) NOT NULL", IsPrimaryKey = true)]
    public decimal 請求分類
    {
      get
      {
        return this._請求分類;
      }
      set
      {
        if (this._請求分類 != value)
        {
          this.SendPropertyChanging();
          this._請求分類 = value;
          this.SendPropertyChanged("請求分類");
        }
      }
    }

		/// <summary>
		/// Every string key part is marked NOT NULL with CanBeNull=false, but a newly constructed
		/// instance leaves all its strings null. Each key string must therefore be assigned before
		/// the row is inserted.
		/// </summary>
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
		
		/// <summary>
		/// 除きフラグ is the only code column here that is nullable and outside the key, and its type
		/// allows at most one character.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_除きフラグ", DbType="VarChar(1)")]
		public string 除きフラグ
		{
			get
			{
				return this._除きフラグ;
			}
			set
			{
				if ((this._除きフラグ != value))
				{
					this.SendPropertyChanging();
					this._除きフラグ = value;
					this.SendPropertyChanged("除きフラグ");
				}
			}
		}

		/// <summary>
		/// At VarChar(62) this is the widest key part, and unlike the Char key parts it is variable
		/// length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求内訳コード", DbType="VarChar(62) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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

		/// <summary>
		/// This column is part of the key and is Char(2) NOT NULL. Two rows may therefore agree on
		/// the other four key parts and differ only in this two-character value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_再作成フラグ", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 再作成フラグ
		{
			get
			{
				return this._再作成フラグ;
			}
			set
			{
				if ((this._再作成フラグ != value))
				{
					this.SendPropertyChanging();
					this._再作成フラグ = value;
					this.SendPropertyChanged("再作成フラグ");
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
				// The comparison on nullable values is lifted: null against null compares equal
				// and raises nothing. Null against any date, or a date against null, counts as a
				// change.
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
    #endregion

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Handlers run synchronously inside the setter, before the field is overwritten.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a fresh args object on each call, carrying the literal name passed by the setter,
		/// unlike the shared args used for the changing notice.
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
