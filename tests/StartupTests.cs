/*
 * Runs the application's startup steps through their models: creating the work and log folders,
 * deleting expired log files, filling the lease-line master, reading and resetting the backup
 * flags in システム管理Ｍ, and switching method traces off and on. The log checks flush the logger first.
 * They then read the log files in the current directory while the logger may still hold them open.
 */
using System;
using System.IO;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.Model;
using Caltevex.Bmt.Model.Model.Backup;
using Caltevex.Bmt.Tests.Support;
using Xunit;

namespace Caltevex.Bmt.Tests
{
    /// <summary>What App.Application_Startup runs before the main window: work folders, logs, the lease-line
    /// master and the backup check; and the log switch of the version pane.</summary>
    public class StartupTests
    {
        private const string WorkFolder = "BMToolTests";

        /// <summary>
        /// This is the folder that InitializeWorkFolders(WorkFolder, "Log") is expected to create.
        /// </summary>
        private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), WorkFolder, "Log");

        public StartupTests()
        {
            Db.Reset();
        }

        [Fact]
        public void StartUpPreparesFoldersLogsAndTheLeaseLineMaster()
        {
            var model = new AppModel();
            model.InitializeWorkFolders(WorkFolder, "Log");
            Assert.True(Directory.Exists(LogFolder));
            Logger.FlushAllLogFiles();
            // The error log names the created folder.
            Assert.Contains(LogFolder, ReadShared(Path.Combine(Environment.CurrentDirectory, "ErrorLog.test.log")));

            var old = Path.Combine(LogFolder, "Old.log");
            var recent = Path.Combine(LogFolder, "Recent.log");
            File.WriteAllText(old, "old");
            // The files are 31 and 29 days old, so with a limit of 30 only the older one is
            // deleted.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-31));
            File.WriteAllText(recent, "recent");
            File.SetLastWriteTime(recent, DateTime.Now.AddDays(-29));
            model.DeleteExpiredLog(30);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            File.Delete(recent);

            model.InitializeLeaseLineConvertMaster(Db.Master);
            // Running the fill twice still leaves 16 rows, so it adds no duplicates; item 16 has
            // 擬似内訳コード 0016.
            model.InitializeLeaseLineConvertMaster(Db.Master);
            Assert.Equal(16, Db.Count("MSTDB", "専用線内訳変換Ｍ"));
            Assert.Equal(1, Db.Count("MSTDB", "専用線内訳変換Ｍ", "項目番号 = 16 AND 擬似内訳コード = @p0", "0016"));
        }

        [Fact]
        public void StartUpOffersABackupOnlyWhenReferencedDataChanged()
        {
            var model = new SaveBackupDataModel("NEBLT", Db.Server, Db.Master, Db.Connection("TRANINDB1"), Db.Connection("TRANOUTDB1"),
                "TRANDB1", "TRANDB2", "TRANDB3", "TRANINDB1", "TRANINDB2", "TRANINDB3", "TRANOUTDB1", "TRANOUTDB2", "TRANOUTDB3", Path.GetTempPath());
            // 接続先DB 1 with データ更新フラグ 0 reads as no backup needed.
            Db.Execute("MSTDB", "UPDATE NEBLT.[システム管理Ｍ] SET 接続先DB = 1, データ更新フラグ = 0");
            Assert.True(model.FillIsBackupDataUpdated());
            Assert.False(model.IsBackupDataUpdated);

            Db.Execute("MSTDB", "UPDATE NEBLT.[システム管理Ｍ] SET データ更新フラグ = 1");
            Assert.True(model.FillIsBackupDataUpdated());
            Assert.True(model.IsBackupDataUpdated);

            // The reset sets 接続先DB and データ更新フラグ to 0, the startup flag to 1 and the job ID to S00,
            // so the backup check reads false again.
            Assert.True(model.InitializeSystemManagement("S00", true));
            Assert.Equal(1, Db.Count("MSTDB", "システム管理Ｍ", "接続先DB = 0 AND データ更新フラグ = 0 AND システム起動フラグ = 1 AND 更新業務ＩＤ = @p0", "S00"));
            Assert.True(model.FillIsBackupDataUpdated());
            Assert.False(model.IsBackupDataUpdated);
        }

        [Fact]
        public void LogSwitchKeepsMethodTracesOutOfTheTraceLogWhenOff()
        {
            new AppModel().InitializeWorkFolders(WorkFolder, "Log");
            // A fresh GUID keeps trace lines from earlier runs from matching.
            var marker = Guid.NewGuid().ToString();

            // With the switch off, TraceBeginMethod writes nothing. The switch is turned back on
            // before the second trace.
            Logger.SetLogSwitch(false);
            Logger.TraceBeginMethod(GetType(), marker + "-off");
            Logger.SetLogSwitch(true);
            Logger.TraceBeginMethod(GetType(), marker + "-on");
            Logger.FlushAllLogFiles();

            var traces = ReadShared(Path.Combine(Environment.CurrentDirectory, "TraceLog.test.log"));
            Assert.DoesNotContain(marker + "-off", traces);
            Assert.Contains(marker + "-on", traces);
        }

        private static string ReadShared(string path)
        {
            // FileShare.ReadWrite lets the file be read while the logger still has it open for
            // writing.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
