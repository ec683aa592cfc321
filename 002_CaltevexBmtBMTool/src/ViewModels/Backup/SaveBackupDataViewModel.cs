/*
 * Saves a chosen range of months of database data into a .dmp file whose name is built from that
 * range. Initialize clears the paths and disables both commands. A worker then picks the folder
 * and loads the available months; its completion fills TermEndYearMonthList, selects index 0 and
 * uses the last entry as the fixed start month. Changing the end month rebuilds the file name and
 * full path. BackupFilePath, whose setter is public, is split back into folder and name before the
 * folder dialog opens and before saving. Backup validates the folder, path, name characters,
 * extension and file existence, then runs the model's Backup on a worker. On success it stores the
 * folder, updates the data-updated flag, shrinks the database on a second worker and reloads the
 * month list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Backup;
using Caltevex.Bmt.BMTCommon.Constants;
using Caltevex.Bmt.BMTCommon.Utility;

namespace Caltevex.Bmt.BMTool.ViewModels.Backup
{
    /// <summary>
    /// データバックアップ保存画面のビューモデルの仮の実装クラス。
    /// </summary>
    public class SaveBackupDataViewModel : BMTViewModel
    {
        #region フィールド

        /// <summary>
        /// 保存開始期間表示文字列
        /// </summary>
        private string _TermStartYearMonth;

        /// <summary>
        /// 選択した保存開始期間
        /// </summary>
        private DateTime _TermStartItem;

        /// <summary>
        /// 保存終了期間リスト
        /// </summary>
        private ObservableCollection<DateTime> _TermEndYearMonthList;

        /// <summary>
        /// 選択終了期間
        /// </summary>
        private DateTime _TermEndSelectedItem;

        /// <summary>
        /// 選択終了期間インデックス
        /// </summary>
        private int _TermEndSelectedIndex;

        /// <summary>
        /// バックアップファイルフルパス
        /// </summary>
        private string _BackupFilePath;

        /// <summary>
        /// バックアップフォルダパス
        /// </summary>
        private string _BackupFolderPath;

        /// <summary>
        /// バックアップファイル名
        /// </summary>
        private string _BackupFileName;

        /// <summary>
        /// 処理中フラグ
        /// </summary>
        private bool _IsProcessing;

        /// <summary>
        /// フォルダ選択ボタンのコマンド
        /// </summary>
        private ViewModelCommand _SelectFolderCommand;

        /// <summary>
        /// 保存ボタンのコマンド
        /// </summary>
        private ViewModelCommand _BackupCommand;

        /// <summary>
        /// データバックアップ保存処理モデル
        /// </summary>
        private SaveBackupDataModel _model
            = new SaveBackupDataModel(
                Settings.Default.TableOwnerName,
                Settings.Default.SAConnectionString,
                Settings.Default.MSTDBConnectionString,
                CommonItemStateHolder.GetTranDB1ConnectionString(),
                Settings.Default.TRANOUTDB1ConnectionString,
                Settings.Default.TRANDB1DBName,
                Settings.Default.TRANDB2DBName,
                Settings.Default.TRANDB3DBName,
                CommonItemStateHolder.DatabaseNameTranDB1,
                CommonItemStateHolder.DatabaseNameTranDB2,
                CommonItemStateHolder.DatabaseNameTranDB3,
                Settings.Default.TRANOUTDB1DBName,
                Settings.Default.TRANOUTDB2DBName,
                Settings.Default.TRANOUTDB3DBName,
                BackupCommon.GetBackupTempFolderPath()
            );

        #endregion

        #region プロパティ

        /// <summary>
        /// 保存開始期間表示文字列
        /// </summary>
        public string TermStartYearMonth
        {
            get
            {
                return this._TermStartYearMonth;
            }
            set
            {
                if (this._TermStartYearMonth == value)
                {
                    return;
                }

                this._TermStartYearMonth = value;
                this.RaisePropertyChanged("TermStartYearMonth");
            }
        }

        /// <summary>
        /// 選択した保存開始期間
        /// </summary>
        public DateTime TermStartItem
        {
            get
            {
                return this._TermStartItem;
            }
            set
            {
                // DateTime equality compares the full value including ticks, so only a real change
                // to another month notifies.
                if (this._TermStartItem == value)
                {
                    return;
                }

                this._TermStartItem = value;
                this.RaisePropertyChanged("TermStartItem");
            }
        }

        /// <summary>
        /// 保存終了期間リスト
        /// </summary>
        public ObservableCollection<DateTime> TermEndYearMonthList
        {
            get
            {
                return this._TermEndYearMonthList;
            }
            set
            {
                if (this._TermEndYearMonthList == value)
                {
                    return;
                }
                this._TermEndYearMonthList = value;
                this.RaisePropertyChanged("TermEndYearMonthList");
            }
        }

        /// <summary>
        /// 選択終了期間
        /// </summary>
        public DateTime TermEndSelectedItem
        {
            get
            {
                return this._TermEndSelectedItem;
            }
            set
            {
                if (this._TermEndSelectedItem == value)
                {
                    return;
                }

                // This also fires when InitializeSelectedTerm resets the value, so the file name
                // is recomputed there too.
                this._TermEndSelectedItem = value;
                this.RaisePropertyChanged("TermEndSelectedItem");

                // バックアップファイル名をパラメータより取得した値でセットする
                SetFileName();
            }
        }

        /// <summary>
        /// 選択終了期間インデックス
        /// </summary>
        public int TermEndSelectedIndex
        {
            get
            {
                return this._TermEndSelectedIndex;
            }
            set
            {
                if (this._TermEndSelectedIndex == value)
                {
                    return;
                }

                // An index of -1 means no end month is selected, and both CanSelectFolder and
                // CanBackup then return false.
                this._TermEndSelectedIndex = value;
                this.RaisePropertyChanged("TermEndSelectedIndex");

                SelectFolderCommand.RaiseCanExecuteChanged();
                BackupCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// バックアップファイルフルパス
        /// </summary>
        public string BackupFilePath
        {
            get
            {
                return this._BackupFilePath;
            }
            set
            {
                if (this._BackupFilePath == value)
                {
                    return;
                }

                this._BackupFilePath = value;
                this.RaisePropertyChanged("BackupFilePath");
            }
        }

        /// <summary>
        /// バックアップフォルダパス
        /// </summary>
        public string BackupFolderPath
        {
            get
            {
                return this._BackupFolderPath;
            }
            // The setter is private: the folder changes only through initialisation, the dialog,
            // or when BackupFilePath is split.
            private set
            {
                if (this._BackupFolderPath == value)
                {
                    return;
                }
                this._BackupFolderPath = value;
                this.RaisePropertyChanged("BackupFolderPath");
            }
        }

        /// <summary>
        /// バックアップファイル名
        /// </summary>
        public string BackupFileName
        {
            get
            {
                return this._BackupFileName;
            }
            // The setter is private: the name is set only by SetFileName, by the split of
            // BackupFilePath, or by the null guard.
            private set
            {
                if (this._BackupFileName == value)
                {
                    return;
                }

                this._BackupFileName = value;
                this.RaisePropertyChanged("BackupFileName");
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

                SelectFolderCommand.RaiseCanExecuteChanged();
                BackupCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region イベントハンドラメソッド

        #region 初期化

        /// <summary>
        /// Emptying BackupFilePath makes SetFolderAndFileNameByFilePath return early until a path
        /// is built. Index -1 keeps both buttons disabled until the months are loaded.
        /// </summary>
        public void Initialize()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // トレースログ記録
            Logger.TraceBeginMethod(this.GetType());

            // 各パス初期化
            this.BackupFilePath = string.Empty;
            this.BackupFolderPath = string.Empty;
            this.BackupFileName = string.Empty;

            // 選択終了期間のデフォルト選択位置を未選択にする
            this.TermEndSelectedIndex = -1;

            // 初期化開始
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += InitializeWorker_DoWork;
            worker.RunWorkerCompleted += InitializeWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();

            // トレースログ記録
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Runs on the worker thread. It sets the folder and passes FillYearMonthList's success
        /// flag to the completion handler through e.Result.
        /// </summary>
        private void InitializeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            InitializeBackupFolderPath();
            e.Result = this._model.FillYearMonthList();
        }

        /// <summary>
        /// On failure the list stays unset and InitializeSelectedTerm is not called. The index
        /// remains -1 and both commands stay disabled.
        /// </summary>
        private void InitializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 取得成功判定
            if (!(bool)e.Result)
            {
                // プログレスバーを非表示にする
                MainWindow.ShowProgress(false);

                // データベースの処理中にエラーが発生しました。
                BMTMessageBox.Error(BMTMessages.Error.E0002);
                return;
            }

            // The model's list is copied into a new collection, so later refills of the model do
            // not change what the combo box shows.
            this.TermEndYearMonthList = new ObservableCollection<DateTime>(this._model.YearMonthList);

            // This must run after the list is assigned, because it reads TermEndYearMonthList to
            // choose defaults and build the file name.
            InitializeSelectedTerm();
            // プログレスバーを非表示にする
            MainWindow.ShowProgress(false);

            // An empty month list still completes initialisation, but after Initialize the index
            // remains -1, so the warning comes with both buttons disabled.
            if (TermEndYearMonthList == null || (!TermEndYearMonthList.Any()))
            {
                BMTMessageBox.Exclamentation("(W0018)保存するデータがありません。");
            }
        }


        /// <summary>
        /// For a non-empty list, index 0 is selected and the start month is the last entry.
        /// Example: a last entry of 2011-01-01 gives TermStartYearMonth "2011年 01月". For an empty
        /// list, both dates are reset and the text is cleared.
        /// </summary>
        private void InitializeSelectedTerm()
        {
            if (this.TermEndYearMonthList != null && this.TermEndYearMonthList.Any())
            {
                // インデックスの初期値を0セットすることにより、期間はデフォルトで
                // リストの先頭のアイテムを選択した状態となる
                // リストの末尾のアイテム
                this.TermEndSelectedIndex = 0;
                // Only the end month is user-selectable; the start always follows the last entry
                // of the list.
                this.TermStartItem = this.TermEndYearMonthList.Last();
                this.TermStartYearMonth = string.Format("{0:yyyy年 MM月}", this.TermStartItem);
            }
            else
            {
                // 保存できるデータがない
                this.TermEndSelectedItem = default(DateTime);
                // With the list empty, SetFileName below keeps the earlier name and path, since it
                // rebuilds them only when months exist.
                this.TermStartItem = default(DateTime);
                this.TermStartYearMonth = string.Empty;
            }
            // バックアップファイル名をパラメータより取得した値でセットする
            SetFileName();
        }

        /// <summary>
        /// Same fallback as on the reference screen: the saved folder is used if it still exists,
        /// otherwise the default folder. Directory.Exists treats null or empty as missing.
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
        /// Created lazily, often first through the RaiseCanExecuteChanged calls in the index and
        /// IsProcessing setters.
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
        /// Requires a selected end month (index not -1) and no running worker.
        /// </summary>
        private bool CanSelectFolder()
        {
            // 選択可能な年月リストが存在し、処理中でない場合に利用可能
            return this.TermEndSelectedIndex >= 0 && !this.IsProcessing;
        }

        /// <summary>
        /// The current path is split first, so a folder typed into the path becomes the dialog's
        /// starting folder. Choosing OK replaces only the folder and keeps the file name. Cancel
        /// changes nothing.
        /// </summary>
        private void SelectFolder()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // ファイル名を設定
            this.SetFolderAndFileNameByFilePath();

            // 最初に表示するフォルダのパスは、
            // formatは...\\Backup\\DB_201101-201205.dmp
            // 現在のパスが存在しない場合はデフォルトパスを指定
            // デフォルトパスも存在しない場合はnullまたは""を渡すと最後に開いたフォルダを開く  
            string firstPath = this.BackupFolderPath;
            // A null, empty or missing folder is replaced by the default folder for the dialog's
            // starting point.
            if (!Directory.Exists(firstPath))
            {
                firstPath = BackupCommon.GetDefaultFolderPath();
            }

            // フォルダ指定ダイアログのオブジェクトを作成
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                Description =
                    "バックアップファイルを保存するフォルダを指定してください。",
                RootFolder = Environment.SpecialFolder.Desktop,
                SelectedPath = firstPath,       // 初期表示するフォルダのパス
            };

            // 選択フォルダをパスに設定する
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.BackupFolderPath = folderBrowserDialog.SelectedPath;
                // Rebuilds BackupFilePath from the new folder and the current name.
                this.SetFilePathByFolderAndFileName();
            }
        }

        //-------------------------------------------------------------------------

        public ViewModelCommand BackupCommand
        {
            get
            {
                if (this._BackupCommand == null)
                {
                    this._BackupCommand = new ViewModelCommand(
                        this.Backup, this.CanBackup);
                }
                return this._BackupCommand;
            }
        }

        /// <summary>
        /// Requires a selected end month and no running worker.
        /// </summary>
        private bool CanBackup()
        {
            // 選択可能な年月リストが存在し、処理中でない場合に利用可能
            return TermEndSelectedIndex >= 0 && !IsProcessing;
        }

        /// <summary>
        /// The path is split first so that every check sees the path as the user last edited it.
        /// The checks run in order: folder exists, path parses, name characters, .dmp extension,
        /// then file absent; the first failure shows its message and stops.
        /// </summary>
        private void Backup()
        {
            // イベントログ記録
            Logger.Event(this.GetType());

            // ファイル名を設定
            SetFolderAndFileNameByFilePath();

            // ディレクトリの存在check
            if (!Directory.Exists(this.BackupFolderPath))
            {
                //選択されたディレクトリは存在しません。
                BMTMessageBox.Exclamentation(BMTMessages.Exclamentation.W0025);
                return;
            }

            // パスのフォーマット
            if (InvalidPathFormat(BackupFilePath))
            {
                // パスの形式が無効です。
                BMTMessageBox.Exclamentation(BMTMessages.Exclamentation.W0027);
                // InvalidPathFormat is true only when Path.GetDirectoryName or Path.GetFileName
                // throws for this path.
                return;
            }

            // ファイルチェック
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Only the name part is checked against the invalid file-name characters; the folder
            // has already passed Directory.Exists.
            if (BackupFileName.IndexOfAny(invalidChars) >= 0)
            {
                //ファイルパスに次の文字は使用できません。
                // \/:*?"<>'|
                BMTMessageBox.Exclamentation(BMTMessages.Exclamentation.W0024);
                return;
            }

            //拡張子チェック
            if (Path.GetExtension(BackupFilePath) != ".dmp")
            {
                //ファイル名が不正です。
                BMTMessageBox.Error(BMTMessages.Error.E0027);
                // Reached for any extension other than exactly ".dmp". The comparison is ordinal,
                // so a name ending in ".DMP" also lands here.
                return;
            }

            //ファイル存在チェック
            if (File.Exists(this.BackupFilePath))
            {
                // フォルダ存在時の警告
                // 指定したファイルは既に存在します。
                BMTMessageBox.Exclamentation(BMTMessages.Exclamentation.W0017);
                // An existing file is never overwritten; the user has to choose another name or
                // folder.
                return;
            }

            // 保存ボタン押下確認
            if (BMTMessageBox.Confirm(BMTMessages.Confirmation.C0013) == MessageBoxResult.OK)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, args) => {

                    // The lambda reads the path and both months when the worker runs, not when it
                    // is queued, and returns the model's success flag.
                    args.Result = this._model.Backup(this.BackupFilePath, this.TermStartItem, this.TermEndSelectedItem);

                };
                // IsProcessing is set before the worker starts, so both buttons are disabled for
                // the whole save.
                worker.RunWorkerCompleted += BackupWorker_RunWorkerCompleted;

                // 処理中にする
                IsProcessing = true;
                //処理中に画面遷移さえられるのを防ぐため、メニュー操作にロックをかける
                CommonItemStateHolder.IsNavigateAvailable = false;
                // プログレスバーを表示する
                MainWindow.ShowProgress(true);
                // 非同期処理を行う
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// On success IsProcessing stays true and the progress bar stays visible, because the
        /// shrink worker still has to run. Only its completion clears them. A failure to update the
        /// flag shows E0026, but the shrink still runs.
        /// </summary>
        private void BackupWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var succeeded = (bool)e.Result;

            if (succeeded)
            {
                // 選択フォルダパスを保存
                Settings.Default.SelectedBackupFolderPath = this.BackupFolderPath;
                Settings.Default.Save();

                // データ保存日を更新
                if (!this._model.UpdateSystemManagementsDataUpdateFlg())
                {
                    // データ更新フラグの更新に失敗しました
                    BMTMessageBox.Error(BMTMessages.Error.E0026);
                }

                // 一時コピーデータベースを減圧する
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += ShrinkWorker_DoWork;
                worker.RunWorkerCompleted += ShrinkWorker_RunWorkerCompleted;
                // The shrink runs on a second worker, chained from this completion handler, so the
                // UI stays responsive during it.
                worker.RunWorkerAsync();
            }
            else
            {
                // 処理終了
                this.IsProcessing = false;

                // プログレスバーを非表示にする
                MainWindow.ShowProgress(false);

                // データ保存処理に失敗しました。
                BMTMessageBox.Error(BMTMessages.Error.E0025);
            }

        }

        /// <summary>
        /// Returns the model's ShrinkDatabase success flag for the completion handler.
        /// </summary>
        private void ShrinkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = this._model.ShrinkDatabase();
        }

        /// <summary>
        /// Reloads the months, clears IsProcessing and always reports the save as finished (I0009).
        /// A failed shrink adds E0008 after that message, because the save itself has already
        /// succeeded.
        /// </summary>
        private void ShrinkWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // データ保存リストを再取得
            var fillSucceeded = this._model.FillYearMonthList();

            // 処理終了
            this.IsProcessing = false;

            // プログレスバーを非表示にする
            MainWindow.ShowProgress(false);

            // データの保存を終了しました。
            BMTMessageBox.Information(BMTMessages.Information.I0009);

            if (!((bool)e.Result))
            {
                // データベースの圧縮に失敗しました。
                BMTMessageBox.Error(BMTMessages.Error.E0008);
            }

            // If the reload fails, an empty collection is bound instead, so InitializeSelectedTerm
            // takes its empty branch and resets both months.
            if (fillSucceeded)
            {
                // リストを再取得したので、選択肢を更新する
                this.TermEndYearMonthList = new ObservableCollection<DateTime>(this._model.YearMonthList);
            }
            else
            {
                // データベースの処理中にエラーが発生しました。
                BMTMessageBox.Error(BMTMessages.Error.E0002);

                // 新しいコレクションを渡しておく
                this.TermEndYearMonthList = new ObservableCollection<DateTime>();
            }

            // 初期化処理をする
            this.InitializeSelectedTerm();
        }

        #endregion

        #region privateメソッド

        /// <summary>
        /// Called when the end month changes and from InitializeSelectedTerm. The current path is
        /// split first so a folder typed into the path is kept. Example: start 2011-01 and end
        /// 2012-05 with folder C:\Backup give DB_201101-201205.dmp and
        /// C:\Backup\DB_201101-201205.dmp.
        /// </summary>
        private void SetFileName()
        {
            // ファイル名を設定
            this.SetFolderAndFileNameByFilePath();

            //先頭・末尾値が決まった時に、ファイル名を選択された期間でセットする
            if (this.TermEndYearMonthList != null && this.TermEndYearMonthList.Any())
            {
                // The start month comes first and the end month second. Both are formatted as
                // yyyyMM, so day and time never appear in the name.
                this.BackupFileName = string.Format("DB_{0:yyyyMM}-{1:yyyyMM}{2}",
                    this.TermStartItem, this.TermEndSelectedItem, ".dmp");
                this.SetFilePathByFolderAndFileName();
            }
        }

        /// <summary>
        /// バックアップ保存時のファイルパスを、
        /// バックアップフォルダパスとバックアップファイル名より設定（結合）します。
        /// </summary>
        private void SetFilePathByFolderAndFileName()
        {
            // Path.GetDirectoryName returns null for a root such as C:\, so the split can leave
            // the folder null. Path.Combine rejects null arguments, hence these guards.
            if (this.BackupFolderPath == null)
            {
                this.BackupFolderPath = String.Empty;
            }

            if (this.BackupFileName == null)
            {
                this.BackupFileName = String.Empty;
            }

            // With an empty folder, the path is just the file name.
            this.BackupFilePath = Path.Combine(this.BackupFolderPath, this.BackupFileName);
        }

        /// <summary>
        /// バックアップ保存時のフォルダパスとファイル名を、
        /// バックアップファイルパスより分割し、バックアップフォルダパスとバックアップファイル名へ設定（分割）します。
        /// </summary>
        private void SetFolderAndFileNameByFilePath()
        {
            // After Initialize the path is empty, so the folder and name keep their own values.
            if (string.IsNullOrEmpty(this.BackupFilePath))
            {
                return;
            }

            // フォーマットチェック
            if (InvalidPathFormat(this.BackupFilePath))
            {
                // An unparsable path leaves the previous folder and name in place; Backup reports
                // such a path separately with W0027.
                return;
            }

            // Directory（フォルダ）のみの項目の取得
            this.BackupFolderPath = Path.GetDirectoryName(this.BackupFilePath);

            // File名のみの項目の取得
            this.BackupFileName = Path.GetFileName(this.BackupFilePath);
        }

        /// <summary>
        /// ファイルパスのフォルダ部分とファイル名部分を取得できるかを確認し、
        /// パスのフォーマットが無効かどうかを戻り値で返します。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>パスのフォーマットが無効な場合はtrue</returns>
        private bool InvalidPathFormat(string path)
        {
            // Any exception from either call marks the path invalid. A null path is not treated as
            // invalid, because both calls return null for null.
            try
            {
                Path.GetDirectoryName(path);
                Path.GetFileName(path);
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }


        #endregion

    }
}
