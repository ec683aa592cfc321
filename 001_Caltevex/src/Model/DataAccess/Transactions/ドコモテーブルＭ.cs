/*
 * Maps rows of NEBLT.ドコモテーブルＭ onto objects for LINQ to SQL, with one property per column over a
 * private field that the mapping fills directly. No column is marked IsPrimaryKey, so a
 * DataContext can read rows of this type but cannot insert, update or delete them. No change
 * notifications are raised.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ドコモテーブルＭ")]
	public class ドコモテーブルＭ
	{
		private string _種目コード;
		private string _種目名;
		private string _税区分;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public ドコモテーブルＭ()
		{
		}

		/// <summary>
		/// VarChar keeps values unpadded. The Char(16) and Char(8) columns below differ: shorter
		/// values come back padded with trailing spaces.
		/// </summary>
		[Column(Storage="_種目コード", DbType="VarChar(3) NOT NULL", CanBeNull=false)]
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
					this._種目コード = value;
				}
			}
		}
		
		[Column(Storage="_種目名", DbType="VarChar(50)")]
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
					this._種目名 = value;
				}
			}
		}
		
		[Column(Storage="_税区分", DbType="VarChar(30)")]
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
					this._税区分 = value;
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
		
		/// <summary>
		/// Decimal(6,0) holds whole numbers up to 999999.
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
					this._更新カウンタ = value;
				}
			}
		}
	}

}
