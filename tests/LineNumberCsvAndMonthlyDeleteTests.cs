/*
 * Tests the line-number CSV export model and the monthly deletion model on seeded tables. Small
 * helpers build the rows: a generic column/value insert, a two-level department tree with one line
 * per department, discount rows, and a full month with one row in each table the deletion covers.
 * The export tests check the exact Shift_JIS bytes and the month list. The deletion tests count
 * rows per month before and after a delete, and also check the system management flags and the
 * failure cases.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.Model.Model.Home;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>Line-number CSV export and monthly data deletion (jobs 13 and 14), against the database stand-in.</summary>
    public class LineNumberCsvAndMonthlyDeleteTests
    {
        private const string Top = "0000000000000000";
        private const string Sales = "0000000000000002";
        private const string Section = "0000000000000003";

        public LineNumberCsvAndMonthlyDeleteTests()
        {
            Db.Reset();
        }

        private static void Insert(string table, params object[] columnsAndValues)
        {
            var columns = Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => "[" + columnsAndValues[i * 2] + "]");
            var parameters = Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => "@p" + i);
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[" + table + "] (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", parameters) + ")",
                Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => columnsAndValues[i * 2 + 1]).ToArray());
        }

        /// <summary>A two-level tree (営業部 / 第一課) with one line each and their discount rows.</summary>
        private static void InsertDepartments(string yearMonth)
        {
            // 営業部 sits at level 1. 第一課 repeats 営業部 as level 1 and adds itself as level 2, which
            // gives the two filled hierarchy fields of its CSV row.
            Insert("部課情報Ｆ", "部課コード", Sales, "年月", yearMonth, "部課名", "営業部", "階層コード１", Sales);
            Insert("部課情報Ｆ", "部課コード", Section, "年月", yearMonth, "部課名", "第一課", "階層コード１", Sales, "階層コード２", Section);
            // 営業部 is linked under Top at level 0, and 第一課 under 営業部 at level 1.
            Insert("部課情報リンクＦ", "上位部課レベル", 0, "上位部課コード", Top, "部課コード", Sales, "年月", yearMonth);
            Insert("部課情報リンクＦ", "上位部課レベル", 1, "上位部課コード", Sales, "部課コード", Section, "年月", yearMonth);
            Insert("部課回線情報リンクＦ", "電話番号", "0311111111", "年月", yearMonth, "部課コード", Sales, "利用用途", "代表");
            Insert("部課回線情報リンクＦ", "電話番号", "0322222222", "年月", yearMonth, "部課コード", Section, "利用用途", "FAX");
        }

        /// <summary>
        /// parentChild fills both 子番号集計区分 and 親子区分. The fixed amounts (200, -20, 300, -30, 40, 50,
        /// 60, 70, 80) reappear in this order in the expected CSV.
        /// </summary>
        private static void InsertDiscount(string lineNumber, string yearMonth, int parentChild, decimal basic, decimal subtotal)
        {
            Insert("割引額表示Ｆ", "電話番号", lineNumber, "請求年月", yearMonth, "利用用途", "x", "基本料金", basic, "県内通話＿通信料", 200m,
                "県内割引額", -20m, "携帯通話＿通信料", 300m, "携帯割引額", -30m, "携帯料金", 40m, "PHS等料金", 50m, "専用線料金", 60m,
                "その他料金", 70m, "消費税料金", 80m, "小計", subtotal, "子番号集計区分", parentChild, "ダイヤルイン区分", "0", "親子区分", parentChild);
        }

        /// <summary>One row in every table the deletion clears, for one month.</summary>
        private static void InsertMonth(string yearMonth)
        {
            var phone = "0311111111";
            Insert("利用料金内訳Ｆ", "電話番号", phone, "請求年月", yearMonth, "請求企業名", "A", "利用会社名", "B", "請求内訳", "基本料", "税区分名", "課税", "ダイヤルイン区分", "0", "擬似内訳コード", "0001");
            // The call breakdown table is per month: "201904".Substring(4) gives "04", so the row
            // goes to 通話明細内訳Ｆ04.
            Insert("通話明細内訳Ｆ" + yearMonth.Substring(4), "電話番号", phone, "請求年月", yearMonth, "請求企業名", "A", "通話月日", "0401", "通話開始時刻", "101010", "会社コード", "C", "請求郡", "1", "マッピングＮｏ", 1, "枝番", 1);
            Insert("会社別利用料金Ｆ", "部課＿電話区分", "1", "電話番号", phone, "請求年月", yearMonth, "請求会社", "A", "サービス", "S", "請求項目", "I");
            InsertDiscount(phone, yearMonth, 0, 1000m, 1750m);
            Insert("取込管理Ｄ", "会社コード", "C", "請求年月", yearMonth, "請求郡", "1", "マッピングＮｏ", 1, "請求番号", "0399999999");
            Insert("番号明細Ｄ", "会社コード", "C", "請求年月", yearMonth, "請求郡", "1", "マッピングＮｏ", 1, "電話番号", phone, "請求企業名", "A", "利用内訳コード", "01", "擬似内訳コード", "0001", "枝番", 1);
            Insert("通話明細Ｄ", "会社コード", "C", "請求年月", yearMonth, "請求郡", "1", "マッピングＮｏ", 1, "電話番号", phone, "請求企業名", "A", "通話月日", "0401", "通話開始時刻", "101010", "枝番", 1);
            Insert("ホスト課金Ｄ", "会社コード", "C", "請求年月", yearMonth, "請求郡", "1", "マッピングＮｏ", 1, "電話番号", phone, "枝番", 1);
            Insert("明細按分Ｄ", "請求年月", yearMonth, "電話番号", phone, "通話元電話番号", phone, "通話大種別コード", "1", "割引額区分", "1", "割引額按分種類", "1", "利用内訳コード", "01", "請求企業名", "A");
            InsertDepartments(yearMonth);
        }

        /// <summary>
        /// These tables are keyed by 請求年月. The per-month call breakdown table and the three
        /// department tables keyed by 年月 are counted separately in RowsOfMonth.
        /// </summary>
        private static readonly string[] MonthTables =
        {
            "利用料金内訳Ｆ", "会社別利用料金Ｆ", "割引額表示Ｆ", "取込管理Ｄ", "番号明細Ｄ", "通話明細Ｄ", "ホスト課金Ｄ", "明細按分Ｄ",
        };

        /// <summary>
        /// For a month seeded by InsertMonth, this counts 8 rows from MonthTables, 1 call breakdown
        /// row and 2 rows in each of the three department tables, 15 in all.
        /// </summary>
        private static int RowsOfMonth(string yearMonth)
        {
            return MonthTables.Sum(t => Db.Count("TRANDB1", t, "請求年月 = @p0", yearMonth))
                + Db.Count("TRANDB1", "通話明細内訳Ｆ" + yearMonth.Substring(4), "請求年月 = @p0", yearMonth)
                + new[] { "部課情報Ｆ", "部課情報リンクＦ", "部課回線情報リンクＦ" }.Sum(t => Db.Count("TRANDB1", t, "年月 = @p0", yearMonth));
        }

        /// <summary>
        /// The tranDb1 parameter lets a test point the first transaction database at a name that
        /// does not exist.
        /// </summary>
        private static DeleteMonthlyDataModel DeleteModel(string tranDb1 = "TRANDB1")
        {
            return new DeleteMonthlyDataModel(Db.Tran1, tranDb1, "TRANDB2", "TRANDB3", "TRANOUTDB1", "TRANOUTDB2", "TRANOUTDB3");
        }

        [Fact]
        public void ExportWritesShiftJisRowsOfTheTreeWithChildLinesInParentheses()
        {
            // 201905 also has a discount row for the first line (9999), which must not appear in
            // the April export.
            InsertDepartments("201904");
            InsertDiscount("0311111111", "201904", 0, 1000m, 1750m);
            InsertDiscount("0322222222", "201904", 1, 500m, 1250m);
            InsertDepartments("201905");
            InsertDiscount("0311111111", "201905", 0, 9999m, 9999m);
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            try
            {
                var model = new ExportLineNumberCsvDataModel(Db.Tran1);

                Assert.True(model.ExportLineInfoCsv(new DateTime(2019, 4, 1), path));

                // The child department's rows come before its parent's; a child line's subtotal is in parentheses.
                var expected = "営業部,第一課,,,,0322222222,FAX,500,200,-20,300,-30,40,50,60,70,80,(1250)" + Environment.NewLine +
                               "営業部,,,,,0311111111,代表,1000,200,-20,300,-30,40,50,60,70,80,1750" + Environment.NewLine;
                // Each row lists five hierarchy fields, then the line, its use, 基本料金, the nine
                // amounts and the subtotal, and ends with a newline. The bytes are compared, so
                // the encoding matters too.
                Assert.Equal(Encoding.GetEncoding("shift_jis").GetBytes(expected), File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportListsOnlyMonthsWithDiscountRowsNewestFirstAndReportsAnUnwritablePath()
        {
            // 201903 has departments but no discount row, so it is left out of the month list.
            InsertDepartments("201903");
            InsertDepartments("201904");
            InsertDepartments("201905");
            InsertDiscount("0311111111", "201904", 0, 1m, 1m);
            InsertDiscount("0311111111", "201905", 0, 1m, 1m);
            var model = new ExportLineNumberCsvDataModel(Db.Tran1);

            Assert.True(model.FillExportTargetYearMonthList());
            Assert.Equal(new[] { new DateTime(2019, 5, 1), new DateTime(2019, 4, 1) }, model.YearMonthList);

            // The target lies in a folder that does not exist, and the export returns false.
            Assert.False(model.ExportLineInfoCsv(new DateTime(2019, 4, 1), Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "x.txt")));
        }

        [Fact]
        public void DeleteRemovesOneMonthSetsTheUpdatedFlagAndShrinks()
        {
            InsertMonth("201904");
            InsertMonth("201905");
            var before = RowsOfMonth("201905");
            // The optimizer is configured before ShrinkDatabase runs.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.5, 0.000001, Db.Server);
            var model = DeleteModel();

            // The chain of DeleteMonthlyDataViewModel: delete, flag, shrink, reload the month list.
            Assert.True(model.Delete("201904"));
            Assert.True(model.UpdateSystemManagementsDataUpdateFlg());
            Assert.True(model.ShrinkDatabase());
            Assert.True(model.FillYearMonthList());

            // April is fully gone, while May keeps all 15 rows.
            Assert.Equal(0, RowsOfMonth("201904"));
            Assert.Equal(15, before);
            Assert.Equal(before, RowsOfMonth("201905"));
            Assert.Equal(new[] { new DateTime(2019, 5, 1) }, model.YearMonthList);
            // The deletion chain marks the data as updated, with job ID S22. Trim allows for a
            // fixed-width column.
            Assert.Equal(1m, Convert.ToDecimal(Db.Scalar("MSTDB", "SELECT データ更新フラグ FROM NEBLT.[システム管理Ｍ]")));
            Assert.Equal("S22", ((string)Db.Scalar("MSTDB", "SELECT 更新業務ＩＤ FROM NEBLT.[システム管理Ｍ]")).Trim());
        }

        [Fact]
        public void DeleteListsMonthsOfAnyTableAndRollsBackAllTablesWhenOneStatementFails()
        {
            InsertMonth("201904");
            // 201906 exists only in 取込管理Ｄ, yet it still appears in the month list, while the
            // "2019" row yields no month.
            Insert("取込管理Ｄ", "会社コード", "C", "請求年月", "201906", "請求郡", "1", "マッピングＮｏ", 1, "請求番号", "0399999999");
            Insert("利用料金内訳Ｆ", "電話番号", "0311111111", "請求年月", "2019", "請求企業名", "A", "利用会社名", "B", "請求内訳", "基本料", "税区分名", "課税", "ダイヤルイン区分", "0", "擬似内訳コード", "0001");
            var model = DeleteModel();

            Assert.True(model.FillYearMonthList());
            Assert.Equal(new[] { new DateTime(2019, 6, 1), new DateTime(2019, 4, 1) }, model.YearMonthList);

            // "2019" is no yyyyMM: the first DELETE has already run when the call-breakdown table name fails.
            Assert.False(model.Delete("2019"));
            // The first delete was rolled back, so the "2019" row is still there.
            Assert.Equal(1, Db.Count("TRANDB1", "利用料金内訳Ｆ", "請求年月 = @p0", "2019"));
        }

        [Fact]
        public void ShrinkReportsAnUnknownDatabase()
        {
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.5, 0.000001, Db.Server);

            // Shrinking a database name that does not exist returns false.
            Assert.False(DeleteModel("NOSUCHDB").ShrinkDatabase());
        }
    }
}
