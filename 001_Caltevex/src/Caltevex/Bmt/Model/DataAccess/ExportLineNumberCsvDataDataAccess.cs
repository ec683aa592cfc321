/*
 * Reads billing data for a CSV export screen through one LINQ to SQL data context that the
 * instance opens in its constructor and releases in Dispose. GetExportTargetYearMonthList supplies
 * the months that have both department data and discount rows. The other two methods take a chosen
 * month and department code and return child departments and per-line summed charges. All three
 * share the context, so they must run before Dispose, and each writes begin and end traces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// CSV出力画面機能データアクスレスのクラスです
    /// </summary>
    public class ExportLineNumberCsvDataDataAccess : IDisposable
    {
        /// <summary>
        /// Set at the end of Dispose(bool) so that a second call skips the release steps.
        /// </summary>
        private bool _disposed;

        // 請求系DBコンテキスト
        private BMTTranDBDataContext dcx;

        /// <summary>
        /// ExportLineNumberCsvDataDataAccess
        /// </summary>
         /// <param name="connectionString">接続文字列</param>
        public ExportLineNumberCsvDataDataAccess(string connectionString)
        {
            // 接続者（請求系DB）
            dcx = new BMTTranDBDataContext(connectionString);
        }

        /// <summary>
        /// オブジェクトが使用したあとのリソースの開放します。
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(GetType());
            // Passing true releases the data context; SuppressFinalize then tells the GC that this
            // object needs no finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// オブジェクトが使用したあとのリソースを開放します。
        /// </summary>
        /// <param name="disposing">Disposeメソッドから呼び出されたかどうかの判定結果</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls fall through here, so the connection is closed and the
            // context disposed at most once.
            if (!_disposed)
            {
                // Only the call from Dispose() touches dcx. With false, nothing is released, but
                // the object is still marked disposed below.
                if (disposing)
                {
                    if (dcx != null)
                    {
                        // コネクションを閉じる
                        if (dcx.Connection.State == ConnectionState.Open)
                        {
                            // The connection is closed only when it is Open. The ClearPool call
                            // that follows casts the connection to SqlConnection, which throws
                            // InvalidCastException for any other connection type, and it empties
                            // the pool for that connection string.
                            dcx.Connection.Close();
                        }
                        // コネクションプールのコネクションを削除する（コネクションプールは、ここで切断して初めて削除されるのでClearしてみた。）
                        SqlConnection.ClearPool((SqlConnection)dcx.Connection);
                        dcx.Dispose();
                    }

                }
            }
            _disposed = true;
        }

        /// <summary>
        /// 年月リストを取得
        /// </summary>
        /// <returns>年月リスト</returns>
        public List<DateTime> GetExportTargetYearMonthList()
        {
            Logger.TraceBeginMethod(GetType());

            StringBuilder sql = new StringBuilder();
            // Each of the three SELECTs takes the 年月 values of one department table that also
            // occur as 請求年月 in 割引額表示Ｆ. UNION merges them without duplicates, so a month present in
            // two tables appears once, and ORDER BY sorts the combined result newest first.
            sql.Append("SELECT DISTINCT(DI1.年月) From NEBLT.部課情報Ｆ DI1 INNER JOIN   ");
            sql.Append(" (select DD.請求年月  ");
            sql.Append("       from NEBLT.割引額表示Ｆ DD ) A  ");
            sql.Append(" ON A.請求年月 = DI1.年月   ");

            sql.Append(" Union SELECT DISTINCT(DIL.年月) FROM NEBLT.部課情報リンクＦ DIL INNER JOIN   ");
            sql.Append(" (select DI2.請求年月  ");
            sql.Append("       from NEBLT.割引額表示Ｆ DI2 ) A  ");
            sql.Append(" ON A.請求年月 = DIL.年月   ");

            sql.Append(" Union SELECT DISTINCT(DLI.年月) FROM NEBLT.部課回線情報リンクＦ DLI INNER JOIN   ");
            sql.Append(" (select DI3.請求年月  ");
            sql.Append("       from NEBLT.割引額表示Ｆ DI3 ) A  ");
            sql.Append(" ON A.請求年月 = DLI.年月  ");
            sql.Append(" ORDER BY 年月 desc  ");

            // The query returns 年月 as strings, and YearMonthToDateTime converts each one. Because
            // Select is lazy, that conversion runs only when ToList enumerates at the return,
            // after the end trace is written.
            var months =
            this.dcx.ExecuteQuery<string>(sql.ToString()).Select(d => d.YearMonthToDateTime());

            Logger.TraceEndMethod(GetType());
            return months.ToList();
        }
        /// <summary>
        /// 部課回線情報リストを取得
        /// </summary>
         /// <param name="targetYearMonth">対象年月</param>
        /// <param name="departmentCode">部課コード</param>
         /// <param name="departmentLevel">部課レベル</param>
        /// <returns>部課回線詳細リスト</returns>
        public List<CsvDepartmentInfoItem> GetCsvDepartmentInfos(DateTime targetYearMonth,string departmentCode, int departmentLevel)
        {
            Logger.TraceBeginMethod(GetType(), targetYearMonth,departmentCode, departmentLevel);

            // Neither query runs here. Both stay IQueryable, so the Join below is sent to the
            // database as one statement when ToList is called.
            var q_start = from d in dcx.部課情報Ｆ where d.年月 == targetYearMonth.ToYearMonthString() select d;
            var q_condition = from dl in dcx.部課情報リンクＦ where dl.上位部課コード == departmentCode && dl.年月 == targetYearMonth.ToYearMonthString() select dl;
            // Both anonymous keys need the same member names and types for Join to compile.
            // Matching on 年月 and 部課コード pairs each department row with its link row for the month,
            // and only departments whose link names departmentCode as 上位部課コード are kept. Because
            // this is an inner join, a department with no link row that month is dropped.
            var q_list = q_start
                .Join(q_condition, d => new { d.年月, d.部課コード }, dl => new { dl.年月, dl.部課コード }, (d, dl) => new CsvDepartmentInfoItem()
                {
                    DepartmentCode = d.部課コード,
                    DepartmentName = d.部課名,
                    UpperDepartmentLevel = dl.上位部課レベル,
                    UpperDepartmentCode = dl.上位部課コード
                }).ToList();
            Logger.TraceEndMethod(GetType());
            return q_list;
        }

        /// <summary>
        /// 割引額リストを取得
        /// </summary>
        /// <param name="targetYearMonth">対象年月</param>
        /// <param name="departmentCode">部課コード</param>
        /// <returns>割引額リスト</returns>
        public List<DiscountInfo> GetDiscountInfos(DateTime targetYearMonth, string departmentCode)
        {
            Logger.TraceBeginMethod(GetType(), targetYearMonth, departmentCode);
            StringBuilder sql = new StringBuilder();

            // 親回線
            sql.Append("SELECT ");
            // The first half of the UNION sums, per phone number and 利用用途, the month's 割引額表示Ｆ rows
            // whose 親子区分 and ダイヤルイン区分 are '0'. All summed rows have 親子区分 0, so 親子 comes out as 0
            // when the column holds numbers.
            sql.Append("    sum (DISCOUNT.基本料金) as 基本料金, ");
            sql.Append("    sum (DISCOUNT.県内通話＿通信料) as 県内通話＿通信料, ");
            sql.Append("    sum (DISCOUNT.県内割引額) as 県内割引額, ");
            sql.Append("    sum (DISCOUNT.携帯通話＿通信料) as 携帯通話＿通信料, ");
            sql.Append("    sum (DISCOUNT.携帯割引額) as 携帯割引額, ");
            sql.Append("    sum (DISCOUNT.携帯料金) as 携帯料金, ");
            sql.Append("    sum (DISCOUNT.PHS等料金) as PHS等料金, ");
            sql.Append("    sum (DISCOUNT.専用線料金) as 専用線料金, ");
            sql.Append("    sum (DISCOUNT.その他料金) as その他料金, ");
            sql.Append("    sum (DISCOUNT.消費税料金) as 消費税料金, ");
            sql.Append("    sum (DISCOUNT.小計) as 小計, ");
            sql.Append("    sum (DISCOUNT.親子区分) as 親子, ");
            sql.Append("    (A.電話番号) AS 電話番号, ");
            sql.Append("    (A.利用用途) AS 利用用途 ");
            sql.Append("FROM ");
            sql.Append("    NEBLT.割引額表示Ｆ DISCOUNT ");
            sql.Append("    INNER JOIN ");
            sql.Append("        ( ");
            sql.Append("            SELECT ");
            // The subquery lists the department's lines for the month and joins each one to its
            // discount rows. The DLLINK2 self-join repeats rows when a line appears more than once
            // for the department, but that multiplies COUNT and SUM alike, so the HAVING test is
            // unaffected.
            sql.Append("                DLLINK.年月, ");
            sql.Append("                DLLINK.電話番号, ");
            sql.Append("                DLLINK.利用用途 ");
            sql.Append("            FROM ");
            sql.Append("                NEBLT.部課回線情報リンクＦ DLLINK ");
            sql.Append("                INNER JOIN ");
            sql.Append("                    NEBLT.部課回線情報リンクＦ DLLINK2 ");
            sql.Append("                ON  DLLINK.部課コード = DLLINK2.部課コード ");
            sql.Append("                AND DLLINK.電話番号 = DLLINK2.電話番号 ");
            sql.Append("                INNER JOIN ");
            sql.Append("                    NEBLT.割引額表示Ｆ DISCOUNT2 ");
            sql.Append("                ON  DISCOUNT2.請求年月 = DLLINK.年月 ");
            sql.Append("                AND DISCOUNT2.電話番号 = DLLINK.電話番号 ");
            sql.Append("            WHERE ");
            sql.Append("                DLLINK.部課コード = {0} ");
            sql.Append("            AND DLLINK.年月 = {1} ");
            sql.Append("            AND DLLINK2.年月 = {1} ");
            sql.Append("            GROUP BY ");
            sql.Append("                DLLINK.電話番号, ");
            sql.Append("                DLLINK.年月, ");
            sql.Append("                DLLINK.利用用途 ");
            // With 親子区分 values of 0 and 1, the sum equals the row count only when every joined row
            // is 1. For example, rows 0, 1, 1 give a count of 3 and a sum of 2, so the line goes
            // to this half, while rows 1, 1, 1 give 3 and 3 and the line goes to the second half.
            sql.Append("            HAVING COUNT(*) <> SUM (DISCOUNT2.親子区分) ");
            sql.Append("        ) A ");
            sql.Append("    ON  DISCOUNT.電話番号 = A.電話番号 ");
            sql.Append("    AND DISCOUNT.請求年月 = A.年月 ");
            sql.Append("WHERE ");
            sql.Append("    DISCOUNT.親子区分 = '0' ");
            sql.Append("AND DISCOUNT.ダイヤルイン区分 = '0' ");
            sql.Append("GROUP BY ");
            sql.Append("    A.電話番号, ");
            sql.Append("    A.利用用途 ");
            sql.Append("UNION ");
            // 子回線
            sql.Append("SELECT ");
            // The second half sums only rows with 親子区分 '1', and only for lines where every joined
            // discount row is 1. The HAVING tests are opposite, so a line lands in at most one
            // half, and here 親子 counts the summed rows.
            sql.Append("    sum (DISCOUNT3.基本料金) as 基本料金, ");
            sql.Append("    sum (DISCOUNT3.県内通話＿通信料) as 県内通話＿通信料, ");
            sql.Append("    sum (DISCOUNT3.県内割引額) as 県内割引額, ");
            sql.Append("    sum (DISCOUNT3.携帯通話＿通信料) as 携帯通話＿通信料, ");
            sql.Append("    sum (DISCOUNT3.携帯割引額) as 携帯割引額, ");
            sql.Append("    sum (DISCOUNT3.携帯料金) as 携帯料金, ");
            sql.Append("    sum (DISCOUNT3.PHS等料金) as PHS等料金, ");
            sql.Append("    sum (DISCOUNT3.専用線料金) as 専用線料金, ");
            sql.Append("    sum (DISCOUNT3.その他料金) as その他料金, ");
            sql.Append("    sum (DISCOUNT3.消費税料金) as 消費税料金, ");
            sql.Append("    sum (DISCOUNT3.小計) as 小計, ");
            sql.Append("    sum (DISCOUNT3.親子区分) as 親子, ");
            sql.Append("    (B.電話番号) AS 電話番号, ");
            sql.Append("    (B.利用用途) AS 利用用途 ");
            sql.Append("FROM ");
            sql.Append("    NEBLT.割引額表示Ｆ DISCOUNT3 ");
            sql.Append("INNER JOIN ");
            sql.Append("    ( ");
            sql.Append("        SELECT ");
            sql.Append("            DLLINK3.年月, ");
            sql.Append("            DLLINK3.電話番号, ");
            sql.Append("            DLLINK3.利用用途 ");
            sql.Append("        FROM ");
            sql.Append("            NEBLT.部課回線情報リンクＦ DLLINK3 ");
            sql.Append("            INNER JOIN ");
            sql.Append("                NEBLT.部課回線情報リンクＦ DLLINK4 ");
            sql.Append("            ON  DLLINK3.部課コード = DLLINK4.部課コード ");
            sql.Append("            AND DLLINK3.電話番号 = DLLINK4.電話番号 ");
            sql.Append("            INNER JOIN ");
            sql.Append("                NEBLT.割引額表示Ｆ DISCOUNT4 ");
            sql.Append("            ON  DISCOUNT4.請求年月 = DLLINK3.年月 ");
            sql.Append("            AND DISCOUNT4.電話番号 = DLLINK3.電話番号 ");
            sql.Append("        WHERE ");
            sql.Append("            DLLINK3.部課コード = {0} ");
            sql.Append("        AND DLLINK3.年月 = {1} ");
            sql.Append("        AND DLLINK4.年月 = {1} ");
            sql.Append("        GROUP BY ");
            sql.Append("            DLLINK3.電話番号, ");
            sql.Append("            DLLINK3.年月, ");
            sql.Append("            DLLINK3.利用用途 ");
            sql.Append("        HAVING COUNT(*) = SUM (DISCOUNT4.親子区分) ");
            sql.Append("    ) B ");
            sql.Append("ON  DISCOUNT3.電話番号 = B.電話番号 ");
            sql.Append("AND DISCOUNT3.請求年月 = B.年月 ");
            sql.Append("WHERE ");
            sql.Append("    DISCOUNT3.親子区分 = '1' ");
            sql.Append("GROUP BY ");
            sql.Append("    B.電話番号, ");
            sql.Append("    B.利用用途 ");
            // Placed after the last SELECT, this sorts the whole UNION result, so parent and child
            // lines interleave by 電話番号.
            sql.Append("ORDER BY ");
            sql.Append("    電話番号 ");

            // ExecuteQuery sends {0} and {1} as command parameters. A null departmentCode is
            // passed as an empty string, and the month is formatted as six digits, year then
            // month, with day and time dropped. Result columns map onto DiscountInfo by their AS
            // alias names.
            List<DiscountInfo> q_list = dcx.ExecuteQuery<DiscountInfo>(sql.ToString(), departmentCode ?? string.Empty, targetYearMonth.ToString("yyyyMM")).ToList();
            Logger.TraceEndMethod(GetType());
            return q_list;
        }
    }
}
