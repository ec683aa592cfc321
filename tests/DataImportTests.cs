/*
 * Runs DataImportModel the way the import screen drives it. Billing files are written into a
 * temporary folder, checked with GetImportCheckResult and imported with ImportLocalFile, and the
 * billing numbers registered in 取込管理Ｄ are read back. The code-table test starts a CodeServer, a
 * small HTTP listener, and hands its URL to the model for GetDownloadResult and UpdateCode. The
 * constructor and Dispose both restore the same optimizer setting, so that one test lowering it
 * does not affect the others. Dispose also removes the billing folder and the work folder that the
 * model creates under local application data. The remaining helpers write the billing file sets,
 * seed master and department rows, and read one column back as trimmed strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.Model.Model.Home;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>
    /// Monthly data import (jobs 10-12) through DataImportModel as DataImportViewModel calls it: billing files
    /// written to a temporary folder, code tables served by a local HTTP server, the database stand-in behind.
    /// </summary>
    public class DataImportTests : IDisposable
    {
        /// <summary>
        /// Both the billing files and the served code tables are encoded in Shift_JIS.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// A random name for each test instance. Dispose deletes the folder and everything in it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bmt-import-" + Path.GetRandomFileName());
        /// <summary>
        /// A relative path: the model's work files end up under local application data at this
        /// path, which is where Dispose and the code-table test look for them.
        /// </summary>
        private readonly string workFolder = Path.Combine("BMToolTests", Path.GetRandomFileName());

        public DataImportTests()
        {
            Db.Reset();
            Directory.CreateDirectory(folder);
            // With these settings the size check passes;
            // CheckStopsWithoutCodeMastersBillingDataOrDatabaseRoom lowers them to reach
            // DatabaseSizeOver.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.9, 1000000, Db.Server);
        }

        public void Dispose()
        {
            // Restored here so that a lowered setting from a failed test is not carried into the
            // next one.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.9, 1000000, Db.Server);
            Directory.Delete(folder, true);
            var work = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), workFolder);
            // The work folder exists only if the model wrote into it.
            if (Directory.Exists(work))
            {
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void ImportRegistersEachBillingNumberAndRefusesTheSameFilesAgain()
        {
            AddCodeMasters();
            AddDepartment("201904");
            WriteBillingSet("KTEST", "201904", "0312345678", "0312345679");

            var model = NewModel();
            // A successful check fills BillingDataFiles, and this K-prefixed set gets map number
            // 1.
            Assert.Equal(ImportCheckResult.Success, Check(model));
            Assert.Equal(1, model.BillingDataFiles.Single().MapNo);
            Assert.Equal(ImportResult.Success, model.ImportLocalFile("0", "0"));

            // ESPTTL registers one row per billing number of the work rows, which are emptied after the commit.
            Assert.Equal(new[] { "0312345678", "0312345679" }, Imported("201904"));
            Assert.Equal(0, Db.Count("WKDB", "ファイル読込ワークＤ"));
            // A finished import sets データ更新フラグ in システム管理Ｍ to 1.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("MSTDB", "SELECT データ更新フラグ FROM NEBLT.[システム管理Ｍ]")));

            // Checking the same files again with a fresh model gives Duplicate once their billing
            // numbers are registered.
            Assert.Equal(ImportCheckResult.Duplicate, Check(NewModel()));
        }

        [Fact]
        public void MonthWithoutDepartmentsIsCopiedFromTheChosenMonthThenImported()
        {
            AddCodeMasters();
            AddDepartment("201904");
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] ([部課コード], [年月], [部課名], [階層コード１]) VALUES ('0000000000000002', '201904', '営業部', '0000000000000002')");
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報リンクＦ] ([上位部課レベル], [上位部課コード], [部課コード], [年月], [表示順]) VALUES (0, '0000000000000000', '0000000000000002', '201904', 1)");
            // 201904 gets a department, its link and one line marked with 集計フラグ 1, so the copy can
            // be traced into 201906.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課回線情報リンクＦ] ([電話番号], [年月], [部課コード], [利用用途], [集計フラグ]) VALUES ('0312345678', '201904', '0000000000000002', 'FAX', 1)");
            // Neither 201906 nor 201909 has any department rows, so the check stops with
            // SectionNotFound and records both months.
            WriteBillingSet("KJUNE", "201906", "0312345678");
            WriteBillingSet("KSEPT", "201909", "0312345678");

            var model = NewModel();
            Assert.Equal(ImportCheckResult.SectionNotFound, Check(model));
            Assert.Equal(new[] { "201906", "201909" }, model.CopiedBillingYearMonthList);
            // The offered sources are each month that has departments, formatted as year and
            // month, plus the 初期部課情報 choice.
            Assert.Equal(new[] { "2019年04月", "初期部課情報" }, model.GetCopiedYearMonthList());

            // Copying from 2019年04月 gives 201906 both of 201904's departments and the line link,
            // but with 集計フラグ set back to 0.
            model.CopySelectedSectionInfo("201906", "2019年04月");
            // Choosing 初期部課情報 creates default departments instead, among them 未所属 with code
            // 0000000000000001.
            model.CopySelectedSectionInfo("201909", "初期部課情報");

            Assert.Equal(2, Db.Count("TRANDB1", "部課情報Ｆ", "年月 = '201906'"));
            Assert.Equal(1, Db.Count("TRANDB1", "部課情報リンクＦ", "年月 = '201906' AND 部課コード = '0000000000000002'"));
            Assert.Equal(1, Db.Count("TRANDB1", "部課回線情報リンクＦ", "年月 = '201906' AND 部課コード = '0000000000000002' AND 集計フラグ = 0"));
            Assert.Equal("未所属", Db.Scalar("TRANDB1", "SELECT 部課名 FROM NEBLT.[部課情報Ｆ] WHERE 年月 = '201909' AND 部課コード = '0000000000000001'"));

            // Back on the import page the kept files are imported without a new check.
            Assert.True(model.IsExistBillingFiles());
            Assert.Equal(ImportResult.Success, model.ImportLocalFile("0", "0"));
            Assert.Equal(new[] { "0312345678" }, Imported("201906"));
            Assert.Equal(new[] { "0312345678" }, Imported("201909"));
        }

        [Fact]
        public void CodeTablesFromTheSiteFillTheBreakdownCodesOfTheShippedCategoriesAndTheImportThenRuns()
        {
            // On the databases as the scripts leave them: the categories of 07_rows.sql, no code data.
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[ドコモテーブルＭ] ([種目コード], [種目名], [税区分]) VALUES ('OLD', '旧種目', '1')");
            AddDepartment("201904");
            WriteBillingSet("KTEST", "201904", "0312345678");
            // With no code data the check stops at CodeNothing, before any download is tried.
            Assert.Equal(ImportCheckResult.CodeNothing, Check(NewModel()));

            // Shared by Utiwake.txt and by utiwake2.txt, which puts a service header line in front
            // of it.
            const string utiwake = "0001,A01,基本料,1,0,0,00000001,0\r\n0002,A02,通話料,1,1,0,00000002,0\r\n";
            var files = new Dictionary<string, string>
            {
                { "LISTFILE2.txt", "mb_shumoku.txt,20190401,120000\r\nCaltevex_code.txt,20190401,120000\r\nTool_code.txt,20190401,120000\r\nutiwake2.txt,20190401,120000\r\nUtiwake.txt,20190401,120000\r\nUTIWAKE_BUNRUI.txt,20190401,120000\r\nCAS_FURIWAKE.txt,20190401,120000\r\nHTTPGET_URL.txt,20190401,120000\r\n" },
                { "mb_shumoku.txt", "種目コード,種目名,税区分\r\nA01,基本料,1\r\nA02,通話料,1\r\n" },
                { "Caltevex_code.txt", "00000001\r\n13,東京都\r\n" },
                { "Tool_code.txt", "00000001\r\n0001,01,A01\r\n00000002\r\n01,東日本,ＮＴＴ東日本\r\n" },
                { "utiwake2.txt", "00000002\r\n" + utiwake }, { "Utiwake.txt", utiwake },
                // Names for the three shipped categories; each excludes A01 from its own table, which
                // 請求分類対コード表Ｍ names (内訳コード１Ｍ, 内訳コード２Ｍ of service 00000002, ドコモテーブルＭ).
                { "UTIWAKE_BUNRUI.txt", "00000001\r\n1,ＮＴＴ,内訳\r\n2,ＮＴＴ,内訳２\r\n3,ドコモ,種目\r\n00000002\r\n01,基本料,1,1,1\r\n00000003\r\n1,23,1,A01,01\r\n2,02,1,A01,01\r\n3,03,1,A01,01\r\n" },
                // Map 7's category gets the CAS split: the code of 0002 moves from subcategory 23 to 05.
                { "CAS_FURIWAKE.txt", "擬似内訳コード,小分類コード\r\n0002,05\r\n" },
            };
            using (var server = new CodeServer(files))
            {
                // Added after start-up because it holds the server's own URL. The model takes the
                // site listed here as its first download site, as the assertion below shows.
                files["HTTPGET_URL.txt"] = server.Url + "next/\r\n";
                // Under missing/ the list file gets a 404, which the model reports as
                // CanNotDownLoad.
                Assert.Equal(DownloadResult.CanNotDownLoad, NewModel(server.Url + "missing/").GetDownloadResult(workFolder));

                var model = NewModel(server.Url);
                Assert.Equal(DownloadResult.Success, model.GetDownloadResult(workFolder));
                // UpdateCode writes the downloaded tables into MSTDB.
                Assert.True(model.UpdateCode());
                Assert.Equal(server.Url + "next/", model.DownloadSiteList[0]);
            }

            Assert.Equal(new[] { "A01", "A02", "ZZZ" }, Column("MSTDB", "SELECT 種目コード FROM NEBLT.[ドコモテーブルＭ] ORDER BY 種目コード"));
            // A02, the code of pseudo code 0002, sits under 05 for category 1 because of the CAS
            // split, while category 1's other code stays under 23.
            Assert.Equal(new[] { "1 05 A02", "1 23 ZZZ", "2 02 A02", "2 02 ZZZ", "3 03 A02", "3 03 ZZZ" },
                Column("MSTDB", "SELECT CAST(CAST(請求分類 AS int) AS varchar(3)) + ' ' + 小分類コード + ' ' + 請求内訳コード FROM NEBLT.[請求内訳分類コードＭ] ORDER BY 1"));
            Assert.Equal("ドコモ", Db.Scalar("MSTDB", "SELECT 大分類名称 FROM NEBLT.[請求分類名称Ｍ] WHERE 請求分類 = 3"));
            var saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), workFolder, "コード表");
            // The downloaded files are kept in コード表 under the work folder.
            Assert.True(File.Exists(Path.Combine(saved, "LISTFILE2.txt")));

            // Map 1 belongs to category 1, now named, so ESPTTL registers the file.
            var import = NewModel();
            Assert.Equal(ImportCheckResult.Success, Check(import));
            Assert.Equal(ImportResult.Success, import.ImportLocalFile("0", "0"));
            Assert.Equal(new[] { "0312345678" }, Imported("201904"));
        }

        [Fact]
        public void FilesAreClassifiedByNameAndSplitFilesMustBeComplete()
        {
            AddCodeMasters();
            AddDepartment("201904");

            // Map 2 (first letter M): the R1 management file gives a Japanese-era month, R3 the billing number;
            // a data file must end in F3, R3 or K3.
            Write("MTESTR1.csv", "h", "x,x,C0001,x,3104,1");
            // W3 is none of the accepted data-file endings, so the check fails on MTESTW3.csv.
            Write("MTESTR3.csv", "h", "x,0312345678");
            Write("MTESTW3.csv", "h", "x,0312345678");
            var model = NewModel();
            Assert.Equal(ImportCheckResult.InvalidFileName, Check(model));
            // LastReadFileName names the file on which the check stopped.
            Assert.EndsWith("MTESTW3.csv", model.LastReadFileName);

            // A fixed-length file needs a name of five characters or more.
            ClearFolder();
            // A name of four characters with no extension.
            File.WriteAllText(Path.Combine(folder, "P123"), "5");
            Assert.Equal(ImportCheckResult.InvalidFileName, Check(NewModel()));

            // Parts NAME_i-n are merged into NAME when all n are there (appended in the folder's listing
            // order); unknown first letters are left out.
            ClearFolder();
            WriteBillingSet("KTEST", "201904");
            // Parts _1-2 and _2-2 complete KTEST11, and each contributes its header and record:
            // four lines in the merged file.
            Write("KTEST11_1-2.csv", "h", "a,b,c,d,e,f,0312,345678");
            Write("KTEST11_2-2.csv", "h", "a,b,c,d,e,f,0312,345679");
            // Z is not a known first letter, so the only data file left is the merged one.
            Write("ZTEST11.csv", "h", "a,b,c,d,e,f,0312,345678");
            model = NewModel();
            Assert.Equal(ImportCheckResult.Success, Check(model));
            var merged = model.BillingDataFiles.Single();
            Assert.True(merged.IsMarged);
            Assert.Equal("KTEST11.csv", merged.FileName);
            Assert.Equal(4, File.ReadAllLines(merged.FilePath, ShiftJis).Length);

            File.Delete(Path.Combine(folder, "KTEST11_2-2.csv"));
            // Alongside _1-2, a part claiming three pieces is enough to make the set incomplete.
            Write("KTEST11_1-3.csv", "h", "a,b,c,d,e,f,0312,345678");
            model = NewModel();
            Assert.Equal(ImportCheckResult.SeparatedFileIsNotEnough, Check(model));
            // The largest count among the names, 3, is the total the check expects to find.
            Assert.Equal(3, model.TotalSeparatedFileCount);
        }

        [Fact]
        public void CheckStopsWithoutCodeMastersBillingDataOrDatabaseRoom()
        {
            AddDepartment("201904");
            WriteBillingSet("KTEST", "201904", "0312345678");
            // The files are valid, so with no code masters the stop comes from the code check.
            Assert.Equal(ImportCheckResult.CodeNothing, Check(NewModel()));

            AddCodeMasters();
            File.Delete(Path.Combine(folder, "KTEST11.csv"));
            // Only PREFIX01.csv is left, with no data file: DataNothing.
            Assert.Equal(ImportCheckResult.DataNothing, Check(NewModel()));

            // A data file without a record gives no billing number.
            Write("KTEST11.csv", "h");
            Assert.Equal(ImportCheckResult.InvalidFormat, Check(NewModel()));

            // Lowering the second optimizer argument from 1000000 to 0.001 makes the same valid
            // files fail with DatabaseSizeOver.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.9, 0.001, Db.Server);
            Assert.Equal(ImportCheckResult.DatabaseSizeOver, Check(NewModel()));
        }

        [Fact]
        public void MissingMasterDataInEspttlKeepsTheFilesUnregistered()
        {
            AddCodeMasters();
            AddDepartment("201904");
            // Map 1 is also tied to category 5, which has no codes seeded, so the import stops
            // with CodeIsNothing.
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[請求分類対マッピングＭ] ([請求分類], [マッピングＮｏ]) VALUES (5, 1)");
            WriteBillingSet("KTEST", "201904", "0312345678");

            var model = NewModel();
            Assert.Equal(ImportCheckResult.Success, Check(model));
            Assert.Equal(ImportResult.CodeIsNothing, model.ImportLocalFile("0", "0"));
            // Nothing is registered, and the work table is emptied just as it is after a
            // successful import.
            Assert.Empty(Imported("201904"));
            Assert.Equal(0, Db.Count("WKDB", "ファイル読込ワークＤ"));
        }

        private DataImportModel NewModel(string url = "http://127.0.0.1:9/")
        {
            var model = new DataImportModel();
            // The same URL is used for all three site arguments. The default serves the tests that
            // never call GetDownloadResult.
            model.SetDefaultParameter(url, url, url, 1988, 4, Db.Tran1, Db.Work, Db.Master, Db.Tran3);
            return model;
        }

        private ImportCheckResult Check(DataImportModel model)
        {
            // Every check uses the same folder and database names, so the tests differ only in the
            // files and rows they set up.
            return model.GetImportCheckResult(folder, workFolder, "MargeFolder", "TRANDB1", "TRANDB2", "TRANDB3");
        }

        private void Write(string name, params string[] lines)
        {
            // The lines are joined with CRLF and end with a final CRLF, in Shift_JIS.
            File.WriteAllText(Path.Combine(folder, name), string.Join("\r\n", lines) + "\r\n", ShiftJis);
        }

        private void ClearFolder()
        {
            foreach (var file in Directory.GetFiles(folder))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A map-1 set (first letter K): PREFIX01.csv holds company, month and billing group, PREFIX11.csv one
        /// record per billing number (columns 7 and 8).
        /// </summary>
        private void WriteBillingSet(string prefix, string yearMonth, params string[] billingNumbers)
        {
            // The billing group 1 follows the month in the same field: for 201904 the field reads
            // 2019041.
            Write(prefix + "01.csv", "h", "C0001,x," + yearMonth + "1");
            if (billingNumbers.Any())
            {
                // Each number is split after its fourth digit, so 0312345678 becomes 0312 and
                // 345678. With no numbers only the 01 file is written.
                Write(prefix + "11.csv", new[] { "h" }.Concat(billingNumbers.Select(n => "a,b,c,d,e,f," + n.Substring(0, 4) + "," + n.Substring(4))).ToArray());
            }
        }

        /// <summary>One row in each table the code-master check looks at.</summary>
        private static void AddCodeMasters()
        {
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[請求内訳分類コードＭ] ([請求分類], [小分類コード], [請求内訳コード], [利用内訳コード]) VALUES (1, '01', 'A01', '01')");
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[内訳コード１Ｍ] ([擬似内訳コード], [請求内訳コード]) VALUES ('0001', 'A01')");
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[内訳コード２Ｍ] ([サービス区分コード], [擬似内訳コード], [請求内訳コード]) VALUES ('00000004', '0001', 'A01')");
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[利用会社コードＭ] ([利用会社コード], [利用会社名]) VALUES ('01', '東日本')");
            Db.Execute("MSTDB", "INSERT INTO NEBLT.[各種コードＭ] ([テーブル区分コード], [コード], [コード名称１]) VALUES ('00000004', '30', '一般')");
        }

        private static void AddDepartment(string yearMonth)
        {
            // The single department 全回線情報 gives the month department rows; a month without any
            // gives SectionNotFound.
            Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] ([部課コード], [年月], [部課名]) VALUES ('0000000000000000', @p0, '全回線情報')", yearMonth);
        }

        private static string[] Imported(string yearMonth)
        {
            // The month is concatenated into the SQL; company C0001, group 1 and map 1 match the
            // rows WriteBillingSet's files register.
            return Column("TRANDB1", "SELECT 請求番号 FROM NEBLT.[取込管理Ｄ] WHERE 請求年月 = '" + yearMonth + "' AND 会社コード = 'C0001' AND 請求郡 = '1' AND マッピングＮｏ = 1 ORDER BY 請求番号");
        }

        private static string[] Column(string database, string sql)
        {
            var values = new List<string>();
            using (var connection = new System.Data.SqlClient.SqlConnection(Db.Connection(database)))
            using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Trimmed so that padded char values compare equal to the literals in the
                        // assertions.
                        values.Add(reader.GetString(0).Trim());
                    }
                }
            }
            return values.ToArray();
        }

        /// <summary>The download site: serves the given files on a free loopback port, 404 for anything else.</summary>
        private sealed class CodeServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Dictionary<string, string> files;

            public CodeServer(Dictionary<string, string> files)
            {
                // The server keeps the caller's dictionary itself, so entries added after
                // start-up, like HTTPGET_URL.txt, are served too.
                this.files = files;
                // Port 0 makes the system pick a free loopback port. The probe is stopped so that
                // HttpListener can claim that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                // A background thread, so it does not keep the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public string Url { get; }

            private void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        // GetContext waits for the next request. Once Dispose has closed the
                        // listener it throws, which ends the loop.
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    string text;
                    // The request path without its leading slash is the key, so
                    // missing/LISTFILE2.txt finds no entry and gets a 404.
                    if (files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out text))
                    {
                        var body = ShiftJis.GetBytes(text);
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    // Close sends the response, with an empty body in the 404 case.
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                // Closing the listener stops the serving thread through the exception GetContext
                // throws.
                listener.Close();
            }
        }
    }
}
