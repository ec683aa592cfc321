/*
 * Maps rows of NEBLT.利用用途Ｍ to objects for LINQ to SQL: one value column plus 更新日時, 更新ユーザＩＤ, 更新業務ＩＤ
 * and 更新カウンタ. With no primary-key column the type serves queries only. LINQ to SQL will not
 * insert, update or delete it, and the class raises no change notifications.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.利用用途Ｍ")]
	public class 利用用途Ｍ
	{
		private string _利用用途;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public 利用用途Ｍ()
		{
		}

		/// <summary>
		/// This is the only NOT NULL column. VarChar(50) returns text unpadded, whereas 更新ユーザＩＤ and
		/// 更新業務ＩＤ are fixed-width Char and come back space-padded.
		/// </summary>
		[Column(Storage="_利用用途", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
					this._利用用途 = value;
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
