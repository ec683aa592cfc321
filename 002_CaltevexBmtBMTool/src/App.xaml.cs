/*
 * Runs the single-instance startup and shutdown of the tool. Startup refuses a second instance
 * through a named mutex, creates the work and log folders, and loads the line conversion master
 * from the master database. It logs the versions and MD5 hashes of the program files and config,
 * then asks whether to overwrite the backup if the backup data changed since the last run. Finally
 * it sets the first display target, gives Livet the UI dispatcher, routes unhandled exceptions to
 * log-and-exit, and configures the database optimizer. Application_Exit releases the mutex only
 * when this instance acquired it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

using Livet;

using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTCommon.Extensions;

using BMTModel = Caltevex.Bmt.Model.Model;
using CSModel = Caltevex.Bmt.Model.Model.Backup;
using ViewModelsBackupCommon = Caltevex.Bmt.BMTool.ViewModels.Backup.BackupCommon;

using BMTCommon = Caltevex.Bmt.BMTCommon;
using Caltevex.Bmt.BMTool.Models;
using System.Windows;

namespace Caltevex.Bmt.BMTool
{
    public partial class App : System.Windows.Application
    {
        #region メンバ変数
        /// <summary>アプリ用モデル</summary>
        private BMTModel.AppModel _model;
        /// <summary>Mutex</summary>
        private Mutex mutex = new Mutex(false, "BillingManagementTool");
        #endregion

        #region イベント

        /// <summary>
        /// アプリケーション起動時のイベント
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // 排他チェック
            if (!this.mutex.WaitOne(0, false))
            {
                // Another process already holds the named mutex, so WaitOne with a zero timeout
                // returned false at once instead of waiting.
                BMTCommon.Utility.BMTMessageBox.Error("(E0001)ツールは既に起動しています。");
                this.mutex.Close();
                // Nulling the field makes Application_Exit skip ReleaseMutex, which throws when
                // called by a thread that never owned the mutex.
                this.mutex = null;
                this.Shutdown();
                return;
            }

            // The model is created only after the instance check, so a refused second instance
            // never touches folders or the database.
            this._model = new BMTModel.AppModel();

            #region 環境セットアップ
            // 作業フォルダ作成
            _model.InitializeWorkFolders(Settings.Default.WorkFolder, Settings.Default.LogFolder);
            // 古いログを削除
            _model.DeleteExpiredLog(Settings.Default.LogValidDays);

            // 回線変換表を取得する
            try
            {
                // Only SqlException is caught here; any other exception from loading the master
                // reaches the unhandled-exception path or the caller.
                _model.InitializeLeaseLineConvertMaster(Settings.Default.MSTDBConnectionString);
            }
            catch (SqlException ex)
            {
                Logger.Error("データベースの接続に失敗しました。\nStackTrace = {0}", ex.ToFormattedMessage());
                BMTCommon.Utility.BMTMessageBox.Error("(E0058)データベースの接続に失敗しました。");
                // Environment.Exit ends the process at once with code 1, so none of the later
                // startup steps run.
                Environment.Exit(1);
            }

            // ビリング管理ツールアセンブリ情報のログへの出力
            PrintBillingManagementToolAssemblyInfo();
            // Logs the config file's name and hash only, with no version.
            PrintBillingManagementToolConfigInfo();
            #endregion

            // バックアップ定期更新処理
            var isBackupUpdatedFlag = false;
            // All connection strings and database names come from Settings here; the window's
            // closing path builds the same model but takes the TRANINDB values from
            // CommonItemStateHolder.
            var saveBackupData = new CSModel.SaveBackupDataModel(
                Settings.Default.TableOwnerName,
                Settings.Default.SAConnectionString,
                Settings.Default.MSTDBConnectionString,
                Settings.Default.TRANINDB1ConnectionString,
                Settings.Default.TRANOUTDB1ConnectionString,
                Settings.Default.TRANDB1DBName,
                Settings.Default.TRANDB2DBName,
                Settings.Default.TRANDB3DBName,
                Settings.Default.TRANINDB1DBName,
                Settings.Default.TRANINDB2DBName,
                Settings.Default.TRANINDB3DBName,
                Settings.Default.TRANOUTDB1DBName,
                Settings.Default.TRANOUTDB2DBName,
                Settings.Default.TRANOUTDB3DBName,
                ViewModelsBackupCommon.GetBackupTempFolderPath());
                
            // バックアップ更新有無情報を取得する
            if (saveBackupData.FillIsBackupDataUpdated())
            {
                // --- 起動時バックアップ処理 --- //
                if (saveBackupData.IsBackupDataUpdated == true)
                {
                    // With YesNo buttons only these two results are handled; any other result
                    // leaves the flag at its initial false, so no backup is taken.
                    switch (BMTCommon.Utility.BMTMessageBox.Confirm(MessageBoxButton.YesNo, "(C0018)前回起動時に正常終了しておらず、参照データに変更があった為、バックアップを実行します。よろしいですか？"))
                    {
                        case MessageBoxResult.Yes:
                            isBackupUpdatedFlag = true;
                            break;
                        case MessageBoxResult.No:
                            isBackupUpdatedFlag = false;
                            break;
                    }
                }

                // 上書きバックアップ
                if (isBackupUpdatedFlag && saveBackupData.UpdateBackup() == false)
                {
                    // UpdateBackup runs only when the user chose Yes, because && short-circuits; a
                    // failed backup is reported but startup continues.
                    BMTCommon.Utility.BMTMessageBox.Error("(E0028)データバックアップに失敗しました。");
                }

                // Runs whenever the flag could be read, whatever the user answered; startup passes
                // true here and the window's closing path passes false.
                saveBackupData.InitializeSystemManagement("S00", true);
            }
            else
            {
                // The flag could not be read: the error is shown, no backup step runs, and startup
                // still continues.
                BMTCommon.Utility.BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
            }

            // Sets the first display target: an empty first argument, by-department content for
            // the all-line reserved department, over the recent range.
            CommonItemStateHolder.SwitchTarget(string.Empty, ContentType.ByDepartment, Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, DisplayRange.RecentRange);

            // Livet's DispatcherHelper needs the UI dispatcher before view models marshal calls
            // onto the UI thread.
            DispatcherHelper.UIDispatcher = this.Dispatcher;

            // 未処理の例外が出た場合にイベント
            AppDomain.CurrentDomain.UnhandledException
                += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // データベースの最適化機能のパラメータ設定
            BMTCommon.Utility.DatabaseOptimizer.GetInstance().SetOptimizeSetting(
                Settings.Default.MaxDatabaseSizeRatio,
                Settings.Default.MaxDatabaseSize,
                CommonItemStateHolder.SAConnectionString
            );
        }

        /// <summary>
        /// 不明なエラーが出た場合に、アプリケーションを終了する。
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logs, shows a message and exits with code 1, so the tool never continues after an
            // unhandled exception from any thread.
            Logger.Error("不明なエラーが発生しました。アプリケーションを終了します。\nStackTrace = {0}", (e.ExceptionObject as Exception).ToFormattedMessage());
            BMTCommon.Utility.BMTMessageBox.Error("不明なエラーが発生しました。アプリケーションを終了します。");
            Environment.Exit(1);
        }

        /// <summary>
        /// アプリケーション終了時のイベント
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // The field is null only when the startup instance check failed and already closed it.
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }
        #endregion

        #region Print BillingManagementTool AssemblyVersion Info
        // 対象アセンブリ情報をログに出力
        private void PrintBillingManagementToolAssemblyInfo()
        {
            // These relative names are resolved against the process's current directory by
            // File.Exists and FileStream.
            var fileNames = new List<string>();
            fileNames.Add("BMTModel.dll");
            fileNames.Add("BMTool.exe");
            fileNames.Add("BMTCommon.dll");
            fileNames.Add("BMTHelp.exe");

            string format = "ファイル名:{0} バージョン情報:{1} ハッシュ:{2}";

            var printMessages = new List<string>();

            // アセンブリのファイル名、バージョン、ハッシュ値を取得
            foreach (var name in fileNames)
            {
                if (File.Exists(name))
                {
                    var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(name);
                    // FileVersion is null for a file without a version resource, and string.Format
                    // then prints an empty string in its place.
                    printMessages.Add(string.Format(format, name, fileVersionInfo.FileVersion, GetHashString(name)));
                }
                else
                {
                    // A missing file only logs a warning and is left out of the combined message.
                    Logger.Warning(string.Format("{0}がexeファイルと同一ディレクトリに存在していません", name));
                }
            }

            // 文字列をつなげて出力
            var fileInfo = "";
            // Each entry is followed by a newline; when no file was found, an empty string is
            // logged.
            printMessages.ForEach((ai) => { fileInfo += ai + Environment.NewLine; });
            Logger.Information(fileInfo);
        }

        // 対象アセンブリ情報をログに出力
        private void PrintBillingManagementToolConfigInfo()
        {
            var fileNames = new List<string>();
            fileNames.Add("BMTool.exe.config");

            string format = "ファイル名:{0} ハッシュ:{1}";

            var printMessages = new List<string>();

            // 設定ファイルのファイル名、ハッシュ値を取得
            foreach (var name in fileNames)
            {
                if (File.Exists(name))
                {
                    printMessages.Add(string.Format(format, name, GetHashString(name)));
                }
                else
                {
                    Logger.Warning(string.Format("{0}がexeファイルと同一ディレクトリに存在していません", name));
                }
            }

            // 文字列をつなげて出力
            var fileInfo = "";
            printMessages.ForEach((ai) => { fileInfo += ai + Environment.NewLine; });
            Logger.Information(fileInfo);
        }

        // ハッシュ値取得
        private string GetHashString(string filePath)
        {
            // Starts as null; += on a null string acts as concatenation with an empty string, so
            // the first byte simply yields its two hex characters.
            string hashString = null;
            using (var f = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // ハッシュ値を求めてバイナリ値を取得
                MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
                // Reads the whole stream and returns 16 bytes, so the result is always 32
                // characters, even for an empty file.
                byte[] contents = md5CSP.ComputeHash(f);
                md5CSP.Clear();
                // ハッシュ値を文字列に変換する
                f.Close();
                foreach (byte bt in contents)
                {
                    // "x2" gives two lowercase hex digits per byte, e.g. byte 10 becomes "0a" and
                    // 255 becomes "ff".
                    hashString += bt.ToString("x2");
                }
            }
            return hashString;
        }
        #endregion
    }
}
