/*
 * Maps rows of NEBLT.明細按分Ｄ to objects that LINQ to SQL can query, insert, update and delete,
 * because eight columns together form the primary key. Each setter compares the new value with its
 * field. Only when they differ does it raise PropertyChanging, store the value, and then raise
 * PropertyChanged with the property name. A DataContext subscribes to these events to learn which
 * tracked objects changed. Writing to the private fields directly skips the events, so LINQ to SQL
 * does not see or submit that change.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.明細按分Ｄ")]
	public class 明細按分Ｄ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so raising the event allocates nothing. Listeners are not told which property is
		/// about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private string _請求年月;
		private string _電話番号;
		private string _通話元電話番号;
		/// <summary>
		/// These three key fields are non-nullable char, so in a new object they hold '\0' until
		/// assigned.
		/// </summary>
		private char _通話大種別コード;
		private char _割引額区分;
		private char _割引額按分種類;
		private string _利用内訳コード;
		private string _利用内訳名;
		private string _請求企業名;
		private string _請求内訳;
		private string _ソートキー;
		private decimal? _通話料金;
		private decimal? _按分比率;
		private decimal? _演算対象金額;
		private decimal? _算出通話料;
		private decimal? _請求年度;
		private decimal? _子番号集計フラグ;
		private char? _請求会社コード;
		private string _請求番号;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public 明細按分Ｄ()
		{
		}

		/// <summary>
		/// Eight properties carry IsPrimaryKey, and together they identify one row. The DataContext
		/// uses them to match loaded rows to tracked objects. At SubmitChanges, LINQ to SQL rejects
		/// a change to any of them on an object it already tracks.
		/// </summary>
		[Column(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					// PropertyChanging must come before the assignment so the DataContext can copy
					// the original values while they are still in place. PropertyChanged follows
					// once the field holds the new value.
					this.SendPropertyChanging();
					this._請求年月 = value;
					this.SendPropertyChanged("請求年月");
				}
			}
		}
		
		[Column(Storage="_電話番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[Column(Storage="_通話元電話番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 通話元電話番号
		{
			get
			{
				return this._通話元電話番号;
			}
			set
			{
				if ((this._通話元電話番号 != value))
				{
					this.SendPropertyChanging();
					this._通話元電話番号 = value;
					this.SendPropertyChanged("通話元電話番号");
				}
			}
		}
		
		/// <summary>
		/// Char(1) NOT NULL maps to a single char, so this key is one character. No CanBeNull
		/// setting is needed because char cannot be null.
		/// </summary>
		[Column(Storage="_通話大種別コード", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 通話大種別コード
		{
			get
			{
				return this._通話大種別コード;
			}
			set
			{
				if ((this._通話大種別コード != value))
				{
					this.SendPropertyChanging();
					this._通話大種別コード = value;
					this.SendPropertyChanged("通話大種別コード");
				}
			}
		}
		
		[Column(Storage="_割引額区分", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 割引額区分
		{
			get
			{
				return this._割引額区分;
			}
			set
			{
				if ((this._割引額区分 != value))
				{
					this.SendPropertyChanging();
					this._割引額区分 = value;
					this.SendPropertyChanged("割引額区分");
				}
			}
		}
		
		[Column(Storage="_割引額按分種類", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 割引額按分種類
		{
			get
			{
				return this._割引額按分種類;
			}
			set
			{
				if ((this._割引額按分種類 != value))
				{
					this.SendPropertyChanging();
					this._割引額按分種類 = value;
					this.SendPropertyChanged("割引額按分種類");
				}
			}
		}
		
		[Column(Storage="_利用内訳コード", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[Column(Storage="_利用内訳名", DbType="VarChar(50)")]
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
		
		/// <summary>
		/// This is the only variable-width key column. The other string keys are Char and come back
		/// padded with trailing spaces to their declared width; for example, a 10-character 電話番号
		/// reads back with 6 spaces added.
		/// </summary>
		[Column(Storage="_請求企業名", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[Column(Storage="_請求内訳", DbType="VarChar(50)")]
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
		
		[Column(Storage="_ソートキー", DbType="Char(16)")]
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
		
		/// <summary>
		/// Decimal(20,6) allows 14 digits before the point and 6 after. A value such as 1234.5 is
		/// stored as 1234.500000, and digits beyond the sixth decimal are not kept in the round
		/// trip.
		/// </summary>
		[Column(Storage="_通話料金", DbType="Decimal(20,6)")]
		public decimal? 通話料金
		{
			get
			{
				return this._通話料金;
			}
			set
			{
				if ((this._通話料金 != value))
				{
					this.SendPropertyChanging();
					this._通話料金 = value;
					this.SendPropertyChanged("通話料金");
				}
			}
		}
		
		/// <summary>
		/// This has the same Decimal(20,6) precision as 通話料金, so a ratio of one third is held as
		/// 0.333333.
		/// </summary>
		[Column(Storage="_按分比率", DbType="Decimal(20,6)")]
		public decimal? 按分比率
		{
			get
			{
				return this._按分比率;
			}
			set
			{
				if ((this._按分比率 != value))
				{
					this.SendPropertyChanging();
					this._按分比率 = value;
					this.SendPropertyChanged("按分比率");
				}
			}
		}
		
		[Column(Storage="_演算対象金額", DbType="Decimal(20,6)")]
		public decimal? 演算対象金額
		{
			get
			{
				return this._演算対象金額;
			}
			set
			{
				if ((this._演算対象金額 != value))
				{
					this.SendPropertyChanging();
					this._演算対象金額 = value;
					this.SendPropertyChanged("演算対象金額");
				}
			}
		}
		
		[Column(Storage="_算出通話料", DbType="Decimal(20,6)")]
		public decimal? 算出通話料
		{
			get
			{
				return this._算出通話料;
			}
			set
			{
				if ((this._算出通話料 != value))
				{
					this.SendPropertyChanging();
					this._算出通話料 = value;
					this.SendPropertyChanged("算出通話料");
				}
			}
		}
		
		/// <summary>
		/// Decimal(4,0) holds a whole number of up to four digits.
		/// </summary>
		[Column(Storage="_請求年度", DbType="Decimal(4,0)")]
		public decimal? 請求年度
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
		
		/// <summary>
		/// Decimal(1,0) holds one digit, from -9 to 9.
		/// </summary>
		[Column(Storage="_子番号集計フラグ", DbType="Decimal(1,0)")]
		public decimal? 子番号集計フラグ
		{
			get
			{
				return this._子番号集計フラグ;
			}
			set
			{
				if ((this._子番号集計フラグ != value))
				{
					this.SendPropertyChanging();
					this._子番号集計フラグ = value;
					this.SendPropertyChanged("子番号集計フラグ");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other Char(1) columns, this one is nullable, so it maps to char? and may be
		/// null in loaded rows.
		/// </summary>
		[Column(Storage="_請求会社コード", DbType="Char(1)")]
		public char? 請求会社コード
		{
			get
			{
				return this._請求会社コード;
			}
			set
			{
				if ((this._請求会社コード != value))
				{
					this.SendPropertyChanging();
					this._請求会社コード = value;
					this.SendPropertyChanged("請求会社コード");
				}
			}
		}
		
		[Column(Storage="_請求番号", DbType="Char(16)")]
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
		/// No column is marked IsVersion and no UpdateCheck is set, so LINQ to SQL neither
		/// maintains this counter nor relies on it alone for concurrency. Under the default
		/// UpdateCheck.Always, an update compares every column with its original value.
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
		
		/// <summary>
		/// Raised with the shared empty-name arguments before any property changes. A DataContext
		/// that tracks this object subscribes here.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// When no handler is attached, the event is null and nothing is raised. Because the method
		/// is protected virtual, a subclass may override it to act before every change.
		/// </summary>
		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new PropertyChangedEventArgs carries the property name given by the setter. With no
		/// handler attached, nothing is raised.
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
