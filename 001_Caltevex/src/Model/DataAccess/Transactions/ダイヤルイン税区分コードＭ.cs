/*
 * Maps rows of NEBLT.ダイヤルイン税区分コードＭ to objects for LINQ to SQL, with each property reading and
 * writing the private field named in its Column attribute. No column is marked as primary key, so
 * the type can only be queried: LINQ to SQL will not insert, update or delete it. Setters assign
 * only when the new value differs, and they raise no notifications.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ダイヤルイン税区分コードＭ")]
	public class ダイヤルイン税区分コードＭ
	{
		private string _擬似内訳コード;
		private string _税区分コード;
		private string _請求内訳コード;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public ダイヤルイン税区分コードＭ()
		{
		}

		/// <summary>
		/// Char(4) NOT NULL is fixed width, so SQL Server pads shorter values with trailing spaces.
		/// A stored "AB" reads back as "AB  ", and string comparisons in C# have to allow for the
		/// padding.
		/// </summary>
		[Column(Storage="_擬似内訳コード", DbType="Char(4) NOT NULL", CanBeNull=false)]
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
					this._擬似内訳コード = value;
				}
			}
		}
		
		[Column(Storage="_税区分コード", DbType="Char(2)")]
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
					this._税区分コード = value;
				}
			}
		}
		
		[Column(Storage="_請求内訳コード", DbType="Char(3)")]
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
					this._請求内訳コード = value;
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
					this._更新日時 = value;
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
					this._更新ユーザＩＤ = value;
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
					this._更新業務ＩＤ = value;
				}
			}
		}
		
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
					this._更新カウンタ = value;
				}
			}
		}
	}

}
