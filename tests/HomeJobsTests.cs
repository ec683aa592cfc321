/*
 * Runs the home screen's loading and search jobs through the models against seeded billing data.
 * The constructor rebuilds that data before each test, and each test creates a model, calls one
 * Fill method and checks the lists it filled. The tree, months, charges, breakdowns and calls are
 * shaped so that each assertion can be traced to specific rows. L2 is linked to 営業部 in 202404 and
 * to 総務部 in 202405, and L3 is linked only in 202405; these two lines drive the moved-line case and
 * the last-billed-month case.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.Model.Home;
using Caltevex.Bmt.Model.Model.Home.Details;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>
    /// Home screen jobs through the models their view models call: the month list and department tree, the
    /// department and line pages, and the keyword search. Two departments (営業部, 総務部) under the root, three
    /// lines and two months (2024-04, 2024-05); line 0311110002 moves from 営業部 to 総務部 in 2024-05.
    /// </summary>
    public class HomeJobsTests
    {
        /// <summary>
        /// Department codes here are 16 characters and line numbers 10 digits. Root is the top of
        /// the tree and has no level-1 code.
        /// </summary>
        private const string Root = "0000000000000000";
        private const string Sales = "0000000000000002";
        private const string General = "0000000000000003";
        private const string L1 = "0311110001";
        private const string L2 = "0311110002";
        private const string L3 = "0311110003";
        private static readonly DateTime April = new DateTime(2024, 4, 1);
        private static readonly DateTime May = new DateTime(2024, 5, 1);

        public HomeJobsTests()
        {
            Db.Reset();
            // The master names for 請求分類 1 feed 大分類名称 of the per-company rows, which is checked as
            // "NTT東日本".
            Db.Execute("MSTDB", "UPDATE NEBLT.[請求分類名称Ｍ] SET [大分類名称] = @p0, [中分類名称] = @p1 WHERE [請求分類] = 1", "NTT東日本", "基本料");
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[請求小分類名称Ｍ] ([小分類コード], [請求名称], [請求分類]) VALUES ('01', @p0, 1)", "基本料金");
            // Both months get an import row in 取込管理Ｄ, the same three departments and the same two
            // links under Root; only the line links differ between the months.
            foreach (var month in new[] { "202404", "202405" })
            {
                Db.Execute("TRANDB1", "INSERT INTO NEBLT.[取込管理Ｄ] ([会社コード], [請求年月], [請求郡], [マッピングＮｏ], [請求番号]) VALUES ('C1', @p0, '1', 1, 'B1')", month);
                Department(Root, month, "全回線情報", "");
                Department(Sales, month, "営業部", Sales);
                Department(General, month, "総務部", General);
                Link(Sales, month, 1);
                Link(General, month, 2);
                Line(L1, month, Sales);
                Line(L2, month, month == "202404" ? Sales : General);
            }
            // L3 is linked only in 202405, while its only breakdown row below is for 202404; the
            // last test relies on this.
            Line(L3, "202405", General);
            // 総務部 has no 202404 charge, and this must surface as a null amount on the department
            // page.
            Charge(Root, "202404", 1000m);
            Charge(Root, "202405", 2200m);
            Charge(Sales, "202404", 1000m);
            Charge(Sales, "202405", 1500m);
            Charge(General, "202405", 700m);
            Breakdown(L1, "202404", 300m);
            Breakdown(L1, "202405", 400m);
            Breakdown(L2, "202404", 200m);
            Breakdown(L2, "202405", 250m);
            Breakdown(L3, "202404", 90m);
            // All three calls go to the 202405 call table: two on L1 and one on L2, with company
            // codes '1', '1' and '2'.
            Call(L1, "0401", '1', 30m);
            Call(L1, "0402", '2', 45m);
            Call(L2, "0403", '1', 60m);
        }

        [Fact]
        public void HomeLoadsNewestMonthMonthListAndTree()
        {
            // The first argument is the search result limit, and 500 is well above any count in
            // this data.
            var model = new HomeMainModel(500, Db.Tran1);

            Assert.True(model.FillRecentDepartmentInfo());

            Assert.Equal("202405", model.NewestYearMonth);
            // Months come newest first.
            Assert.Equal(new[] { May, April }, model.YearMonthList);
            Assert.Equal(new[] { Root, Sales, General }, model.DepartmentItems.Select(d => d.部課コード));
            Assert.Equal(new[] { Sales, General }, model.DepartmentLinkItems.Select(l => l.部課コード));
            // Line links are taken from the newest month: L1 under 営業部, and L2 and L3 under 総務部.
            Assert.Equal(new[] { Sales, General, General }, model.DepartmentLineLinkInfos.Select(l => l.部課コード));
        }

        [Fact]
        public void DepartmentPageShowsAmountsPerDepartmentPerCompanyAndCalls()
        {
            var model = new ByDepartmentModel(Db.Tran1);

            Assert.True(model.FillDepartmentItems(April, May, May, May, Root));

            var departments = model.BillingItemByDepartment.Where(i => i.部課電話区分 == "1").ToList();
            Assert.Equal(1000m, departments.Single(i => i.コード == Sales && i.年月 == "202404").金額);
            Assert.Equal(1500m, departments.Single(i => i.コード == Sales && i.年月 == "202405").金額);
            // 総務部 has no 202404 charge row, yet a row for that month exists with a null amount
            // rather than zero.
            Assert.Null(departments.Single(i => i.コード == General && i.年月 == "202404").金額);
            Assert.Equal("総務部", departments.First(i => i.コード == General).部課名);
            var office = model.BillingItemByOffice.Where(o => o.小分類コード == "01" && o.請求年月 != null).ToList();
            // Per-company amounts come one row per month, in month order.
            Assert.Equal(new[] { "202404", "202405" }, office.Select(o => o.請求年月));
            Assert.Equal(new decimal?[] { 1000m, 2200m }, office.Select(o => o.金額));
            Assert.Equal("NTT東日本", office[0].大分類名称);
            Assert.Equal(3, model.DetailedPhoneBill.Count);
            // With Root selected, the calls of both L1 and L2 are listed.
            Assert.Equal(new[] { '1', '1', '2' }, model.DetailedPhoneBill.Select(c => c.請求企業コード.Value));
            Assert.Equal(May, model.CurrentYearMonth);
            Assert.Equal("全回線情報", model.CrumbbreadList[BreadcrumbLayer.Top].部課名);
        }

        [Fact]
        public void LinePageShowsAmountsBreakdownAndCalls()
        {
            var model = new ByLineNumberModel(Db.Tran1);

            Assert.True(model.FillLineNumberItems(April, May, May, May, L1));

            // One row per month, built from L1's breakdown rows (300 and 400).
            Assert.Equal(new[] { "202404", "202405" }, model.BillingItemByLineNumber.Select(i => i.請求年月));
            Assert.Equal(new decimal?[] { 300m, 400m }, model.BillingItemByLineNumber.Select(i => i.内訳金額));
            // The breakdown list holds only the current month, May, so it contains just the 400
            // row.
            Assert.Equal(400m, model.BillingDeitalItems.Single().内訳金額);
            Assert.Equal(new[] { "0401", "0402" }, model.DetailedPhoneBill.Select(c => c.通話月日));
            // The line's department comes from its link in the current month.
            Assert.Equal(Sales, model.LineNumberInfo.部課コード);
            Assert.Equal("営業部", model.CrumbbreadList[BreadcrumbLayer.Level1].部課名);
        }

        [Fact]
        public void SearchFindsDepartmentsAndLinesAndStopsAtTheLimit()
        {
            var model = new HomeMainModel(500, Db.Tran1);

            // A trailing * matches any suffix. "営業*" finds 営業部 in both months of the period,
            // newest first, each with its path from Root.
            Assert.Equal(HomeMainModel.SearchResultStatus.Success, model.FillSearchResult(new BackgroundWorker(), "営業*", null, April, May));
            Assert.Equal(new[] { "202405", "202404" }, model.SearchResult.Select(r => r.DepartmentItem.年月));
            Assert.Equal(new[] { Root, Sales }, model.SearchResult[0].DepartmentsTree.Select(d => d.部課コード));

            // The line search over May alone finds all three lines; the numbers are compared after
            // Trim.
            Assert.Equal(HomeMainModel.SearchResultStatus.Success, model.FillSearchResult(new BackgroundWorker(), null, "031111000*", May, May));
            Assert.Equal(new[] { L1, L2, L3 }, model.SearchResult.Select(r => r.DepartmentLineNumberLinkItem.電話番号.Trim()));

            // With both patterns, a result needs the department and the line to match in the same
            // month, and L2 is under 総務部 only in 202405.
            Assert.Equal(HomeMainModel.SearchResultStatus.Success, model.FillSearchResult(new BackgroundWorker(), "総務*", "*0002", April, May));
            Assert.Equal(new[] { "202405" }, model.SearchResult.Select(r => r.DepartmentLineNumberLinkItem.年月));

            var limited = new HomeMainModel(2, Db.Tran1);
            // "0311*" matches five line links over April and May: two in April and three in May.
            // With a limit of 2 the status reports the overflow and only two results are kept.
            Assert.Equal(HomeMainModel.SearchResultStatus.OutOfSearchCountLimit, limited.FillSearchResult(new BackgroundWorker(), null, "0311*", April, May));
            Assert.Equal(2, limited.SearchResult.Count);

            // The limit counts only matches in the period, however many newer months match.
            var single = new HomeMainModel(1, Db.Tran1);
            // In April alone "*部" matches 営業部 and 総務部. That is two matches against a limit of 1,
            // and the one kept result is from 202404.
            Assert.Equal(HomeMainModel.SearchResultStatus.OutOfSearchCountLimit, single.FillSearchResult(new BackgroundWorker(), "*部", null, April, April));
            Assert.Equal(new[] { "202404" }, single.SearchResult.Select(r => r.DepartmentItem.年月));
        }

        [Fact]
        public void DepartmentWithoutRowsGetsEmptyListsAndTheUnassignedBreadcrumb()
        {
            var model = new ByDepartmentModel(Db.Tran1);

            // A code with no rows in any table still returns true.
            Assert.True(model.FillDepartmentItems(April, May, May, May, "0000000000000009"));

            Assert.Empty(model.BillingItemByDepartment);
            Assert.Empty(model.DetailedPhoneBill);
            // The breadcrumb falls back to 未所属 under the top entry.
            Assert.Equal(new[] { "全回線情報", "未所属" }, model.CrumbbreadList.Values.Select(d => d.部課名));
        }

        [Fact]
        public void LineMovedBetweenDepartmentsCountsWhereItBelongsEachMonth()
        {
            var sales = new ByDepartmentModel(Db.Tran1);
            Assert.True(sales.FillDepartmentItems(April, May, May, May, Sales));
            // In the tree month L2 belongs to 総務部, so 営業部 shows its April amount among the other lines.
            var moved = sales.BillingItemByDepartment.Single(i => i.コード.Trim() == L2);
            Assert.Equal(("202404", "AAAAAAAAAAAAAAAA", 200m), (moved.年月, moved.上位部課, moved.金額.Value));
            // L1 stays in 営業部 in both months, so both of its months are shown.
            Assert.Equal(new[] { "202404", "202405" }, sales.BillingItemByDepartment.Where(i => i.コード.Trim() == L1).Select(i => i.年月));

            var general = new ByDepartmentModel(Db.Tran1);
            Assert.True(general.FillDepartmentItems(April, May, May, May, General));
            var own = general.BillingItemByDepartment.Single(i => i.コード.Trim() == L2);
            // Under 総務部 the L2 row is the May one, with 総務部 as its parent.
            Assert.Equal(("202405", General, 250m), (own.年月, own.上位部課, own.金額.Value));
            // Only L2's call 0403 belongs to 総務部.
            Assert.Equal(new[] { "0403" }, general.DetailedPhoneBill.Select(c => c.通話月日));

            var line = new ByLineNumberModel(Db.Tran1);
            Assert.True(line.FillLineNumberItems(April, May, May, May, L2));
            // The line page breadcrumb uses the department of the tree month, May.
            Assert.Equal("総務部", line.CrumbbreadList[BreadcrumbLayer.Level1].部課名);

            // A line billed only before the selected month shows its last billed month.
            var l3 = new ByLineNumberModel(Db.Tran1);
            Assert.True(l3.FillLineNumberItems(April, May, May, May, L3));
            // May was requested, but L3 has only an April breakdown, so April becomes the current
            // month.
            Assert.Equal(April, l3.CurrentYearMonth);
        }

        /// <summary>
        /// Writes one department row for a month. Only the first hierarchy level is set, and it is
        /// empty for Root.
        /// </summary>
        private static void Department(string code, string month, string name, string level1)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] ([部課コード], [年月], [部課名], [階層コード１], [階層コード２], [階層コード３], [階層コード４], [階層コード５]) VALUES (@p0, @p1, @p2, @p3, '', '', '', '')", code, month, name, level1);
        }

        /// <summary>
        /// Links a department directly under Root at level 0. The order goes to 表示順, which gives
        /// the DepartmentLinkItems order (営業部 1, 総務部 2).
        /// </summary>
        private static void Link(string code, string month, int order)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報リンクＦ] ([上位部課レベル], [上位部課コード], [部課コード], [年月], [表示順]) VALUES (0, @p0, @p1, @p2, @p3)", Root, code, month, order);
        }

        /// <summary>
        /// Links a line to a department for one month, with 集計フラグ 1 and use 代表.
        /// </summary>
        private static void Line(string number, string month, string department)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課回線情報リンクＦ] ([電話番号], [年月], [部課コード], [利用用途], [集計フラグ]) VALUES (@p0, @p1, @p2, @p3, 1)", number, month, department, "代表");
        }

        /// <summary>
        /// Charge rows use 部課＿電話区分 '1' and put the department code in the 電話番号 column; the
        /// department page filters on that '1'.
        /// </summary>
        private static void Charge(string department, string month, decimal amount)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[会社別利用料金Ｆ] ([部課＿電話区分], [電話番号], [請求年月], [請求会社], [サービス], [請求項目], [請求項目毎金額], [小分類コード]) VALUES ('1', @p0, @p1, 'NTT東日本', '基本', '基本料金', @p2, '01')", department, month, amount);
        }

        /// <summary>
        /// Adds one taxed 基本料金 breakdown row for a line and month.
        /// </summary>
        private static void Breakdown(string number, string month, decimal amount)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] ([電話番号], [請求年月], [請求企業名], [利用会社名], [請求内訳], [ソートキー], [税区分名], [内訳金額], [減算不能区分], [再掲表示], [子番号集計区分], [ダイヤルイン区分], [擬似内訳コード], [親子区分]) VALUES (@p0, @p1, 'NTT東日本', '東日本', '基本料金', '0001', '課税', @p2, '0', '0', 0, '0', '0001', 0)", number, month, amount);
        }

        /// <summary>
        /// Every call is for 202405 and goes to the table ending in 05. The day doubles as 枝番, so
        /// "0402" gives 402, and the char company code is stored as a one-character string.
        /// </summary>
        private static void Call(string number, string day, char company, decimal fee)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[通話明細内訳Ｆ05] ([電話番号], [請求年月], [請求企業名], [通話月日], [通話開始時刻], [会社コード], [請求郡], [マッピングＮｏ], [枝番], [請求年度], [通話先電話番号], [通話先地域名], [通話時間], [通話料金], [請求企業コード], [子番号集計区分]) VALUES (@p0, '202405', 'NTT東日本', @p1, '100000', 'C1', '1', 1, @p2, 2024, '0312345678', '東京', '00000130', @p3, @p4, 0)", number, day, int.Parse(day), fee, company.ToString());
        }
    }
}
