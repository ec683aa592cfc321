/*
 * Maps rows of the NEBLT.システム管理Ｍ table to plain objects for LINQ to SQL, with one property per
 * column, each backed by a private field. No column is marked as primary key, so LINQ to SQL can
 * query rows of this type but will not insert, update or delete them through SubmitChanges. The
 * class raises no change notifications, and each setter skips the assignment when the value is
 * unchanged.
 */
namespace Model.DataAccess.Transactions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.システム管理Ｍ")]
	public class システム管理Ｍ
	{
		private decimal? _接続先DB;
		private decimal? _データ更新フラグ;
		private string _参照ファイル名;
		private decimal? _システム起動フラグ;
		private System.DateTime? _更新日時;
		private string _更新ユーザＩＤ;
		private string _更新業務ＩＤ;
		private decimal? _更新カウンタ;

		public システム管理Ｍ()
		{
		}

		/// <summary>
		/// Storage names the private field, so LINQ to SQL fills the field directly when it loads a
		/// row, and the setter runs only when other code assigns. Decimal(1,0) holds a single
		/// digit, from -9 to 9.
		/// </summary>
		[Column(Storage="_接続先DB", DbType="Decimal(1,0)")]
		public decimal? 接続先DB
		{
			get
			{
				return this._接続先DB;
			}
			set
			{
				if ((this._接続先DB != value))
				{
					this._接続先DB = value;
				}
			}
		}
		
		[Column(Storage="_データ更新フラグ", DbType="Decimal(1,0)")]
		public decimal? データ更新フラグ
		{
			get
			{
				return this._データ更新フラグ;
			}
			set
			{
				if ((this._データ更新フラグ != value))
				{
					this._データ更新フラグ = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar keeps the text as given, with no trailing padding, unlike the Char(16) and
		/// Char(8) columns below.
		/// </summary>
		[Column(Storage="_参照ファイル名", DbType="VarChar(256)")]
		public string 参照ファイル名
		{
			get
			{
				return this._参照ファイル名;
			}
			set
			{
				if ((this._参照ファイル名 != value))
				{
					this._参照ファイル名 = value;
				}
			}
		}
		
		[Column(Storage="_システム起動フラグ", DbType="Decimal(1,0)")]
		public decimal? システム起動フラグ
		{
			get
			{
				return this._システム起動フラグ;
			}
			set
			{
				if ((this._システム起動フラグ != value))
				{
					this._システム起動フラグ = value;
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
