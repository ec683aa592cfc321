/*
 * Tests the department setting models (period choice, loading and saving the tree, export, file
 * check and import, initialization, code numbering) against database rows seeded by the
 * constructor. xUnit builds a new instance for each test, so every test gets the same two-month
 * tree, a counter at 3, two purposes and its own empty temp folder, which Dispose removes. Tests
 * write input files as Shift_JIS into that folder, run a model and verify the outcome with raw
 * SQL, using the private helpers for inserts and reads. Models get the database names as strings
 * plus the connection fields on Db.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Setting;
using Caltevex.Bmt.Tests.Support;
using Xunit;
using CheckResult = Caltevex.Bmt.Model.Model.Setting.ImportDepartmentSettingModel.CheckResult;
using CheckType = Caltevex.Bmt.Model.Model.Setting.ImportDepartmentSettingModel.CheckType;

namespace Caltevex.Bmt.Tests
{
    /// <summary>
    /// Department settings through the models their view models call. Two months (2024-01, 2024-02) with
    /// 本社 and 営業部 under it, lines L1 (本社), L2 (営業部), L3 (未所属) in both months and L4 in 2024-01 only;
    /// the code counter stands at 3 and the purpose list holds 受付 and FAX.
    /// </summary>
    public class DepartmentSettingTests : IDisposable
    {
        /// <summary>
        /// Codes are 16 digits; the counter is set to 3 below, so the first new code is
        /// 0000000000000004.
        /// </summary>
        private const string Root = "0000000000000000";
        private const string Unassigned = "0000000000000001";
        private const string Head = "0000000000000002";
        private const string Sales = "0000000000000003";
        private const string L1 = "0311111111";
        private const string L2 = "0322222222";
        private const string L3 = "0333333333";
        private const string L4 = "0344444444";
        /// <summary>
        /// First days of the months that the seeded 年月 strings 202401 and 202402 name, matching the
        /// values the period list returns.
        /// </summary>
        private static readonly DateTime Jan = new DateTime(2024, 1, 1);
        private static readonly DateTime Feb = new DateTime(2024, 2, 1);
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// The GUID in N format makes a new folder for each test instance, so tests never share
        /// files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bmt-department-" + Guid.NewGuid().ToString("N"));

        public DepartmentSettingTests()
        {
            Db.Reset();
            // Set in the constructor, so it is in place before any model a test builds.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.9, 1000000, Db.Server);
            Directory.CreateDirectory(folder);
            // Both months get the same tree: 未所属 and 本社 linked at level 0 under the root, 営業部 at
            // level 1 under 本社. Charges are 1000 for L1, 250 for L2 and 70 for L3, which sum to
            // 1320.
            foreach (var month in new[] { "202401", "202402" })
            {
                Department(Root, month, "全回線情報");
                Department(Unassigned, month, "未所属", Unassigned);
                Department(Head, month, "本社", Head);
                Department(Sales, month, "営業部", Head, Sales);
                Link(0, Root, Unassigned, month);
                Link(0, Root, Head, month);
                Link(1, Head, Sales, month);
                Line(L1, month, Head, "受付");
                Line(L2, month, Sales, "FAX");
                Line(L3, month, Unassigned, string.Empty);
                Charge(L1, month, 1000m);
                Charge(L2, month, 250m);
                Charge(L3, month, 70m);
            }
            // L4 exists only in 202401 and has no charge row, so it never changes a total.
            Line(L4, "202401", Sales, "FAX");
            Db.Execute("MSTDB", "UPDATE NEBLT.[部課コード採番Ｍ] SET 最新部課コード = 3");
            // 受付 has the older 更新日時, which decides which purpose is dropped when the list is
            // trimmed after saving.
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[利用用途Ｍ] (利用用途, 更新日時) VALUES (@p0, @p1)", "受付", new DateTime(2024, 1, 1));
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[利用用途Ｍ] (利用用途, 更新日時) VALUES (@p0, @p1)", "FAX", new DateTime(2024, 1, 2));
        }

        public void Dispose()
        {
            // The recursive delete also removes the files the test wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ChoosingThePeriodListsTheMonthsNewestFirst()
        {
            var model = new ChooseYearMonthModel(Db.Tran1, Db.Master, Db.Work);

            Assert.True(model.FillYearMonthList());

            Assert.Equal(new[] { Feb, Jan }, model.YearMonthList);
        }

        [Fact]
        public void SavingWritesTreeLinesAndPurposesForEveryMonthOfThePeriod()
        {
            // L4 had another purpose in an older month; it is still listed once.
            Line(L4, "202312", Sales, "受付");
            // A purpose list of two items forces the trim that the save checks.
            var model = NewDepartmentModel(2);
            // The period is Jan to Feb, and Feb is the base month.
            Assert.True(model.FillDepartmentAndLineNumberInfo(Jan, Feb, Feb));
            // L4 has no row in the base month, so it is listed under 未所属.
            Assert.Equal(Unassigned, model.LineNumberItems.Single(l => l.LineNumber.Trim() == L4).DepartmentCode);
            // Both sides are sorted, so the order of PurposeList does not matter; L4's 受付 in
            // 202312 adds no second entry.
            Assert.Equal(new[] { "受付", "FAX" }.OrderBy(p => p), model.PurposeList.Select(p => p.利用用途).OrderBy(p => p));

            // The counter reads 3 here and 4 after the save.
            var general = model.GetNewDepartmentCode();
            Assert.Equal("0000000000000004", general);
            // ToList copies the lists but not their items, so the edits to L3 and L4 below also
            // change the objects held in LineNumberItems.
            var departments = model.DepartmentItems.ToList();
            departments.Add(new DepartmentSettingItem { DepartmentCode = general, DepartmentName = "総務部", UpperDepartmentCode = Head });
            var lines = model.LineNumberItems.ToList();
            lines.Where(l => l.LineNumber.Trim() == L3 || l.LineNumber.Trim() == L4).ToList().ForEach(l => { l.DepartmentCode = general; l.Purpose = "内線"; });

            Assert.True(model.SaveDepartmentAndPurposeSetting(Jan, Feb, departments, lines, new List<string> { "受付", "FAX", "内線" }));

            foreach (var month in new[] { "202401", "202402" })
            {
                // Five rows are the root, 未所属, 本社, 営業部 and the new department.
                Assert.Equal(5, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = @p0", month));
                // The level codes give the path from 本社 to the new department itself, which is why
                // @p1 is used twice.
                Assert.Equal(1, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = @p0 AND 部課コード = @p1 AND 部課名 = @p2 AND 階層コード１ = @p3 AND 階層コード２ = @p1", month, general, "総務部", Head));
                Assert.Equal(1, Db.Count("TRANDB1", "部課情報リンクＦ", "年月 = @p0 AND 上位部課レベル = 1 AND 上位部課コード = @p1 AND 部課コード = @p2", month, Head, general));
                Assert.Equal(general, LineDepartment(L3, month));
                // L4 had no 202402 row before the save, yet now has one there under the new
                // department.
                Assert.Equal(general, LineDepartment(L4, month));
                Assert.Equal("内線", Db.Scalar("TRANDB1", "SELECT 利用用途 FROM NEBLT.[部課回線情報リンクＦ] WHERE 年月 = @p0 AND 電話番号 = @p1", month, L4));
                Assert.Equal(Sales, LineDepartment(L2, month));
                // ESPRTL_V2: each department totals its own lines and those of the departments under it.
                Assert.Equal(1320m, Total(Head, month));
                Assert.Equal(70m, Total(general, month));
                Assert.Equal(1320m, Total(Root, month));
            }
            // The new purpose is the newest; trimmed to two, the oldest (受付) goes.
            Assert.Equal(new[] { "FAX", "内線" }, PurposeNames());
            // After a save the 更新業務 flag is 1.
            Assert.Equal(1m, Db.Scalar("MSTDB", "SELECT データ更新フラグ FROM NEBLT.[システム管理Ｍ]"));
            Assert.Equal(4m, Db.Scalar("MSTDB", "SELECT 最新部課コード FROM NEBLT.[部課コード採番Ｍ]"));
        }

        [Fact]
        public void ExportWritesTheMonthsTreeAsSevenColumnShiftJisLines()
        {
            var path = Path.Combine(folder, "部課名／回線番号登録設定_202402.txt");

            // A purpose list size of 10 does not affect export; only February is written.
            Assert.True(NewDepartmentModel(10).ExportDepartmentSetting(path, Feb));

            // Each row has five department levels, then the line number and the purpose. The root
            // is never written, L4 is missing because it has no February row, and 未所属's empty
            // purpose leaves the last field blank.
            Assert.Equal(new[]
            {
                "本社,営業部,,,," + L2 + ",FAX",
                "本社,,,,," + L1 + ",受付",
                "未所属,,,,," + L3 + ",",
            }, File.ReadAllLines(path, ShiftJis));
        }

        [Fact]
        public void ImportOfASevenColumnFileRebuildsThePeriodFromTheFile()
        {
            var path = WriteFile("vb.txt",
                "本社,営業部,,,," + L2 + ",FAX",
                "本社,総務部,課A,,," + L4 + ",内線",
                "本社,,,,," + L1 + ",受付");
            var model = NewImportModel();

            // Check runs on the same model before Import.
            Assert.Equal(CheckResult.CheckOK, model.Check(path));
            Assert.True(model.Import(path, Jan, Feb));

            foreach (var month in new[] { "202401", "202402" })
            {
                // New codes in file order: 本社 4, 営業部 5, 総務部 6, 課A 7; 未所属 and 全回線情報 are written as well.
                Assert.Equal(6, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = @p0", month));
                // 課A's level codes run 本社 (4), 総務部 (6), 課A (7).
                Assert.Equal(1, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = @p0 AND 部課コード = @p1 AND 部課名 = @p2 AND 階層コード１ = @p3 AND 階層コード２ = @p4 AND 階層コード３ = @p1",
                    month, "0000000000000007", "課A", "0000000000000004", "0000000000000006"));
                // 課A is linked at level 2 under 総務部.
                Assert.Equal(1, Db.Count("TRANDB1", "部課情報リンクＦ", "年月 = @p0 AND 上位部課レベル = 2 AND 上位部課コード = @p1 AND 部課コード = @p2", month, "0000000000000006", "0000000000000007"));
                Assert.Equal("0000000000000004", LineDepartment(L1, month));
                Assert.Equal("0000000000000005", LineDepartment(L2, month));
                Assert.Equal("0000000000000007", LineDepartment(L4, month));
                // A line the file does not name goes to 未所属.
                Assert.Equal(Unassigned, LineDepartment(L3, month));
                // 1250 = L1 1000 + L2 250; L4 has no charge, and L3 counts under 未所属.
                Assert.Equal(1250m, Total("0000000000000004", month));
            }
        }

        [Fact]
        public void ImportOfANineColumnFileSkipsTheHeaderAndPutsBlankDepartmentsUnder未所属()
        {
            // Nine columns: five department names, the purpose in column six and the line number
            // in column eight, after one header row.
            var path = WriteFile("access.txt",
                "部課名1,部課名2,部課名3,部課名4,部課名5,利用用途,区分,回線番号,備考",
                "本社,,,,,受付,," + L1 + ",",
                ",,,,,,," + L2 + ",",
                "本社,,,,,FAX,," + L3 + ",");
            var model = NewImportModel();

            Assert.Equal(CheckResult.CheckOK, model.Check(path));
            Assert.True(model.Import(path, Feb, Feb));

            // Three rows: the root, 未所属 and 本社, which takes code 4.
            Assert.Equal(3, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = '202402'"));
            Assert.Equal(Unassigned, LineDepartment(L2, "202402"));
            Assert.Equal("0000000000000004", LineDepartment(L3, "202402"));
            // The purpose comes from column six of the file.
            Assert.Equal("FAX", Db.Scalar("TRANDB1", "SELECT 利用用途 FROM NEBLT.[部課回線情報リンクＦ] WHERE 年月 = '202402' AND 電話番号 = @p0", L3));
            // The month outside the period keeps its tree.
            Assert.Equal(Sales, LineDepartment(L2, "202401"));
        }

        [Fact]
        public void CheckReportsLongNamesForConfirmationAndLongLineNumbersAsErrors()
        {
            // Row one has a 15-character name and row two a 26-character purpose; both are
            // double-byte in Shift_JIS and over the limit. Row three has a 17-digit line number.
            var bad = WriteFile("bad.txt",
                "本社,とても長い部課名称の営業推進部,,,," + L1 + ",受付",
                "本社,,,,," + L2 + "," + new string('用', 26),
                "本社,,,,,03111111111111111,");
            var model = NewImportModel();

            Assert.Equal(CheckResult.CheckNG, model.Check(bad));
            // Entries follow file row order; over-long text is only a confirmation, and a bad line
            // number is an error.
            Assert.Equal(new[] { CheckType.Confirm, CheckType.Confirm, CheckType.Error }, model.CheckNGList.Select(i => i.Type).ToArray());
            Assert.StartsWith("(C0009)", model.CheckNGList[0].Message);
            Assert.StartsWith("(C0010)", model.CheckNGList[1].Message);
            Assert.Equal("(E0020)回線番号が不正です。", model.CheckNGList[2].Message);

            // A later check starts from an empty list; a wrong column count or a missing file is an error.
            Assert.Equal(CheckResult.CheckOK, model.Check(WriteFile("one.txt", "本社,,,,," + L1 + ",受付")));
            // Eight columns is neither seven nor nine, so the file is rejected.
            Assert.Equal(CheckResult.Error, model.Check(WriteFile("eight.txt", "本社,,,,," + L1 + ",受付,x")));
            Assert.Equal(CheckResult.Error, model.Check(Path.Combine(folder, "missing.txt")));
            // A new model given a file with an error row throws InvalidOperationException instead
            // of returning false.
            Assert.Throws<InvalidOperationException>(() => NewImportModel().Import(bad, Feb, Feb));
        }

        [Fact]
        public void ImportCutsLongNamesAndPurposesToTheirByteLimits()
        {
            var path = WriteFile("long.txt", "とても長い部課名称の営業推進部,,,,," + L1 + "," + new string('用', 26));
            var model = NewImportModel();
            // CheckNG with only confirmation entries does not block Import.
            Assert.Equal(CheckResult.CheckNG, model.Check(path));

            Assert.True(model.Import(path, Feb, Feb));

            // The name is cut to 10 double-byte characters (20 bytes) and the purpose to 25 (50
            // bytes).
            Assert.Equal("とても長い部課名称の", Db.Scalar("TRANDB1", "SELECT 部課名 FROM NEBLT.[部課情報Ｆ] WHERE 年月 = '202402' AND 部課コード = '0000000000000004'"));
            Assert.Equal(new string('用', 25), Db.Scalar("TRANDB1", "SELECT 利用用途 FROM NEBLT.[部課回線情報リンクＦ] WHERE 年月 = '202402' AND 電話番号 = @p0", L1));
        }

        [Fact]
        public void InitializingPutsEveryLineBackUnder未所属()
        {
            var model = new InitializeDepartmentSettingModel(Db.Tran1, Db.Work);
            Assert.True(model.FillYearMonthList());
            Assert.Equal(new[] { Feb, Jan }, model.YearMonthList);

            // After initialization only the root and 未所属 remain, every line is linked to 未所属 with
            // an empty purpose, and 未所属 totals 1000 + 250 + 70 = 1320.
            Assert.True(model.InitializeDepartmentAndPurposeSetting(Jan, Feb));

            foreach (var month in new[] { "202401", "202402" })
            {
                Assert.Equal(new[] { Root, Unassigned }, Codes("SELECT 部課コード FROM NEBLT.[部課情報Ｆ] WHERE 年月 = @p0 ORDER BY 部課コード", month));
                Assert.Equal(new[] { Unassigned }, Codes("SELECT 部課コード FROM NEBLT.[部課情報リンクＦ] WHERE 年月 = @p0", month));
                Assert.Equal(new[] { Unassigned }, Codes("SELECT DISTINCT 部課コード FROM NEBLT.[部課回線情報リンクＦ] WHERE 年月 = @p0", month));
                Assert.Equal(0, Db.Count("TRANDB1", "部課回線情報リンクＦ", "年月 = @p0 AND 利用用途 <> ''", month));
                Assert.Equal(1320m, Total(Unassigned, month));
                Assert.Equal(0, Db.Count("TRANDB1", "会社別利用料金Ｆ", "請求年月 = @p0 AND 電話番号 = @p1", month, Head));
            }
        }

        [Fact]
        public void DepartmentCodesRunOutAtTheSixteenDigitLimitAndNeedTheCounterRow()
        {
            // At the 16-digit maximum the returned code is 1000000000000000 and the counter is
            // left unchanged.
            Db.Execute("MSTDB", "UPDATE NEBLT.[部課コード採番Ｍ] SET 最新部課コード = 9999999999999999");
            Assert.Equal("1000000000000000", NewDepartmentModel(10).GetNewDepartmentCode());
            Assert.Equal(9999999999999999m, Db.Scalar("MSTDB", "SELECT 最新部課コード FROM NEBLT.[部課コード採番Ｍ]"));

            // With no counter row the code is an empty string.
            Db.Execute("MSTDB", "DELETE FROM NEBLT.[部課コード採番Ｍ]");
            Assert.Equal(string.Empty, NewDepartmentModel(10).GetNewDepartmentCode());
        }

        /// <summary>
        /// purposeListItemCount sets how many purposes remain after a save.
        /// </summary>
        private static DepartmentSettingModel NewDepartmentModel(int purposeListItemCount)
        {
            return new DepartmentSettingModel("TRANDB1", "TRANDB2", "TRANDB3", "WKDB", "MSTDB", Db.Tran1, Db.Master, Db.Work, purposeListItemCount);
        }

        private static ImportDepartmentSettingModel NewImportModel()
        {
            return new ImportDepartmentSettingModel("TRANDB1", "TRANDB2", "TRANDB3", "WKDB", "MSTDB", Db.Tran1, Db.Master, Db.Work, 10);
        }

        /// <summary>
        /// Written as Shift_JIS, the same encoding the export test reads with.
        /// </summary>
        private string WriteFile(string name, params string[] lines)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines, ShiftJis);
            return path;
        }

        /// <summary>
        /// The root passes no levels, so both of its level codes are NULL.
        /// </summary>
        private static void Department(string code, string month, string name, params string[] levels)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] (部課コード, 年月, 部課名, 階層コード１, 階層コード２) VALUES (@p0, @p1, @p2, @p3, @p4)",
                code, month, name, levels.Length > 0 ? levels[0] : null, levels.Length > 1 ? levels[1] : null);
        }

        private static void Link(int level, string upper, string code, string month)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報リンクＦ] (上位部課レベル, 上位部課コード, 部課コード, 年月, 表示順) VALUES (@p0, @p1, @p2, @p3, 0)", level, upper, code, month);
        }

        private static void Line(string number, string month, string department, string purpose)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課回線情報リンクＦ] (電話番号, 年月, 部課コード, 利用用途, 集計フラグ) VALUES (@p0, @p1, @p2, @p3, 0)", number, month, department, purpose);
        }

        private static void Charge(string number, string month, decimal amount)
        {
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] (電話番号, 請求年月, 請求企業名, 利用会社名, 請求内訳, 税区分名, 内訳金額, 再掲表示, ダイヤルイン区分, 擬似内訳コード, 親子区分) " +
                "VALUES (@p0, @p1, 'A社', 'A社', '基本料', '課税', @p2, '0', '0', '0001', 0)", number, month, amount);
        }

        /// <summary>
        /// Convert.ToString turns a null result into an empty string; the value is trimmed because
        /// codes can come back padded.
        /// </summary>
        private static string LineDepartment(string number, string month)
        {
            return Convert.ToString(Db.Scalar("TRANDB1", "SELECT 部課コード FROM NEBLT.[部課回線情報リンクＦ] WHERE 年月 = @p0 AND 電話番号 = @p1", month, number)).Trim();
        }

        private static decimal Total(string department, string month)
        {
            return Convert.ToDecimal(Db.Scalar("TRANDB1", "SELECT 請求項目毎金額 FROM NEBLT.[会社別利用料金Ｆ] WHERE 部課＿電話区分 = '1' AND 電話番号 = @p0 AND 請求年月 = @p1", department, month));
        }

        private static string[] PurposeNames()
        {
            // An ordinal sort makes the order independent of the database collation.
            return Codes("SELECT 利用用途 FROM NEBLT.[利用用途Ｍ] ORDER BY 利用用途", null, "MSTDB").OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        private static string[] Codes(string sql, string month, string database = "TRANDB1")
        {
            var result = new List<string>();
            using (var connection = new System.Data.SqlClient.SqlConnection(Db.Connection(database)))
            using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
            {
                if (month != null)
                {
                    command.Parameters.AddWithValue("@p0", month);
                }
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(reader.GetString(0).Trim());
                    }
                }
            }
            return result.ToArray();
        }
    }
}
