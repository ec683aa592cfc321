/*
 * Runs the backup, reference and quit-reference models against three months of rows written into
 * TRANDB1, one row per month in each of three tables. Each test gets its own temporary folder, and
 * Dispose deletes it. SaveModel builds the backup model reading either TRANDB1 or TRANINDB1, and
 * ReferenceModel builds the model that loads a saved backup into TRANINDB1. Most tests chain the
 * two: they save a period first, then reference it or rewrite it. Each expectation is read back
 * from the databases, from the master table システム管理Ｍ, and from the files written next to _file.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.Model.Model.Backup;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>
    /// Jobs 23-25 (システムバックアップ, ファイルからリストア, 新規データからリストア) through the models their view
    /// models build, against the database stand-in, with rows for 2024-01 to 2024-03 in TRANDB1.
    /// </summary>
    public class BackupJobsTests : IDisposable
    {
        /// <summary>
        /// A folder named after a new GUID for each test instance, so separate tests do not share
        /// dump files or work folders.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "bmt-backup-" + Guid.NewGuid().ToString("N"));
        private readonly string _file;

        public BackupJobsTests()
        {
            // Reference KILLs the sessions on TRANOUTDB1-3, pooled ones of this process among them (here and in Dispose).
            SqlConnection.ClearAllPools();
            Db.Reset();
            Directory.CreateDirectory(_folder);
            // _file is the name the backup is asked to write. The checks below show that the data
            // goes into one file per database beside it, with the suffix _TRANDB1, _TRANDB2 or
            // _TRANDB3, while _file itself stays empty.
            _file = Path.Combine(_folder, "DB_202401-202402.dmp");
            // Three months give a backup of the first two something to move, and something to
            // leave behind in TRANDB1.
            foreach (var month in new[] { "202401", "202402", "202403" })
            {
                Db.Execute("TRANDB1", "INSERT INTO NEBLT.[取込管理Ｄ] ([会社コード], [請求年月], [請求郡], [マッピングＮｏ], [請求番号]) VALUES ('C1', @p0, '1', 1, 'B1')", month);
                Db.Execute("TRANDB1", "INSERT INTO NEBLT.[部課情報Ｆ] ([部課コード], [年月], [部課名]) VALUES ('0000000000000002', @p0, '総務部')", month);
                Db.Execute("TRANDB1", "INSERT INTO NEBLT.[利用料金内訳Ｆ] ([電話番号], [請求年月], [請求企業名], [利用会社名], [請求内訳], [税区分名], [ダイヤルイン区分], [擬似内訳コード]) " +
                    "VALUES ('0312345678', @p0, '本社', 'NTT東日本', '基本料', '課税', '0', '0001')", month);
            }
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            // A recursive delete, which also removes the dump files and the WorkFolder that the
            // models were given.
            Directory.Delete(_folder, true);
        }

        // Argument order as SaveBackupDataViewModel (normal mode) and Reference/QuitBackupReferenceModeViewModel build it.
        private SaveBackupDataModel SaveModel(string tranDB)
        {
            // Reading from TRANINDB1 swaps the second trio of database names to the TRANINDB ones,
            // the setup that UpdateBackup is tested with in reference mode. The TRANDB and
            // TRANOUTDB names stay the same either way.
            var inDb = tranDB == "TRANINDB1";
            return new SaveBackupDataModel("NEBLT", Db.Server, Db.Master, Db.Connection(tranDB), Db.Connection("TRANOUTDB1"),
                "TRANDB1", "TRANDB2", "TRANDB3", inDb ? "TRANINDB1" : "TRANDB1", inDb ? "TRANINDB2" : "TRANDB2", inDb ? "TRANINDB3" : "TRANDB3",
                "TRANOUTDB1", "TRANOUTDB2", "TRANOUTDB3", Path.Combine(_folder, "WorkFolder"));
        }

        private ReferenceBackupModel ReferenceModel()
        {
            return new ReferenceBackupModel(Db.Server, Db.Master, "NEBLT", "TRANDB1", "TRANDB2", "TRANDB3",
                "TRANOUTDB1", "TRANOUTDB2", "TRANOUTDB3", "TRANINDB1", Path.Combine(_folder, "WorkFolder"));
        }

        private static int Months(string database, string where = null)
        {
            return Db.Count(database, "取込管理Ｄ", where);
        }

        [Fact]
        public void SaveBackupOfAPeriodWritesItsFilesAndRemovesThePeriodFromTranDB1()
        {
            var model = SaveModel("TRANDB1");
            Assert.True(model.FillYearMonthList());
            // FillYearMonthList is expected to list the three seeded months newest first, as
            // first-of-month dates.
            Assert.Equal(new[] { new DateTime(2024, 3, 1), new DateTime(2024, 2, 1), new DateTime(2024, 1, 1) }, model.YearMonthList);

            // Both ends of the range are included: the January and February rows later show up in
            // TRANOUTDB1.
            Assert.True(model.Backup(_file, new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)));
            Assert.True(model.UpdateSystemManagementsDataUpdateFlg());
            // The optimizer settings are set on the instance GetInstance returns before
            // ShrinkDatabase runs.
            DatabaseOptimizer.GetInstance().SetOptimizeSetting(0.5, 0.000001, Db.Server);
            Assert.True(model.ShrinkDatabase());

            // _file is created with no content, and the data sits only in the three suffixed
            // files.
            Assert.Equal(0, new FileInfo(_file).Length);
            foreach (var suffix in new[] { "TRANDB1", "TRANDB2", "TRANDB3" })
            {
                Assert.True(new FileInfo(_file + "_" + suffix).Length > 0);
            }
            // After the backup, the work folder is left without any subfolder.
            Assert.Empty(Directory.GetDirectories(Path.Combine(_folder, "WorkFolder")));
            foreach (var table in new[] { "取込管理Ｄ", "利用料金内訳Ｆ" })
            {
                // In each billing table only the 202403 row stays in TRANDB1, while TRANOUTDB1
                // receives both backed-up months.
                Assert.Equal(1, Db.Count("TRANDB1", table, "[請求年月] = '202403'"));
                Assert.Equal(1, Db.Count("TRANDB1", table));
                Assert.Equal(2, Db.Count("TRANOUTDB1", table, "[請求年月] IN ('202401', '202402')"));
            }
            // 部課情報Ｆ is keyed by [年月] rather than [請求年月], but it is trimmed the same way: one month
            // left.
            Assert.Equal(1, Db.Count("TRANDB1", "部課情報Ｆ", "[年月] = '202403'"));
            Assert.Equal(1, Db.Count("TRANDB1", "部課情報Ｆ"));
            // The flag update records データ更新フラグ 1 with job ID S40.
            Assert.Equal(1, Db.Count("MSTDB", "システム管理Ｍ", "[データ更新フラグ] = 1 AND [更新業務ＩＤ] = 'S40'"));
        }

        [Fact]
        public void ReferencingASavedBackupFillsTranInDB1AndRecordsReferenceMode()
        {
            Assert.True(SaveModel("TRANDB1").Backup(_file, new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)));
            // TRANOUTDB1 is emptied and a 209912 row is planted in TRANINDB1. This shows that
            // Reference rebuilds TRANINDB1 from the dump files rather than from TRANOUTDB1, and
            // that it drops what was there.
            Db.Execute("TRANOUTDB1", "DELETE NEBLT.[取込管理Ｄ]");
            Db.Execute("TRANINDB1", "INSERT INTO NEBLT.[取込管理Ｄ] ([会社コード], [請求年月], [請求郡], [マッピングＮｏ], [請求番号]) VALUES ('C1', '209912', '1', 1, 'B1')");

            var model = ReferenceModel();
            // Only names ending in .dmp are listed, without their folder. The suffixed parts do
            // not end in .dmp, so they are not listed.
            Assert.True(model.FillDumpFileList(_folder, ".dmp"));
            Assert.Equal(new[] { "DB_202401-202402.dmp" }, model.DumpFileList);
            Assert.True(model.Reference(Path.Combine(_folder, model.DumpFileList[0])));

            // The two saved months replace the planted row, and TRANDB1 keeps its one remaining
            // month untouched.
            Assert.Equal(2, Months("TRANINDB1"));
            Assert.Equal(2, Months("TRANINDB1", "[請求年月] IN ('202401', '202402')"));
            Assert.Equal(2, Db.Count("TRANINDB1", "部課情報Ｆ"));
            Assert.Equal(2, Db.Count("TRANINDB1", "利用料金内訳Ｆ"));
            Assert.Equal(1, Months("TRANDB1"));
            // Reference mode is recorded as 接続先DB 1, データ更新フラグ 0, the full path of _file as
            // 参照ファイル名, and job ID S41.
            Assert.Equal(1, Db.Count("MSTDB", "システム管理Ｍ", "[接続先DB] = 1 AND [データ更新フラグ] = 0 AND [参照ファイル名] = @p0 AND [更新業務ＩＤ] = 'S41'", _file));
        }

        [Fact]
        public void QuittingReferenceModeSetsTheFlagsBack()
        {
            // The test starts from reference mode with the update flag set, so quitting has to
            // reset both values.
            Db.Execute("MSTDB", "UPDATE NEBLT.[システム管理Ｍ] SET [接続先DB] = 1, [データ更新フラグ] = 1, [参照ファイル名] = @p0", _file);

            Assert.True(new QuitBackupReferenceModeModel(Db.Master).QuitBackupReference());

            // Quitting records 接続先DB 0, flag 0 and job ID S42.
            Assert.Equal(1, Db.Count("MSTDB", "システム管理Ｍ", "[接続先DB] = 0 AND [データ更新フラグ] = 0 AND [更新業務ＩＤ] = 'S42'"));
        }

        [Fact]
        public void BackupOfAPeriodWithoutRowsWritesEmptyDumpsAndKeepsEveryRow()
        {
            // A year with no seeded rows still yields the dump parts. No row leaves TRANDB1 and
            // none reaches TRANOUTDB1.
            Assert.True(SaveModel("TRANDB1").Backup(_file, new DateTime(2023, 1, 1), new DateTime(2023, 12, 1)));

            Assert.True(File.Exists(_file + "_TRANDB1"));
            Assert.Equal(3, Months("TRANDB1"));
            Assert.Equal(3, Db.Count("TRANDB1", "部課情報Ｆ"));
            Assert.Equal(0, Months("TRANOUTDB1"));
        }

        [Fact]
        public void ReferenceWithAMissingDumpFileLeavesTheDatabasesAndModeAlone()
        {
            Assert.True(SaveModel("TRANDB1").Backup(_file, new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)));
            // Removing one of the three parts is enough for Reference to refuse the whole backup.
            File.Delete(_file + "_TRANDB2");

            Assert.False(ReferenceModel().Reference(_file));

            // Nothing is loaded into TRANINDB1, the master row keeps 接続先DB 0 and an empty file
            // name, and no subfolder is left in the work folder.
            Assert.Equal(0, Months("TRANINDB1"));
            Assert.Equal(1, Db.Count("MSTDB", "システム管理Ｍ", "[接続先DB] = 0 AND [参照ファイル名] = ''"));
            Assert.Empty(Directory.GetDirectories(Path.Combine(_folder, "WorkFolder")));
        }

        [Fact]
        public void UpdateBackupInReferenceModeRewritesTheReferencedFileFromTranInDB1AndEmptiesIt()
        {
            Assert.True(SaveModel("TRANDB1").Backup(_file, new DateTime(2024, 1, 1), new DateTime(2024, 2, 1)));
            Assert.True(ReferenceModel().Reference(_file));
            // Removing the 202401 rows from the referenced copy and deleting the TRANDB1 part
            // checks that UpdateBackup writes the part again from what TRANINDB1 now holds.
            Db.Execute("TRANINDB1", "DELETE NEBLT.[取込管理Ｄ] WHERE [請求年月] = '202401'");
            File.Delete(_file + "_TRANDB1");

            var model = SaveModel("TRANINDB1");
            // UpdateBackup finds its target through the file name that Reference recorded, which
            // it exposes as ReferencedBackupFilePath.
            Assert.True(model.UpdateBackup());

            Assert.Equal(_file, model.ReferencedBackupFilePath);
            Assert.True(File.Exists(_file + "_TRANDB1"));
            // After the rewrite, TRANINDB1 is emptied in both tables, and TRANDB1 still has its
            // single month.
            Assert.Equal(0, Months("TRANINDB1"));
            Assert.Equal(0, Db.Count("TRANINDB1", "部課情報Ｆ"));
            Assert.Equal(1, Months("TRANDB1"));
            // Referencing the rewritten file again brings back only 202402, so the deletion made
            // in reference mode was saved into the file.
            Assert.True(ReferenceModel().Reference(_file));
            Assert.Equal(1, Months("TRANINDB1", "[請求年月] = '202402'"));
            Assert.Equal(1, Months("TRANINDB1"));
        }
    }
}
