/*
 * Clears imported department settings over a range of months and then starts recalculation,
 * working against two databases. GetYearMonthList and the three write methods use the transaction
 * context dcx, while ExecuteRecalcBilling calls ESPRTL_V2 on the work context wdcx. The deletes
 * keep rows with the fixed department codes 0000000000000000 and 0000000000000001. The line reset
 * points every line in the range at the second of these codes. The month bounds are formatted into
 * the SQL text as quoted yyyyMM literals, and no command parameters are passed.
 */
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTCommon;
using Caltevex.Bmt.BMTCommon.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BMDataContext = Model.DataAccess.Transactions.BMTTranDBDataContext;
using WorkDBDataContext = Caltevex.Bmt.Model.DataAccess.Dbml.Work.BMWKDBDataContext;

namespace Caltevex.Bmt.Model.DataAccess
{
    public class InitializeDepartmentSettingDataAccess : IDisposable
    {
        /// <summary>
        /// Disposeフラグ
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// データコンテキスト
        /// </summary>
        private BMDataContext dcx;

        /// <summary>
        /// テンポラリデータベースのデータコンテキスト
        /// </summary>
        private WorkDBDataContext wdcx;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="connectionString">接続文字列</param> 
        /// <param name="workDbConnectionString">テンポラリデータベース接続文字列</param> 
        public InitializeDepartmentSettingDataAccess(string connectionString, string workDbConnectionString)
        {
            this.dcx = new BMDataContext(connectionString);
            // Both contexts get a 180-second command timeout.
            this.dcx.CommandTimeout = 180;
            this.wdcx = new WorkDBDataContext(workDbConnectionString);
            this.wdcx.CommandTimeout = 180;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(this.GetType());
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Disposeを実装します。
        /// </summary>
        /// <param name="disposing">Dispose判定フラグ</param>
        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Cleanup runs at most once. It closes dcx's connection if open, clears that
                    // connection's pool, and disposes dcx.
                    if (this.dcx != null)
                    {
                        if (this.dcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            this.dcx.Connection.Close();
                        }

                        SqlConnection.ClearPool((SqlConnection)this.dcx.Connection);
                        this.dcx.Dispose();
                    }
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// 年月一覧取得
        /// </summary>
        /// <returns>年月DateTime一覧</returns>
        public List<DateTime> GetYearMonthList()
        {
            Logger.TraceBeginMethod(this.GetType());
            // This only builds the query for the distinct 年月 values in descending order. Nothing
            // runs against the database until ToList below, which comes after the end trace is
            // logged.
            var query = (from d in this.dcx.部課情報Ｆ select d.年月).Distinct().OrderByDescending(d => d);

            Logger.TraceEndMethod(this.GetType());

            // Each stored 年月 string is converted with YearMonthToDateTime. An empty 部課情報Ｆ gives an
            // empty list.
            return query.Select(d => d.YearMonthToDateTime()).ToList();
        }

        /// <summary>
        /// 部課情報を削除する
        /// </summary>
        /// <param name="fromDateTime">フロム年月日</param>
        /// <param name="toDateTime">トゥ年月日</param>
        public void DeleteDepartmentInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);

            // yyyyMM gives year then month, the same width for both bounds. Rows for the two fixed
            // codes are kept, so the 0000000000000000 row is not removed here.
            string query = string.Format(
                "delete from NEBLT.部課情報Ｆ where 年月 >= '{0:yyyyMM}' AND 年月 <= '{1:yyyyMM}' AND 部課コード NOT IN ('{2}', '{3}')",
                fromDateTime,
                toDateTime,
                "0000000000000000",
                "0000000000000001");

            this.dcx.ExecuteCommand(query);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンクを削除する
        /// </summary>
        /// <param name="fromDateTime">フロム年月日</param>
        /// <param name="toDateTime">トゥ年月日</param>
        public void DeleteDepartmentLinkInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);

            // Uses the same range and exclusions as DeleteDepartmentInfo. A link row survives
            // whenever its own 部課コード is a fixed code, whatever its upper department.
            string query = string.Format(
                "delete from NEBLT.部課情報リンクＦ where 年月 >= '{0:yyyyMM}' AND 年月 <= '{1:yyyyMM}' AND 部課コード NOT IN ('{2}', '{3}')",
                fromDateTime,
                toDateTime,
                "0000000000000000",
                "0000000000000001");

            this.dcx.ExecuteCommand(query);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線情報を初期化する
        /// </summary>
        /// <param name="fromDateTime">フロム年月日</param>
        /// <param name="toDateTime">トゥ年月日</param>
        public void InitializeDepartmentLineLinkInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);

            // Every line row in the range is moved to department 0000000000000001, and its 利用用途
            // becomes an empty string.
            string query = string.Format(
                 "update 部課回線情報リンクF SET 部課コード = '{0}', 利用用途 = ''  where 年月 >= '{1:yyyyMM}' AND 年月 <= '{2:yyyyMM}'",
                 "0000000000000001",
                 fromDateTime,
                 toDateTime);

            this.dcx.ExecuteCommand(query);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報の再計算を行う
        /// </summary>
        /// <param name="fromDateTime">フロム年月日</param>
        /// <param name="toDateTime">トゥ年月日</param>
        public void ExecuteRecalcBilling(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);

            // Each bound goes from DateTime to a year-month string to an int, the integer form
            // passed to ESPRTL_V2. The job ID is S32.
            int fromYearMonth = fromDateTime.ToYearMonthString().ToInt();
            int toYearMonth = toDateTime.ToYearMonthString().ToInt();

            this.wdcx.ESPRTL_V2(fromYearMonth, toYearMonth, "S32");

            Logger.TraceEndMethod(this.GetType());
        }
    }
}
