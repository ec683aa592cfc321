using System;
using System.IO;
using Caltevex.Bmt.BMTool.Constants;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.Model.DataAccess;

namespace Caltevex.Bmt.Model.Model
{
    /// <summary>
    /// アプリケーション起動時の環境セットアップを行う。
    /// </summary>
    public class AppModel
    {
        /// <summary>
        /// InitializeWorkFolders で作成したログフォルダのパス。
        /// </summary>
        private string logFolderPath;

        /// <summary>
        /// 作業フォルダとログフォルダを作成し、ロガーを初期化する。
        /// The work folder is workFolder under the user's local application data, as DataImportModel
        /// and BackupCommon resolve it; the log folder is logFolder inside it.
        /// </summary>
        /// <param name="workFolder">作業フォルダ名</param>
        /// <param name="logFolder">ログフォルダ名</param>
        public void InitializeWorkFolders(string workFolder, string logFolder)
        {
            string workFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), workFolder);
            logFolderPath = Path.Combine(workFolderPath, logFolder);

            Directory.CreateDirectory(workFolderPath);
            Directory.CreateDirectory(logFolderPath);

            Logger.InitializeLogger(BMToolType.BMTool, logFolderPath, logFolderPath);
            Logger.Information("作業フォルダ:{0} ログフォルダ:{1}", workFolderPath, logFolderPath);
        }

        /// <summary>
        /// 保存期間を過ぎたログファイルを削除する。
        /// </summary>
        /// <param name="logValidDays">ログの保存日数</param>
        public void DeleteExpiredLog(int logValidDays)
        {
            Logger.TraceBeginMethod(GetType(), logValidDays);

            DateTime limit = DateTime.Now.AddDays(-logValidDays);
            foreach (string logFile in Directory.GetFiles(logFolderPath, "*.log"))
            {
                if (File.GetLastWriteTime(logFile) < limit)
                {
                    File.Delete(logFile);
                }
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 専用線内訳変換Ｍを作り直す。SqlException は呼び出し元に伝わる。
        /// </summary>
        /// <param name="mstDbConnectionString">マスタ DB の ConnectionString</param>
        public void InitializeLeaseLineConvertMaster(string mstDbConnectionString)
        {
            Logger.TraceBeginMethod(GetType());

            using (AppDataAccess da = new AppDataAccess(mstDbConnectionString))
            {
                da.TruncateLeaseLineConvertMaster();
                da.CreateLeaseLineConvertMaster();
            }

            Logger.TraceEndMethod(GetType());
        }
    }
}
