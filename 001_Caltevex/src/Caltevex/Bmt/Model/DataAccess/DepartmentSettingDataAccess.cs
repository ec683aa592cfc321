/*
 * Reads and rewrites a department tree and the department and purpose assigned to each phone line,
 * keeping one copy per year-month across a transaction database, a master database and a work
 * database. The readers return the stored months, the tree for a base month, and line assignments
 * for a base month and a range. The insert methods only add rows, one copy for each month passed
 * in. Existing rows for those months are cleared first by the delete methods, or for line links
 * are updated in place. Department codes are 16-digit zero-padded strings drawn from a counter row
 * in the master database. A work-database procedure recalculates a month range, and a master flag
 * can be raised. All three data contexts live as long as the instance and are released together by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess.Dbml.Masters;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// 部課設定DataAccess
    /// </summary>
    public sealed class DepartmentSettingDataAccess : IDisposable
    {
        /// <summary>部課コード（最大値）</summary>
        private static readonly decimal DepartmentCodeMax = 10000000000000000m;

        /// <summary>Model.DataAccess.Transactions.BMTTranDBDataContext</summary>
        private BMTTranDBDataContext dcx;

        /// <summary>MasterDataAccess.DataAccess.Dbml.Masters.BMMSTDBDataContext</summary>
        private Dbml.Masters.BMMSTDBDataContext mdcx;

        /// <summary>DataAccess.Dbml.Work.BMWKDBDataContext</summary>
        private BMWKDBDataContext wdcx;

        /// <summary>破棄済みフラグ</summary>
        private bool _disposed;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="tranDb1ConnectionString">Trn用接続文字列</param>
        /// <param name="masterDbConnectionString">マスタ用接続文字列</param>
        /// <param name="workDbConnectionString">WK用接続文字列</param>
        public DepartmentSettingDataAccess(string tranDb1ConnectionString, string masterDbConnectionString, string workDbConnectionString)
        {
            // The transaction and work contexts get CommandTimeout 0, which in ADO.NET means
            // commands never time out. The month-range deletes, inserts and the recalculation
            // procedure run through them. The master context keeps its default timeout.
            this.dcx = new BMTTranDBDataContext(tranDb1ConnectionString);
            this.dcx.CommandTimeout = 0;
            this.mdcx = new Dbml.Masters.BMMSTDBDataContext(masterDbConnectionString);
            this.wdcx = new BMWKDBDataContext(workDbConnectionString);
            this.wdcx.CommandTimeout = 0;
        }

        #region IDisposable メンバー

        /// <summary>
        /// オブジェクト破棄
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases all three contexts. Finalization is then suppressed for this
            // instance.
            Logger.TraceBeginMethod(this.GetType());
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.TraceEndMethod(this.GetType());
        }

        #endregion

        /// <summary>
        /// リソースを解放する
        /// </summary>
        /// <param name="disposing">trueならリソースを破棄する</param>
        private void Dispose(bool disposing)
        {
            // The flag makes any later call skip the release block, so each context is closed and
            // disposed once.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // dispose managed resources
                    if (this.dcx != null)
                    {
                        // For each context, the connection is closed if open, then its pool is
                        // cleared, then the context is disposed. The cast requires the context to
                        // run over a SqlConnection. ClearPool empties the pool for that connection
                        // string, so connections other code holds on the same string are discarded
                        // when closed instead of being returned to the pool.
                        if (this.dcx.Connection.State == ConnectionState.Open)
                            this.dcx.Connection.Close();

                        SqlConnection.ClearPool((SqlConnection)this.dcx.Connection);
                        this.dcx.Dispose();
                    }

                    if (this.mdcx != null)
                    {
                        if (this.mdcx.Connection.State == ConnectionState.Open)
                            this.mdcx.Connection.Close();

                        SqlConnection.ClearPool((SqlConnection)this.mdcx.Connection);
                        this.mdcx.Dispose();
                    }

                    if (this.wdcx != null)
                    {
                        if (this.wdcx.Connection.State == ConnectionState.Open)
                            this.wdcx.Connection.Close();

                        SqlConnection.ClearPool((SqlConnection)this.wdcx.Connection);
                        this.wdcx.Dispose();
                    }
                }
            }

            // Set even when disposing is false, so later calls skip the release block.
            this._disposed = true;
        }

        /// <summary>
        /// 年月の一覧を取得する
        /// </summary>
        /// <returns>年月の一覧</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public List<DateTime> GetYearMonthList()
        {
            Logger.TraceBeginMethod(this.GetType());
            // Distinct and the descending sort run in SQL on the stored 年月 text. Conversion to
            // DateTime happens afterwards in memory, so the list keeps the text order.
            var yearMonthListQuery =
                (from d in this.dcx.部課情報Ｆ
                 select d.年月).Distinct().OrderByDescending(d => d);
            Logger.TraceEndMethod(this.GetType());
            // The query is deferred and first runs here. The end trace above is therefore logged
            // before the database round trip.
            return yearMonthListQuery.Select(d => d.YearMonthToDateTime()).ToList();
        }

        /// <summary>
        /// 回線番号設定の回線番号を取得する
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <param name="baseDateTime">対象年月（基準月）</param>
        /// <returns>回線番号設定</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public List<LineNumberSettingItem> GetLineNumberItems(DateTime fromDateTime, DateTime toDateTime, DateTime baseDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime, baseDateTime);
            var sb = new StringBuilder();

            // Two sets are unioned. The first holds every line of the base month with its own
            // department and purpose. The second holds lines seen in the from-to range but absent
            // from the base month.
            sb.Append("SELECT ");
            sb.Append("    電話番号 LineNumber, ");
            sb.Append("    部課コード DepartmentCode, ");
            sb.Append("    利用用途 Purpose ");
            sb.Append("FROM ");
            sb.Append("    NEBLT.部課回線情報リンクＦ ");
            sb.Append("WHERE ");
            // Braces are string.Format slots filled at the Format call below: {0} from, {1} to,
            // {2} base. Each is rendered by the yyyyMM format as six digits, year then month.
            sb.Append("    年月 = '{2:yyyyMM}' ");

            // UNION rather than UNION ALL drops identical rows. The two halves cannot share a
            // line, because the second half excludes every base-month line.
            sb.Append("UNION ");

            sb.Append("SELECT ");
            sb.Append("    A.電話番号 LineNumber, ");
            // Lines seen anywhere in the range but not in the base month are listed under the code
            // that InsertDepartmentInfo names 未所属. B is joined on 電話番号 only, with no month
            // condition. The rows are grouped by line, so such a line yields one row, carrying the
            // greatest purpose it has in any month.
            sb.Append("    '0000000000000001' DepartmentCode, ");
            sb.Append("    MAX(B.利用用途) Purpose ");
            sb.Append("FROM ");
            sb.Append("    ( ");
            sb.Append("        SELECT ");
            sb.Append("            DISTINCT 電話番号 ");
            sb.Append("        FROM ");
            sb.Append("            NEBLT.部課回線情報リンクＦ ");
            sb.Append("        WHERE ");
            sb.Append("            年月 >= '{0:yyyyMM}' ");
            sb.Append("        AND 年月 <= '{1:yyyyMM}' ");
            sb.Append("    ) A ");
            // The LEFT JOIN keeps every line of A. Since A is drawn from the same table, each line
            // has at least one B row to take MAX over.
            sb.Append("    LEFT JOIN ");
            sb.Append("        NEBLT.部課回線情報リンクＦ B ");
            sb.Append("    ON  A.電話番号 = B.電話番号 ");
            sb.Append("WHERE ");
            sb.Append("    A.電話番号 NOT IN ( ");
            sb.Append("        SELECT ");
            sb.Append("            電話番号 ");
            sb.Append("        FROM ");
            sb.Append("            NEBLT.部課回線情報リンクＦ ");
            sb.Append("        WHERE ");
            sb.Append("            年月 = '{2:yyyyMM}' ");
            sb.Append("    ) ");
            sb.Append("GROUP BY ");
            sb.Append("    A.電話番号 ");
            // ORDER BY applies to the whole union through the LineNumber alias. Line numbers sort
            // as text.
            sb.Append("ORDER BY ");
            sb.Append("    LineNumber ");

            // Any literal brace added to the SQL text would have to be doubled, or string.Format
            // throws FormatException.
            var sql = string.Format(sb.ToString(), fromDateTime, toDateTime, baseDateTime);

            // ExecuteQuery maps result columns to LineNumberSettingItem members by name. The
            // aliases LineNumber, DepartmentCode and Purpose must therefore match those members.
            var lineNumberItemList = this.dcx.ExecuteQuery<LineNumberSettingItem>(sql).ToList();

            Logger.TraceEndMethod(this.GetType());
            return lineNumberItemList;
        }

        /// <summary>
        /// 部課ツリーを取得する
        /// </summary>
        /// <param name="baseDateTime">対象年月（基準月）</param>
        /// <returns>部課ツリー</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public List<DepartmentSettingItem> GetDepartmentItems(DateTime baseDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), baseDateTime);

            // Each link row is joined to its department row on both month and code. A link whose
            // code has no 部課情報Ｆ row in the same month is left out. The result ends ordered by
            // level, then by department name.
            var departmentTreeItems =
                (from dl in this.dcx.部課情報リンクＦ
                 join di in this.dcx.部課情報Ｆ
                on new { dl.年月, dl.部課コード } equals new { di.年月, di.部課コード }
                 where dl.年月 == DateTimeExtension.ToYearMonthString(baseDateTime)
                 orderby dl.上位部課レベル
                 select new DepartmentSettingItem() { Level = dl.上位部課レベル, UpperDepartmentCode = dl.上位部課コード, DepartmentCode = dl.部課コード, DepartmentName = di.部課名 }).OrderBy(dl => dl.Level).ThenBy(dl => dl.DepartmentName).ToList();
            Logger.TraceEndMethod(this.GetType());
            return departmentTreeItems;
        }

        /// <summary>
        /// 新しい部課コードを取得する
        /// </summary>
        /// <returns>新しい部課コード</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public string GetNewDepartmentCode()
        {
            Logger.TraceBeginMethod(this.GetType());

            // Only the first row returned from the counter table is used as the latest issued
            // number.
            var departmentCodeValue = this.mdcx.部課コード採番Ｍ.FirstOrDefault();
            if (departmentCodeValue == null)
            {
                // With no counter row, an empty string is returned and nothing is written.
                return string.Empty;
            }

            // Example: a latest code of 41 gives 42, which is returned below as 0000000000000042.
            var newCode = departmentCodeValue.最新部課コード + 1;
            // At 10^16 or more the number no longer fits in 16 digits. The fixed code
            // 1000000000000000 is then returned without writing the counter, so every later call
            // returns it too.
            if (newCode >= DepartmentCodeMax)
            {
                return "1000000000000000";
            }

            // The counter is replaced rather than edited. A new row with the incremented number is
            // built, copying the old 更新カウンタ unchanged.
            var updateDepartmentCode = new Dbml.Masters.部課コード採番Ｍ()
            {
                最新部課コード = newCode,
                更新日時 = DateTime.Now,
                更新業務ＩＤ = "S31",
                更新カウンタ = departmentCodeValue.更新カウンタ
            };

            // The insert and the delete are sent in the same SubmitChanges. LINQ to SQL runs that
            // in one transaction when none is active, so the counter is not left with zero or two
            // rows after a failure.
            this.mdcx.部課コード採番Ｍ.InsertOnSubmit(updateDepartmentCode);
            this.mdcx.部課コード採番Ｍ.DeleteOnSubmit(departmentCodeValue);
            this.mdcx.SubmitChanges();

            // The custom format pads to 16 digits with leading zeros.
            var result = newCode.ToString("0000000000000000");
            Logger.TraceEndMethod(this.GetType());
            return result;
        }

        /// <summary>
        /// 年月の一覧を取得する（From_Toによる条件）
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <returns>年月の一覧</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public List<DateTime> GetYearMonthListByFromTo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);
            // The range is inclusive and there is no ORDER BY, so months come back in whatever
            // order the server returns them. yyyyMM text compares in date order, so >= and <=
            // select whole months.
            var sql = string.Format("select distinct 年月 from NEBLT.部課情報F where 年月 >= '{0:yyyyMM}' and 年月 <= '{1:yyyyMM}'", fromDateTime, toDateTime);
            var yearMonthListQuery = this.dcx.ExecuteQuery<string>(sql);
            Logger.TraceEndMethod(this.GetType());
            return yearMonthListQuery.Select(d => d.YearMonthToDateTime()).ToList();
        }

        /// <summary>
        ///  指定された年月の範囲の部課情報を削除する
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void DeleteDepartmentInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);
            // Bounds are inclusive. Every day of a month renders to the same yyyyMM, so only year
            // and month of the arguments matter.
            var sql = string.Format("delete from NEBLT.部課情報Ｆ where 年月 >= '{0:yyyyMM}' AND 年月 <= '{1:yyyyMM}'", fromDateTime, toDateTime);
            this.dcx.ExecuteCommand(sql);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 指定された年月の範囲の部課情報リンクを削除する
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void DeleteDepartmentLinkInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);
            // Only link rows are removed here. Department rows are removed by
            // DeleteDepartmentInfo, and neither method touches line links.
            var sql = string.Format("delete from NEBLT.部課情報リンクＦ where 年月 >= '{0:yyyyMM}' AND 年月 <= '{1:yyyyMM}'", fromDateTime, toDateTime);
            this.dcx.ExecuteCommand(sql);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線設定リンクを初期化する
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void InitializeDepartmentLineLinkInfo(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);
            // Line rows in the range are kept but moved to 0000000000000001, the code
            // InsertDepartmentInfo writes as 未所属. Slots: {0} is that code, {1} and {2} are the
            // bounds.
            var sql = string.Format("update 部課回線情報リンクF SET 部課コード = '{0}'  where 年月 >= '{1:yyyyMM}' AND 年月 <= '{2:yyyyMM}'", "0000000000000001", fromDateTime, toDateTime);
            this.dcx.ExecuteCommand(sql);
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報を作成する
        /// </summary>
        /// <param name="yearMonthList">年月の一覧</param>
        /// <param name="departmentTreeItems">部課ツリー</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void InsertDepartmentInfo(List<DateTime> yearMonthList, List<DepartmentSettingItem> departmentTreeItems)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonthList.ToString(), departmentTreeItems.ToString());
            // The root and unassigned rows are written for every month, whatever the tree holds.
            // The root row has no 階層コード set.
            var rootDepartment = new 部課情報Ｆ()
            {
                部課コード = "0000000000000000",
                部課名 = "全回線情報",
            };

            var unassignedDepartment = new 部課情報Ｆ()
            {
                部課コード = "0000000000000001",
                部課名 = "未所属",
                階層コード１ = "0000000000000001",
            };

            // Only departments reachable from the root 0000000000000000 through at most five
            // levels are written. Deeper ones, and any whose parent chain does not reach the root,
            // are dropped. The unassigned code is excluded here because it is added above as
            // unassignedDepartment.
            var lv1 =
                (from d in departmentTreeItems
                 where
                    d.UpperDepartmentCode == "0000000000000000"
                 where
                    d.DepartmentCode != "0000000000000001"
                 select new 部課情報Ｆ()
                 {
                     部課コード = d.DepartmentCode,
                     部課名 = d.DepartmentName,
                     階層コード１ = d.DepartmentCode
                 }).ToList();

            // Each level finds the children of the previous level's rows. It copies the parent's
            // 階層コード columns and puts its own code in the next column. Example: A under the root, B
            // under A and C under B give C the columns A, B, C. A code found under two parents
            // yields one row per path.
            var lv2 =
                (from l1 in lv1
                 from l2 in
                     (from d in departmentTreeItems
                      where d.UpperDepartmentCode == l1.部課コード
                      select d)
                 select new 部課情報Ｆ()
                 {
                     部課コード = l2.DepartmentCode,
                     部課名 = l2.DepartmentName,
                     階層コード１ = l1.階層コード１,
                     階層コード２ = l2.DepartmentCode
                 }).ToList();

            var lv3 =
                (from l2 in lv2
                 from l3 in
                     (from d in departmentTreeItems
                      where d.UpperDepartmentCode == l2.部課コード
                      select d)
                 select new 部課情報Ｆ()
                 {
                     部課コード = l3.DepartmentCode,
                     部課名 = l3.DepartmentName,
                     階層コード１ = l2.階層コード１,
                     階層コード２ = l2.階層コード２,
                     階層コード３ = l3.DepartmentCode
                 }).ToList();

            var lv4 =
                (from l3 in lv3
                 from l4 in
                     (from d in departmentTreeItems
                      where d.UpperDepartmentCode == l3.部課コード
                      select d)
                 select new 部課情報Ｆ()
                 {
                     部課コード = l4.DepartmentCode,
                     部課名 = l4.DepartmentName,
                     階層コード１ = l3.階層コード１,
                     階層コード２ = l3.階層コード２,
                     階層コード３ = l3.階層コード３,
                     階層コード４ = l4.DepartmentCode
                 }).ToList();

            // Level five is the last one built. Children of level-five departments get no row.
            var lv5 =
                (from l4 in lv4
                 from l5 in
                     (from d in departmentTreeItems
                      where d.UpperDepartmentCode == l4.部課コード
                      select d)
                 select new 部課情報Ｆ()
                 {
                     部課コード = l5.DepartmentCode,
                     部課名 = l5.DepartmentName,
                     階層コード１ = l4.階層コード１,
                     階層コード２ = l4.階層コード２,
                     階層コード３ = l4.階層コード３,
                     階層コード４ = l4.階層コード４,
                     階層コード５ = l5.DepartmentCode
                 }).ToList();

            // Rows are ordered root, unassigned, then levels one to five, each level in the order
            // its parents were found.
            var insertItems = new List<部課情報Ｆ>();
            insertItems.Add(rootDepartment);
            insertItems.Add(unassignedDepartment);
            insertItems.AddRange(lv1);
            insertItems.AddRange(lv2);
            insertItems.AddRange(lv3);
            insertItems.AddRange(lv4);
            insertItems.AddRange(lv5);

            // One timestamp is shared by every row written in this call.
            var currentDatetime = DateTime.Now;
            foreach (var yearMonth in yearMonthList)
            {
                // New entities are built per month from the month-less template rows, with 年月
                // filled in and the audit columns fixed.
                var insertItemMonths =
                    from insertItem in insertItems
                    select new 部課情報Ｆ()
                    {
                        年月 = yearMonth.ToYearMonthString(),
                        部課コード = insertItem.部課コード,
                        部課名 = insertItem.部課名,
                        階層コード１ = insertItem.階層コード１,
                        階層コード２ = insertItem.階層コード２,
                        階層コード３ = insertItem.階層コード３,
                        階層コード４ = insertItem.階層コード４,
                        階層コード５ = insertItem.階層コード５,
                        更新日時 = currentDatetime,
                        更新ユーザＩＤ = string.Empty,
                        更新業務ＩＤ = "S31",
                        更新カウンタ = 0
                    };

                // SubmitChanges runs once per month. If a later month fails, earlier months stay
                // written.
                this.dcx.部課情報Ｆ.InsertAllOnSubmit(insertItemMonths);
                this.dcx.SubmitChanges();
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課情報リンクを作成する
        /// </summary>
        /// <param name="yearMonthList">年月の一覧</param>
        /// <param name="departmentTreeItems">部課ツリー</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void InsertDepartmentLinkInfo(List<DateTime> yearMonthList, List<DepartmentSettingItem> departmentTreeItems)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonthList.ToString(), departmentTreeItems.ToString());

            // Unlike InsertDepartmentInfo, every child of the root is kept here, including
            // 0000000000000001 if the tree lists it under the root. No separate root or unassigned
            // row is added.
            var lv1 =
                from d in departmentTreeItems
                where
                    d.UpperDepartmentCode == "0000000000000000"
                select new 部課情報リンクＦ()
                {
                    // 上位部課レベル is the parent's depth: 0 for children of the root, rising to 4 at
                    // the fifth level. GetDepartmentItems reads it back as Level and sorts by it.
                    上位部課レベル = 0,
                    上位部課コード = d.UpperDepartmentCode,
                    部課コード = d.DepartmentCode
                };

            // These queries are deferred. Each level re-enumerates the levels above it when
            // AddRange runs, which repeats the searches of departmentTreeItems but yields the same
            // codes.
            var lv2 =
                from l1 in lv1
                from l2 in
                    (from d in departmentTreeItems
                     where d.UpperDepartmentCode == l1.部課コード
                     select d)
                select new 部課情報リンクＦ()
                {
                    上位部課レベル = 1,
                    上位部課コード = l1.部課コード,
                    部課コード = l2.DepartmentCode
                };

            var lv3 =
                from l2 in lv2
                from l3 in
                    (from d in departmentTreeItems
                     where d.UpperDepartmentCode == l2.部課コード
                     select d)
                select new 部課情報リンクＦ()
                {
                    上位部課レベル = 2,
                    上位部課コード = l2.部課コード,
                    部課コード = l3.DepartmentCode
                };

            var lv4 =
                from l3 in lv3
                from l4 in
                    (from d in departmentTreeItems
                     where d.UpperDepartmentCode == l3.部課コード
                     select d)
                select new 部課情報リンクＦ()
                {
                    上位部課レベル = 3,
                    上位部課コード = l3.部課コード,
                    部課コード = l4.DepartmentCode
                };

            var lv5 =
                from l4 in lv4
                from l5 in
                    (from d in departmentTreeItems
                     where d.UpperDepartmentCode == l4.部課コード
                     select d)
                select new 部課情報リンクＦ()
                {
                    上位部課レベル = 4,
                    上位部課コード = l4.部課コード,
                    部課コード = l5.DepartmentCode
                };

            var insertItems = new List<部課情報リンクＦ>();
            insertItems.AddRange(lv1);
            insertItems.AddRange(lv2);
            insertItems.AddRange(lv3);
            insertItems.AddRange(lv4);
            insertItems.AddRange(lv5);

            var currentDatetime = DateTime.Now;
            foreach (var yearMonth in yearMonthList)
            {
                // Fresh entities are built per month with 年月 added. 表示順 is 0 for every row.
                var insertItemMonths =
                    from a in insertItems
                    select new 部課情報リンクＦ()
                    {
                        上位部課レベル = a.上位部課レベル,
                        上位部課コード = a.上位部課コード,
                        部課コード = a.部課コード,
                        年月 = yearMonth.ToYearMonthString(),
                        表示順 = 0,
                        更新日時 = currentDatetime,
                        更新ユーザＩＤ = string.Empty,
                        更新業務ＩＤ = "S31",
                        更新カウンタ = 0
                    };

                // As in InsertDepartmentInfo, each month is submitted on its own.
                this.dcx.部課情報リンクＦ.InsertAllOnSubmit(insertItemMonths);
                this.dcx.SubmitChanges();
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 部課回線情報リンクを作成する
        /// </summary>
        /// <param name="yearMonthList">年月の一覧</param>
        /// <param name="lineNumberItems">回線番号リスト</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void InsertDepartmentLineLinkInfo(List<DateTime> yearMonthList, List<LineNumberSettingItem> lineNumberItems)
        {
            Logger.TraceBeginMethod(this.GetType(), yearMonthList.ToString(), lineNumberItems.ToString());
            var currentDatetime = DateTime.Now;
            // Existing line-link rows are matched where 年月 is in yearMonthList and 電話番号 equals a
            // given line after trimming both sides. The first source is the in-memory month list,
            // so both joins run in memory, and the whole 部課回線情報リンクＦ table is read to do them.
            var updateItems =
                (from a in
                     (from ym in yearMonthList
                      join dl in this.dcx.部課回線情報リンクＦ
                      on ym.ToYearMonthString() equals dl.年月
                      select new { ym, dl })
                 join li in lineNumberItems
                 on a.dl.電話番号.Trim() equals li.LineNumber.Trim()
                 select new { YearMonth = a.ym, li.LineNumber, li.Purpose, li.DepartmentCode }).ToList();

            // Each match gets its own command, executed at once. Here the {n} slots are
            // ExecuteCommand parameters, not string.Format slots. A null department or purpose is
            // sent as an empty string.
            foreach (var updateItem in updateItems)
            {
                var sb = new StringBuilder();
                sb.Append("update NEBLT.部課回線情報リンクＦ SET ");
                sb.Append("部課コード = {0}, ");
                sb.Append("利用用途 = {1} ");
                sb.Append("where ");
                sb.Append("年月 = {2} AND ");
                sb.Append("電話番号 = {3}");
                this.dcx.ExecuteCommand(sb.ToString(), updateItem.DepartmentCode ?? string.Empty, updateItem.Purpose ?? string.Empty, updateItem.YearMonth.ToString("yyyyMM"), updateItem.LineNumber);
            }

            this.dcx.SubmitChanges();

            // Candidates are every month paired with every given line, minus pairs already updated
            // above. Example: 3 months and 100 lines give 300 pairs; if 250 were updated, 50 rows
            // are inserted.
            var insertItemMonths =
                from a in
                    (from ym in yearMonthList
                     from li in lineNumberItems
                     select new { ym, li })
                where !
                    (from ui in updateItems
                     where
                        ui.YearMonth == a.ym
                     where
                        ui.LineNumber == a.li.LineNumber
                     select ui).Any()
                select new 部課回線情報リンクＦ()
                {
                    年月 = a.ym.ToYearMonthString(),
                    電話番号 = a.li.LineNumber,
                    部課コード = a.li.DepartmentCode,
                    利用用途 = a.li.Purpose,
                    集計フラグ = 0,
                    更新日時 = currentDatetime,
                    更新ユーザＩＤ = string.Empty,
                    更新業務ＩＤ = "S31",
                    更新カウンタ = 0
                };

            // Any runs the deferred query to test for rows. InsertAllOnSubmit enumerates it again
            // and creates the entities that are inserted.
            if (insertItemMonths.Any())
            {
                this.dcx.部課回線情報リンクＦ.InsertAllOnSubmit(insertItemMonths);
            }

            // Inserts for all months go in this single SubmitChanges, unlike the per-month submits
            // of the other insert methods.
            this.dcx.SubmitChanges();
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 計算マスタを再計算する
        /// </summary>
        /// <param name="fromDateTime">対象年月（自）</param>
        /// <param name="toDateTime">対象年月（至）</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void ExecuteRecalcBilling(DateTime fromDateTime, DateTime toDateTime)
        {
            Logger.TraceBeginMethod(this.GetType(), fromDateTime, toDateTime);

            // The yyyyMM text of each bound is turned into an int. The procedure below therefore
            // receives six-digit year-month numbers.
            var from = DateTimeExtension.ToYearMonthString(fromDateTime).ToInt();
            var to = DateTimeExtension.ToYearMonthString(toDateTime).ToInt();

            // The procedure runs through the work context, whose commands have no timeout.
            this.wdcx.ESPRTL_V2(from, to, "S31");
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// システム管理マスタを更新する
        /// </summary>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void UpdateSystemManagementMaster()
        {
            Logger.TraceBeginMethod(this.GetType());
            // There is no WHERE clause, so データ更新フラグ becomes 1 on every row of the table.
            this.mdcx.ExecuteCommand("UPDATE システム管理Ｍ SET データ更新フラグ = 1 ");
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 利用用途リストを取得する
        /// </summary>
        /// <param name="_purposeListMaxCount">利用用途リスト最大件数</param>
        /// <returns>利用用途リスト</returns>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public List<global::Model.DataAccess.Transactions.利用用途Ｍ> GetPurposeList(int _purposeListMaxCount)
        {
            Logger.TraceBeginMethod(this.GetType(), _purposeListMaxCount);
            // Purposes come most recently updated first, ties by name, capped at the given count,
            // so a count of 0 returns an empty list. This reads through the transaction context,
            // while AddPurposeList and RemoveOldestPurpose use the master context.
            var purposeListResult = this.dcx.利用用途Ｍ.OrderByDescending(p => p.更新日時).ThenBy(p => p.利用用途).Take(_purposeListMaxCount).ToList();
            Logger.TraceEndMethod(this.GetType());
            return purposeListResult;
        }

        /// <summary>
        /// 利用用途リストに追加する
        /// </summary>
        /// <param name="purposeList">利用用途リスト</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void AddPurposeList(List<string> purposeList)
        {
            Logger.TraceBeginMethod(this.GetType(), purposeList.ToString());

            var currentDatetime = DateTime.Now;

            // Each purpose costs one existence query and at most one insert. Inserts execute
            // immediately, so a value repeated in purposeList is seen by the later check and
            // inserted once.
            purposeList.ForEach(p =>
            {
                if (!this.mdcx.利用用途Ｍ.Any(pm => pm.利用用途 == p))
                {
                    var insertSql = new StringBuilder();

                    // The table is named with database and schema, so the row goes to
                    // MSTDB.NEBLT.利用用途Ｍ whatever the master connection's default database is.
                    // 更新ユーザＩＤ is written as an empty string and 更新カウンタ as 0.
                    insertSql.Append("INSERT INTO [MSTDB].[NEBLT].[利用用途Ｍ] ");
                    insertSql.Append("           ([利用用途] ");
                    insertSql.Append("           ,[更新日時] ");
                    insertSql.Append("           ,[更新ユーザＩＤ] ");
                    insertSql.Append("           ,[更新業務ＩＤ] ");
                    insertSql.Append("           ,[更新カウンタ]) ");
                    insertSql.Append("     VALUES ");
                    insertSql.Append("           ({0} ");
                    insertSql.Append("           ,{1} ");
                    insertSql.Append("           ,'' ");
                    insertSql.Append("           ,{2} ");
                    insertSql.Append("           ,0) ");

                    // The slots are ExecuteCommand parameters: the purpose, with null sent as an
                    // empty string, the shared timestamp, and S31.
                    mdcx.ExecuteCommand(insertSql.ToString(), p ?? string.Empty, currentDatetime, "S31");
                }
            });

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 古い利用用途を削除する
        /// </summary>
        /// <param name="purposeListMaxCount">利用用途リスト最大件数</param>
        /// <exception cref="SystemException">システム例外が発生</exception>
        /// <exception cref="DataException">データ例外が発生</exception>
        public void RemoveOldestPurpose(int purposeListMaxCount)
        {
            Logger.TraceBeginMethod(this.GetType(), purposeListMaxCount);

            // The ordering matches GetPurposeList, so the rows skipped here are the ones that
            // method leaves out. Example: 12 rows and a limit of 10 mark the two least recently
            // updated for deletion.
            var oldestPurposeList = this.mdcx.利用用途Ｍ.OrderByDescending(p => p.更新日時).ThenBy(p => p.利用用途).Skip(purposeListMaxCount);

            // Any issues a query first, so nothing is submitted while the table is within the
            // limit.
            if (oldestPurposeList.Any())
            {
                // DeleteAllOnSubmit enumerates the query and loads the rows. SubmitChanges then
                // deletes them.
                this.mdcx.利用用途Ｍ.DeleteAllOnSubmit(oldestPurposeList);
                this.mdcx.SubmitChanges();
            }

            Logger.TraceEndMethod(this.GetType());
        }
    }
}
