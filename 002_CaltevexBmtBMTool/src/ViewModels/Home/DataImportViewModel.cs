/*
 * Drives the screen that imports billing data and code tables. It picks and checks a source
 * folder, then runs the check, import and code-table download steps on a worker thread, reporting
 * each outcome in a message box posted back to the UI dispatcher. Every long step goes through
 * ExecuteAsync, which marks the view model busy, blocks window closing and navigation, and
 * restores both when the step ends. IsIdle is the one flag that enables or disables all four
 * commands, and Progress steps through the ImportProgressState percentages before dropping back to
 * 0 to hide the bar. Initialize must run first: it either resumes an interrupted import from files
 * left locally or hands settings and connection strings to the shared static model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Livet;
using Livet.Commands;
using Caltevex.Bmt.BMTool.Models;
using System.Windows;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using System.Threading.Tasks;
using System.IO;
using Caltevex.Bmt.Model.Model.Home;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.Model;
using Caltevex.Bmt.BMTCommon.Utility;
using System.Windows.Forms;
using Caltevex.Bmt.BMTool.Views;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    /// <summary>
    /// View model of the data import screen; work on files, the network and the databases is
    /// delegated to the static DataImportModel and run off the UI thread.
    /// </summary>
    public class DataImportViewModel : BMTViewModel
    {
        #region メンバ定義 ============================

        /// <summary>
        /// Thrown inside a NotImplementedException for Undefind or any result code the switch
        /// statements do not list, so the fault reaches the UI thread through ExecuteAsync's
        /// continuation.
        /// </summary>
        private const String NOT_IMPLEMENTED_MSG = "不正な処理結果が返却されました。適切に実装が行われていません";
        /// <summary>
        /// ProgressTitle while UpdateCodeFacade downloads the code table files.
        /// </summary>
        private const String DOWNLOAD = "対象データダウンロード中 ･･････ ";
        /// <summary>
        /// ProgressTitle set on the UI thread just before UpdateCodesInnner is started after the
        /// user confirms the update.
        /// </summary>
        private const String IMPORT = "展開中 ･･････ ";
        /// <summary>
        /// This title and the comment below are set only when Initialize finds leftover local files
        /// and resumes the import.
        /// </summary>
        private const String RESTART_IMPORT_TITLE = "ファイル読み込み中…";
        private const String RESTART_IMPORT_COMMENT = "大量データの場合、完了に数分かかることがあります。";

        /// <summary>
        /// メインモデルです。画面固有のビジネスロジックはこのモデルに委譲してください。
        /// </summary>
        static readonly Model.Model.Home.DataImportModel _model = new Model.Model.Home.DataImportModel();
        /// <summary>
        /// Static, so one model instance and its state, such as the selected folder, the last read
        /// file name and the download site list, is shared by every instance of this view model;
        /// Model and _model are the same object.
        /// </summary>
        public static DataImportModel Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Fixed breadcrumb trail for this screen; both entries use the same target and differ only
        /// in their last flag.
        /// </summary>
        private ObservableCollection<BreadCrumbViewItem> crumbbreadingItems =
            new ObservableCollection<BreadCrumbViewItem>
            {
                new BreadCrumbViewItem("総請求画面", "Home/HomeMain", false),
                new BreadCrumbViewItem("各種データ読み込み", "Home/HomeMain", true),
            };
        public ObservableCollection<BreadCrumbViewItem> CrumbbreadItems
        {
            get { return crumbbreadingItems; }
        }

        private object _crumbbreadSelectedItem = null;
        public object CrumbbreadSelectedItem
        {
            get { return _crumbbreadSelectedItem; }
            set
            {
                // Reference comparison, so assigning the same object again raises no change
                // notification.
                if (object.ReferenceEquals(_crumbbreadSelectedItem, value)) return;

                _crumbbreadSelectedItem = value;
                RaisePropertyChanged(() => CrumbbreadSelectedItem);
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base Initialize: a call through a BMTViewModel
        /// reference runs the base method instead. FolderPath is set first, then the method either
        /// restarts an interrupted import or prepares the model.
        /// </summary>
        public new void Initialize()
        {
            // The folder saved after the last import is used only while it still exists on disk;
            // otherwise the path falls back to WorkFolder under the user's Documents folder.
            String savedFolder = Settings.Default.DefaultBillingFolder;
            if (!string.IsNullOrEmpty(savedFolder) && Directory.Exists(savedFolder))
            {
                FolderPath = savedFolder;
            }
            else
            {
                FolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Settings.Default.WorkFolder);
            }

            // Passes false to MainWindow.ShowProgress before any work is started from this screen.
            MainWindow.ShowProgress(false);

            //前回データ読み込みが行われていない場合は「前回データ読み込み」ボタンが非活性で開く
            //以下のどちらかに該当する場合は「前回データ読み込みが行われていない」とみなす
            //  -ローカルファイルが存在する（=ローカルファイルの移動完了前にアプリケーションが中断された）
            if (_model.IsExistBillingFiles() || _model.IsExistCodeFiles())
            {
                // The resume path swaps in the folder the model recorded for the interrupted run;
                // that value still goes through the FolderPath setter's existence check.
                FolderPath = _model.SelectedFolder;
                ProgressTitle = RESTART_IMPORT_TITLE;
                ProgressComment = RESTART_IMPORT_COMMENT;
                // Skips the folder check and the department setting screen and goes straight to
                // the import step, still on a worker thread through ExecuteAsync.
                ExecuteAsync(this.DataImportAfterImportDepartmentSetting); //途中からデータ展開開始
            }
            else
            {
                // Hands the three download URLs, the two calendar settings and four connection
                // strings to the shared model; Import and UpdateCodesInnner repeat this call after
                // a code update so the model holds the URLs just copied into the settings.
                _model.SetDefaultParameter(Settings.Default.CodeDownloadURL1,
                                           Settings.Default.CodeDownloadURL2,
                                           Settings.Default.CodeDownloadURL3,
                                           Settings.Default.WarekiConversionBaseYear,
                                           Settings.Default.FirstMonthOfFiscalYear,
                                           CommonItemStateHolder.GetTranDB1ConnectionString(),
                                           CommonItemStateHolder.GetWkDBConnectionString(),
                                           Settings.Default.MSTDBConnectionString,
                                           CommonItemStateHolder.GetTranDB3ConnectionString());

                //コード表が読み込まれていない場合は、コード表を更新してくださいメッセージを表示する
                if (!_model.IsExistCodeDataInDb())
                {
                    // Only warns; the screen stays usable so the user can start the code table
                    // update from here.
                    BMTMessageBox.Exclamentation("(W0023)コード表が読み込まれていません。コード表の読込／更新処理を実施してください。");
                }
            }
        }

        /// <summary>
        /// 取込中に警告を表示するメッセージコメント
        /// </summary>
        public string ProgressComment
        {
            get { return _ProgressComment; }
            set
            {
                if (_ProgressComment == value)
                    return;

                _ProgressComment = value;
                RaisePropertyChanged(() => ProgressComment);
            }
        }
        private string _ProgressComment;

        /// <summary>
        /// 読込中のメッセージの上半分を表すタイトル
        /// </summary>
        public string ProgressTitle
        {
            get { return _ProgressTitle; }
            set
            {
                if (_ProgressTitle == value)
                    return;

                _ProgressTitle = value;
                RaisePropertyChanged(() => ProgressTitle);
            }
        }
        private string _ProgressTitle;

        private string _folderPath;
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                if (_folderPath == value) return;

                // A null or empty value sets the path to string.Empty without the folder check and
                // without raising PropertyChanged.
                if (string.IsNullOrEmpty(value))
                {
                    _folderPath = string.Empty;
                    return;
                }

                // For a folder that does not exist the stored path is kept, and PropertyChanged is
                // still raised so a bound text box re-reads and shows the old path instead of the
                // rejected text.
                if (isValidFolder(value))
                {
                    _folderPath = value;
                    RaisePropertyChanged(() => FolderPath);
                }
                else
                {
                    BMTMessageBox.Error("(E0057)有効なフォルダーが指定されていません。");
                    RaisePropertyChanged(() => FolderPath);
                }
            }
        }

        private bool isValidFolder(string folderPath)
        {
            // とりあえずフォルダが存在するかを調べるだけでよい
            return Directory.Exists(folderPath);
        }

        /// <summary>
        /// Text shown at the top of the folder dialog opened by SelectFolder.
        /// </summary>
        public const String FolderDialogDescription = "ビリング管理ツールに読み込む請求データ、およびコード表が格納されているフォルダを指定してください。";

        private int _progress;
        public int Progress
        {
            get { return _progress; }
            set
            {
                if (_progress == value) return;

                _progress = value;
                RaisePropertyChanged(() => Progress);
                // ProgressVisibility is derived from Progress, so its change is raised here too;
                // the bar is shown for any value other than 0.
                RaisePropertyChanged(nameof(ProgressVisibility));
            }
        }
        /// <summary>
        /// Attached to the main window's Closing event while work runs; it cancels the close only
        /// while IsIdle is false, so IsIdle has to be false before it is attached for it to take
        /// effect.
        /// </summary>
        private void CancelClosing(object sender, CancelEventArgs e)
        {
            // 処理中はウィンドウを閉じさせない
            if (!IsIdle)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Values are the percentages written to Progress: 10 while checking or downloading, 40
        /// when an import or code update starts, 70 after codes are refreshed during an import, 100
        /// when it finishes, and 0 to hide the bar.
        /// </summary>
        private enum ImportProgressState
        {
            Nothing = 0,
            ImportCheck = 10,
            StartImport = 40,
            EndCodeImport = 70,
            EndImport = 100
        }

        /// <summary>
        /// 0の場合に非表示にするプロパティです。
        /// 画面レイアウト都合上、非表示の場合でも領域は確保しておきたいです。
        /// 主にプレースホルダ向けです。
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                return Progress == 0 ? Visibility.Hidden : Visibility.Visible;
            }
        }

        private bool _isIdle = true;
        public bool IsIdle
        {
            get { return _isIdle; }
            set
            {
                // No equality check, so every assignment notifies and re-queries all four
                // commands; their CanExecute methods each return IsIdle, so this one flag switches
                // the whole screen between busy and ready.
                _isIdle = value;
                RaisePropertyChanged(nameof(IsIdle));
                SelectFolderCommand.RaiseCanExecuteChanged();
                DataImportCommand.RaiseCanExecuteChanged();
                UpdateCodesCommand.RaiseCanExecuteChanged(); //コード表の強制更新
                GoHomeCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        ViewModelCommand _SelectFolderCommand = null;

        public ViewModelCommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                    _SelectFolderCommand = new ViewModelCommand(SelectFolder, CanExecuteSelectFolder);

                return _SelectFolderCommand;
            }
        }

        public void SelectFolder()
        {
            // フォルダ選択ダイアログを表示
            Logger.Event(GetType());
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = FolderDialogDescription;
            dialog.ShowNewFolderButton = false;
            dialog.SelectedPath = this.FolderPath;
            // Only an OK result is assigned, and the chosen path still passes through the
            // FolderPath setter's existence check; the dialog opens on the current FolderPath.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderPath = dialog.SelectedPath;
            }
        }

        public bool CanExecuteSelectFolder()
        {
            return IsIdle;
        }

        #region GoHomeCommand
        ViewModelCommand _GoHomeCommand = null;

        public ViewModelCommand GoHomeCommand
        {
            get
            {
                if (_GoHomeCommand == null)
                    _GoHomeCommand = new ViewModelCommand(GoHome, CanGoHome);

                return _GoHomeCommand;
            }
        }


        public bool CanGoHome()
        {
            return IsIdle;
        }

        /// <summary>
        /// CanGoHome disables this while a step runs, so the screen cannot be left during an import
        /// or update.
        /// </summary>
        public void GoHome()
        {
            // 総請求画面に戻る
            BMTCommands.GoHome.Execute(null);
        }


        #endregion

        #region DataImportCommand
        public ViewModelCommand DataImportCommand
        {
            get
            {
                if (_DataImportCommand == null)
                    _DataImportCommand = new ViewModelCommand(DataImport, CanExecuteDataImport);

                return _DataImportCommand;
            }
        }

        public bool CanExecuteDataImport()
        {
            return IsIdle;
        }
        ViewModelCommand _DataImportCommand = null;
        #endregion

        #region UpdateCodesCommand

        /// <summary>
        /// 「コード表更新」(コード表ダウンロードボタン)押下コマンド
        /// </summary>
        public ViewModelCommand UpdateCodesCommand
        {
            get
            {
                if (_updateCodesCommand == null)
                    _updateCodesCommand = new ViewModelCommand(UpdateCodes, CanExecuteUpdateCodes);

                return _updateCodesCommand;
            }
        }
        public bool CanExecuteUpdateCodes()
        {
            return IsIdle;
        }
        ViewModelCommand _updateCodesCommand = null;
        #endregion


        #region データインポート

        /// <summary>
        /// 「データインポート」(データインポートボタン)押下コマンド
        /// </summary>
        private void DataImport()
        {
            Logger.Event(GetType());
            // The check and the import run on a worker thread; the buttons stay disabled through
            // IsIdle until that work ends.
            ExecuteAsync(this.DataImportWithPushButtonCase);
        }

        /// <summary>
        /// ・「データインポート」押下時に対象フォルダ配下のインポートファイルのチェックを行います。
        /// </summary>
        /// <returns><c>ImportCheckResult</c></returns>
        private ImportCheckResult GetImportCheckResult()
        {
            // Undefind is only the start value; the model's result replaces it before the switch.
            ImportCheckResult resultCode = ImportCheckResult.Undefind;

            // The size check looks at the databases the import writes to: the TRANINDB names in
            // BackupReference mode (as CommonItemStateHolder's connection strings), else TRANDB.
            bool isChangeMode = CommonItemStateHolder.CurrentToolMode == ToolMode.BackupReference;

            // Passes the selected folder, the work and merge folder settings and the three
            // database names chosen above to the model, which answers with a single result code.
            resultCode = _model.GetImportCheckResult(
                this.FolderPath, 
                Settings.Default.WorkFolder, 
                Settings.Default.MargeFolder,
                isChangeMode ? Settings.Default.TRANINDB1DBName : Settings.Default.TRANDB1DBName,
                isChangeMode ? Settings.Default.TRANINDB2DBName : Settings.Default.TRANDB2DBName,
                isChangeMode ? Settings.Default.TRANINDB3DBName : Settings.Default.TRANDB3DBName
                );
                
            // This runs on a worker thread, so every message is posted to the UI dispatcher and
            // not shown directly. Only SectionNotFound and Success lead to an import. Any
            // other value is returned as a failure, and Undefind or unknown values throw.
            switch (resultCode)
            {
                case ImportCheckResult.Undefind:
                    throw new NotImplementedException(NOT_IMPLEMENTED_MSG);

                case ImportCheckResult.InvalidFormat:
                    // The posted action reads LastReadFileName when it runs on the UI thread, not
                    // when it is queued here.
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Error("(E0045){0}はデータ形式が不正、または請求データではありません。", _model.LastReadFileName); }));
                    resultCode = ImportCheckResult.InvalidFormat;
                    break;

                case ImportCheckResult.InvalidFileName:
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Error("(E0044){0}:不正なファイル名のデータが存在します。", _model.LastReadFileName); }));
                    resultCode = ImportCheckResult.InvalidFileName;
                    break;

                case ImportCheckResult.CodeNothing:
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Exclamentation("(W0023)コード表が読み込まれていません。コード表の読込／更新処理を実施してください。"); }));
                    resultCode = ImportCheckResult.CodeNothing;
                    break;

                case ImportCheckResult.ImportedCodeTableFile:
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Exclamentation("(W0005)選択されたディレクトリ配下に、読込対象ファイルが存在しないか、読込済のコード表が存在します。"); }));
                    resultCode = ImportCheckResult.ImportedCodeTableFile;
                    break;

                case ImportCheckResult.SeparatedFileIsNotEnough:
                    // Shows the model's LastReadFileName and TotalSeparatedFileCount together in
                    // the error text.
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Error("(E0042)ファイルが全て揃っていません。ファイル名[{0}] 総数[{1}]", _model.LastReadFileName, _model.TotalSeparatedFileCount); }));
                    resultCode = ImportCheckResult.SeparatedFileIsNotEnough;
                    break;

                case ImportCheckResult.Duplicate:
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Exclamentation("(W0008)既に同一のファイルが読み込まれています \r\n 対象のファイルを確認し、まだ読み込まれていないファイルのみをフォルダに格納後、再度データインポート処理を実施してください"); }));
                    resultCode = ImportCheckResult.Duplicate;
                    break;

                case ImportCheckResult.DatabaseSizeOver:
                    // The ratio setting is shown as a percentage, so a setting of 0.8 displays as
                    // 80.
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Exclamentation("(W0011)データベースの容量が{0}%を超えています。データを保存してから再度実施してください。", Settings.Default.MaxDatabaseSizeRatio * 100.0); }));
                    resultCode = ImportCheckResult.DatabaseSizeOver;
                    break;

                // 念のためのDBの異常系対応
                case ImportCheckResult.DatabaseError:
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。"); }));
                    resultCode = ImportCheckResult.DatabaseError;
                    break;

                case ImportCheckResult.DataNothing:
                    // Shows the same W0005 text as ImportedCodeTableFile, and the value goes back
                    // to the caller unchanged as a failure.
                    DispatcherHelper.BeginInvoke(new Action(() => { BMTMessageBox.Exclamentation("(W0005)選択されたディレクトリ配下に、読込対象ファイルが存在しないか、読込済のコード表が存在します。"); }));
                    break;

                // 正常に進んだ場合
                case ImportCheckResult.SectionNotFound:
                    //ImportDepartmentSetting.cs.Executeに遷移し、後の処理をそちらに委譲
                    return resultCode;

                case ImportCheckResult.Success:
                    return resultCode;

                // 今後発生しそうな新規項目に備え例外処理を仕掛ける
                default:
                    throw new NotImplementedException(NOT_IMPLEMENTED_MSG);
            }

            // Reached only by the failure cases that break out of the switch; the caller treats
            // any result other than SectionNotFound or Success as a stopped import.
            return resultCode;
        }

        /// <summary>
        /// 担当者分け画面で入力された値を元にデータインポートを開始します。
        /// </summary>
        private void DataImportAfterImportDepartmentSetting()
        {
            // Resume entry point used by Initialize: no check runs, Progress starts at the import
            // stage of 40 and is reset to 0 after Import returns.
            Progress = (int)ImportProgressState.StartImport;
            Import();
            Progress = (int)ImportProgressState.Nothing;
        }

        /// <summary>
        /// Runs the import in two steps: a code table refresh when code files are present, then the
        /// billing data load. The finally block clears the local billing and code files whatever
        /// the outcome, including a thrown exception, so Initialize's file check does not resume a
        /// finished or failed run.
        /// </summary>
        private void Import()
        {
            try
            {
                //コード表の更新（CSVファイルの配置をトリガにコード表の更新を行う）
                if (_model.IsExistCodeFiles())
                {
                    // A failed code update stops the import before any billing data is loaded; the
                    // finally block still clears the files.
                    if (!_model.UpdateCode())
                    {
                        DispatcherHelper.BeginInvoke(new Action(() =>
                            {
                                BMTMessageBox.Error("(E0022)コード表更新が失敗しました。");
                            }));
                        Progress = (int)ImportProgressState.Nothing;
                        return;
                    }

                    // コード表更新成功時はそのURLを設定に反映する
                    Settings.Default.CodeDownloadURL1 = Model.DownloadSiteList[0];
                    Settings.Default.CodeDownloadURL2 = Model.DownloadSiteList[1];
                    Settings.Default.CodeDownloadURL3 = Model.DownloadSiteList[2];
                    _model.SetDefaultParameter(Settings.Default.CodeDownloadURL1,
                                               Settings.Default.CodeDownloadURL2,
                                               Settings.Default.CodeDownloadURL3,
                                               Settings.Default.WarekiConversionBaseYear,
                                               Settings.Default.FirstMonthOfFiscalYear,
                                               CommonItemStateHolder.GetTranDB1ConnectionString(),
                                               CommonItemStateHolder.GetWkDBConnectionString(),
                                               Settings.Default.MSTDBConnectionString,
                                               CommonItemStateHolder.GetTranDB3ConnectionString());

                    // 70 percent: the codes are done and the billing data load follows.
                    Progress = (int)ImportProgressState.EndCodeImport;
                }

                //データ展開
                switch (_model.ImportLocalFile(Settings.Default.SeikyuUtiwakeWithIPOPS, Settings.Default.GijiUtiwakeWithIPOPS))
                {
                    case ImportResult.Undefind:
                        throw new NotImplementedException(NOT_IMPLEMENTED_MSG);

                    case ImportResult.Success:
                        Progress = (int)ImportProgressState.EndImport;
                        DispatcherHelper.BeginInvoke(new Action(() =>
                        {
                            BMTMessageBox.Information("(I0006)データの読込を終了しました。");
                        }));
                        break;

                    // After CodeIsNothing or TransactionFail the method still goes on to save the
                    // folder below, as it does after Success.
                    case ImportResult.CodeIsNothing:
                        DispatcherHelper.BeginInvoke(new Action(() =>
                        {
                            BMTMessageBox.Exclamentation("(W0009)コード表が古い可能性があります。\r\n 当該月のデータを一度削除後、コード表の更新処理を実施し、再度当該データのインポート処理を実施ください。");
                        }));
                        break;

                    case ImportResult.TransactionFail:
                        DispatcherHelper.BeginInvoke(new Action(() =>
                        {
                            BMTMessageBox.Error("(E0043)データの読込・集計処理に失敗しました。");
                        }));
                        break;
                    default:
                        throw new NotImplementedException(NOT_IMPLEMENTED_MSG);
                }

                //データインポート終了時にインポートパスを保存する
                Settings.Default.DefaultBillingFolder = FolderPath;
                Settings.Default.Save(); // ユーザファイルに保存
                Progress = (int)ImportProgressState.Nothing;

            }
            finally
            {
                _model.ClearBillingFiles();
                _model.ClearCodeFiless();
            }
        }

        /// <summary>
        /// ・インポートのチェック処理を行い、まだ何も取り込んでいない段階であれば
        /// 取込み部分から。 「CheckImport」
        /// すでに取込みを行った時点のチェック処理が終わっている段階であれば
        /// もう処理を途中から開始して取込みを行う。 「StartImport」
        /// </summary>
        private void DataImportWithPushButtonCase()
        {
            // 10 percent while the folder is checked.
            Progress = (int)ImportProgressState.ImportCheck;
            //データチェック
            var ImportCheckResult = new ImportCheckResult();
            ImportCheckResult = GetImportCheckResult();
            // SectionNotFound means the department setting screen comes first. The files are not
            // cleared on this branch, and the navigation flag that ExecuteAsync cleared is set
            // back before the navigation is queued to the UI thread.
            if (ImportCheckResult == ImportCheckResult.SectionNotFound)
            {
                CommonItemStateHolder.IsNavigateAvailable = true;
                DispatcherHelper.BeginInvoke(new Action(() =>
                {
                    //ここで初めて担当者分け画面に遷移
                    HomeTabNavigationCommands.ImportDepartmentSetting.Execute(null);
                }));
            }
            else if (ImportCheckResult == ImportCheckResult.Success)
            {
                // On Success the import runs straight away on this same worker thread.
                Progress = (int)ImportProgressState.StartImport;
                Import();
                Progress = (int)ImportProgressState.Nothing;
            }
            else
            {

                // Any failed check resets the bar and removes the local billing and code files, so
                // Initialize finds nothing to resume.
                Progress = (int)ImportProgressState.Nothing;
                _model.ClearBillingFiles();
                _model.ClearCodeFiless();
            }
        }
        #endregion

        #region コード表ダウンロード、コード表更新

        /// <summary>
        /// コード表ダウンロード→インポート処理開始します
        /// </summary>
        private void UpdateCodes()
        {
            Logger.Event(GetType());
            // The download and the confirm dialog come first; the code update itself is a second
            // ExecuteAsync call, started from the UI thread after the user agrees.
            this.ExecuteAsync(this.UpdateCodeFacade);
        }

        /// <summary>
        /// コード表ダウンロード→インポート処理本体です
        /// </summary>
        private void UpdateCodeFacade()
        {
            // 10 percent during the download; it is reset to 0 at the end whatever the result,
            // even while the confirm dialog on Success may still be pending.
            Progress = (int)ImportProgressState.ImportCheck;

            // コードをダウンロードしてファイルに保存する
            ProgressTitle = DOWNLOAD;
            // Files are downloaded into WorkFolder. On Success they are kept until the
            // user answers the confirm dialog.
            switch (_model.GetDownloadResult(Settings.Default.WorkFolder))
            {
                case DownloadResult.Undefind:
                    throw new NotImplementedException(NOT_IMPLEMENTED_MSG);
                // The confirm dialog is posted to the UI thread and may outlive this worker step,
                // so IsIdle is set to false and CancelClosing attached again for the dialog's
                // lifetime, and both are undone before the follow-up step starts.
                case DownloadResult.Success:
                    DispatcherHelper.BeginInvoke(new Action(() =>
                    {
                        IsIdle = false; //Closingイベントの購読に先立ち
                        System.Windows.Application.Current.MainWindow.Closing += CancelClosing;

                        //ここからWaitingControlが表示される
                        var confirmResult = BMTMessageBox.Confirm("(C0011)更新が存在します。更新を取込みますか？");

                        System.Windows.Application.Current.MainWindow.Closing -= CancelClosing;
                        IsIdle = true; //画面が表示されているうちに購読を止める必要がある
                        // OK starts UpdateCodesInnner as a new background step with the IMPORT
                        // title; any other answer removes the downloaded billing and code files.
                        if (confirmResult == MessageBoxResult.OK)
                        {
                            ProgressTitle = IMPORT;
                            this.ExecuteAsync(this.UpdateCodesInnner);
                        }
                        else
                        {
                            _model.ClearBillingFiles();
                            _model.ClearCodeFiless();
                        }
                    }));
                    break;
                case DownloadResult.InvalidFormat:
                    DispatcherHelper.BeginInvoke(new Action(() =>
                    {
                        BMTMessageBox.Error("(E0046){0}はデータ形式が不正です。", _model.LastReadFileName);
                    }));
                    // Each download failure removes the code files; billing files are not touched
                    // on these branches.
                    _model.ClearCodeFiless();
                    break;

                case DownloadResult.CanNotAccess:
                    DispatcherHelper.BeginInvoke(new Action(() =>
                    {
                        BMTMessageBox.Error("(E0047)WEBサイトが応答していません。ネットワークに接続しているか確認してください。");
                    }));
                    _model.ClearCodeFiless();
                    break;
                case DownloadResult.CanNotDownLoad:
                    DispatcherHelper.BeginInvoke(new Action(() =>
                    {
                        BMTMessageBox.Error("(E0048)ファイルのダウンロードに失敗しました。ファイルが公開されていない可能性があります。");
                    }));
                    _model.ClearCodeFiless();
                    break;
                case DownloadResult.NothingUpdate:
                    // NothingUpdate is also written to the log before the user is told there is
                    // nothing to download.
                    Logger.Information("更新対象が存在しません");
                    DispatcherHelper.BeginInvoke(new Action(() =>
                    {
                        BMTMessageBox.Exclamentation("(W0012)ダウンロード対象のファイルはありません。");
                    }));
                    _model.ClearCodeFiless();
                    break;
                default:
                    throw new NotImplementedException(NOT_IMPLEMENTED_MSG);
            }

            Progress = (int)ImportProgressState.Nothing;
        }

        /// <summary>
        /// Runs on a worker thread after the user confirms. On success it copies the three download
        /// URLs into the settings and refreshes the model's parameters, the same sequence Import
        /// follows after its own code update; on failure it clears the code files and returns with
        /// Progress at 0.
        /// </summary>
        private void UpdateCodesInnner()
        {
            Progress = (int)ImportProgressState.StartImport;
            // コード表を更新する
            if (!_model.UpdateCode())
            {
                DispatcherHelper.BeginInvoke(new Action(() =>
                {
                    BMTMessageBox.Error("(E0022)コード表更新が失敗しました。");
                }));
                _model.ClearCodeFiless();
                Progress = (int)ImportProgressState.Nothing;
                return;
            }

            // 100 percent is set before the success message, and the bar is hidden again at the
            // end of the method.
            Progress = (int)ImportProgressState.EndImport;
            DispatcherHelper.BeginInvoke(new Action(() =>
            {
                BMTMessageBox.Information("(I0007)コード表更新を終了しました。");
            }));

            Settings.Default.CodeDownloadURL1 = Model.DownloadSiteList[0];
            Settings.Default.CodeDownloadURL2 = Model.DownloadSiteList[1];
            Settings.Default.CodeDownloadURL3 = Model.DownloadSiteList[2];
            _model.SetDefaultParameter(Settings.Default.CodeDownloadURL1,
                                       Settings.Default.CodeDownloadURL2,
                                       Settings.Default.CodeDownloadURL3,
                                       Settings.Default.WarekiConversionBaseYear,
                                       Settings.Default.FirstMonthOfFiscalYear,
                                       CommonItemStateHolder.GetTranDB1ConnectionString(),
                                       CommonItemStateHolder.GetWkDBConnectionString(),
                                       Settings.Default.MSTDBConnectionString,
                                       CommonItemStateHolder.GetTranDB3ConnectionString());

            Progress = (int)ImportProgressState.Nothing;
            return;
        }


        #region 非同期実行
        /// <summary>
        /// 非同期で実行します。
        /// ただし、重く時間がかかる処理の場合は
        /// ウィンドウをクローズさせないようにします。
        /// ここで動かす処理はコード更新、取込等です。
        /// </summary>
        /// <param name="asyncTask"></param>
        private void ExecuteAsync(System.Action asyncTask)
        {
            // Attached on the calling thread before the task starts and detached in the
            // continuation on the UI dispatcher, so closes are refused across the whole step while
            // IsIdle is false.
            System.Windows.Application.Current.MainWindow.Closing += CancelClosing;
            Task.Factory.StartNew(() =>
            {
                // Both flags are changed from the worker thread; setting IsIdle also re-queries
                // every command's state from here.
                IsIdle = false;
                CommonItemStateHolder.IsNavigateAvailable = false; // 読込／更新の間はナビゲートさせない
                try
                {
                    // IsIdle returns to true in finally even when the step throws, so the buttons
                    // come back after a failure.
                    asyncTask();
                }
                finally
                {
                    IsIdle = true; // 読込終了
                }
            }).ContinueWith(t =>
            {
                // The continuation runs after success or failure and hands clean-up to the UI
                // thread; a faulted task's AggregateException is rethrown there, so it surfaces on
                // the UI dispatcher instead of staying unobserved in the task.
                Livet.DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(() =>
                {
                    System.Windows.Application.Current.MainWindow.Closing -= this.CancelClosing; // 閉じられる状態に戻す
                    CommonItemStateHolder.IsNavigateAvailable = true; // ナビゲート可能に戻す
                    if (t.IsFaulted)
                    {
                        throw t.Exception;
                    }
                }), System.Windows.Threading.DispatcherPriority.Normal);
            });
        }
        #endregion




        #endregion  // コード表ダウンロード、コード表更新

        /// <summary>
        /// Holds the FolderPath property name as a string constant.
        /// </summary>
        private class Properties
        {
            public const String FolderPath = "FolderPath";
        }
    }
}
