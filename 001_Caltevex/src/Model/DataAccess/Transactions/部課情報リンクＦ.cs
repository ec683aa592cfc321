/*
 * Maps rows of NEBLT.部課情報リンクＦ to objects for LINQ to SQL, keyed by the four columns 上位部課レベル,
 * 上位部課コード, 部課コード and 年月, so rows of this type can be inserted, updated and deleted as well as
 * queried. When a value differs, each setter raises PropertyChanging, assigns the value, then
 * raises PropertyChanged. This lets a DataContext record original values and track only the
 * objects that changed.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.部課情報リンクＦ")]
	public class 部課情報リンクＦ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single instance with an empty property name is shared across all objects and every
		/// PropertyChanging call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private decimal _上位部課レベル;
		private string _上位部課コード;
		private string _部課コード;
		private string _年月;
		private decimal? _表示順;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public 部課情報リンクＦ()
		{
		}

		/// <summary>
		/// Decimal(2,0) NOT NULL maps to non-nullable decimal, so it holds whole numbers from -99
		/// to 99 and is 0 in a new object until set.
		/// </summary>
		[Column(Storage="_上位部課レベル", DbType="Decimal(2,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 上位部課レベル
		{
			get
			{
				return this._上位部課レベル;
			}
			set
			{
				if ((this._上位部課レベル != value))
				{
					// Raised before the assignment so a tracking DataContext can keep the original
					// key. LINQ to SQL refuses, at SubmitChanges, a change to any of the four key
					// values on a tracked object.
					this.SendPropertyChanging();
					this._上位部課レベル = value;
					this.SendPropertyChanged("上位部課レベル");
				}
			}
		}
		
		[Column(Storage="_上位部課コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 上位部課コード
		{
			get
			{
				return this._上位部課コード;
			}
			set
			{
				if ((this._上位部課コード != value))
				{
					this.SendPropertyChanging();
					this._上位部課コード = value;
					this.SendPropertyChanged("上位部課コード");
				}
			}
		}
		
		[Column(Storage="_部課コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 部課コード
		{
			get
			{
				return this._部課コード;
			}
			set
			{
				if ((this._部課コード != value))
				{
					this.SendPropertyChanging();
					this._部課コード = value;
					this.SendPropertyChanged("部課コード");
				}
			}
		}
		
		/// <summary>
		/// Char(6) is fixed width, so a value shorter than six characters comes back padded with
		/// trailing spaces.
		/// </summary>
		[Column(Storage="_年月", DbType="Char(6) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 年月
		{
			get
			{
				return this._年月;
			}
			set
			{
				if ((this._年月 != value))
				{
					this.SendPropertyChanging();
					this._年月 = value;
					this.SendPropertyChanged("年月");
				}
			}
		}
		
		/// <summary>
		/// Decimal(8,0) holds whole numbers of up to eight digits, and null is allowed.
		/// </summary>
		[Column(Storage="_表示順", DbType="Decimal(8,0)")]
		public decimal? 表示順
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
		
		[Column(Storage="_更新日時", DbType="DateTime")]
		public System.DateTime? 更新日時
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
		
		[Column(Storage="_更新ユーザＩＤ", DbType="Char(16)")]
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
		
		[Column(Storage="_更新業務ＩＤ", DbType="Char(8)")]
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
		/// This is a plain column with default update checking, so LINQ to SQL does not increment
		/// it. Any counting has to set it explicitly.
		/// </summary>
		[Column(Storage="_更新カウンタ", DbType="Decimal(6,0)")]
		public decimal? 更新カウンタ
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
