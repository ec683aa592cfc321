/*
 * Lists the year-months held in the transaction database, deletes one year-month's rows table by
 * table, and raises a data-update flag in the system management table. The constructor builds a
 * single data context from a connection string. CommandTimeout forwards to that context, and every
 * public method runs one SQL statement through it between trace-begin and trace-end log calls.
 * Each delete method touches only one table and stands alone, so the caller picks which tables to
 * clear and in what order. Dispose closes the connection, clears its pool and disposes the
 * context.
 */
namespace Caltevex.Bmt.Model.DataAccess
{
    using global::Model.DataAccess.Transactions;
    using Caltevex.Bmt.BMTCommon.Extensions;
    using Caltevex.Bmt.BMTool.Utility;
    using Caltevex.Bmt.Model.DataAccess.Entity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 月次データ削除のデータアクセス※全年月対応。TranDB
    /// </summary>
    internal class DeleteMonthlyDataDataAccess : IDisposable
    {
        #region 変数

        /// <summary>Disposeしたかどうか</summary>
        private bool _disposed;

        /// <summary>データコンテキスト</summary>
        private BMTTranDBDataContext dcx;

        /// <summary>コマンドタイムアウト時間（秒）を取得または設定します。</summary>
        /// <value><para>コマンドタイムアウト時間（秒）</para></value>
        public int CommandTimeout
        {
            get
            {
                // There is no separate field: the value is read directly from the context.
                return this.dcx.CommandTimeout;
            }

            set
            {
                // A value set here applies to every statement the context runs afterwards,
                // including the deletes below.
                this.dcx.CommandTimeout = value;
            }
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="DeleteMonthlyDataDataAccess" /> class.
        /// </summary>
        /// <param name="tranDB1ConnectionString" >接続文字列</param>
        public DeleteMonthlyDataDataAccess(string tranDB1ConnectionString)
        {
            // The context is created once and kept for the whole life of the instance; every
            // method shares it.
            this.dcx = new BMTTranDBDataContext(tranDB1ConnectionString);
        }

        #endregion

        #region IDisposable member

        /// <summary>
        /// コンストラクタで生成したインスタンスを破棄します。
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(this.GetType());

            // Releases the context first, then suppresses finalization because the managed
            // resources are already freed.
            this.Dispose(true);
            GC.SuppressFinalize(this);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// コンストラクタで生成したインスタンスを破棄します。
        /// </summary>
        /// <param name="disposing">管理されたリソースも破棄するときにはtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // This guard makes a second Dispose call do nothing, so the connection is not closed
            // or the pool cleared twice.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // The null check keeps Dispose from throwing if the context was never
                    // assigned.
                    if (this.dcx != null)
                    {
                        // コネクション開放
                        if (this.dcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            this.dcx.Connection.Close();
                        }

                        // Drops the pooled physical connections for this connection string so that
                        // they are not reused. The cast needs the context's connection to be a
                        // SqlConnection, or it throws InvalidCastException.
                        System.Data.SqlClient.SqlConnection.ClearPool((System.Data.SqlClient.SqlConnection)this.dcx.Connection);

                        this.dcx.Dispose();
                    }
                }
            }

