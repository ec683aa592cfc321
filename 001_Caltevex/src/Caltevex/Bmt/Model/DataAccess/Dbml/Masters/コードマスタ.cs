/*
 * Maps four tables in the NEBLT schema to LINQ to SQL entity classes, one class per table, with
 * each column bound by a ColumnAttribute whose Storage names the private backing field. Every
 * property setter works the same way: it compares the new value with the stored one, and only when
 * they differ it raises PropertyChanging, writes the field, then raises PropertyChanged with the
 * property name. A tracking DataContext relies on this order to keep original values before a
 * write and to find modified members. The classes share no state; each has its own static
 * event-args object and its own two events.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Masters
{
	/// <summary>
	/// Row class for NEBLT.内訳コード１Ｍ, whose only primary key column is 擬似内訳コード, so a change tracker
	/// tells rows apart by that one value.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.内訳コード１Ｍ")]
	public class 内訳コード１Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static instance serves every changing notification of every object of this class;
		/// its empty property name means the changing event never says which member is about to
		/// change, only that one is.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing fields are written only through the property setters below, so a direct write
		/// here would bypass both notifications and go unseen by change tracking.
		/// </summary>
		private string _擬似内訳コード;
		
		private string _請求内訳コード;
		
		private string _擬似請求内訳種別名;
		
		/// <summary>
		/// Char(1) columns map to Nullable&lt;char&gt; so that a database NULL reads back as null,
		/// not as a default character.
		/// </summary>
		private System.Nullable<char> _再掲表示;
		
		private System.Nullable<char> _通話料表示;
		
		private System.Nullable<char> _消費税表示;
		
		private string _ソートキー;
		
		private System.Nullable<char> _会社別集計擬似内訳表示;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		/// <summary>
		/// LINQ to SQL builds objects for query results through a parameterless constructor, so one
		/// must stay even if other constructors are added.
		/// </summary>
		public 内訳コード１Ｍ()
		{
		}
		
		/// <summary>
		/// Primary key column: CanBeNull=false marks it as not nullable in the mapping, and
		/// IsPrimaryKey makes it the identity of the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 擬似内訳コード
		{
			get
			{
				return this._擬似内訳コード;
			}
			set
			{
				// String != compares contents, not references, so assigning "A001" when the field
				// already holds "A001" raises no events and leaves the object unmodified for
				// tracking.
				if ((this._擬似内訳コード != value))
				{
					// Raised before the assignment so that listeners can still read the old value;
					// reversing these two lines would let a tracker see only the new one.
					this.SendPropertyChanging();
					this._擬似内訳コード = value;
					// The name passed here must match the property name exactly, because
					// PropertyChanged listeners match on this string.
					this.SendPropertyChanged("擬似内訳コード");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似請求内訳種別名", DbType="VarChar(36)")]
		public string 擬似請求内訳種別名
		{
			get
			{
				return this._擬似請求内訳種別名;
			}
			set
			{
				if ((this._擬似請求内訳種別名 != value))
				{
					this.SendPropertyChanging();
					this._擬似請求内訳種別名 = value;
					this.SendPropertyChanged("擬似請求内訳種別名");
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
				// The lifted != on Nullable<char> treats null and a character as different and two
				// nulls as equal, so null to 'X' raises events and null to null does not.
				if ((this._再掲表示 != value))
				{
					this.SendPropertyChanging();
					this._再掲表示 = value;
					this.SendPropertyChanged("再掲表示");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(8)")]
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
		
		/// <summary>
		/// Nullable DateTime compares the full value including time of day, so a write that differs
		/// only by milliseconds still counts as a change.
		/// </summary>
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
		/// Decimal(6,0) holds whole numbers of up to six digits, so at most 999999; a decimal with
		/// a fraction or more digits than that does not fit this column type.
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

		/// <summary>
		/// Raised with the shared empty-named args before any field changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a field changes, carrying the name of the property that changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The null check skips the call when no handler is attached; virtual so a subclass can add
		/// behaviour before a change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new PropertyChangedEventArgs is made for each call because it carries the name, unlike
		/// the shared changing args.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Row class for NEBLT.内訳コード２Ｍ: it has the same columns as 内訳コード１Ｍ plus サービス区分コード, and its
	/// primary key is the pair of サービス区分コード and 擬似内訳コード.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.内訳コード２Ｍ")]
	public class 内訳コード２Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _サービス区分コード;
		
		private string _擬似内訳コード;
		
		private string _請求内訳コード;
		
		private string _擬似請求内訳種別名;
		
		private System.Nullable<char> _再掲表示;
		
		private System.Nullable<char> _通話料表示;
		
		private System.Nullable<char> _消費税表示;
		
		private string _ソートキー;
		
		private System.Nullable<char> _会社別集計擬似内訳表示;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 内訳コード２Ｍ()
		{
		}
		
		/// <summary>
		/// First member of the composite key; a row is identified only by this value together with
		/// 擬似内訳コード.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_サービス区分コード", DbType="Char(8) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		/// <summary>
		/// Here 擬似内訳コード is only half of the key, so the same code may appear once per サービス区分コード,
		/// unlike in 内訳コード１Ｍ where it alone is unique.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似請求内訳種別名", DbType="VarChar(36)")]
		public string 擬似請求内訳種別名
		{
			get
			{
				return this._擬似請求内訳種別名;
			}
			set
			{
				if ((this._擬似請求内訳種別名 != value))
				{
					this.SendPropertyChanging();
					this._擬似請求内訳種別名 = value;
					this.SendPropertyChanged("擬似請求内訳種別名");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ソートキー", DbType="Char(8)")]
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

	/// <summary>
	/// Row class for NEBLT.部課コード採番Ｍ, keyed by the decimal column 最新部課コード, with the same four update
	/// columns as the other tables.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.部課コード採番Ｍ")]
	public class 部課コード採番Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// A non-nullable decimal, so a new object starts with 0 here until a value is set.
		/// </summary>
		private decimal _最新部課コード;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 部課コード採番Ｍ()
		{
		}
		
		/// <summary>
		/// No CanBeNull is given because a decimal property cannot hold null; Decimal(16,0) allows
		/// whole numbers of up to sixteen digits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_最新部課コード", DbType="Decimal(16,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 最新部課コード
		{
			get
			{
				return this._最新部課コード;
			}
			set
			{
				// Decimal equality ignores trailing zeros, so writing 5.0m over 5m counts as the
				// same value and raises no events.
				if ((this._最新部課コード != value))
				{
					this.SendPropertyChanging();
					this._最新部課コード = value;
					this.SendPropertyChanged("最新部課コード");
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

	/// <summary>
	/// Row class for NEBLT.利用会社コードＭ, keyed by the two-character column 利用会社コード.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.利用会社コードＭ")]
	public class 利用会社コードＭ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _利用会社コード;
		
		private string _利用会社名;
		
		private string _利用会社;
		
		private System.Nullable<System.DateTime> _更新日時;
		
		private string _更新ユーザＩＤ;
		
		private string _更新業務ＩＤ;
		
		private System.Nullable<decimal> _更新カウンタ;
		
		public 利用会社コードＭ()
		{
		}
		
		/// <summary>
		/// Char(2) NOT NULL key; CanBeNull=false marks it as not nullable in the mapping, like the
		/// string keys of the other classes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社コード", DbType="Char(2) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 利用会社コード
		{
			get
			{
				return this._利用会社コード;
			}
			set
			{
				if ((this._利用会社コード != value))
				{
					this.SendPropertyChanging();
					this._利用会社コード = value;
					this.SendPropertyChanged("利用会社コード");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社名", DbType="VarChar(50)")]
		public string 利用会社名
		{
			get
			{
				return this._利用会社名;
			}
			set
			{
				if ((this._利用会社名 != value))
				{
					this.SendPropertyChanging();
					this._利用会社名 = value;
					this.SendPropertyChanged("利用会社名");
				}
			}
		}
		
		/// <summary>
		/// A separate VarChar(50) column from 利用会社名; both are nullable strings and are set
		/// independently.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_利用会社", DbType="VarChar(50)")]
		public string 利用会社
		{
			get
			{
				return this._利用会社;
			}
			set
			{
				if ((this._利用会社 != value))
				{
					this.SendPropertyChanging();
					this._利用会社 = value;
					this.SendPropertyChanged("利用会社");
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
		
		/// <summary>
		/// Listeners get this object as sender and the property name in the event args, so one
		/// handler can serve every property.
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
