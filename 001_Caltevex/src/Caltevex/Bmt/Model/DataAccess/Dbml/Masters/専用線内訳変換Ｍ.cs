/*
 * Maps one row of the NEBLT.専用線内訳変換Ｍ table for LINQ to SQL: the decimal key 項目番号, the Char(4)
 * column 擬似内訳コード and four update-audit columns. Each column's Storage value names a private field,
 * so rows read from the database fill those fields directly and raise no events. Code that assigns
 * a property goes through a setter instead. The setter raises PropertyChanging, writes the field
 * and then raises PropertyChanged, and it does so only when the new value differs from the stored
 * one.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.専用線内訳変換Ｍ")]
	public class 専用線内訳変換Ｍ : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// Every instance shares this one args object, so each PropertyChanging notice carries no
		/// specific property name and handlers learn only that some column is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _項目番号;

		private string _擬似内訳コード;

		private System.Nullable<System.DateTime> _更新日時;

		private string _更新ユーザＩＤ;

		private string _更新業務ＩＤ;

		private System.Nullable<decimal> _更新カウンタ;

		#region コンストラクター
    public 専用線内訳変換Ｍ()
    {
    }
		#endregion

    #region プロパティ
		/// <summary>
		/// 項目番号 is the only primary key column. Decimal(3,0) describes whole numbers of up to three
		/// digits, and a newly constructed instance holds 0 until it is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_項目番号", DbType="Decimal(3,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 項目番号
		{
			get
			{
				return this._項目番号;
			}
			set
			{
				// Decimal equality is numeric, so assigning 5.0 while the field holds 5 compares
				// equal; no events are raised and no change is recorded.
				if ((this._項目番号 != value))
				{
					// The changing notice must come before the write so that a listener can still
					// read the old value.
					this.SendPropertyChanging();
					this._項目番号 = value;
					this.SendPropertyChanged("項目番号");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_擬似内訳コード", DbType="Char(4)")]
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
    #endregion

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging only when at least one handler is attached; otherwise a setter
		/// call just updates the field.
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
