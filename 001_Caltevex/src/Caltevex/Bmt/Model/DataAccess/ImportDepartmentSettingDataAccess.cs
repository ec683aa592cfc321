/*
 * Rebuilds department data in the work database for an import period given as start and end
 * year-month strings. The delete methods remove 部課情報Ｆ and 部課情報リンクＦ rows whose 年月 falls in the
 * inclusive range. UpdateDepartmentLineLink points every 部課回線情報リンクＦ row in that range at
 * department code 0000000000000001. For each month, InsertDepartmentInfo writes a fixed all-lines
 * department, each imported department with its link row, and an update-or-insert for each
 * imported line. ExecuteRecalcBilling then passes the same range to ESPRTL_V2. Every statement
 * goes through the one context built in the constructor, and values are given as {n} placeholders,
 * which ExecuteCommand sends as command parameters.
 */
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WorkDBDataContext = Caltevex.Bmt.Model.DataAccess.Dbml.Work.BMWKDBDataContext;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// Holds one work-database context for its whole lifetime, so the object should be disposed
    /// after use to close the connection and clear its pool.
    /// </summary>
    public class ImportDepartmentSettingDataAccess : IDisposable
    {
        /// <summary>
        /// 部課情報Fを追加するSQL文
        /// </summary>
        private static readonly string InsertDepartmentInfoSQL = new StringBuilder()
            .Append("INSERT INTO 部課情報Ｆ (")
            .Append("部課コード, 年月, 部課名, ")
            .Append("階層コード１, 階層コード２, 階層コード３, 階層コード４, 階層コード５, ")
            .Append("更新日時, 更新ユーザＩＤ, 更新業務ＩＤ, 更新カウンタ) ")
            .Append("VALUES(")
            .Append("{0}, {1}, {2}, ")
            .Append("{3}, {4}, {5}, {6}, {7}, ")
            .Append("{8}, {9}, {10}, {11})")
            .ToString();

        /// <summary>
        /// 部課情報リンクＦを追加するSQL文
        /// </summary>
        private static readonly string InsertDepartmentLinkSQL = new StringBuilder()
            .Append("INSERT INTO 部課情報リンクＦ (")
            .Append("上位部課レベル, 上位部課コード, 部課コード, 年月, 表示順, ")
            .Append("更新日時, 更新ユーザＩＤ, 更新業務ＩＤ, 更新カウンタ) ")
            .Append("VALUES(")
            .Append("{0}, {1}, {2}, {3}, {4}, ")
            .Append("{5}, {6}, {7}, {8})")
            .ToString();

        /// <summary>
        /// 部課回線情報Fにinsertを行うSQL文
        /// </summary>
        private static readonly string InsertDepartmentLineLinkSQL = new StringBuilder()
            .Append("INSERT INTO 部課回線情報リンクＦ (")
            .Append("電話番号, 年月, 部課コード, 利用用途, 集計フラグ, ")
            .Append("更新日時, 更新ユーザＩＤ, 更新業務ＩＤ, 更新カウンタ) ")
            .Append("VALUES(")
            .Append("{0}, {1}, {2}, {3}, {4}, ")
            .Append("{5}, {6}, {7}, {8})")
            .ToString();

        /// <summary>
        /// 部課回線情報Fから行数を取得するSQL文
        /// </summary>
        private static readonly string SelectLineNumberSQL = new StringBuilder()
            .Append("SELECT 電話番号 AS LineNumber FROM 部課回線情報リンクＦ ")
            .Append("WHERE 年月 = {0} AND 電話番号 = {1}")
            .ToString();

        /// <summary>
        /// 部課回線リンクのupdateを行うSQL文
        /// </summary>
        private static readonly string UpdateDepartmentLineLinkSQL = new StringBuilder()
            .Append("UPDATE 部課回線情報リンクＦ SET ")
            .Append("部課コード = {0}, 利用用途 = {1} ")
            .Append("WHERE 年月 = {2} AND 電話番号 = {3}")
            .ToString();

        /// <summary>
        /// Disposeのフラグ
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// テンポラリデータベースのデータコンテキスト
        /// </summary>
        private WorkDBDataContext dcx;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="workDBConnectionString">テンポラリデータベース接続文字列</param>
        public ImportDepartmentSettingDataAccess(string workDBConnectionString)
        {
            this.dcx = new WorkDBDataContext(workDBConnectionString);
            // A CommandTimeout of 0 means no time limit, so long month loops and the recalculation
            // procedure are not cut off by the client.
            this.dcx.CommandTimeout = 0;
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
        /// <param name="disposing">Disposeのフラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            // This guard makes the cleanup run at most once. _disposed is set even when the call
            // comes with disposing false.
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this.dcx != null)
                    {
                        // Only an open connection is closed. ClearPool then empties the pool tied
                        // to this connection, so pooled physical connections are dropped as well.
                        if (this.dcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            this.dcx.Connection.Close();
                        }

                        // The cast requires the context's connection to be a SqlConnection; any
                        // other connection type throws InvalidCastException here.
                        SqlConnection.ClearPool((SqlConnection)this.dcx.Connection);
                        this.dcx.Dispose();
                    }
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// 部課回線情報リンクの更新
        /// </summary>
        /// <param name="termStartYearMonth">取込期間開始年月</param>
        /// <param name="termEndYearMonth">取込期間終了年月</param>
        public void UpdateDepartmentLineLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), termStartYearMonth, termEndYearMonth);

            // Sets 部課コード to the fixed code 0000000000000001 on every line row whose 年月 is within
            // the bounds, both ends included. 利用用途 is left unchanged.
            string sql = new StringBuilder()
                .Append("UPDATE 部課回線情報リンクＦ SET 部課コード = {0} ")
                .Append("WHERE 年月 >= {1} AND 年月 <= {2}")
                .ToString();

            this.dcx.ExecuteCommand(sql, "0000000000000001", termStartYearMonth, termEndYearMonth);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報削除
        /// </summary>
        /// <param name="termStartYearMonth">取込期間開始年月</param>
        /// <param name="termEndYearMonth">取込期間終了年月</param>
        public void DeleteDepartmentInfo(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), termStartYearMonth, termEndYearMonth);

            // Deletes every department row in the inclusive range, including the fixed
            // 0000000000000000 row that InsertDepartmentInfo writes again for each month.
            string sql = new StringBuilder()
              .Append("DELETE 部課情報Ｆ ")
              .Append("WHERE 年月 >= {0} AND 年月 <= {1}")
              .ToString();

            this.dcx.ExecuteCommand(sql, termStartYearMonth, termEndYearMonth);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンク削除
        /// </summary>
        /// <param name="termStartYearMonth">取込期間開始年月</param>
        /// <param name="termEndYearMonth">取込期間終了年月</param>
        public void DeleteDepartmentLink(string termStartYearMonth, string termEndYearMonth)
        {
            Logger.TraceBeginMethod(this.GetType(), termStartYearMonth, termEndYearMonth);

            // Removes all link rows in the same inclusive range that InsertDepartmentInfo fills
            // again.
            string sql = new StringBuilder()
              .Append("DELETE 部課情報リンクＦ ")
              .Append("WHERE 年月 >= {0} AND 年月 <= {1}")
              .ToString();

            this.dcx.ExecuteCommand(sql, termStartYearMonth, termEndYearMonth);

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// パラメータの値のデータを登録する
        /// </summary>
        /// <param name="departmentList">部課情報取込情報Wリスト</param>
        /// <param name="lineList">回線情報取込情報Wリスト</param>
        /// <param name="termStartYearMonth">取込期間開始年月</param>
        /// <param name="termEndYearMonth">取込期間終了年月</param>
        public void InsertDepartmentInfo(List<ImportDepartmentSettingItem> departmentList, List<ImportLineItem> lineList, string termStartYearMonth, string termEndYearMonth)
        {
            // ToString is called on both lists before anything else, so a null list throws
            // NullReferenceException before any row is written.
            Logger.TraceBeginMethod(this.GetType(), departmentList.ToString(), lineList.ToString(), termStartYearMonth, termEndYearMonth);
            DateTime startDateTime = termStartYearMonth.YearMonthToDateTime();
            DateTime endDateTime = termEndYearMonth.YearMonthToDateTime();
            // One timestamp is taken for the whole run, so every row inserted below carries the
            // same 更新日時.
            DateTime now = DateTime.Now;

            // Steps one month at a time, with both ends included. If start is two months before
            // end the body runs three times; if start is after end nothing is written.
            for (DateTime dt = startDateTime; dt <= endDateTime; dt = dt.AddMonths(1))
            {
                // This string becomes the 年月 of every row written in this iteration, including the
                // existence check for lines.
                string yearMonth = dt.ToYearMonthString();

                // 全回線情報の部課情報を取込I/F年月分書き込む
                this.dcx.ExecuteCommand(
                    InsertDepartmentInfoSQL,
                    "0000000000000000",
                    yearMonth,
                    "全回線情報",
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    now,
                    string.Empty,
                    "S31-1",
                    0);

                // 部課情報を取込I/F年月分書き込む
                foreach (ImportDepartmentSettingItem department in departmentList)
                {
                    // Each department gives two rows per month: its own 部課情報Ｆ row with five
                    // hierarchy codes, and the link row below.
                    this.dcx.ExecuteCommand(
                        InsertDepartmentInfoSQL,
                        department.DepartmentCode,
                        yearMonth,
                        department.DepartmentName,
                        department.Lv1DepartmentCode,
                        department.Lv2DepartmentCode,
                        department.Lv3DepartmentCode,
                        department.Lv4DepartmentCode,
                        department.Lv5DepartmentCode,
                        now,
                        string.Empty,
                        "S31-1",
                        0);

                    // The link row joins the department to the upper department given by
                    // UpDepartmentLv and UpDepartmentCode, and 表示順 is always 0.
                    this.dcx.ExecuteCommand(
                        InsertDepartmentLinkSQL,
                        department.UpDepartmentLv,
                        department.UpDepartmentCode,
                        department.DepartmentCode,
                        yearMonth,
                        0,
                        now,
                        string.Empty,
                        "S31-1",
                        0);
                }

                // 部課回線情報のデータ作成
                foreach (ImportLineItem line in lineList)
                {
                    // 回線存在チェック
                    if (this.dcx.ExecuteQuery<string>(SelectLineNumberSQL, yearMonth, line.LineNumber.Trim()).Any())
                    {
                        // 存在したらUpdate
                        this.dcx.ExecuteCommand(
                            UpdateDepartmentLineLinkSQL,
                            line.DepartmentCode,
                            line.Purpose,
                            yearMonth,
                            line.LineNumber);
                    }
                    else
                    {
                        // 存在しなかったらInsert
                        this.dcx.ExecuteCommand(
                            InsertDepartmentLineLinkSQL,
                            line.LineNumber,
                            yearMonth,
                            line.DepartmentCode,
                            line.Purpose,
                            0,
                            now,
                            string.Empty,
                            "S31-1",
                            0);
                    }
                }
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 取込期間に対して再計算の処理を実行します。
        /// </summary>
        /// <param name="termStartYearMonth">取込期間開始年月</param>
        /// <param name="termEndYearMonth">取込期間終了年月</param>
        public void ExecuteRecalcBilling(string termStartYearMonth, string termEndYearMonth)
        {
            // Both bounds are converted with ToInt before the ESPRTL_V2 call. The job ID passed,
            // S31-1, is the same one the inserts write to 更新業務ＩＤ.
            Logger.TraceBeginMethod(this.GetType(), termStartYearMonth, termEndYearMonth);

            // 再計算を行うストアドプロシージャを呼び出す
            this.dcx.ESPRTL_V2(termStartYearMonth.ToInt(), termEndYearMonth.ToInt(), "S31-1");

            Logger.TraceEndMethod(this.GetType());
        }
    }
}