            // The instance is marked disposed whether or not this call released the managed
            // resources.
            this._disposed = true;
        }
        #endregion

        #region Public functions

        /// <summary>
        /// 年月リストを降順で取得する
        /// </summary>
        /// <returns>年月リスト</returns>
        public List<DateTime> GetYearMonthList()
        {
            Logger.TraceBeginMethod(this.GetType());

            StringBuilder sbQuery = new StringBuilder();
            // UNION merges the year-month columns of four tables and drops duplicates, so each
            // month appears once. The result column takes the name YearMonth from the first
            // SELECT, and that name is what maps it to DeleteYearMonthItem.YearMonth.
            sbQuery.Append("SELECT DISTINCT(請求年月) YearMonth FROM 取込管理Ｄ ")
                   .Append("UNION SELECT DISTINCT(年月) FROM 部課情報Ｆ ")
                   .Append("UNION SELECT DISTINCT(年月) FROM 部課情報リンクＦ ")
                   .Append("UNION SELECT DISTINCT(年月) FROM 部課回線情報リンクＦ ")
                   .Append("ORDER BY YearMonth DESC ");

            // Each stored value is converted with YearMonthToDateTime. If all four tables are
            // empty, the result is an empty list.
            List<DateTime> result = this.dcx.ExecuteQuery<DeleteYearMonthItem>(sbQuery.ToString()).Select(d => d.YearMonth.YearMonthToDateTime()).ToList();

            Logger.TraceEndMethod(this.GetType());
            return result;
        }

        /// <summary>
        /// 利用料金内訳テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDetailedUsageBillByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // yearMonth is passed to ExecuteCommand as the {0} argument and is not spliced into
            // the SQL text.
            this.dcx.ExecuteCommand("DELETE 利用料金内訳Ｆ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細内訳テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDetailedPhoneBillByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // The table name depends on the month. For example, "202403" gives the month "03" and
            // builds "DELETE 通話明細内訳Ｆ03 WHERE 請求年月 = {0}". Only the two-digit month is put into the
            // text; the full year-month is still bound as the argument.
            string query = new StringBuilder("DELETE 通話明細内訳Ｆ")
                                   .Append(yearMonth.YearMonthToDateTime().ToString("MM"))
                                   .Append(" WHERE 請求年月 = {0}")
                                   .ToString();
            // The same yearMonth fills the WHERE condition, so only that year's rows in the
            // monthly table are removed.
            this.dcx.ExecuteCommand(query, yearMonth);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 会社別利用料金テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteCompanyUsageBillByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE 会社別利用料金Ｆ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 割引額表示テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDiscountDisplayByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE 割引額表示Ｆ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 取込管理テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteImportManagementByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // This removes the month from one of the four sources that GetYearMonthList reads. The
            // month stays in that list while either 部課 table still holds rows for it.
            this.dcx.ExecuteCommand("DELETE 取込管理Ｄ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 番号明細テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteNumberDetailByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // Like the other deletes, this is a separate statement with no ordering check against
            // related tables. The caller decides the sequence.
            this.dcx.ExecuteCommand("DELETE 番号明細Ｄ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 通話明細テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeletePhoneBillByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE 通話明細Ｄ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// ホスト課金テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteHostChargeByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE ホスト課金Ｄ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 明細按分テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteProportionalDivisionDetailByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE 明細按分Ｄ WHERE 請求年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報テーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDepartmentInfoByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // These three tables are filtered on 年月 instead of 請求年月, which matches the columns
            // that GetYearMonthList reads from them.
            this.dcx.ExecuteCommand("DELETE 部課情報Ｆ WHERE 年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンクテーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDepartmentLinkByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            this.dcx.ExecuteCommand("DELETE 部課情報リンクＦ WHERE 年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線情報リンクテーブルのデータを削除する
        /// </summary>
        /// <param name="yearMonth">請求年月(yyyyMM)</param>
        public void DeleteDepartmentLineLinkByYearMonth(string yearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonth);

            // Once this and the other year-month tables are cleared for a month, GetYearMonthList
            // no longer returns that month.
            this.dcx.ExecuteCommand("DELETE 部課回線情報リンクＦ WHERE 年月 = {0}", yearMonth);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 月次集計／データ取込更新／整合性チェック更新
        /// </summary>
        public void UpdateSystemManagementsDataUpdateFlg()
        {
            Logger.TraceBeginMethod(this.GetType());

            // The statement has no WHERE clause, so every row of システム管理Ｍ gets flag 1, the local
            // current time and the business ID "S22".
            this.dcx.ExecuteCommand(
                    "UPDATE システム管理Ｍ SET データ更新フラグ = {0}, 更新日時 = {1}, 更新業務ＩＤ = {2}",
                    1,
                    DateTime.Now,
                    "S22");

            Logger.TraceEndMethod(this.GetType());
        }
        #endregion
    }
}
