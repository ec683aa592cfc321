/*
 * Keeps one master-database context for the 専用線内訳変換Ｍ table, opened in the constructor and shared
 * by every method until Dispose. TruncateLeaseLineConvertMaster empties the table and
 * CreateLeaseLineConvertMaster inserts rows 1 to 16, so callers run them in that order to rebuild
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// このクラスは マスタ DB の 専用線内訳変換Ｍ へのアクセスを担当する。
    /// </summary>
    public class AppDataAccess : IDisposable
    {
        /// <summary>
        /// Checked by Dispose(bool) so a second Dispose skips the cleanup.
        /// </summary>
        private Boolean _disposed = false;
        private BMMSTDBDataContext mdcx;

        /// <summary>
        /// AppDataAccess のコンストラクタ。
        /// </summary>
        /// <param name="masterDbConnectionString">マスタ DB の ConnectionString</param>
        public AppDataAccess(string masterDbConnectionString)
        {
            mdcx = new BMMSTDBDataContext(masterDbConnectionString);
        }

        public void Dispose()
        {
            Logger.TraceBeginMethod(this.GetType());
            Dispose(true);
            GC.SuppressFinalize(this);

            Logger.TraceEndMethod(this.GetType());
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (!this._disposed)
            {
                // With disposing false the context is left untouched and only the flag is set.
                if (disposing && mdcx != null)
                {
                    if (mdcx.Connection.State == ConnectionState.Open)
                    {
                        mdcx.Connection.Close();
                    }
                    // Clears the connection pool for this connection string, so pooled physical
                    // connections are discarded rather than reused.
                    SqlConnection.ClearPool((SqlConnection)mdcx.Connection);
                    mdcx.Dispose();
                }
            }
            this._disposed = true;
        }

        /// <summary>
        /// 専用線内訳変換Ｍの全件削除
        /// </summary>
        public void TruncateLeaseLineConvertMaster()
        {
            mdcx.ExecuteCommand("TRUNCATE TABLE [NEBLT].[専用線内訳変換Ｍ]");

            mdcx.SubmitChanges();

        }

        /// <summary>
        /// Builds rows for 項目番号 1 through 16, each with the number zero-padded to four digits as
        /// 擬似内訳コード (7 gives "0007", 16 gives "0016"), and saves them in one SubmitChanges; running
        /// it without a prior truncate adds the same 項目番号 values again.
        /// </summary>
        public void CreateLeaseLineConvertMaster()
        {
            Logger.TraceBeginMethod(this.GetType());

            //0埋め４桁の擬似内訳コードの値を作り、専用線内訳変換Ｍに登録
            IEnumerable<専用線内訳変換Ｍ> leaseLineConvertMaster = Enumerable.Range(1, 16) //最大は１６件
                .Select(index => new 専用線内訳変換Ｍ {
                    項目番号 = index,
                    //項目番号を４桁分の文字列にする
                    擬似内訳コード = string.Format("{0:D4}", index),
                    更新日時 = DateTime.Now,
                    更新カウンタ = 1,

                    更新ユーザＩＤ = null,
                    更新業務ＩＤ = "S01"
                }
                    );

            // The Select is lazy, so each row's 更新日時 is read from DateTime.Now as the rows are
            // enumerated here.
            mdcx.専用線内訳変換Ｍ.InsertAllOnSubmit(leaseLineConvertMaster);

            mdcx.SubmitChanges();
            Logger.TraceEndMethod(this.GetType());
        }

    }
}
