/*
 * Drives CountingModel over a small department tree for 201904 in TRANDB1: 営業部 with its section
 * 営業部第一課, and 総務部, each holding one line with breakdown rows. One 201905 row is added that no
 * 201904 query may return. Department, Line and Breakdown each write the rows for one item, with
 * the month fixed to 201904. The tests cover the condition lists built from a department or a
 * line, the result-status bands, the search rows and their total, and failure on an unreachable
 * database. They also cover the Excel export, which runs after the conditions, the status and the
 * search have been filled.
 */
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Caltevex.Bmt.Model.Model.Home;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>Breakdown summary (job 15): search conditions, result status and search, against the database stand-in.</summary>
    public class CountingTests
    {
        /// <summary>
        /// Top is only used as the upper code of the two departments; the other three codes are the
        /// seeded departments.
        /// </summary>
        private const string Top = "0000000000000000";
        private const string Sales = "0000000000000002";
        private const string Section = "0000000000000003";
        private const string General = "0000000000000004";

        public CountingTests()
        {
            Db.Reset();
            // 営業部 (one line) with its section 営業部第一課 (a child line), and 総務部 (one line), in 201904.
            Department(Sales, "営業部", 0, Top, Sales, null);
            Department(Section, "営業部第一課", 1, Sales, Sales, Section);
            Department(General, "総務部", 0, Top, General, null);
            Line("0311111111", Sales);
            Line("0322222222", Section);
            Line("0333333333", General);
            Breakdown("0311111111", "基本料", "0001", "01", "0399999999", 1000m, 0, "0");
            Breakdown("0311111111", "通話料", "0002", "02", "0399999999", 500m, 0, "0");
            Breakdown("0322222222", "基本料", "0001", "01", "0399999999", 300m, 1, "0");
            Breakdown("0322222222", "うち割引", "0003", "03", "0399999999", -50m, 0, "1");
            Breakdown("0333333333", "基本料", "0001", "01", "0388888888", 700m, 0, "0");
            // Another month, which no list or search of 201904 may show.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] (電話番号, 請求年月, 請求企業名, 利用会社名, 請求内訳, 税区分名, ダイヤルイン区分, 擬似内訳コード, 請求番号, 内訳金額, 親子区分, 再掲表示) VALUES (@p0, '201905', 'NTT', '本社', '翌月分', '課税', '0', '0009', '0377777777', 9, 0, '0')", "0311111111");
        }

        private static void Department(string code, string name, int level, string upper, string level1, string level2)
        {
            // A department stores its own code as level 1 and no level 2. The section stores its
            // parent's code as level 1 and its own as level 2, which lets a search by 営業部 reach
            // the section's rows.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] (部課コード, 年月, 部課名, 階層コード１, 階層コード２) VALUES (@p0, '201904', @p1, @p2, @p3)", code, name, level1, level2);
            // The seed puts the departments at level 0 under Top and the section at level 1 under
            // 営業部.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報リンクＦ] (上位部課レベル, 上位部課コード, 部課コード, 年月) VALUES (@p0, @p1, @p2, '201904')", level, upper, code);
        }

        private static void Line(string lineNumber, string department)
        {
            // Each line is linked to exactly one department, with the use 代表.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課回線情報リンクＦ] (電話番号, 年月, 部課コード, 利用用途) VALUES (@p0, '201904', @p1, '代表')", lineNumber, department);
        }

        private static void Breakdown(string lineNumber, string detail, string pseudoCode, string sortKey, string billingNumber, decimal amount, int parentChild, string restated)
        {
            // parentChild fills 親子区分 and restated fills 再掲表示. The search total is expected to
            // include only rows where both are 0, as
            // SearchFillsTheRowsAndTotalsOnlyParentRowsNotRestated shows.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] (電話番号, 請求年月, 請求企業名, 利用会社名, 請求内訳, 税区分名, ダイヤルイン区分, 擬似内訳コード, ソートキー, 請求番号, 内訳金額, 親子区分, 再掲表示) " +
                "VALUES (@p0, '201904', 'NTT東日本', 'NTT【本社ご利用分】', @p1, '課税', '0', @p2, @p3, @p4, @p5, @p6, @p7)",
                lineNumber, detail, pseudoCode, sortKey, billingNumber, amount, parentChild, restated);
        }

        private static CountingModel Model()
        {
            // The status test relies on these first two arguments: a search with 1 row gives
            // Normal, with 4 rows WarningCountOver, and with 5 rows LimitCountOver.
            return new CountingModel(3, 5, Db.Tran1);
        }

        [Fact]
        public void ConditionsForADepartmentListItsChildrenLinesBillingNumbersAndDetails()
        {
            var model = Model();

            Assert.True(model.FillSearchConditionListByDepartmentCode(Sales, "201904"));

            // Only the section is listed as a child department, not the department itself.
            Assert.Equal(new[] { Section }, model.DepartmentItems.Select(d => d.部課コード));
            // Lines of the department and of its section, one row each.
            Assert.Equal(new[] { "0311111111", "0322222222" }, model.LineNumberItems.Select(l => l.電話番号.Trim()));
            // Both lines share one billing number, which is listed once.
            Assert.Equal(new[] { "0399999999" }, model.BillingLineNumberItems.Select(l => l.請求番号.Trim()));
            // Details only of the department's own lines, in sort-key order.
            Assert.Equal(new[] { "基本料", "通話料" }, model.DetailNameItems.Select(l => l.請求内訳));
        }

        [Fact]
        public void ConditionsForALineListItsDepartmentAndDetails()
        {
            var model = Model();

            Assert.True(model.FillSearchConditionListByLineNumber("0322222222", "201904"));

            Assert.Equal(new[] { "営業部第一課" }, model.DepartmentItems.Select(d => d.部課名));
            Assert.Equal(new[] { "0322222222" }, model.LineNumberItems.Select(l => l.電話番号.Trim()));
            Assert.Equal(new[] { "0399999999" }, model.BillingLineNumberItems.Select(l => l.請求番号.Trim()));
            // The section's line lists its own details, including the restated うち割引 row, in the
            // seeded sort-key order 01 then 03.
            Assert.Equal(new[] { "基本料", "うち割引" }, model.DetailNameItems.Select(l => l.請求内訳));
        }

        [Fact]
        public void StatusIsNoneNormalWarningOrOverTheLimit()
        {
            var model = Model();
            // An empty department code loads conditions for the whole month before the status
            // checks.
            Assert.True(model.FillSearchConditionListByDepartmentCode(string.Empty, "201904"));

            // 翌月分 exists only in 201905, so a 201904 search finds no rows.
            Assert.Equal(SearchResultStatus.NoResultExist, model.GetSearchResultStatus(string.Empty, string.Empty, string.Empty, "翌月分", "201904"));
            // 総務部 has a single row, which is below the warning band.
            Assert.Equal(SearchResultStatus.Normal, model.GetSearchResultStatus(General, string.Empty, string.Empty, string.Empty, "201904"));
            // The section's rows count for its parent department (by 階層コード).
            Assert.Equal(SearchResultStatus.WarningCountOver, model.GetSearchResultStatus(Sales, string.Empty, string.Empty, string.Empty, "201904"));
            // ResultCount keeps the count from the last status call: 営業部's two rows plus the
            // section's two.
            Assert.Equal(4, model.ResultCount);
            // Five rows reach both the warning count and the limit: the limit wins.
            Assert.Equal(SearchResultStatus.LimitCountOver, model.GetSearchResultStatus(string.Empty, string.Empty, string.Empty, string.Empty, "201904"));
        }

        [Fact]
        public void SearchFillsTheRowsAndTotalsOnlyParentRowsNotRestated()
        {
            var model = Model();

            // Empty line, billing-number and detail arguments leave the search unfiltered on those
            // columns.
            Assert.True(model.FillSearchResult(Sales, string.Empty, string.Empty, string.Empty, "201904"));

            Assert.Equal(new[] { "0311111111:基本料", "0311111111:通話料", "0322222222:基本料", "0322222222:うち割引" },
                model.SearchResult.Select(r => r.部課回線情報リンクｆ.電話番号.Trim() + ":" + r.利用料金内訳ｆ.請求内訳));
            // Each row carries the department it belongs to, so rows of the section's line show
            // 営業部第一課.
            Assert.Equal("営業部第一課", model.SearchResult[2].部課情報ｆ.部課名);
            // TrimedUsingOfficeName gives the text inside the brackets of the seeded 利用会社名.
            Assert.Equal("本社", model.SearchResult[0].TrimedUsingOfficeName);
            // The 1500 is 1000 plus 500 from 営業部's line. The section's 300 is a child row with
            // 親子区分 1, and its -50 is restated with 再掲表示 1, so neither is added.
            Assert.Equal(1500m, model.SearchResultTotalPrice);

            // A line number narrows the search to that line.
            Assert.True(model.FillSearchResult(Sales, "0322222222", string.Empty, string.Empty, "201904"));
            Assert.Equal(2, model.SearchResult.Count);
            // Both of the section line's rows are left out of the total, which therefore drops to
            // 0.
            Assert.Equal(0m, model.SearchResultTotalPrice);
        }

        [Fact]
        public void ADatabaseErrorGivesFalseAnErrorStatusAndAnEmptyResult()
        {
            // A connection to a database that does not exist makes each call below fail by its
            // return value, without throwing.
            var model = new CountingModel(3, 5, Db.Connection("NOSUCHDB"));

            Assert.False(model.FillSearchConditionListByLineNumber("0311111111", "201904"));
            Assert.Equal(SearchResultStatus.Error, model.GetSearchResultStatus(Sales, string.Empty, string.Empty, string.Empty, "201904"));
            Assert.False(model.FillSearchResult(Sales, string.Empty, string.Empty, string.Empty, "201904"));
            Assert.Empty(model.SearchResult);
            // After the failure, SearchResult is an empty list rather than null, and the total is
            // 0.
            Assert.Equal(0m, model.SearchResultTotalPrice);
        }

        [Fact]
        public void ExcelExportWritesTheResultRowsAndTotal()
        {
            var model = Model();
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            Assert.True(model.FillSearchConditionListByDepartmentCode(Sales, "201904"));
            // The status call sets up the conditions shown in row 2 of the export.
            Assert.Equal(SearchResultStatus.Normal, model.GetSearchResultStatus(Sales, "0311111111", string.Empty, string.Empty, "201904"));
            Assert.True(model.FillSearchResult(Sales, "0311111111", string.Empty, string.Empty, "201904"));
            try
            {
                // The second argument becomes the heading in cell A1.
                Assert.True(model.ExportExcel(path, "営業部"));
                using (var book = new XLWorkbook(path))
                {
                    var sheet = book.Worksheet(1);
                    // The sheet name is the screen title followed by the month searched.
                    Assert.Equal("内訳別集計表示 201904", sheet.Name);
                    Assert.Equal("営業部", sheet.Cell(1, 1).GetString());
                    // Row 2 lists the search conditions, here only the line number, followed by a
                    // trailing space.
                    Assert.Equal("【抽出条件】回線番号:0311111111 ", sheet.Cell(2, 1).GetString());
                    Assert.Equal("内訳金額", sheet.Cell(3, 8).GetString());
                    Assert.Equal("基本料", sheet.Cell(4, 6).GetString());
                    // Row 3 holds the headers and the data starts in row 4. Amounts go in column H
                    // with a thousands-separator format.
                    Assert.Equal(1000m, sheet.Cell(4, 8).GetValue<decimal>());
                    Assert.Equal("#,##0", sheet.Cell(4, 8).Style.NumberFormat.Format);
                    Assert.Equal("内訳金額合計", sheet.Cell(7, 7).GetString());
                    // With two result rows, the total label is expected in G7 and the sum of 1000
                    // and 500 in H7.
                    Assert.Equal(1500m, sheet.Cell(7, 8).GetValue<decimal>());
                }
            }
            finally
            {
                // The workbook is deleted in finally, even when an assertion above fails.
                File.Delete(path);
            }
        }
    }
}
