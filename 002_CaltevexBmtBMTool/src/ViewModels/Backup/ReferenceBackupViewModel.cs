/*
 * Lists the .dmp backup files in a folder and switches the databases over to the dump the user
 * picks, optionally backing up the current data first. Initialize starts a worker that does no
 * work; its completion picks the folder, which is the saved setting if that folder exists or else
 * the default. Setting BackupFolderPath then reloads the file list through the reference model and
 * selects the first file. Reference asks for confirmation and uses the save model to check whether
 * data changed since the last backup. It then runs the optional backup and the switch on a
 * background worker. The completion handler refreshes the list, clears IsProcessing and, on
 * success, stores the folder and changes the tool mode.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Backup;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using Caltevex.Bmt.BMTCommon.Constants;

namespace Caltevex.Bmt.BMTool.ViewModels.Backup
{
    /// <summary>
    /// データバックアップ参照画面のビューモデルの仮の実装クラス。
    /// </summary>
    public class ReferenceBackupViewModel : BMTViewModel
    {
        #region フィールド

        /// <summary>
        /// バックアップフォルダパス
        /// </summary>
        private string _BackupFolderPath;

        /// <summary>
        /// バックアップファイルコンボボックスリスト
        /// </summary>
        private ObservableCollection<string> _BackupFileList;

        /// <summary>
        /// バックアップファイルコンボボックス選択インデックス
        /// </summary>
        private int _BackupFileSelectedIndex;

        /// <summary>
        /// バックアップファイルコンボボックス選択項目
        /// </summary>
        private string _BackupFileSelectedItem;

        /// <summary>
        /// 処理中フラグ
        /// </summary>
        private bool _IsProcessing;

        /// <summary>
        /// フォルダ選択ボタンのコマンド
        /// </summary>
        private ViewModelCommand _SelectFolderCommand;

        /// <summary>
        /// 参照ボタンのコマンド
        /// </summary>
        private ViewModelCommand _ReferenceCommand;

        /// <summary>
        /// データバックアップ参照処理モデル
        /// </summary>
        private ReferenceBackupModel _model = new ReferenceBackupModel(
            Settings.Default.SAConnectionString,
            Settings.Default.MSTDBConnectionString,
            Settings.Default.TableOwnerName,
            Settings.Default.TRANDB1DBName,
            Settings.Default.TRANDB2DBName,
            Settings.Default.TRANDB3DBName,
            Settings.Default.TRANOUTDB1DBName,
            Settings.Default.TRANOUTDB2DBName,
            Settings.Default.TRANOUTDB3DBName,
            Settings.Default.TRANINDB1DBName,
            BackupCommon.GetBackupTempFolderPath()
            );

        /// <summary>
        /// データバックアップ保存処理モデル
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
            BackupCommon.GetBackupTempFolderPath()
            );

        #endregion

        #region プロパティ

        /// <summary>
        /// バックアップフォルダパス
        /// </summary>
        public string BackupFolderPath
        {
            get
            {
                return _BackupFolderPath;
            }
            set
            {
                // The equality guard skips both the notification and the file-list reload when the
                // same folder is assigned again.
                if (_BackupFolderPath == value)
                {
                    return;
                }
                _BackupFolderPath = value;
                this.RaisePropertyChanged("BackupFolderPath");
                // Each real folder change reads the folder through the model, so this setter
                // touches the file system and may show the E0041 error box.
                InitializeDumpFileList();
            }
        }

        /// <summary>
        /// バックアップファイルコンボボックスリスト
        /// </summary>
        public ObservableCollection<string> BackupFileList
        {
            get
            {
                return _BackupFileList;
            }
            set
            {
                if (_BackupFileList == value)
                {
                    return;
                }
                // The list is replaced as a whole rather than edited in place, so bound controls
                // pick up the new collection through this PropertyChanged.
                _BackupFileList = value;
                this.RaisePropertyChanged("BackupFileList");
            }
        }

        /// <summary>
        /// バックアップファイルコンボボックス選択インデックス
        /// </summary>
        public int BackupFileSelectedIndex
        {
            get
            {
                return _BackupFileSelectedIndex;
            }
            set
            {
                if (_BackupFileSelectedIndex == value)
                {
                    return;
                }
                _BackupFileSelectedIndex = value;
                this.RaisePropertyChanged("BackupFileSelectedIndex");

                // Moving the selection re-queries the Reference button, because CanReference
                // depends on what is selected.
                ReferenceCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// バックアップファイルコンボボックス選択項目
        /// </summary>
        public string BackupFileSelectedItem
        {
            get
            {
                return _BackupFileSelectedItem;
            }
            set
            {
                if (_BackupFileSelectedItem == value)
                {
                    return;
                }
                _BackupFileSelectedItem = value;
                this.RaisePropertyChanged("BackupFileSelectedItem");

                // CanReference reads this item, which the list box may set after the index.
                ReferenceCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 処理中フラグ
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return _IsProcessing;
            }
            set
            {
                if (_IsProcessing == value)
                {
                    return;
                }
                _IsProcessing = value;
                this.RaisePropertyChanged("IsProcessing");

                // Both command predicates test IsProcessing, so both buttons are re-queried
                // whenever it flips.
                SelectFolderCommand.RaiseCanExecuteChanged();
                ReferenceCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region イベントハンドラメソッド

        #region 初期化

        /// <summary>
        /// Called when the screen opens. It sets the index to -1 (nothing selected) and leaves
        /// folder setup to the worker's completion handler.
        /// </summary>
        public void Initialize()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // トレースログ記録
            Logger.TraceBeginMethod(this.GetType());
            // 初期化
            BackupFileSelectedIndex = -1;

            // 初期化開始
            BackgroundWorker worker = new BackgroundWorker();
            // DoWork is empty, so the worker only serves to defer the folder setup until
            // RunWorkerCompleted.
            worker.DoWork += InitializeWorker_DoWork;
            worker.RunWorkerCompleted += InitializeWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();

            // トレースログ記録
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Intentionally performs no background work; the completion handler below does all of the
        /// initialisation.
        /// </summary>
        private void InitializeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Hides the progress bar and then sets the folder. Through the BackupFolderPath setter,
        /// this loads the dump list and selects the first entry.
        /// </summary>
        private void InitializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // プログレスバーを非表示にする
            MainWindow.ShowProgress(false);

            InitializeBackupFolderPath();
        }

        /// <summary>
        /// Directory.Exists returns false for a null or empty string, so an unset
        /// SelectedBackupFolderPath falls back to the default folder. The setting is written only
        /// after a successful reference.
        /// </summary>
        private void InitializeBackupFolderPath()
        {
            // バックアップファイル前回選択フォルダのチェック
            string savedPath = Settings.Default.SelectedBackupFolderPath;
            if (Directory.Exists(savedPath))
            {
                // 存在する場合は保持しておいたパスを使用
                this.BackupFolderPath = savedPath;
            }
            else
            {
                // 存在しない場合はデフォルトフォルダを取得して使用
                this.BackupFolderPath = BackupCommon.GetDefaultFolderPath();
            }
        }
        #endregion

        /// <summary>
        /// Asks the model for the .dmp files in the current folder. If the read fails, it shows
        /// E0041 but still builds the list from whatever DumpFileList holds.
        /// </summary>
        private void InitializeDumpFileList()
        {
            if (!this._model.FillDumpFileList(this.BackupFolderPath, ".dmp"))
            {
                BMTMessageBox.Error("(E0041)指定されたフォルダにアクセスできません。");
            }

            this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);

            // Example: a folder with three dumps yields three entries, and index 0 selects the
            // first. An empty folder leaves the index unchanged, for example still -1 after
            // Initialize.
            if (this.BackupFileList.Any())
            {
                this.BackupFileSelectedIndex = 0;
            }
        }

        /// <summary>
        /// Created lazily on first access, which can be from this getter or from the IsProcessing
        /// setter calling RaiseCanExecuteChanged.
        /// </summary>
        public ViewModelCommand SelectFolderCommand
        {
            get
            {
                if (this._SelectFolderCommand == null)
                {
                    this._SelectFolderCommand = new ViewModelCommand(
                        this.SelectFolder, this.CanSelectFolder);
                }
                return this._SelectFolderCommand;
            }
        }

        /// <summary>
        /// Folder selection is locked only while a backup or reference worker is running.
        /// </summary>
        private bool CanSelectFolder()
        {
            // 処理中でない場合に利用可能
            return !IsProcessing;
        }

        /// <summary>
        /// Refreshes the list before opening the dialog and again afterwards. The return value of
        /// FillDumpFileList is ignored here, so a folder that cannot be read gives an empty list
        /// without a message.
        /// </summary>
        private void SelectFolder()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // まずはDropBoxを更新しておく
            _model.FillDumpFileList(this.BackupFolderPath, ".dmp");
            this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);

            // 最初に表示するフォルダのパスは、現在のパスが空もしくは存在しない場合はデフォルトパスを指定
            // デフォルトパスも存在しない場合はnullまたは""を渡すと最後に開いたフォルダを開く  
            string firstPath = this.BackupFolderPath;
            // A null, empty or deleted current folder is replaced by the default folder as the
            // dialog's starting point.
            if (!Directory.Exists(firstPath))
            {
                firstPath = BackupCommon.GetDefaultFolderPath();
            }

            // フォルダ指定ダイアログのオブジェクトを作成
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                Description =
                    "バックアップファイルを保存したフォルダを指定してください。",
                RootFolder = Environment.SpecialFolder.Desktop,
                ShowNewFolderButton = false,    // [新しいフォルダの作成]ボタンを表示しない
                SelectedPath = firstPath,       // 初期表示するフォルダのパス
            };

            // 選択フォルダをパスに設定する
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // Choosing the same folder again hits the setter's equality guard and skips the
                // reload. The unconditional refill below covers that case and the cancelled
                // dialog.
                this.BackupFolderPath = folderBrowserDialog.SelectedPath;
            }

            this._model.FillDumpFileList(this.BackupFolderPath, ".dmp");

            this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);
        }

        /// <summary>
        /// Created lazily the first time a selection or IsProcessing setter raises
        /// CanExecuteChanged, or when the view binds to it.
        /// </summary>
        public ViewModelCommand ReferenceCommand
        {
            get
            {
                if (this._ReferenceCommand == null)
                {
                    this._ReferenceCommand = new ViewModelCommand(
                        this.Reference, this.CanReference);
                }
                return this._ReferenceCommand;
            }
        }

        /// <summary>
        /// Requires a non-empty selected file name; IsProcessing also disables the button while a
        /// worker is running.
        /// </summary>
        private bool CanReference()
        {
            // ファイルが選択され、処理中でない場合に利用可能
            return (!string.IsNullOrEmpty(this.BackupFileSelectedItem) && !IsProcessing);
        }

        /// <summary>
        /// The order is: refresh the list, confirm C0014, check for changed data, optionally ask
        /// about a backup, then run the worker. Every cancel path returns before IsProcessing is
        /// set, so nothing is locked.
        /// </summary>
        private void Reference()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // まずはFileListを更新しておく
            _model.FillDumpFileList(this.BackupFolderPath, ".dmp");
            this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);

            // Anything other than OK, including closing the box, cancels the reference.
            if (BMTMessageBox.Confirm(BMTMessages.Confirmation.C0014) != MessageBoxResult.OK)
            {
                // The list is refreshed again on cancel, so files added or removed while the
                // dialog was open still show up.
                this._model.FillDumpFileList(this.BackupFolderPath, ".dmp");
                this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);
                return;
            }

            // バックアップ要否フラグ
            bool needBackup = false;

            // バックアップ処理
            BackgroundWorker worker = new BackgroundWorker();
            // The handlers are attached here, but the worker starts only at the end, after every
            // check and prompt has passed.
            worker.DoWork += ReferenceWorker_DoWork;
            worker.RunWorkerCompleted += ReferenceWorker_RunWorkerCompleted;
            // バックアップ要否フラグが前回バックアップ時以降にデータ更新があったか否か
            if (!_backupModel.FillIsBackupDataUpdated())
            {
                BMTMessageBox.Error(BMTMessages.Error.E0002);
                return;
            }
            // If nothing changed since the last backup, no prompt is shown and needBackup stays
            // false.
            if (_backupModel.IsBackupDataUpdated)
            {
                switch (BMTMessageBox.Confirm(MessageBoxButton.YesNoCancel, BMTMessages.Confirmation.C0015))
                {
                    // Yes runs UpdateBackup before the switch; No switches without a backup.
                    case MessageBoxResult.Yes:
                        needBackup = true;
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                    default://ｘボタンで終了された場合にはキャンセルと同じ動作
                        return;
                }
            }
            // Set before RunWorkerAsync so that both buttons are disabled before a second click
            // could start another worker.
            this.IsProcessing = true;
            CommonItemStateHolder.IsNavigateAvailable = false;
            // プログレスバーを表示する
            MainWindow.ShowProgress(true);
            // 非同期処理を行う
            worker.RunWorkerAsync(needBackup);
        }

        /// <summary>
        /// データベースOFF処理バックグラウンドワーカーのワーカ処理
        /// </summary>
        private void ReferenceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // バックアップオプション
            if ((bool)e.Argument)
            {
                // 現稼働DBのバックアップを取る
                if (!_backupModel.UpdateBackup())
                {
                    // データバックアップに失敗しました。
                    e.Result = ReferenceResult.BackupFailed;
                    // Returning here means the switch to the dump never runs after a failed
                    // backup.
                    return;
                }
            }

            // Combines the folder with the selected name; for example, C:\Backup and
            // DB_201101-201205.dmp give C:\Backup\DB_201101-201205.dmp. If the item is a rooted
            // path, Path.Combine returns it unchanged.
            string filePath = Path.Combine(BackupFolderPath, BackupFileSelectedItem);
            // The model's Reference returns a bool that selects ReferenceResult.Success or
            // ReferenceFailed.
            if (_model.Reference(filePath))
            {
                // 全ての処理が成功
                e.Result = ReferenceResult.Success;
            }
            else
            {
                // 参照切替失敗
                e.Result = ReferenceResult.ReferenceFailed;
            }
        }

        /// <summary>
        /// データベースOFF処理バックグラウンドワーカーのワーカー完了処理
        /// </summary>
        private void ReferenceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The list is refreshed before the outcome is checked, so it reflects the folder after
            // both success and failure.
            this._model.FillDumpFileList(this.BackupFolderPath, ".dmp");
            this.BackupFileList = new ObservableCollection<string>(this._model.DumpFileList);

            // If DoWork threw, reading e.Result rethrows that exception wrapped in a
            // TargetInvocationException.
            var result = (ReferenceResult)e.Result;

            // プログレスバーを非表示にする
            MainWindow.ShowProgress(false);
            // Clearing the flag before any message box re-enables both buttons even when an error
            // is reported.
            this.IsProcessing = false;


            // 戻り値により処理
            switch (result)
            {
                // Only a successful switch stores the folder, so the next Initialize reopens the
                // folder that was actually used.
                case ReferenceResult.Success:
                    // 選択フォルダパスを保存
                    Settings.Default.SelectedBackupFolderPath = this.BackupFolderPath;
                    Settings.Default.Save();
                    break;
                // The failure branches return before the tool-mode change and the I0010 message.
                case ReferenceResult.BackupFailed:
                    // データバックアップに失敗しました。
                    BMTMessageBox.Error(BMTMessages.Error.E0028);
                    return;
                case ReferenceResult.ReferenceFailed:
                    // 保存データ参照処理に失敗しました。
                    BMTMessageBox.Error(BMTMessages.Error.E0029);
                    return;
                default:
                    // Any ReferenceResult value other than the three handled above is treated as a
                    // programming error.
                    throw new InvalidOperationException("想定外の結果を受け取りました。");
            }

            // バックアップツールモードに遷移させる
            CommonItemStateHolder.SetToolMode(this, ToolMode.BackupReference);

            // 成功時はメッセージを表示
            // 保存データベースへの切替処理を終了しました。
            BMTMessageBox.Information(BMTMessages.Information.I0010);

            return;
        }

        #endregion
    }
}
