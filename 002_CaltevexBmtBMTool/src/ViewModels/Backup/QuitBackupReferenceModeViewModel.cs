/*
 * Drives the screen that switches the tool from backup reference mode back to the latest database.
 * Initialize only checks the current mode and warns when no backup is being referenced. The
 * command is enabled only in backup reference mode. It asks for confirmation and checks through
 * the backup model whether the referenced backup data changed, letting the user overwrite the
 * backup file if so. It then runs the backup update and the switch on a BackgroundWorker. The
 * completion handler maps the ReferenceResult to a message; on success it sets the shared tool
 * mode to Normal and refreshes the command's enabled state.
 */
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Backup;
using System;
using System.ComponentModel;
using System.Windows;
using Settings = Caltevex.Bmt.BMTool.Properties.Settings;

namespace Caltevex.Bmt.BMTool.ViewModels.Backup
{
    /// <summary>
    /// バックアップ参照モード解除機能のビューモデルです。
    /// </summary>
    public class QuitBackupReferenceModeViewModel : BMTViewModel
    {
        /// <summary>
        /// 機能モデルを生成します。
        /// </summary>
        private QuitBackupReferenceModeModel _model = new QuitBackupReferenceModeModel(Settings.Default.MSTDBConnectionString);

        /// <summary>
        /// Built once per view model from the connection strings and database names in the
        /// settings. It reports whether backup data changed and writes changes back, and it is
        /// given the temp folder path from BackupCommon.
        /// </summary>
        private SaveBackupDataModel _backupModel = new SaveBackupDataModel(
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
            BackupCommon.GetBackupTempFolderPath());

        #region Command
        private Livet.Commands.ViewModelCommand _QuitBackupReferenceCommand;
        #endregion

        /// <summary>
        /// No DoWork handler is attached, so RunWorkerAsync finishes at once and only the completed
        /// handler does any work; when started from the UI thread, that handler runs back on it.
        /// </summary>
        public void Initialize()
        {            
            Logger.Event(this.GetType());
            Logger.TraceBeginMethod(this.GetType());

            // 処理中画面を表示させるために非同期にします
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(InitializeWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync();

            Logger.TraceEndMethod(this.GetType());
        }

        private void InitializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides the progress display, then warns when the tool is not in backup reference
            // mode, since there is then nothing to leave.
            MainWindow.ShowProgress(false);

            if (CommonItemStateHolder.CurrentToolMode != ToolMode.BackupReference)
            {
                // 最新データ参照中の場合
                BMTMessageBox.Exclamentation("(W0019)既に最新データを参照しています。");
            }
        }

        #region COMMAND
        /// <summary>
        /// バックアップ参照モード解除コマンドを取得します。
        /// </summary>
        public Livet.Commands.ViewModelCommand QuitBackupReferenceCommand
        {
            get
            {
                if (_QuitBackupReferenceCommand == null)
                {
                    // Created lazily on first read, so every binding shares one command instance;
                    // the RaiseCanExecuteChanged call after a successful switch relies on reaching
                    // that same instance.
                    _QuitBackupReferenceCommand = new Livet.Commands.ViewModelCommand(QuitBackupReference, CanQuitBackupReference);
                }
                return _QuitBackupReferenceCommand;
            }
        }

        private bool CanQuitBackupReference()
        {
            // Ties the command's enabled state to the shared tool mode; WPF re-queries it whenever
            // RaiseCanExecuteChanged is called.
            return (CommonItemStateHolder.CurrentToolMode == ToolMode.BackupReference);
        }

        private void QuitBackupReference()
        {
            Logger.Event(this.GetType());

            // ダイアログに対してユーザーが 「はい」と答えた場合のみ以下を実行
            if (BMTMessageBox.Confirm("(C0016)参照データベースを変更します。\r\n" +
                                       "よろしいですか？") != MessageBoxResult.OK)
            {
                return;
            }

            bool isTransmitData = false;

            // The worker is wired up before the checks below; if a check returns early, it is
            // simply never started.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(QuitBackupReferenceWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(QuitBackupReferenceWorker_RunWorkerCompleted);

            // A false result aborts with an error message before IsBackupDataUpdated is read and
            // before any state is changed.
            if (!_backupModel.FillIsBackupDataUpdated())
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                return;
            }

            // When backup data has changed, Yes sends the changes to the backup before switching,
            // No switches without saving them, and Cancel or any other result aborts.
            if (_backupModel.IsBackupDataUpdated)
            {               
                switch (BMTMessageBox.Confirm(MessageBoxButton.YesNoCancel,
                    "(C0015)データに変更があるため、バックアップファイルを上書きします。\r\n" +
                    "よろしいですか？"))
                {
                    case MessageBoxResult.No:
                        // 処理続行
                        break;
                    case MessageBoxResult.Yes:
                        isTransmitData = true;
                        break;
                    case MessageBoxResult.Cancel:                        
                        return;
                    default:                        
                        return;
                }                
            }
            // 処理中は画面遷移不可
            CommonItemStateHolder.IsNavigateAvailable = false;

            MainWindow.ShowProgress(true);

            // The flag travels as e.Argument to DoWork, which runs on a thread-pool thread and
            // therefore must not touch UI elements.
            backgroundWorker.RunWorkerAsync(isTransmitData);
        }

        /// <summary>
        /// Two steps in order: an optional backup update, then the switch to the latest data. A
        /// failed backup update returns before the switch, so the model is never asked to leave
        /// backup reference mode.
        /// </summary>
        private void QuitBackupReferenceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 変更データをバックアップに転送するか
            if ((bool)e.Argument)
            {
                if (!_backupModel.UpdateBackup())
                {
                    // 「データバックアップに失敗しました」
                    e.Result = ReferenceResult.BackupFailed;
                    return;
                }
            }

            if (_model.QuitBackupReference())
            {
                // 成功
                e.Result = ReferenceResult.Success;
                return;
            }
            else
            {
                // 「最新データ参照処理に失敗しました」
                e.Result = ReferenceResult.ReferenceFailed;
                return;
            }
        }

        private void QuitBackupReferenceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoWork sets one of three ReferenceResult values whenever it completes normally; if
            // DoWork threw instead, reading e.Result rethrows that exception here.
            ReferenceResult result = (ReferenceResult)e.Result;

            MainWindow.ShowProgress(false);

            switch (result)
            {
                case ReferenceResult.BackupFailed:
                    BMTMessageBox.Error("(E0030)データバックアップに失敗しました。");
                    break;
                case ReferenceResult.ReferenceFailed:
                    BMTMessageBox.Error("(E0031)最新データ参照処理に失敗しました。");
                    break;
                case ReferenceResult.Success:
                    // The mode changes only on success; RaiseCanExecuteChanged then makes
                    // CanQuitBackupReference return false, so the command becomes disabled.
                    CommonItemStateHolder.SetToolMode(this, ToolMode.Normal);

                    // バックアップボタンのボタンの表示切替
                    QuitBackupReferenceCommand.RaiseCanExecuteChanged();                

                    BMTMessageBox.Information("(I0011)最新データベースへの切替処理を終了しました。");
                    break;
                default:
                    // Reached only for a ReferenceResult value that DoWork never assigns.
                    throw new InvalidOperationException("想定外の結果を受け取りました。");
            }
        }
        #endregion
    }
}
