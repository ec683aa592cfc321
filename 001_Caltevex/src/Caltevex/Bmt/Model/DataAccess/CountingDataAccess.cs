/*
 * Reads billing months, department lists, phone lines and usage-charge rows for the billing
 * screens from one LINQ to SQL data context, with one query per public method. Each query method
 * first throws if the object has been disposed. It then builds a deferred query on the shared dcx
 * context and runs it with ToList or Count at the return statement. The department-code methods go
 * from 部課情報Ｆ through 部課回線情報リンクＦ to 利用料金内訳Ｆ, while the line-number methods start at the link table.
 * The billing-statement count and list methods use the same filters and joins, so they report the
 * same set of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

using Model.DataAccess.Transactions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// Each instance owns one data context for its whole life, and every method uses it. Callers
    /// must call Dispose, which closes the connection and clears its pool, and must not use the
    /// instance afterwards.
    /// </summary>
    public class CountingDataAccess : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool). Every query method checks it and throws ObjectDisposedException
        /// when it is true.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// The single data context behind every query here; none of the methods create a context of
        /// their own.
        /// </summary>
        private BMTTranDBDataContext dcx;
        /// <summary>
        /// Root department code. An empty departmentCode is replaced by it when looking up
        /// children, and most other methods treat a value equal to it the same as an empty code,
        /// meaning no department filter.
        /// </summary>
        private const string TopOfDepartmentCode = "0000000000000000";

        public CountingDataAccess(string connectionString)
        {
            // The connection string goes straight to the context, so connection failures appear at
            // the first query rather than here.
            dcx = new BMTTranDBDataContext(connectionString);
        }

        #region IDisposable メンバ

        /// <summary>
        /// Public disposal entry point. It runs the managed cleanup through Dispose(true), and
        /// suppressing finalization afterwards keeps the finalizer from running the cleanup a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            Logger.TraceBeginMethod(GetType());

            // リソースの破棄
            Dispose(true);

            // GCのファイナライザの呼出し対象から外し、ファイナライザが二度呼び出されるのを防ぐ
            GC.SuppressFinalize(this);

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Managed resources are released only when disposing is true and only on the first call.
        /// The flag is still set when disposing is false, so later query calls throw either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // コネクションが開いていれば閉じる
                    if (dcx != null)
                    {
                        // Closes the connection only if it is open, so the data context can be
                        // disposed after the pool entry is removed without an extra open
                        // connection.
                        if (dcx.Connection.State == System.Data.ConnectionState.Open)
                        {
                            dcx.Connection.Close();
                        }

                        // 強制的にコネクションプールからコネクションを削除する
                        System.Data.SqlClient.SqlConnection.ClearPool((System.Data.SqlClient.SqlConnection)dcx.Connection);

                        // マネージリソースの破棄
                        dcx.Dispose();
                    }
                }
            }
            // Set outside the first-call check, so repeated calls leave it true and do nothing
            // else.
            this._disposed = true;
        }

        #endregion

        /// <summary>請求月一覧を取得します。</summary>
        /// <returns>請求月一覧</returns>
        public List<string> GetAllDisplayMonthItem()
        {
            Logger.TraceBeginMethod(GetType());

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            BMTTranDBDataContext context = this.dcx;
            // Grouping on 請求年月 and selecting the key yields each billing month once. A descending
            // sort on the key puts the latest month first when months are stored as fixed-width
            // strings such as "yyyyMM".
            var query = from q in context.取込管理Ｄ
                        group q by q.請求年月 into p
                        orderby p.Key descending
                        select p.Key;

            // The query is deferred, so the SQL runs at ToList below, after the end trace has been
            // written. The same holds for every method in this class.
            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>部課一覧を取得します。</summary>
        /// <param name="departmentCode">部課階層コード</param>
        /// <returns>部課一覧</returns>
        public List<部課情報Ｆ> GetDepartmentItemsByDepartmentCode(string departmentCode, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            BMTTranDBDataContext context = this.dcx;
            // Returns the direct children of departmentCode in the given month, or of the root
            // code when departmentCode is null or empty, joined to 部課情報Ｆ for their details and
            // sorted by department name.
            var query = from dl in context.部課情報リンクＦ
                        where
                            dl.上位部課コード == (string.IsNullOrEmpty(departmentCode) ? TopOfDepartmentCode : departmentCode) &&
                            dl.年月 == yearMonth
                        join di in context.部課情報Ｆ on new { dl.部課コード, dl.年月 } equals new { di.部課コード, di.年月 }
                        orderby di.部課名
                        select di;

            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>部課回線情報リンク以下のレコードを取得します。</summary>
        /// <param name="departmentCode">部課階層コード</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetLineNumberItemsByDepartmentCode(string departmentCode, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // 部課階層コードの階層を求める
            decimal level = (from dl in dcx.部課情報リンクＦ
                where dl.部課コード == departmentCode
                select dl.上位部課レベル).FirstOrDefault();

            // The hierarchy level was read above from the link table with no month filter. When no
            // link row exists, FirstOrDefault gives 0. An empty or root code becomes string.Empty
            // here, which switches off the department filter below.
            string targetDepartmentCode = string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? string.Empty : departmentCode;

            // The level picks which hierarchy column must equal the code. For example, level 2
            // compares 階層コード３, and level 0, including the not-found case, compares 階層コード１. A level
            // above 4 matches no department unless the filter is switched off.
            var departmentLevelQuery =
                from dl in dcx.部課情報Ｆ
                where
                    (string.IsNullOrEmpty(targetDepartmentCode) ||
                    (level == 0 && dl.階層コード１ == targetDepartmentCode) ||
                    (level == 1 && dl.階層コード２ == targetDepartmentCode) ||
                    (level == 2 && dl.階層コード３ == targetDepartmentCode) ||
                    (level == 3 && dl.階層コード４ == targetDepartmentCode) ||
                    (level == 4 && dl.階層コード５ == targetDepartmentCode)) &&
                    dl.年月 == yearMonth
                select dl;

            // Gets every phone line linked to the chosen departments in the same month, carrying
            // the department code and month along for the next join.
            var lineNumberQuery =
                from dl in departmentLevelQuery
                join di in dcx.部課回線情報リンクＦ on new { dl.部課コード, dl.年月 } equals new { di.部課コード, di.年月 }
                select new { DepartmentCode = di.部課コード, YearMonth = di.年月, LineNumber = di.電話番号 };

            // Joins each line to its charge rows for the same billing month, then groups by phone
            // number and keeps the first row of each group. The result has one charge row per
            // line, sorted by phone number, and lines without charges drop out.
            var query = from dl in lineNumberQuery
                join dt in dcx.利用料金内訳Ｆ on new { dl.LineNumber, dl.YearMonth } equals new { LineNumber = dt.電話番号, YearMonth = dt.請求年月 }
                group dt by dl.LineNumber into dg
                orderby dg.Key
                select dg.First();

            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>利用料金内訳 以下のレコードを取得します。</summary>
        /// <param name="departmentCode">部課階層コード</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetBillingLineNumberItemsByDepartmentCode(string departmentCode, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            string targetDepartmentCode = string.IsNullOrWhiteSpace(departmentCode) || departmentCode == TopOfDepartmentCode ? string.Empty : departmentCode;

            // Only 階層コード１ is compared here. With an empty target, the expression compares the
            // column with itself, so every department in the month passes.
            var departmentLinkQuery = dcx.部課情報Ｆ.Where(dl => dl.階層コード１ == (string.IsNullOrEmpty(targetDepartmentCode) ? dl.階層コード１ : targetDepartmentCode) && dl.年月 == yearMonth);

            var lineNumberQuery =
                from dl in departmentLinkQuery
                join di in dcx.部課回線情報リンクＦ on new { dl.部課コード, dl.年月 } equals new { di.部課コード, di.年月 }
                select new { DepartmentCode = dl.部課コード, YearMonth = dl.年月, LineNumber = di.電話番号 };

            // Groups the charge rows by 請求番号 and keeps one row for each billing number, in
            // billing-number order. Two lines billed under the same number therefore give a single
            // row.
            var query = from dl in lineNumberQuery
                        join dt in dcx.利用料金内訳Ｆ on new { dl.LineNumber, dl.YearMonth } equals new { LineNumber = dt.電話番号, YearMonth = dt.請求年月 }
                        group dt by dt.請求番号 into dg
                        orderby dg.Key
                        select dg.FirstOrDefault();

            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>利用料金内訳から請求内訳 以下のレコードを取得します。</summary>
        /// <param name="departmentCode">部課階層コード</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetDetailNameItemsByDepartmentCode(string departmentCode, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            string targetDepartmentCode = string.IsNullOrWhiteSpace(departmentCode) || departmentCode == TopOfDepartmentCode ? string.Empty : departmentCode;

            // Filters on the exact 部課コード rather than on a hierarchy column, so only the department
            // itself counts and its sub-departments do not. An empty or root code matches every
            // department in the month.
            var departmentLinkQuery = dcx.部課情報Ｆ.Where(dl => dl.部課コード == (string.IsNullOrEmpty(targetDepartmentCode) ? dl.部課コード : targetDepartmentCode) && dl.年月 == yearMonth);

            var lineNumberQuery =
                from dl in departmentLinkQuery
                join di in dcx.部課回線情報リンクＦ on new { dl.部課コード, dl.年月 } equals new { di.部課コード, di.年月 }
                select new { DepartmentCode = dl.部課コード, YearMonth = dl.年月, LineNumber = di.電話番号 };

            // One charge row is kept per 請求内訳 value, and the kept rows are then sorted by their
            // ソートキー, not by the breakdown name.
            var query = from dl in lineNumberQuery
                        join dt in dcx.利用料金内訳Ｆ on new { dl.LineNumber, dl.YearMonth } equals new { LineNumber = dt.電話番号, YearMonth = dt.請求年月 }
                        group dt by dt.請求内訳 into dg
                        select dg.First() into ds
                        orderby ds.ソートキー
                        select ds;

            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>部課一覧を取得します。（回線から）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <returns>部課一覧</returns>
        public List<部課情報Ｆ> GetDepartmentItemsByLineNumber(string lineNumber, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), lineNumber, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            BMTTranDBDataContext context = this.dcx;
            // Finds the departments that a phone line is linked to in the given month; a line
            // linked to several departments returns one row for each.
            var query = from dl in context.部課回線情報リンクＦ
                        where
                            dl.電話番号 == lineNumber &&
                            dl.年月 == yearMonth
                        join di in context.部課情報Ｆ on new { dl.部課コード, dl.年月 } equals new { di.部課コード, di.年月 }
                        select di;

            Logger.TraceEndMethod(GetType());

            return query.ToList();
        }

        /// <summary>部課回線情報リンク以下のレコードを取得します。（回線から）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetLineNumberItemsByLineNumber(string lineNumber, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), lineNumber, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Because the filter fixes a single phone number, grouping by that number gives at
            // most one row: the first charge row of that line for the month, or an empty list.
            var lineNumberQuery =
                from dt in dcx.利用料金内訳Ｆ
                where
                    dt.電話番号 == lineNumber &&
                    dt.請求年月 == yearMonth
                group dt by dt.電話番号 into dg
                select dg.First();

            Logger.TraceEndMethod(GetType());

            return lineNumberQuery.ToList();
        }

        /// <summary>部課回線情報リンク以下のレコードを取得します。（回線から）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetBillingLineNumberItemsByLineNumber(string lineNumber, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), lineNumber, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");
            
            // Starting from the link table means a line with charges but no department link in
            // that month gives no rows.
            var departmentLinkQuery = dcx.部課回線情報リンクＦ.Where(dl => dl.電話番号 == lineNumber &&
                                                                            dl.年月 == yearMonth);
            var lineNumberQuery =
                from dl in departmentLinkQuery
                join dt in dcx.利用料金内訳Ｆ on new { dl.電話番号, YearMonth = dl.年月 } equals new { dt.電話番号, YearMonth = dt.請求年月 }
                select dt;

            // Groups by phone number and billing month, which the filters above already fix. The
            // result is at most one charge row per linked line, and link rows that repeat the same
            // line collapse into it.
            var lineNumberQuery2 =
                from dt in lineNumberQuery
                group dt by new { dt.電話番号, dt.請求年月 } into dg
                orderby dg.Key.請求年月
                select dg.FirstOrDefault();

            Logger.TraceEndMethod(GetType());

            return lineNumberQuery2.ToList();
        }

        /// <summary>利用料金内訳から請求内訳 以下のレコードを取得します。（回線から）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <param name="yearMonth">年月</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<利用料金内訳Ｆ> GetDetailNameItemsByLineNumber(string lineNumber, string yearMonth)
        {
            Logger.TraceBeginMethod(GetType(), lineNumber, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // Same link-table starting point as the previous method, so the line must be linked to
            // a department in that month.
            var departmentLinkQuery = dcx.部課回線情報リンクＦ.Where(dl => dl.電話番号 == lineNumber &&
                                                                            dl.年月 == yearMonth);
            var lineNumberQuery =
                from dl in departmentLinkQuery
                join dd in dcx.利用料金内訳Ｆ on new { dl.電話番号, YearMonth = dl.年月 } equals new { dd.電話番号, YearMonth = dd.請求年月 }
                select dd;

            // One row is kept for each pair of breakdown name and 擬似内訳コード, sorted by that code.
            // Two different codes with the same breakdown name stay as separate rows.
            var lineNumberQuery2 =
                from dd in lineNumberQuery
                group dd by new { dd.請求内訳, dd.擬似内訳コード } into dg
                orderby dg.Key.擬似内訳コード
                select dg.FirstOrDefault();

            Logger.TraceEndMethod(GetType());

            return lineNumberQuery2.ToList();
        }

        /// <summary>部課回線情報リンク以下のレコードの件数を取得する（回線からの請求明細書検索）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <returns>レコードの件数</returns>
        public int GetBillingStatementParentItemCount(string departmentCode, string lineNumber, string billingLineNumber, string detailName, string yearMonth)
        {
            // Builds the same three filtered sources and two joins as
            // GetBillingStatementParentItems and returns only the row count, so a change to the
            // filters or joins in one method must be made in the other too.
            Logger.TraceBeginMethod(GetType(), departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // 部課情報Ｆから抽出
            var dlQuery1 =
                from di in dcx.部課情報Ｆ
                where
                    di.年月 == yearMonth &&
                    (
                    di.階層コード１ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード１ : departmentCode) ||
                    di.階層コード２ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード２ : departmentCode) ||
                    di.階層コード３ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード３ : departmentCode) ||
                    di.階層コード４ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード４ : departmentCode) ||
                    di.階層コード５ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード５ : departmentCode)
                    )
                select di;

            // An empty lineNumber compares the column with itself and so keeps every link row of
            // the month. The same pattern makes billingLineNumber and detailName optional in the
            // next query.
            var lineLinkQuery1 =
                from dl in dcx.部課回線情報リンクＦ
                where
                    dl.年月 == yearMonth &&
                    dl.電話番号 == (string.IsNullOrEmpty(lineNumber) ? dl.電話番号 : lineNumber)
                select dl;

            // The month filter here and on the link rows is applied before the join, so only
            // charges billed in yearMonth can pair with links of that month.
            var billQuery1 =
                from dl in dcx.利用料金内訳Ｆ
                where
                    dl.請求番号 == (string.IsNullOrEmpty(billingLineNumber) ? dl.請求番号 : billingLineNumber) &&
                    dl.請求内訳 == (string.IsNullOrEmpty(detailName) ? dl.請求内訳 : detailName) &&
                    dl.請求年月 == yearMonth
                select dl;

            // 利用料金内訳Ｆと部課回線情報リンクＦで結合
            var lineQuery =
                from ll in lineLinkQuery1
                join bill in billQuery1 on new { ll.電話番号, YearMonth = ll.年月 } equals new { bill.電話番号, YearMonth = bill.請求年月 }
                select new Entity.BillingStatementItem() { 部課回線情報リンクｆ = ll, 利用料金内訳ｆ = bill };

            // 上記と部課情報Ｆで結合
            var query =
                from bsi in lineQuery
                join di in dlQuery1 on new {bsi.部課回線情報リンクｆ.部課コード, bsi.部課回線情報リンクｆ.年月} equals new {di.部課コード, di.年月}
                select new Entity.BillingStatementItem() { 部課回線情報リンクｆ = bsi.部課回線情報リンクｆ, 部課情報ｆ = di, 利用料金内訳ｆ = bsi.利用料金内訳ｆ };

            Logger.TraceEndMethod(GetType());

            // Count runs as a single SQL count over the joined rows. A charge row linked to
            // departments that match the hierarchy filter is counted once per matching link.
            return query.Count();
        }

        /// <summary>部課回線情報リンク以下のレコードを取得します。（回線から）</summary>
        /// <param name="lineNumber">回線番号</param>
        /// <returns>部課回線情報リンク同じグループのリスト</returns>
        public List<Entity.BillingStatementItem> GetBillingStatementParentItems(string departmentCode, string lineNumber, string billingLineNumber, string detailName, string yearMonth)
        {
            // A department code matches when it equals any of the five hierarchy columns, so a
            // department and everything beneath it are included. An empty or root code makes every
            // column compare with itself and keeps all departments of the month.
            Logger.TraceBeginMethod(GetType(), departmentCode, lineNumber, billingLineNumber, detailName, yearMonth);

            // まだDisposeされていないかのチェック
            if (this._disposed) throw new ObjectDisposedException("オブジェクトは破棄されています。");

            // 部課情報Ｆから抽出
            var dlQuery1 =
                from di in dcx.部課情報Ｆ
                where
                    di.年月 == yearMonth &&
                    (
                    di.階層コード１ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード１ : departmentCode) ||
                    di.階層コード２ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード２ : departmentCode) ||
                    di.階層コード３ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード３ : departmentCode) ||
                    di.階層コード４ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード４ : departmentCode) ||
                    di.階層コード５ == (string.IsNullOrEmpty(departmentCode) || departmentCode == TopOfDepartmentCode ? di.階層コード５ : departmentCode)
                    )
                select di;

            // Link rows for the month, optionally narrowed to one phone line. Their department
            // code and month are the join keys used to attach the department details later.
            var lineLinkQuery1 =
                from dl in dcx.部課回線情報リンクＦ
                where
                    dl.年月 == yearMonth &&
                    dl.電話番号 == (string.IsNullOrEmpty(lineNumber) ? dl.電話番号 : lineNumber)
                select dl;

            // Charge rows for the month, optionally narrowed by billing number and by breakdown
            // name. Joining on phone number and month then pairs each charge with each link row of
            // its line.
            var billQuery1 =
                from dl in dcx.利用料金内訳Ｆ
                where
                    dl.請求番号 == (string.IsNullOrEmpty(billingLineNumber) ? dl.請求番号 : billingLineNumber) &&
                    dl.請求内訳 == (string.IsNullOrEmpty(detailName) ? dl.請求内訳 : detailName) &&
                    dl.請求年月 == yearMonth
                select dl;



            // 利用料金内訳Ｆと部課回線情報リンクＦで結合
            var lineQuery =
                from ll in lineLinkQuery1
                join bill in billQuery1 on new { ll.電話番号, YearMonth = ll.年月 } equals new { bill.電話番号, YearMonth = bill.請求年月 }
                select new Entity.BillingStatementItem() { 部課回線情報リンクｆ = ll, 利用料金内訳ｆ = bill };

            // 上記と部課情報Ｆで結合
            var query =
                from bsi in lineQuery
                join di in dlQuery1 on new { bsi.部課回線情報リンクｆ.部課コード, bsi.部課回線情報リンクｆ.年月 } equals new { di.部課コード, di.年月 }
                select new Entity.BillingStatementItem() { 部課回線情報リンクｆ = bsi.部課回線情報リンクｆ, 部課情報ｆ = di, 利用料金内訳ｆ = bsi.利用料金内訳ｆ };

            // 結果を部課情報Ｆ.部課名, 利用料金内訳Ｆ.請求番号, 部課回線情報リンクＦ.電話番号, 利用料金内訳Ｆ.ソートキー の順で表示
            query = from q in query
                    orderby q.部課情報ｆ.部課名, q.利用料金内訳ｆ.請求番号, q.部課回線情報リンクｆ.電話番号, q.利用料金内訳ｆ.ソートキー,
                            q.利用料金内訳ｆ.請求企業名, q.利用料金内訳ｆ.利用会社名, q.利用料金内訳ｆ.請求内訳, q.利用料金内訳ｆ.税区分名,
                            q.利用料金内訳ｆ.内訳金額, q.利用料金内訳ｆ.再掲表示, q.利用料金内訳ｆ.親子区分 
                    select q;
            // The long sort key list fixes the order beyond department, billing number, line and
            // sort key, so rows tied on those keys still come back in a repeatable order.
            Logger.TraceEndMethod(GetType());

            // The joins, filters and sort are sent to the database together as one query here, and
            // the results come back as BillingStatementItem objects with all three entity parts
            // filled in.
            return query.ToList();
        }

    }
}
