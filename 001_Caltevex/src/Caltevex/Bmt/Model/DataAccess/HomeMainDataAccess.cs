/*
 * Reads billing, department and phone-line data through one LINQ to SQL context that the
 * constructor opens and Dispose releases, and most public methods throw once the object is
 * disposed. Simple lookups are LINQ queries. Searches, charge summaries and detail grids send
 * hand-built SQL through ExecuteQuery with {n} parameters. Year-month arguments arrive as DateTime
 * and become text via ToYearMonthString, so month ranges are text comparisons against 年月 and 請求年月.
 * Call details come from twelve per-month tables chosen by GetDetailedBillByMonth. A parent/child
 * mixing check decides whether rows with nonzero 子番号集計区分 are dropped.
 */
using System;
using System.Collections.Generic;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.BMTCommon.Extensions;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Text;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// Owns the BMTTranDBDataContext for its whole life, so create it for one unit of work inside a
    /// using block. A DataContext is not thread-safe, so one instance should not be shared between
    /// threads.
    /// </summary>
    public class HomeMainDataAccess : IDisposable
    {
        public class DemanderCode
        {
            public const char CaltevexAreaOffce = '1';
            public const char CaltevexComminucation = '2';
            public const char CaltevexElsanor = '3';
        }

        /// <summary>
        /// Row shape for the ExecuteQuery searches. LINQ to SQL fills properties whose names match
        /// result column names, so the SQL aliases must keep these exact names. A property with no
        /// matching column, such as 部課名 in the line-number search, is left null. The callers copy
        /// only 電話番号, 部課コード and 年月 into the entities they return.
        /// </summary>
        private class SearchLineNumberResult
        {
            // 電話番号 
            public string 電話番号
            { get; set; }

            // 部課名 
            public string 部課名
            { get; set; }

            // 部課コード 
            public string 部課コード
            { get; set; }

            // 年月 
            public string 年月
            { get; set; }
        }

        // 検索結果の最大件数（＋1） 
        private int _searchResultMaxCount;
        /// <summary>
        /// Set by Dispose(bool) and checked at the start of most public methods, which then throw
        /// ObjectDisposedException instead of touching a released context.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The single context shared by every query in the class, created in the constructor and
        /// released only in Dispose. The private helpers GetDetailedBillByMonth and
        /// GetDetailedPhoneBill return lazy sequences over it, so those must be enumerated before
        /// disposal.
        /// </summary>
        private BMTTranDBDataContext dcx;

        /// <summary>
        /// searchResultMaxCount is the cap for the search methods; it defaults to 500 and is stored
        /// one higher. The connection string goes straight to the generated context, which opens
        /// its connection when a query first needs it, not here.
        /// </summary>
        public HomeMainDataAccess(string tranDb1ConnectionString, int searchResultMaxCount = 500)
        {
            _searchResultMaxCount = searchResultMaxCount;
            // Stored as max + 1. With the default 500, Take(501) lets a search return 501 rows, so
            // a result longer than the configured maximum shows that more matches exist. A count
            // of 0 becomes 1. A count of −1 becomes 0, and every search then returns nothing,
            // since Take with zero or less yields no items.
            _searchResultMaxCount++;

            dcx = new BMTTranDBDataContext(tranDb1ConnectionString);
        }

        /// <summary>
        /// Releases the context through Dispose(true), then suppresses finalisation because nothing
        /// remains for a finaliser to free. A second call does no further cleanup, because
        /// Dispose(bool) skips the release once _disposed is set.
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(GetType());

            Dispose(true);
            GC.SuppressFinalize(this);

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Releases the context only on the first call with disposing true. With disposing false no
        /// managed object is touched, because during finalisation it may already be gone. In every
        /// case the flag is set afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing == true)
                {
                    if (dcx != null)
                    {
                        // An open connection is closed explicitly before the pool is cleared; a
                        // closed or never-opened one is left as it is.
                        if (dcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            dcx.Connection.Close();
                        }

                        // ClearPool discards every pooled physical connection for this connection
                        // string, not only this one, so other instances using the same string open
                        // fresh connections next time. The cast requires the context's connection
                        // to be a SqlConnection.
                        SqlConnection.ClearPool((SqlConnection)dcx.Connection);
                        dcx.Dispose();
                    }
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// 取込管理情報から請求年月の一覧を取得する。
        /// </summary>
        /// <returns>List<DateTime></returns>
        public List<DateTime> GetYearMonthListFromImportInfo()
        {
            Logger.TraceBeginMethod(GetType());

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Distinct and the descending sort run in SQL on the month text, which gives newest
            // first only while every value has the same fixed-width form. An empty 取込管理Ｄ yields an
            // empty list.
            var queryResult = dcx.取込管理Ｄ
                .Select(t => t.請求年月)
                .Distinct()
                .OrderByDescending(ym => ym);

            // The query has not run yet. It executes in the ToList below, so a database error
            // surfaces after the end trace has been written.
            Logger.TraceEndMethod(GetType());

            // YearMonthToDateTime sits in the final projection, which LINQ to SQL evaluates on the
            // client for each returned row, so it never has to be translated into SQL.
            return queryResult
                .Select(di => di.YearMonthToDateTime())
                .ToList();
        }

        /// <summary>
        /// 部課情報から最新年月を取得する。
        /// </summary>
        /// <returns>最新年月の文字列（yyyyMM）。無ければ本日年月</returns>
        public string GetNewestYearMonthFromDepartimentInfo()
        {
            Logger.TraceBeginMethod(GetType());

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            
            // Grouping by 年月 and keeping each key gives the distinct months. Max becomes SQL MAX,
            // which compares text, so fixed-width yyyyMM values yield the latest month. On an
            // empty table MAX gives NULL and the result is null.
            var queryResult = dcx.部課情報Ｆ
                .GroupBy(di => di.年月)
                .Select(di => di.Key)
                .Max();

            // A null or empty result falls back to the current month as yyyyMM, so callers never
            // receive null or an empty string, even before any department data is loaded.
            if (string.IsNullOrEmpty(queryResult))
            {
                queryResult = DateTime.Now.ToString("yyyyMM");
            }

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }


        /// <summary>
        /// 部課情報の取得
        /// </summary>
        /// <param name="yearMonth">出力する一覧情報が属する年月</param>
        /// <returns>検索結果一覧</returns>
        public List<部課情報Ｆ> GetDepartmentInfo(string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(),yearMonth);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // yearMonth is compared as text with 年月, so it must be in the stored form. No match
            // gives an empty list, not null.
            var queryResult = dcx.部課情報Ｆ
                .Where(di => di.年月 == yearMonth)
                .OrderBy(item => item.部課コード);

            Logger.TraceEndMethod(GetType());

            return queryResult.ToList();
        }

        /// <summary>
        /// 部課リンク情報の取得
        /// </summary>
        /// <param name="yearMonth">出力する一覧情報が属する年月</param>
        /// <returns>検索結果一覧</returns>
        public List<部課情報リンクＦ> GetDepartmentLink(string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), yearMonth);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Inner join on both 部課コード and 年月. A link row whose department has no 部課情報Ｆ row in the
            // same month is dropped, and one with several matching rows appears once per match.
            // The join is what makes sorting by 部課名 possible, after 表示順 and then larger 上位部課レベル
            // values first.
            var queryResult = from di in dcx.部課情報リンクＦ
                              join dl in dcx.部課情報Ｆ on new { di.部課コード, di.年月 } equals new { dl.部課コード, dl.年月 }
                              where di.年月 == yearMonth
                              orderby di.表示順, di.上位部課レベル descending, dl.部課名
                              select di;

            Logger.TraceEndMethod(GetType());

            return queryResult.ToList();
        }

        /// <summary>
        /// 回線番号情報の取得
        /// </summary>
        /// <param name="yearMonth">出力する一覧情報が属する年月</param>
        /// <returns>検索結果一覧</returns>
        public List<部課回線情報リンクＦ> GetLineNumberInfo(string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), yearMonth);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Only the requested month's line-to-department links, in phone-number text order; an
            // unknown month gives an empty list.
            var queryResult = dcx.部課回線情報リンクＦ
                .Where(dl => dl.年月 == yearMonth)
                .OrderBy(dl => dl.電話番号);

            Logger.TraceEndMethod(GetType());

            return queryResult.ToList();
        }

        /// <summary>
        /// 部課名検索
        /// </summary>
        /// <param name="departmentName">部課名</param>
        /// <param name="from">検索範囲FROM</param>
        /// <param name="to">検索範囲TO</param>
        /// <returns>検索結果一覧</returns>
        public List<部課情報Ｆ> GetSearchResultFromDepartmentInfo(string departmentName, DateTime from, DateTime to)
        {
            Logger.TraceBeginMethod(GetType(), departmentName, from, to);

            // The inner query takes the name matches across all months, newest first, and
            // materialises them with ToList. The date range runs afterwards in memory, because LINQ
            // to SQL cannot translate YearMonthToDateTime into SQL. The cap is applied after the
            // date range, so it counts only matches in range. departmentName goes
            // to LIKE as given, so the caller supplies any wildcards.
            var queryResult =
                (from i in
                    (from di in dcx.部課情報Ｆ
                        where SqlMethods.Like(di.部課名, departmentName)
                        orderby di.年月 descending,
                            di.部課名,
                            di.部課コード
                        select di).ToList()
                where i.年月.YearMonthToDateTime() >= @from && i.年月.YearMonthToDateTime() <= to
                orderby i.年月 descending, i.部課名, i.部課コード
                select i).Take(_searchResultMaxCount).ToList();

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }

        /// <summary>
        /// 回線情報取得
        /// </summary>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="fromDateTime">検索範囲FROM</param>
        /// <param name="toDateTime">検索範囲TO</param>
        /// <returns>検索結果一覧</returns>
        public List<部課回線情報リンクＦ> GetSearchResultFromLineNumber(string lineNumber, DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(GetType(), lineNumber, fromDateTime, toDateTime);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Parameterised SQL for a line-number search. AppendFormat with no format items
            // appends the text unchanged. The {0} to {2} markers are left for ExecuteQuery, which
            // turns each into a command parameter instead of pasting the value into the text.
            var query = new StringBuilder();
            query.AppendFormat("SELECT ");
            query.Append("    DISTINCT 電話番号, ");
            query.Append("    部課コード, ");
            query.Append("    年月 ");
            query.Append("FROM ");
            query.Append("    NEBLT.部課回線情報リンクF ");
            query.Append("WHERE ");
            // lineNumber goes to LIKE as given, so a number without wildcards matches only itself,
            // and the caller adds % or _ for partial matches.
            query.Append("    電話番号 LIKE {0} ");
            // Inclusive month range done as a text comparison. It gives a true month range only
            // when the column and the ToYearMonthString output share the same fixed-width
            // year-month form, where text order equals date order.
            query.Append("AND 年月 >= {1} ");
            query.Append("AND 年月 <= {2} ");
            query.Append("ORDER BY ");
            query.Append("    年月 DESC, ");
            query.Append("    電話番号 ");

            // DISTINCT removes repeated (電話番号, 部課コード, 年月) triples. Take runs on the client while
            // reading: SQL returns every match, but at most the stored cap is read. Those rows are
            // copied into new 部課回線情報リンクＦ objects, and all of it runs at ToList after the end
            // trace.
            var queryResult =
                dcx.ExecuteQuery<SearchLineNumberResult>(
                        query.ToString(),
                        lineNumber,
                        fromDateTime.ToYearMonthString(),
                        toDateTime.ToYearMonthString())
                    .Take(_searchResultMaxCount)
                    .Select(
                        r =>
                            new 部課回線情報リンクＦ { 電話番号 = r.電話番号, 部課コード = r.部課コード, 年月 = r.年月 });

            Logger.TraceEndMethod(GetType());

            return queryResult.ToList();
        }

        /// <summary>
        /// 部課と回線情報取得
        /// </summary>
        /// <param name="departmentName">部課名</param>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="fromDateTime">検索範囲FROM</param>
        /// <param name="toDateTime">検索範囲TO</param>
        /// <returns>検索結果一覧</returns>
        public List<部課回線情報リンクＦ> GetSearchResultByDpartmentNameAndLineNumber(
            string departmentName,
            string lineNumber,
            DateTime fromDateTime,
            DateTime toDateTime)
        {
            Logger.TraceBeginMethod(GetType(), departmentName, lineNumber, fromDateTime, toDateTime);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // The line-number search with one more condition: the line's department must match a
            // name pattern. The department name is also joined in so it can be used for sorting.
            var query = new StringBuilder();
            query.AppendFormat("SELECT ");
            query.Append("    DISTINCT A.電話番号, ");
            query.Append("    B.部課名, ");
            query.Append("    A.部課コード, ");
            query.Append("    A.年月 ");
            query.Append("FROM ");
            query.Append("    NEBLT.部課回線情報リンクF A ");
            // LEFT JOIN, so a link without a same-month 部課情報Ｆ row still appears with 部課名 null. The
            // name is used for sorting only and is not copied into the result.
            query.Append("LEFT JOIN NEBLT.部課情報Ｆ B ON A.部課コード = B.部課コード AND A.年月 = B.年月 ");
            query.Append("WHERE ");
            query.Append("    A.電話番号 LIKE {0} ");
            // The name test scans 部課情報Ｆ in every month, not only A's month, so a department code
            // passes if it ever carried a matching name. Both LIKE patterns are used exactly as
            // given.
            query.Append("AND A.部課コード IN (SELECT 部課コード FROM NEBLT.部課情報Ｆ WHERE 部課名 LIKE {1})");
            query.Append("AND A.年月 >= {2} ");
            query.Append("AND A.年月 <= {3} ");
            query.Append("ORDER BY ");
            query.Append("    A.年月 DESC, ");
            query.Append("    A.電話番号, ");
            query.Append("    B.部課名, ");
            query.Append("    A.部課コード ");

            // Argument order follows the placeholders, not the method signature: lineNumber is {0}
            // and departmentName is {1}. Swapping them here would search the wrong columns without
            // any error.
            var queryResult =
                dcx.ExecuteQuery<SearchLineNumberResult>(
                        query.ToString(),
                        lineNumber,
                        departmentName,
                        fromDateTime.ToYearMonthString(),
                        toDateTime.ToYearMonthString())
                    .Take(_searchResultMaxCount)
                    .Select(
                        r =>
                            new 部課回線情報リンクＦ { 電話番号 = r.電話番号, 部課コード = r.部課コード, 年月 = r.年月 });

            Logger.TraceEndMethod(GetType());

            return queryResult.ToList();
        }

        /// <summary>
        /// 部課情報取得
        /// </summary>
        /// <param name="departmentCode">階層コード１～５</param>
        /// <param name="yearMonthDateTime">対象年月</param>
        /// <returns>検索結果</returns>
        private 部課情報Ｆ GetDepartmentInfoByDepartmentCode(string departmentCode, DateTime yearMonthDateTime)
        {
            // Returns null when the code has no row for that month. ToYearMonthString depends only
            // on the argument, so LINQ to SQL computes it locally and sends it as a parameter.
            // With no ordering, FirstOrDefault takes whichever duplicate the database returns
            // first.
            return (from di in dcx.部課情報Ｆ
                    where di.部課コード == departmentCode && di.年月 == yearMonthDateTime.ToYearMonthString()
                    select di).FirstOrDefault();
        }

        /// <summary>
        /// 部課ツリー取得
        /// </summary>
        /// <param name="departmentCode">部課コード</param>
        /// /// <param name="yearMonthDateTime">検索対象年月</param>
        /// <returns>階層コード１～５</returns>
        public List<部課情報Ｆ> GetDepartmentTree(string departmentCode, DateTime yearMonthDateTime)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // The list always starts with the requested month's row for the fixed zero code, even
            // when departmentCode is unknown. If that month has no such row, the first element is
            // null.
            var depTree = new List<部課情報Ｆ>() { GetDepartmentInfoByDepartmentCode("0000000000000000", yearMonthDateTime) };

            var result = GetDepartmentInfoByDepartmentCode(departmentCode, yearMonthDateTime);

            // For a department with no row in this month, the caller gets only the leading
            // element.
            if (result == null)
            {
                return depTree;
            }

            //部課情報から必要な列のみ抽出
            var departmentCodeList = new List<string>()
            {
                result.階層コード１,
                result.階層コード２,
                result.階層コード３,
                result.階層コード４,
                result.階層コード５
            };

            //部課情報の列を１列１行に
            //1行ごとに処理
            departmentCodeList.ForEach(
                dc =>
                {
                    // Blank hierarchy codes are skipped, and codes with no row in that month are
                    // left out silently, so the list can be shorter than six and positions do not
                    // map to fixed levels. Example: 階層コード１ = X, 階層コード２ = Y and the rest blank give
                    // [zero-code row, X row, Y row]. The requested department itself appears only
                    // if its code is one of the five fields.
                    if (!string.IsNullOrWhiteSpace(dc))
                    {
                        // Each code is its own database round trip, so a full tree costs up to
                        // seven queries counting the zero-code and target lookups.
                        var r = GetDepartmentInfoByDepartmentCode(dc, yearMonthDateTime);

                        if (r != null)
                        {
                            depTree.Add(r);
                        }
                    }
                });

            Logger.TraceEndMethod(GetType());

            return depTree;
        }

        /// <summary>
        /// 回線情報をキーに回線情報/料金情報を取得
        /// </summary>
        /// <param name="from">検索対象範囲</param>
        /// <param name="to">検索対象範囲</param>
        /// <param name="targetLineNumber">対象とする回線番号</param>
        /// <returns>回線情報/料金情報</returns>
        public List<ItemByLineNumber> GetItemsByLineNumber(DateTime from, DateTime to, string targetLineNumber)
        {
            Logger.TraceBeginMethod(GetType(), from, to, targetLineNumber);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Per-month charge total for one line. Subquery A counts the line's breakdown rows per
            // 請求年月 and sums 親子区分. B sums 内訳金額 of parent rows (親子区分 0, ダイヤルイン区分 '0', 再掲表示 '0'). C
            // sums child rows (親子区分 1, 再掲表示 '0'). The outer CASE picks one total per month.
            var query = new StringBuilder();
            query.Append("SELECT ");
            query.Append("    A.電話番号, ");
            query.Append("    A.請求年月, ");
            query.Append("    CASE ");
            // With 0/1 values, COUNT equals the 親子区分 sum only when every row is a child row.
            // Example: rows 0, 1, 1 give COUNT 3 and sum 2, so the parent total B and 区分 0 are
            // used. Rows 1, 1 give 2 and 2, so the child total C and 区分 1 are used.
            query.Append("        WHEN A.COUNT <> A.親子 THEN B.親合計 ");
            query.Append("        ELSE C.子合計 ");
            query.Append("    END AS 内訳金額, ");
            query.Append("    CASE ");
            query.Append("        WHEN A.COUNT <> A.親子 THEN B.区分 ");
            query.Append("        ELSE C.区分 ");
            query.Append("    END AS 親子区分 ");
            query.Append("FROM ");
            query.Append("    ( ");
            query.Append("        SELECT ");
            query.Append("            電話番号, ");
            query.Append("            請求年月, ");
            // A drives the result, so a month appears only if the line has at least one breakdown
            // row in it; months come out in ascending 請求年月 order.
            query.Append("            COUNT(*) AS COUNT, ");
            query.Append("            SUM (親子区分) AS 親子 ");
            query.Append("        FROM ");
            query.Append("            NEBLT.利用料金内訳F ");
            query.Append("        WHERE ");
            query.Append("            電話番号 = {0} ");
            query.Append("        AND 請求年月 >= {1} ");
            query.Append("        AND 請求年月 <= {2} ");
            query.Append("        GROUP BY ");
            query.Append("            電話番号, ");
            query.Append("            請求年月 ");
            query.Append("    ) A  ");
            query.Append("    LEFT JOIN ");
            query.Append("        ( ");
            query.Append("            SELECT ");
            query.Append("                電話番号, ");
            query.Append("                請求年月, ");
            // If a month has no qualifying parent rows, the LEFT JOIN leaves B null, and a month
            // that takes the parent branch then reports a null amount.
            query.Append("                SUM (内訳金額) AS 親合計, ");
            query.Append("                0 AS 区分 ");
            query.Append("            FROM ");
            query.Append("                NEBLT.利用料金内訳F ");
            query.Append("            WHERE ");
            query.Append("                電話番号 = {0} ");
            query.Append("            AND 請求年月 >= {1} ");
            query.Append("            AND 請求年月 <= {2} ");
            query.Append("            AND 親子区分 = 0 ");
            query.Append("            AND ダイヤルイン区分 = '0' ");
            query.Append("            AND 再掲表示 = '0' ");
            query.Append("            GROUP BY ");
            query.Append("                電話番号, ");
            query.Append("                請求年月 ");
            query.Append("        ) B  ");
            query.Append("    ON  A.電話番号 = B.電話番号 ");
            query.Append("    AND A.請求年月 = B.請求年月 ");
            query.Append("    LEFT JOIN ");
            query.Append("        ( ");
            query.Append("            SELECT ");
            query.Append("                電話番号, ");
            query.Append("                請求年月, ");
            query.Append("                SUM (内訳金額) AS 子合計, ");
            query.Append("                1 AS 区分 ");
            query.Append("            FROM ");
            query.Append("                NEBLT.利用料金内訳F ");
            query.Append("            WHERE ");
            query.Append("                電話番号 = {0} ");
            query.Append("            AND 請求年月 >= {1} ");
            query.Append("            AND 請求年月 <= {2} ");
            query.Append("            AND 親子区分 = 1 ");
            query.Append("            AND 再掲表示 = '0' ");
            query.Append("            GROUP BY ");
            query.Append("                電話番号, ");
            query.Append("                請求年月 ");
            query.Append("        ) C  ");
            // C is already limited to the one line by {0}, so matching on 請求年月 alone pairs each
            // month with that line's child total.
            query.Append("    ON  A.請求年月 = C.請求年月 ");
            query.Append("    LEFT JOIN ");
            query.Append("        NEBLT.部課回線情報リンクF D ");
            query.Append("    ON  D.電話番号 = C.電話番号 ");
            query.Append("    AND A.電話番号 = D.電話番号 ");
            query.Append("    AND D.年月 = {2} ");
            query.Append("    LEFT JOIN ");
            query.Append("        NEBLT.部課回線情報リンクF E ");
            query.Append("    ON  A.電話番号 = E.電話番号 ");
            query.Append("    AND A.請求年月 = E.年月 ");
            query.Append("    AND D.部課コード = E.部課コード ");
            query.Append("ORDER BY ");
            query.Append("    A.請求年月 ");

            // The three values fill {0} to {2}, each reused in every subquery that refers to it.
            // ExecuteQuery maps columns to ItemByLineNumber by name, so the aliases 内訳金額 and 親子区分
            // must match its members.
            var queryResult = dcx.ExecuteQuery<ItemByLineNumber>(
                query.ToString(),
                targetLineNumber,
                from.ToYearMonthString(),
                to.ToYearMonthString()).ToList();

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }

        /// <summary>
        /// 部課コードをキーに部課情報/料金情報取得
        /// </summary>
        /// <param name="fromDateTime">検索対象範囲</param>
        /// <param name="toDateTime">検索対象範囲</param>
        /// <param name="departmentTreeDateTime">配下部課をひろうための対象年月</param>
        /// <param name="targetCode">対象とする部課コード</param>
        /// <returns>部課情報/料金情報</returns>
        public List<ItemByDepartment> GetItemsByDepartment(DateTime fromDateTime, DateTime toDateTime, DateTime departmentTreeDateTime, string targetCode)
        {
            Logger.TraceBeginMethod(GetType(), fromDateTime, toDateTime, departmentTreeDateTime, targetCode);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Builds one result from three UNION ALL branches, sorted so that department rows
            // (部課電話区分 '1') come before line rows ('2'). departmentTreeDateTime ({3}) fixes which
            // month's tree and names are used; {1} to {2} is the charge range. Each branch must
            // give the same seven columns in the same order, named to match ItemByDepartment.
            var query = new StringBuilder();
            query.Append("SELECT  ");
            query.Append("    '1' AS 部課電話区分,  ");
            query.Append("    Z.年月,  ");
            query.Append("    Z.コード,  ");
            query.Append("    Z.部課名,  ");
            query.Append("    Z.上位部課,  ");
            query.Append("    SUM(Z.金額) AS 金額,  ");
            query.Append("    '0' AS 親子区分  ");
            query.Append("FROM(  ");
            query.Append("    SELECT  ");
            query.Append("        A.年月 AS 年月,  ");
            query.Append("        A.部課コード AS コード,  ");
            query.Append("        CASE WHEN E.部課名 Is Null THEN D.部課名 ELSE E.部課名 END AS 部課名,  ");
            query.Append("        B.上位部課コード AS 上位部課,  ");
            query.Append("        C.請求項目毎金額 AS 金額  ");
            query.Append("    FROM  ");
            // Branch one covers direct children of the target: rows from each month in range whose
            // 上位部課コード is the target. B then reads each child's upper code from the tree month, so
            // 上位部課 reflects the tree month and is null for a child absent from that month's links.
            query.Append("        (SELECT 年月, 部課コード, 上位部課コード FROM NEBLT.部課情報リンクF WHERE 上位部課コード = {0} AND 年月 >= {1} AND 年月 <= {2}) A  ");
            query.Append("        LEFT OUTER JOIN NEBLT.部課情報リンクF B  ");
            query.Append("         ON A.部課コード = B.部課コード AND B.年月 = {3}  ");
            query.Append("        LEFT OUTER JOIN NEBLT.会社別利用料金F C  ");
            // Department amounts are the 会社別利用料金F rows whose 電話番号 holds the department code and
            // whose 部課＿電話区分 is '1'. Several charge items per month are summed by the outer GROUP
            // BY. A child with no charge rows gets a null 金額, since SUM over only NULLs is NULL.
            query.Append("         ON A.年月 = C.請求年月 AND A.部課コード = C.電話番号 AND C.部課＿電話区分 = '1'  ");
            query.Append("        LEFT OUTER JOIN (  ");
            query.Append("         SELECT  ");
            query.Append("            M.部課名,  ");
            query.Append("            M.部課コード  ");
            query.Append("         FROM  ");
            query.Append("            NEBLT.部課情報F M,  ");
            // D gives each code's name from its latest month at or before the tree month, and E
            // gives the name in the tree month itself. The CASE prefers E and falls back to D, so
            // a department missing from the tree month still shows its most recent earlier name.
            query.Append("            (SELECT 部課コード, MAX(年月) AS 年月 FROM NEBLT.部課情報F WHERE 年月 <= {3} GROUP BY 部課コード) N  ");
            query.Append("         WHERE  ");
            query.Append("            M.部課コード = N.部課コード AND M.年月 = N.年月  ");
            query.Append("        ) D  ");
            query.Append("         ON A.部課コード = D.部課コード  ");
            query.Append("        LEFT OUTER JOIN (SELECT 部課名, 部課コード FROM NEBLT.部課情報F WHERE 年月 = {3}) E  ");
            query.Append("         ON A.部課コード = E.部課コード  ");
            query.Append("     ) Z  ");
            query.Append("GROUP BY  ");
            query.Append("        Z.年月,  ");
            query.Append("        Z.コード,  ");
            query.Append("        Z.部課名,  ");
            query.Append("        Z.上位部課  ");
            query.Append("UNION ALL  ");
            // Branch two covers lines linked to the target. 部課名 and コード both hold the phone
            // number, and 上位部課 is the target code. The amount follows the same rule as
            // GetItemsByLineNumber: when COUNT differs from the 親子区分 sum the parent total D is
            // used, otherwise the child total C.
            query.Append("SELECT '2' AS 部課電話区分, B.年月 AS 年月, A.電話番号 AS コード, A.電話番号 AS 部課名,  ");
            query.Append("       {0} AS 上位部課,  ");
            query.Append("       CASE WHEN E.COUNT <> E.親子 THEN D.親合計 ELSE C.子合計 END AS 金額,  ");
            query.Append("       CASE WHEN E.COUNT <> E.親子 THEN D.区分 ELSE C.区分 END AS 親子区分  ");
            query.Append("FROM ");
            query.Append("     (SELECT 年月, 部課コード, 電話番号, 集計フラグ  ");
            query.Append("      FROM NEBLT.部課回線情報リンクF ");
            // Only links with 集計フラグ 1 in the tree month decide which lines enter branch two.
            query.Append("      WHERE 部課コード = {0} AND 年月 = {3} AND 集計フラグ = 1) A  ");
            query.Append("     INNER JOIN ");
            query.Append("      (SELECT 年月, 部課コード, 電話番号   ");
            query.Append("       FROM NEBLT.部課回線情報リンクF   ");
            // B carries no 集計フラグ condition. Once a line qualifies through the tree month, every
            // month in range where it is linked to the same department is included, whatever the
            // flag is in those months.
            query.Append("       WHERE 年月 >= {1} AND 年月 <= {2} ) B  ");
            query.Append("      ON A.部課コード = B.部課コード AND A.電話番号 = B.電話番号  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, SUM(内訳金額) AS 子合計, 1 AS 区分  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2} AND  ");
            query.Append("             親子区分 = 1 AND 再掲表示 = '0'  ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) C  ");
            query.Append("      ON B.年月 = C.請求年月 AND B.電話番号 = C.電話番号  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, SUM(内訳金額) AS 親合計, 0 AS 区分  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2} AND  ");
            query.Append("             親子区分 = 0 AND ダイヤルイン区分 = '0' AND 再掲表示 = '0'  ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) D  ");
            query.Append("      ON B.年月 = D.請求年月 AND B.電話番号 = D.電話番号  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, COUNT(*) AS COUNT, SUM(親子区分) AS 親子  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2}   ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) E  ");
            // C, D and E are each grouped by line and month, so a B row meets at most one child
            // total, one parent total and one count.
            query.Append("      ON B.年月 = E.請求年月 AND B.電話番号 = E.電話番号  ");
            query.Append("UNION ALL  ");
            query.Append("SELECT '2' AS 部課電話区分, A.年月 AS 年月, A.電話番号 AS コード, A.電話番号 AS 部課名,  ");
            // Branch three covers lines linked to the target with 集計フラグ 1 in some month of the
            // range but not in the tree month. Their 上位部課 is a fixed literal instead of the target
            // code, which is how their rows differ from branch two.
            query.Append("       'AAAAAAAAAAAAAAAA' AS 上位部課,  ");
            query.Append("       CASE WHEN D.COUNT <> D.親子 THEN C.親合計 ELSE B.子合計 END AS 金額,  ");
            query.Append("       CASE WHEN D.COUNT <> D.親子 THEN C.区分 ELSE B.区分 END AS 親子区分  ");
            query.Append("FROM ");
            query.Append("     (SELECT 電話番号, 年月, 部課コード  ");
            query.Append("      FROM NEBLT.部課回線情報リンクF  ");
            query.Append("      WHERE 部課コード = {0} AND 年月 >= {1} AND 年月 <= {2} AND 集計フラグ = 1 AND  ");
            // NOT IN against the tree-month list keeps the two line branches apart by phone
            // number, so a line linked in the tree month is counted only by branch two.
            query.Append("            電話番号 NOT IN  ");
            query.Append("            (SELECT 電話番号  ");
            query.Append("             FROM NEBLT.部課回線情報リンクF  ");
            query.Append("             WHERE 部課コード = {0} AND 年月 = {3} AND 集計フラグ = 1 )) A  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, SUM(内訳金額) AS 子合計, 1 AS 区分  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2} AND  ");
            query.Append("             親子区分 = 1 AND 再掲表示 = '0'  ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) B  ");
            query.Append("      ON A.年月 = B.請求年月 AND A.電話番号 = B.電話番号  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, SUM(内訳金額) AS 親合計, 0 AS 区分  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2} AND  ");
            query.Append("             親子区分 = 0 AND ダイヤルイン区分 = '0' AND 再掲表示 = '0'  ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) C  ");
            query.Append("      ON A.年月 = C.請求年月 AND A.電話番号 = C.電話番号  ");
            query.Append("     LEFT OUTER JOIN ");
            query.Append("      (SELECT 電話番号, 請求年月, COUNT(*) AS COUNT, SUM(親子区分) AS 親子  ");
            query.Append("       FROM NEBLT.利用料金内訳F  ");
            query.Append("       WHERE 請求年月 >= {1} AND 請求年月 <= {2}  ");
            query.Append("       GROUP BY 電話番号, 請求年月 ) D  ");
            query.Append("      ON A.年月 = D.請求年月 AND A.電話番号 = D.電話番号  ");
            // Sorting by 部課名 puts departments in name order and lines in phone-number order,
            // because line rows carry the number in 部課名. Within each, rows go by code and then
            // month.
            query.Append("ORDER BY 部課電話区分, 部課名, コード, 年月  ");


            // ExecuteQuery maps columns into ItemByDepartment by name, and ToList reads the whole
            // result here, before the end trace.
            List<ItemByDepartment> queryResult = dcx.ExecuteQuery<ItemByDepartment>(
                query.ToString(),
                targetCode,                                     //0
                fromDateTime.ToYearMonthString(),               //1
                toDateTime.ToYearMonthString(),                 //2
                departmentTreeDateTime.ToYearMonthString()      //3
                ).ToList();

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }


        /// <summary>
        /// 部課コードをキーに明細グリッドを取得
        /// </summary>
        /// <param name="from">検索対象範囲</param>
        /// <param name="to">検索対象範囲</param>
        /// <param name="targetCode">対象とする部課コード</param>
        /// <returns>部課情報/料金情報</returns>
        public List<ItemByOffice> GetItemsByOffices(DateTime from, DateTime to, string targetCode)
        {
            Logger.TraceBeginMethod(GetType(), from, to, targetCode);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Charge grid for one department: every small category of every category, with its
            // monthly amounts in the range.
            var query = new StringBuilder();
            query.Append("SELECT ");
            query.Append("    A.大分類名称, ");
            query.Append("    A.中分類名称, ");
            query.Append("    B.請求名称, ");
            query.Append("    B.小分類コード, ");
            query.Append("    C.請求年月, ");
            query.Append("    C.請求項目毎金額 AS 金額 ");
            query.Append("FROM ");
            query.Append("    NEBLT.請求分類名称Ｍ A ");
            query.Append("    LEFT JOIN NEBLT.請求小分類名称Ｍ B on A.請求分類 = B.請求分類 ");
            // The 会社別利用料金F conditions sit in the ON clause, not in WHERE, so a small category with
            // no charges in range still appears once with null 請求年月 and 金額; moving them to WHERE
            // would drop those categories. targetCode is matched against 電話番号 with 部課＿電話区分 '1',
            // the same place GetItemsByDepartment reads department amounts.
            query.Append("    LEFT JOIN NEBLT.会社別利用料金F C on B.小分類コード = C.小分類コード  ");
            query.Append("AND C.部課＿電話区分 = '1' ");
            query.Append("AND C.電話番号 = {0} ");
            query.Append("AND C.請求年月 >= {1} ");
            query.Append("AND C.請求年月 <= {2} ");
            // SQL Server sorts nulls first in ascending order, so a category with no small
            // categories (null 小分類コード) comes before all others.
            query.Append("ORDER BY ");
            query.Append("    B.小分類コード, ");
            query.Append("    C.請求年月 ");

            var queryResult = dcx.ExecuteQuery<ItemByOffice>(
                query.ToString(),
                targetCode,
                from.ToYearMonthString(),
                to.ToYearMonthString()).ToList();

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }


        /// <summary>
        /// 請求先明細グリッドを取得
        /// </summary>
        /// <param name="currentDateTime">対象年月</param>
        /// <param name="newestDateTime">回線/部課情報を参照する最新の年月</param>
        /// <param name="lineNumber">回線番号</param>
        /// <returns>部課情報/料金情報</returns>
        public List<BillingDetailItem> GetBillingDetailItem(DateTime currentDateTime, DateTime newestDateTime, string lineNumber)
        {
            Logger.TraceBeginMethod(GetType(), currentDateTime, newestDateTime, lineNumber);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            #region dbquery

            // Runs its own queries for the same line and month before the main SQL. Its result
            // affects only the in-memory filter at the end.
            var isOyakoMixed = IsOyakoMixedByLineNumber(currentDateTime, lineNumber);

            var query = new StringBuilder();
            query.Append("SELECT ");
            query.Append("    A.請求企業名, ");
            query.Append("    A.利用会社名, ");
            query.Append("    A.請求内訳, ");
            query.Append("    A.税区分名, ");
            query.Append("    A.内訳金額, ");
            query.Append("    A.減算不能区分, ");
            query.Append("    A.再掲表示, ");
            query.Append("    A.子番号集計区分, ");
            query.Append("    A.ダイヤルイン区分, ");
            query.Append("    A.親子区分, ");
            query.Append("    A.ソートキー ");
            query.Append("FROM ");
            // Comma joins. A is the line's breakdown for the month. C requires a link for the line
            // in that same month. B is any link of the line, in any month, to C's department.
            // Because B can match several months, each A row can repeat.
            query.Append("    NEBLT.利用料金内訳F A, ");
            query.Append("    NEBLT.部課回線情報リンクF B, ");
            query.Append("    NEBLT.部課回線情報リンクF C ");
            query.Append("WHERE ");
            query.Append("    A.電話番号 = {0} ");
            query.Append("AND A.請求年月 = {1} ");
            query.Append("AND A.電話番号 = B.電話番号 ");
            query.Append("AND A.電話番号 = C.電話番号 ");
            query.Append("AND A.請求年月 = C.年月 ");
            query.Append("AND B.部課コード = C.部課コード ");
            query.Append("AND A.子番号集計区分 = '0' ");
            query.Append("AND A.ダイヤルイン区分 = '0' "); //専用回線はCSVに表記されない為条件から除外
            query.Append("AND A.親子区分 = 0 "); //通信線を含んでいるならば親行のみ 
            // UNION, not UNION ALL, collapses the repeats caused by B. It also merges breakdown
            // rows that are identical in all eleven selected columns.
            query.Append("UNION ");
            query.Append("SELECT ");
            query.Append("    A.請求企業名, ");
            query.Append("    A.利用会社名, ");
            query.Append("    A.請求内訳, ");
            query.Append("    A.税区分名, ");
            query.Append("    A.内訳金額, ");
            query.Append("    A.減算不能区分, ");
            query.Append("    A.再掲表示, ");
            query.Append("    A.子番号集計区分, ");
            query.Append("    A.ダイヤルイン区分, ");
            query.Append("    A.親子区分, ");
            query.Append("    A.ソートキー ");
            query.Append("FROM ");
            query.Append("    NEBLT.利用料金内訳F A, ");
            query.Append("    NEBLT.部課回線情報リンクF B, ");
            query.Append("    NEBLT.部課回線情報リンクF C ");
            query.Append("WHERE ");
            query.Append("    A.電話番号 = {0} ");
            query.Append("AND A.請求年月 = {1} ");
            query.Append("AND A.電話番号 = B.電話番号 ");
            query.Append("AND A.電話番号 = C.電話番号 ");
            query.Append("AND A.請求年月 = C.年月 ");
            query.Append("AND B.部課コード = C.部課コード ");
            // Second branch: child rows (親子区分 1) with no other conditions, so any 子番号集計区分 or
            // ダイヤルイン区分 value passes here. Those rows are thinned only by the isOyakoMixed filter
            // afterwards.
            query.Append("AND A.親子区分 = 1 ");
            query.Append("ORDER BY ");
            query.Append("    ソートキー ");

            #endregion dbquery

            // ExecuteQuery returns a lazy sequence, so the SQL runs when the final ToList
            // enumerates it, after the end trace.
            var queryResult = dcx.ExecuteQuery<BillingDetailItem>(
                query.ToString(),
                lineNumber, //0 対象とする回線番号
                currentDateTime.ToYearMonthString() //1 対象年月
                );

            Logger.TraceEndMethod(GetType());

            // When the month mixes parent and child rows, only rows with 子番号集計区分 0 are kept.
            // Otherwise everything the SQL returned comes back, in ソートキー order.
            return (from p in queryResult
                    where !isOyakoMixed || p.子番号集計区分 == 0
                    select p).ToList();
        }

        /// <summary>
        /// <para>対象月の明細一覧を取得する</para>
        /// <remarks>月によってテーブルが異なります。</remarks>
        /// </summary>
        /// <param name="target">求めたい年月</param>
        /// <returns></returns>
        private IEnumerable<通話明細内訳Ｆ> GetDetailedBillByMonth(DateTime target)
        {
            // Each calendar month has its own table, chosen by target.Month. The 請求年月 filter then
            // keeps only the target year, since a table can hold the same month of other years.
            // The field list is repeated in every case and in the callers' projections, so a new
            // column must be added in all of them. The copy into 通話明細内訳Ｆ runs in memory after the
            // SQL filter, since LINQ to SQL refuses to construct a mapped entity type in a query.
            switch (target.Month)
            {
                case 1:
                    // Each case reads a different per-month table and is otherwise identical. The
                    // Where before AsEnumerable is translated to SQL; the Select after it runs per
                    // row on the client. Nothing executes here: the returned sequence queries the
                    // database each time it is enumerated, so it must be enumerated before the
                    // context is disposed, and materialised once if needed twice.
                    return
                        dcx.通話明細内訳Ｆ01.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 2:
                    return
                        dcx.通話明細内訳Ｆ02.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 3:
                    return
                        dcx.通話明細内訳Ｆ03.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 4:
                    return
                        dcx.通話明細内訳Ｆ04.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 5:
                    return
                        dcx.通話明細内訳Ｆ05.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 6:
                    return
                        dcx.通話明細内訳Ｆ06.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 7:
                    return
                        dcx.通話明細内訳Ｆ07.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 8:
                    return
                        dcx.通話明細内訳Ｆ08.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 9:
                    return
                        dcx.通話明細内訳Ｆ09.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 10:
                    return
                        dcx.通話明細内訳Ｆ10.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 11:
                    return
                        dcx.通話明細内訳Ｆ11.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                case 12:
                    return
                        dcx.通話明細内訳Ｆ12.Where(b => b.請求年月 == target.ToYearMonthString()).AsEnumerable()
                            .Select(
                                b =>
                                    new 通話明細内訳Ｆ
                                    {
                                        電話番号 = b.電話番号,
                                        請求年月 = b.請求年月,
                                        請求企業名 = b.請求企業名,
                                        通話月日 = b.通話月日,
                                        通話開始時刻 = b.通話開始時刻,
                                        会社コード = b.会社コード,
                                        請求郡 = b.請求郡,
                                        マッピングＮｏ = b.マッピングＮｏ,
                                        枝番 = b.枝番,
                                        請求年度 = b.請求年度,
                                        通話先電話番号 = b.通話先電話番号,
                                        通話先地域名 = b.通話先地域名,
                                        通話時間 = b.通話時間,
                                        通話料金 = b.通話料金,
                                        請求企業コード = b.請求企業コード,
                                        子番号集計区分 = b.子番号集計区分,
                                        サービス区分 = b.サービス区分,
                                        通話元電話番号 = b.通話元電話番号,
                                        通話種別コード = b.通話種別コード,
                                        県名コード = b.県名コード,
                                        利用内訳コード = b.利用内訳コード,
                                        集計実施区分 = b.集計実施区分,
                                        更新日時 = b.更新日時,
                                        更新ユーザＩＤ = b.更新ユーザＩＤ,
                                        更新業務ＩＤ = b.更新業務ＩＤ,
                                        更新カウンタ = b.更新カウンタ
                                    });

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 当月の詳細請求情報を取得する
        /// </summary>
        /// <param name="targetDateTime">請求年月日</param>
        /// <returns>当月の詳細請求情報</returns>
        private IEnumerable<通話明細内訳Ｆ> GetDetailedPhoneBill(DateTime targetDateTime)
        {
            // The check runs at call time, but the returned sequence queries the database only
            // later, when it is enumerated.
            if (_disposed)
            {
                throw new ObjectDisposedException("オブジェクトは破棄されています。");
            }

            // Re-applies the 請求年月 filter already done in SQL, copies every row again, and sorts in
            // memory by 請求企業コード, month, start time, destination, area, duration and charge, after
            // all of that month's rows for the year are read.
            return
                from dpb in GetDetailedBillByMonth(targetDateTime)
                where dpb.請求年月 == targetDateTime.ToYearMonthString()
                select new 通話明細内訳Ｆ
                {
                    電話番号 = dpb.電話番号,
                    請求年月 = dpb.請求年月,
                    請求企業名 = dpb.請求企業名,
                    通話月日 = dpb.通話月日,
                    通話開始時刻 = dpb.通話開始時刻,
                    会社コード = dpb.会社コード,
                    請求郡 = dpb.請求郡,
                    マッピングＮｏ = dpb.マッピングＮｏ,
                    枝番 = dpb.枝番,
                    請求年度 = dpb.請求年度,
                    通話先電話番号 = dpb.通話先電話番号,
                    通話先地域名 = dpb.通話先地域名,
                    通話時間 = dpb.通話時間,
                    通話料金 = dpb.通話料金,
                    請求企業コード = dpb.請求企業コード,
                    子番号集計区分 = dpb.子番号集計区分,
                    サービス区分 = dpb.サービス区分,
                    通話元電話番号 = dpb.通話元電話番号,
                    通話種別コード = dpb.通話種別コード,
                    県名コード = dpb.県名コード,
                    利用内訳コード = dpb.利用内訳コード,
                    集計実施区分 = dpb.集計実施区分,
                    更新日時 = dpb.更新日時,
                    更新ユーザＩＤ = dpb.更新ユーザＩＤ,
                    更新業務ＩＤ = dpb.更新業務ＩＤ,
                    更新カウンタ = dpb.更新カウンタ
                }
                into b
                orderby b.請求企業コード,
                    b.請求年月,
                    b.通話開始時刻,
                    b.通話先電話番号,
                    b.通話先地域名,
                    b.通話時間,
                    b.通話料金
                select b;
        }

        /// <summary>
        /// 回線上番号から部課情報を取得
        /// </summary>
        /// <param name="targetDateTime"></param>
        /// <param name="selectedDateTime"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        public 部課回線情報リンクＦ GetLineNumberInfo(DateTime targetDateTime, DateTime selectedDateTime, string lineNumber)
        {
            Logger.TraceBeginMethod(GetType(), targetDateTime, selectedDateTime, lineNumber);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Looks up the line's link for selectedDateTime's month. When there is none it returns
            // a newly built 部課回線情報リンクＦ, not loaded from the database, with department code
            // 0000000000000001 and an empty 利用用途; that is the code GetCrumbbreadList's fallback
            // names 未所属. Callers therefore never receive null.
            var queryResult = dcx.部課回線情報リンクＦ.FirstOrDefault(l => l.年月 == selectedDateTime.ToYearMonthString() && l.電話番号 == lineNumber) ??
                              new 部課回線情報リンクＦ { 電話番号 = lineNumber, 部課コード = "0000000000000001", 利用用途 = string.Empty };

            Logger.TraceEndMethod(GetType());
            return queryResult;
        }

        /// <summary>
        /// 対象月の詳細請求情報を取得する
        /// </summary>
        /// <param name="targetDateTime">対象年月</param>
        /// <param name="newestDateTime"></param>
        /// <param name="lineNumber">検索したい回線番号</param>
        /// <returns>当月の詳細請求情報</returns>
        public List<通話明細内訳Ｆ> GetDetailedPhoneBillByLineNumber(DateTime targetDateTime, DateTime newestDateTime, string lineNumber)
        {
            Logger.TraceBeginMethod(GetType(), targetDateTime, newestDateTime, lineNumber);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Reads every row of the target month's table for that year, for all lines, into
            // memory. The grouping, join and line filter below all run in LINQ to Objects over
            // this list.
            var firstQuery = GetDetailedBillByMonth(targetDateTime).ToList();

            //クエリの中断
            var group = firstQuery.GroupBy(
                b =>
                    new
                    {
                        b.電話番号,
                        b.請求年月,
                        b.請求企業コード,
                        b.請求企業名,
                        b.通話月日,
                        b.通話開始時刻,
                        b.通話先電話番号,
                        b.通話先地域名,
                        b.通話時間,
                        b.通話料金
                    });

            //選択された年月に親子混在
            var isOyakoMixed = IsOyakoMixedByLineNumber(targetDateTime, lineNumber);

            // A row is kept once for each group whose six leading key fields (電話番号 to 通話開始時刻)
            // equal its own and whose first member has the same 会社コード, 請求郡, マッピングＮｏ and 枝番; the
            // group's other key fields are not in the join. Then only rows for lineNumber,
            // compared after trimming both sides, and the target month remain. When the month is
            // mixed, only rows with 子番号集計区分 0 remain, and these are sorted and copied into new
            // objects.
            var queryResult = (from p in (from b in firstQuery
                                          join g in @group on new
                                          {
                                              b.電話番号,
                                              b.請求年月,
                                              b.請求企業コード,
                                              b.請求企業名,
                                              b.通話月日,
                                              b.通話開始時刻,
                                              b.会社コード,
                                              b.請求郡,
                                              b.マッピングＮｏ,
                                              b.枝番
                                          } equals new
                                          {
                                              // g.First() follows the group's order, which is the
                                              // order firstQuery came back from the database.
                                              g.Key.電話番号,
                                              g.Key.請求年月,
                                              g.Key.請求企業コード,
                                              g.Key.請求企業名,
                                              g.Key.通話月日,
                                              g.Key.通話開始時刻,
                                              会社コード = g.First().会社コード,
                                              請求郡 = g.First().請求郡,
                                              マッピングＮｏ = g.First().マッピングＮｏ,
                                              枝番 = g.First().枝番
                                          }
                                          select b)
                               where (p.電話番号.Trim() == lineNumber.Trim() && p.請求年月 == targetDateTime.ToYearMonthString())
                                     && (!isOyakoMixed || p.子番号集計区分 == 0)
                               orderby p.請求企業コード, p.通話月日, p.通話開始時刻, p.通話先電話番号, p.通話先地域名, p.通話時間, p.通話料金
                               select new 通話明細内訳Ｆ
                               {
                                   電話番号 = p.電話番号,
                                   請求年月 = p.請求年月,
                                   請求企業名 = p.請求企業名,
                                   通話月日 = p.通話月日,
                                   通話開始時刻 = p.通話開始時刻,
                                   会社コード = p.会社コード,
                                   請求郡 = p.請求郡,
                                   マッピングＮｏ = p.マッピングＮｏ,
                                   枝番 = p.枝番,
                                   請求年度 = p.請求年度,
                                   通話先電話番号 = p.通話先電話番号,
                                   通話先地域名 = p.通話先地域名,
                                   通話時間 = p.通話時間,
                                   通話料金 = p.通話料金,
                                   請求企業コード = p.請求企業コード,
                                   子番号集計区分 = p.子番号集計区分,
                                   サービス区分 = p.サービス区分,
                                   通話元電話番号 = p.通話元電話番号,
                                   通話種別コード = p.通話種別コード,
                                   県名コード = p.県名コード,
                                   利用内訳コード = p.利用内訳コード,
                                   集計実施区分 = p.集計実施区分,
                                   更新日時 = p.更新日時,
                                   更新ユーザＩＤ = p.更新ユーザＩＤ,
                                   更新業務ＩＤ = p.更新業務ＩＤ,
                                   更新カウンタ = p.更新カウンタ
                               }).ToList();

            Logger.TraceEndMethod(GetType());

            return queryResult;
        }

        /// <summary>
        /// 子番号と親番号が対象月日で混在しているかどうかを判定する。
        /// 子番号と親番号が混在している場合はデータにダブりが発生するため、除外するかどうかの判定に使用する。
        /// </summary>
        /// <param name="targetDateTime"></param>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        private bool IsOyakoMixedByLineNumber(DateTime targetDateTime, string lineNumber)
        {
            // Selects the 親子区分 of the line's breakdown rows for the month. This stays an
            // IQueryable, so Any, Count and Sum below each send their own query.
            var parCh =
                    dcx.利用料金内訳Ｆ
                        .Where(p => p.電話番号 == lineNumber && p.請求年月 == targetDateTime.ToYearMonthString())
                        .Select(p => p.親子区分);

            //親のみ、子のみなら親子混在していない
            var result = false;
            // Any runs first, so Count and Sum are only asked of a non-empty set; with no rows the
            // answer is false.
            if (parCh.Any())
            {
                var parChCount = parCh.Count();
                var parChSum = parCh.Sum();

                // Mixed means some rows are children and some are parents: the sum is nonzero and
                // differs from the count. Example: 0, 1, 1 gives sum 2 and count 3, so true. 0, 0
                // gives sum 0, and 1, 1 gives sum 2 equal to count 2, so both are false.
                if (!(parChSum == 0) && !(parChCount == parChSum))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 対象月の詳細請求情報を部課コードで取得する
        /// </summary>
        /// <param name="targetDateTime">対象年月</param>
        /// <param name="departmentCode">検索したい部課コード</param>
        /// <returns>当月の詳細請求情報</returns>
        public List<通話明細内訳Ｆ> GetDetailedPhoneBillByDepartmentCode(DateTime targetDateTime, string departmentCode)
        {
            Logger.TraceBeginMethod(GetType(), targetDateTime, departmentCode);

            if (_disposed)
                throw new ObjectDisposedException("オブジェクトは破棄されています。");

            //選択された年月に親子混在
            var isOyakoMixed = IsOyakoMixedByDepartmentCode(targetDateTime, departmentCode);

            // As in the line-number version, the whole month's table for that year is loaded
            // before any filtering. The mixed check above has already run as separate queries.
            var firstQuery = GetDetailedBillByMonth(targetDateTime).ToList();
            

            //クエリの中断
            var group = firstQuery.GroupBy(
                b =>
                    new
                    {
                        b.電話番号,
                        b.請求年月,
                        b.請求企業コード,
                        b.請求企業名,
                        b.通話月日,
                        b.通話開始時刻,
                        b.通話先電話番号,
                        b.通話先地域名,
                        b.通話時間,
                        b.通話料金
                    });

            // Same self-join as GetDetailedPhoneBillByLineNumber: each row pairs with every group
            // whose six leading key fields match and whose first member shares 会社コード, 請求郡, マッピングＮｏ
            // and 枝番. It stays lazy until the final ToList.
            var innerResult =
                from b1 in firstQuery
                join g in @group on new
                {
                    b1.電話番号,
                    b1.請求年月,
                    b1.請求企業コード,
                    b1.請求企業名,
                    b1.通話月日,
                    b1.通話開始時刻,
                    b1.会社コード,
                    b1.請求郡,
                    b1.マッピングＮｏ,
                    b1.枝番
                } equals new
                {
                    g.Key.電話番号,
                    g.Key.請求年月,
                    g.Key.請求企業コード,
                    g.Key.請求企業名,
                    g.Key.通話月日,
                    g.Key.通話開始時刻,
                    会社コード = g.First().会社コード,
                    請求郡 = g.First().請求郡,
                    マッピングＮｏ = g.First().マッピングＮｏ,
                    枝番 = g.First().枝番
                }
                select b1;

            //集計ファイルに含まれ、通話明細にも含まれているものを部分クエリ
            var queryInner =
                from b in innerResult
                join d in dcx.部課情報Ｆ on b.請求年月 equals d.年月
                join l in dcx.部課回線情報リンクＦ.Where(dl => dl.年月 == targetDateTime.ToYearMonthString())
                    on new { b.電話番号, d.部課コード } equals new { l.電話番号, l.部課コード }
                where d.階層コード１ == (departmentCode == "0000000000000000" ? d.階層コード１ : departmentCode) ||
                      d.階層コード２ == (departmentCode == "0000000000000000" ? d.階層コード２ : departmentCode) ||
                      d.階層コード３ == (departmentCode == "0000000000000000" ? d.階層コード３ : departmentCode) ||
                      d.階層コード４ == (departmentCode == "0000000000000000" ? d.階層コード４ : departmentCode) ||
                      d.階層コード５ == (departmentCode == "0000000000000000" ? d.階層コード５ : departmentCode)
                select new { b, d, l };


            //返却するためのクエリ
            var queryResult = from r in
                                      (from r in queryInner
                                       where r.d.年月 == targetDateTime.ToYearMonthString() &&
                                             (isOyakoMixed ? r.b.子番号集計区分 == 0 : true)
                                       orderby r.b.請求企業コード, r.b.請求年度, r.b.通話月日, r.b.通話開始時刻, r.b.通話先電話番号, r.b.通話先地域名, r.b.通話時間, r.b.通話料金
                                       select r)
                              select new 通話明細内訳Ｆ
                              {
                                  電話番号 = r.b.電話番号,
                                  請求年月 = r.b.請求年月,
                                  請求企業名 = r.b.請求企業名,
                                  通話月日 = r.b.通話月日,
                                  通話開始時刻 = r.b.通話開始時刻,
                                  会社コード = r.b.会社コード,
                                  請求郡 = r.b.請求郡,
                                  マッピングＮｏ = r.b.マッピングＮｏ,
                                  枝番 = r.b.枝番,
                                  請求年度 = r.b.請求年度,
                                  通話先電話番号 = r.b.通話先電話番号,
                                  通話先地域名 = r.b.通話先地域名,
                                  通話時間 = r.b.通話時間,
                                  通話料金 = r.b.通話料金,
                                  請求企業コード = r.b.請求企業コード,
                                  子番号集計区分 = r.b.子番号集計区分,
                                  サービス区分 = r.b.サービス区分,
                                  通話元電話番号 = r.b.通話元電話番号,
                                  通話種別コード = r.b.通話種別コード,
                                  県名コード = r.b.県名コード,
                                  利用内訳コード = r.b.利用内訳コード,
                                  集計実施区分 = r.b.集計実施区分,
                                  更新日時 = r.b.更新日時,
                                  更新ユーザＩＤ = r.b.更新ユーザＩＤ,
                                  更新業務ＩＤ = r.b.更新業務ＩＤ,
                                  更新カウンタ = r.b.更新カウンタ
                              };

            // Nothing has run yet; ToList below runs everything. innerResult is an in-memory
            // sequence, so joining it with dcx.部課情報Ｆ enumerates that whole table across all
            // months, while the link join reads only the target month's rows from SQL. All
            // matching and filtering then happen in memory, and a call row repeats once per
            // matching department and link pair.
            Logger.TraceEndMethod(GetType());

            // A department passes when departmentCode equals any of its five 階層コード fields, so
            // departments listing the target at any level qualify. For the fixed zero code each
            // field is compared with itself; this runs in C#, where null equals null, so every
            // department passes. Rows are then limited to the target month and, when the month is
            // mixed, to 子番号集計区分 0.
            return queryResult.ToList();
        }

        /// <summary>
        /// 子番号と親番号が対象月日で混在しているかどうかを判定する。
        /// 子番号と親番号が混在している場合はデータにダブりが発生するため、除外するかどうかの判定に使用する。
        /// </summary>
        /// <param name="targetDateTime"></param>
        /// <param name="departmentCode"></param>
        /// <returns></returns>
        private bool IsOyakoMixedByDepartmentCode(DateTime targetDateTime, string departmentCode)
        {
            // FirstOrDefault cuts the subquery to one phone number: the first line linked in the
            // month, with no ordering. That line belongs to departmentCode, or to any department
            // for the zero code. The check then reads that single line's breakdown rows. With no
            // linked line the comparison is against NULL, no rows match, and the result is false.
            var parCh = from p in dcx.利用料金内訳Ｆ
                        where p.電話番号 ==
                              (from l in dcx.部課回線情報リンクＦ
                               where l.年月 == targetDateTime.ToYearMonthString() &&
                                     (departmentCode == "0000000000000000"
                                         ? l.部課コード == l.部課コード
                                         : l.部課コード == departmentCode)
                               select l.電話番号).FirstOrDefault() &&
                              p.請求年月 == targetDateTime.ToYearMonthString()
                        select p.親子区分;

            //親のみ、子のみなら親子混在していない
            var result = false;
            // Same rule as IsOyakoMixedByLineNumber: a nonzero sum that differs from the count
            // means mixed, and Any, Count and Sum each run their own SQL.
            if (parCh.Any())
            {
                var parChCount = parCh.Count();
                var parChSum = parCh.Sum();

                if (!(parChSum == 0) && !(parChCount == parChSum))
                {
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// パンくずリストを取得する
        /// </summary>
        /// <param name="departmentTreeDateTime"></param>
        /// <param name="targetCode"></param>
        /// <returns></returns>
        public Dictionary<BreadcrumbLayer, 部課情報Ｆ> GetCrumbbreadList(DateTime departmentTreeDateTime, string targetCode)
        {
            Logger.TraceBeginMethod(GetType(), departmentTreeDateTime, targetCode);

            // Computed once and used for every lookup below, so all levels come from the same
            // month.
            var targetDateText = departmentTreeDateTime.ToYearMonthString();

            // Only the target row's five hierarchy codes are needed. FirstOrDefault gives null
            // when the code has no row in that month.
            var query = from d in dcx.部課情報Ｆ
                        where d.部課コード == targetCode && d.年月 == targetDateText
                        select new { d.階層コード１, d.階層コード２, d.階層コード３, d.階層コード４, d.階層コード５ };

            var item = query.FirstOrDefault();

            // For an unknown code, returns a two-level trail built in memory. Top holds the fixed
            // zero code named 全回線情報. Level1 holds 0000000000000001 named 未所属, with the zero code
            // as its 階層コード１. That is the same code GetLineNumberInfo supplies for an unlinked
            // line.
            if (item == null)
            {
                return new Dictionary<BreadcrumbLayer, 部課情報Ｆ>
                {
                    { BreadcrumbLayer.Top, new 部課情報Ｆ { 部課コード = "0000000000000000", 部課名 = "全回線情報", 年月 = targetDateText } },
                    { BreadcrumbLayer.Level1, new 部課情報Ｆ { 部課コード = "0000000000000001", 部課名 = "未所属", 階層コード１ = "0000000000000000", 年月 = targetDateText } },
                };
            }

            var dictionary = new Dictionary<BreadcrumbLayer, 部課情報Ｆ>();

            // Top is always present as a key, but its value is null if the month has no zero-code
            // row. Each level below costs one more query.
            dictionary.Add(BreadcrumbLayer.Top, (from d in dcx.部課情報Ｆ where d.部課コード == "0000000000000000" && d.年月 == targetDateText select d).FirstOrDefault());

            // Each non-blank 階層コードN is stored under LevelN, so a blank level leaves its key
            // absent, possibly with gaps between levels, and a code with no row that month leaves
            // a key holding null. Each key is added at most once, so Add never meets a duplicate.
            if (!string.IsNullOrWhiteSpace(item.階層コード１))
            {
                dictionary.Add(BreadcrumbLayer.Level1, (from d in dcx.部課情報Ｆ where d.部課コード == item.階層コード１ && d.年月 == targetDateText select d).FirstOrDefault());
            }

            if (!string.IsNullOrWhiteSpace(item.階層コード２))
            {
                dictionary.Add(BreadcrumbLayer.Level2, (from d in dcx.部課情報Ｆ where d.部課コード == item.階層コード２ && d.年月 == targetDateText select d).FirstOrDefault());
            }

            if (!string.IsNullOrWhiteSpace(item.階層コード３))
            {
                dictionary.Add(BreadcrumbLayer.Level3, (from d in dcx.部課情報Ｆ where d.部課コード == item.階層コード３ && d.年月 == targetDateText select d).FirstOrDefault());
            }

            if (!string.IsNullOrWhiteSpace(item.階層コード４))
            {
                dictionary.Add(BreadcrumbLayer.Level4, (from d in dcx.部課情報Ｆ where d.部課コード == item.階層コード４ && d.年月 == targetDateText select d).FirstOrDefault());
            }

            if (!string.IsNullOrWhiteSpace(item.階層コード５))
            {
                dictionary.Add(BreadcrumbLayer.Level5, (from d in dcx.部課情報Ｆ where d.部課コード == item.階層コード５ && d.年月 == targetDateText select d).FirstOrDefault());
            }

            // Holds at most six entries: Top plus Level1 to Level5.
            return dictionary;
        }

    }
}
