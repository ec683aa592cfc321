/*
 * Drives the screen that imports department names and usage purposes from a text file for a chosen
 * range of months. Initialize loads the selectable months from the model on a background worker
 * and presets the start and end of the range. The import command runs as a chain: an optional
 * confirmation for long ranges, then a file dialog, a background check of the file, the user's
 * handling of the check findings, and a background import, each step started from the previous
 * step's completion handler. IsProcessing is set for the whole chain and, together with the
 * selected start index, decides whether the command can run. The back button, its title and the
 * breadcrumb visibility all follow CommonItemStateHolder.LastNavigationSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Livet.Commands;
using System.Windows.Forms;
using System.IO;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Setting;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting
{
    /// <summary>
    /// [BMT010] 部課名・利用用途設定取込画面
    /// </summary>
    public class ImportDepartmentSettingViewModel : BMTViewModel
    {
        #region メンバ変数

        /// <summary>
        /// Built once when the view model is constructed, so the database names, connection strings
        /// and PurposeListItemCount are read at that moment. The same model serves the month
        /// lookup, the file check and the import, and its CheckNGList is read back after the check
        /// worker finishes.
        /// </summary>
        private ImportDepartmentSettingModel _model = new ImportDepartmentSettingModel(
            CommonItemStateHolder.DatabaseNameTranDB1,
            CommonItemStateHolder.DatabaseNameTranDB2,
            CommonItemStateHolder.DatabaseNameTranDB3,
            CommonItemStateHolder.DatabaseNameWorkDb,
            Properties.Settings.Default.MSTDBDBName,
            CommonItemStateHolder.GetTranDB1ConnectionString(),
            Properties.Settings.Default.MSTDBConnectionString,
            CommonItemStateHolder.GetWkDBConnectionString(),
            Properties.Settings.Default.PurposeListItemCount);

        /// <summary>
        /// Set in Import from the chosen file, then read by the check worker, the import worker
        /// and, after a successful import, to remember the file's folder.
        /// </summary>
        private string _filePath;

        #endregion

        #region プロパティ

        /// <summary>
        /// 取込対象期間（開始）リスト
        /// </summary>
        private ObservableCollection<DateTime> _TermStartYearMonthList;

        /// <summary>
        /// 取込対象期間（開始）リスト
        /// </summary>
        public ObservableCollection<DateTime> TermStartYearMonthList
        {
            get { return this._TermStartYearMonthList; }
            set
            {
                if (this._TermStartYearMonthList == value)
                    return;
                this._TermStartYearMonthList = value;
                this.RaisePropertyChanged(() => TermStartYearMonthList);
            }
        }

        private DateTime _TermStartSelectedItem;

        /// <summary>
        /// 取込対象期間（開始）
        /// </summary>
        public DateTime TermStartSelectedItem
        {
            get { return this._TermStartSelectedItem; }
            set
            {
                if (this._TermStartSelectedItem == value)
                    return;
                this._TermStartSelectedItem = value;
                this.RaisePropertyChanged(() => TermStartSelectedItem);
            }
        }

        private int _TermStartSelectedIndex;

        /// <summary>
        /// 取込対象期間（開始）
        /// </summary>
        public int TermStartSelectedIndex 
        {
            get { return this._TermStartSelectedIndex; }
            set
            {
                if (this._TermStartSelectedIndex == value)
                    return;
                this._TermStartSelectedIndex = value;
                this.RaisePropertyChanged(() => TermStartSelectedIndex);

                // 実行ボタンを再評価する
                this.ImportCommand.RaiseCanExecuteChanged();
            }
        }

        private string _TermEndYearMonth;

        /// <summary>
        /// 取込対象期間（終了）（年月）
        /// </summary>
        public string TermEndYearMonth
        {
            get { return this._TermEndYearMonth; }
            set
            {
                if (this._TermEndYearMonth == value)
                    return;
                this._TermEndYearMonth = value;
                this.RaisePropertyChanged(() => TermEndYearMonth);
            }
        }

        /// <summary>
        /// 取込対象期間（終了）
        /// </summary>
        private DateTime _TermEndItem;

        /// <summary>
        /// 取込対象期間（終了）
        /// </summary>
        public DateTime TermEndItem 
        {
            // Set only in the initialize completion handler; Import compares it with the selected
            // start and passes it to the model as the end of the range.
            get { return this._TermEndItem; }
            set
            {
                if (this._TermEndItem == value)
                    return;
                this._TermEndItem = value;
                this.RaisePropertyChanged(() => TermEndItem);
            }
        }

        private bool _IsProcessing;

        /// <summary>
        /// 処理中フラグ
        /// </summary>
        public bool IsProcessing 
        {
            // True from the moment a file is chosen until the check stops the chain or the import
            // finishes, which keeps CanImport false so the chain cannot be started twice.
            get { return this._IsProcessing; }
            set
            {
                if (this._IsProcessing == value)
                    return;
                this._IsProcessing = value;
                this.RaisePropertyChanged(() => IsProcessing);

                // 実行ボタンを再評価する
                this.ImportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 組分け設定画面の表示/非表示
        /// </summary> 
        public Visibility BreadCrumbListVisiblily
        {
            get
            {
                // Evaluated on every read and never announced through PropertyChanged, so the view
                // gets the value LastNavigationSource has when it binds. This and
                // BreadCrumbListFromDepartmentSettingVisiblily always return opposite values, so
                // exactly one breadcrumb list is shown.
                switch (CommonItemStateHolder.LastNavigationSource)
                {
                    // 部課名・利用用途設定タブからの遷移の場合は、非表示
                    case NavigationSource.DepartmentSetting:
                        return Visibility.Hidden;
                    // 上記以外は、表示
                    default:
                        return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 部課名利用用途設定タブの組分け設定画面の表示/非表示
        /// </summary>
        public Visibility BreadCrumbListFromDepartmentSettingVisiblily
        {
            get
            {
                switch (CommonItemStateHolder.LastNavigationSource)
                {
                    // 通常の表示
                    case NavigationSource.DepartmentSetting:
                        return Visibility.Visible;
                    // 上記以外（ホーム画面ボタン推移）は、非表示
                    default:
                        return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// もどるボタンタイトル
        /// </summary>
        public string GoBackButtonTitle
        {
            get
            {
                switch (CommonItemStateHolder.LastNavigationSource)
                {
                    // 部課名利用用途設定タブからの遷移の場合
                    case NavigationSource.DepartmentSetting:
                        return "部課名・利用用途画面に戻る";
                    // 上記以外（ホーム画面ボタン推移）は、ホーム画面に戻る
                    default:
                        return "ホーム画面に戻る";
                }
            }
            // Writes are discarded; the title always comes from the getter.
            set
            {
            }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// 画面レイアウト設定
        /// </summary>
        public void Initialize()
        {
            Logger.Event(GetType());
            Logger.TraceBeginMethod(GetType());
            // Starting at -1 keeps CanImport false until the month list has loaded.
            this.TermStartSelectedIndex = -1;

            // FillYearMonthList runs on a worker thread and reports only a bool through e.Result;
            // the list itself is read from the model in the completion handler on the UI thread.
            var worker = new BackgroundWorker();
            worker.DoWork += InitializeWorker_DoWork;
            worker.RunWorkerCompleted += InitializeWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 画面初期表示時の処理開始
        /// </summary>
        private void InitializeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = this._model.FillYearMonthList();
        }

        /// <summary>
        /// 画面初期表示時の処理完了
        /// </summary>
        private void InitializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure the method returns with TermStartSelectedIndex still at -1, so the import
            // command stays disabled.
            if (!(bool)e.Result)
            {
                MainWindow.ShowProgress(false);
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                return;
            }

            var yearMonthList = this._model.YearMonthList;
            // A null or empty list is replaced by one entry for the first day of the current
            // month, so there is always a month to pick and the command can be enabled.
            if (yearMonthList == null || !yearMonthList.Any())
            {
                yearMonthList = new List<DateTime>();
                DateTime now = DateTime.Now;
                yearMonthList.Add(new DateTime(now.Year, now.Month, 1));
            }

            this.TermStartYearMonthList = new ObservableCollection<DateTime>(yearMonthList);
            // The setter raises CanExecuteChanged, enabling the import when nothing is processing.
            this.TermStartSelectedIndex = 0;
            // The end of the range is the list's first entry rather than a user choice;
            // TermEndYearMonth holds the same month as display text.
            this.TermEndItem = this.TermStartYearMonthList.First();
            this.TermEndYearMonth = string.Format("{0:yyyy年 MM月}" , this.TermEndItem);
            MainWindow.ShowProgress(false);
        }
        #endregion

        #region 実行コマンド
        private ViewModelCommand _ImportCommand;
        public ViewModelCommand ImportCommand
        {
            get
            {
                if (_ImportCommand != null)
                {
                    return _ImportCommand;
                }

                // Created on first read and cached; the index and processing setters reach it
                // through this getter, which creates it if the view has not read it yet.
                return _ImportCommand = new ViewModelCommand(Import, CanImport);
            }
        }

        private bool CanImport()
        {
            return this.TermStartSelectedIndex >= 0 && !this.IsProcessing;
        }

        private void Import()
        {
            // The long-range confirmation appears only when TermEndItem is at least three months
            // after the selected start: with a start on the first of a month and an end exactly
            // three months later, CompareTo returns 0 and the user is asked; two months later it
            // returns a negative value and the import continues without asking.
            Logger.Event(GetType());

            // 取込対象月が3ヶ月以上なら確認する
            if (this.TermEndItem.CompareTo(this.TermStartSelectedItem.AddMonths(3)) >= 0 && BMTMessageBox.Confirm("(C0008)部課名利用用途設定の更新処理に時間が掛かりますが、よろしいですか？") == MessageBoxResult.Cancel)
            {
                return;
            }

            // フォルダ選択
            var folderPath = Properties.Settings.Default.SelectedDepartmentSettingFolderPath;
            // The dialog opens in the folder remembered from the last successful import when it
            // still exists, otherwise in the default folder.
            var ofDialog = new OpenFileDialog
            {
                Title = "インポートする部課名／利用用途設定データを選択してください。",
                InitialDirectory = (Directory.Exists(folderPath)) ? folderPath : DepartmentSettingCommon.GetDefaultFolderPath(),
                Filter = "部課名・利用用途インポートファイル|*" + ".txt",
                DefaultExt = ".txt",
                RestoreDirectory = true
            };

            // キャンセル押下
            if (ofDialog.ShowDialog() == DialogResult.Cancel)
            {
                BMTMessageBox.Information("(I0004)部課名利用用途データのインポートをキャンセルしました。");
                return;
            }

            // 選択されたファイルパス取得
            this._filePath = ofDialog.FileName;
            // Before the check starts, IsProcessing disables the command, navigation is blocked
            // and progress is shown, so the screen can be neither left nor re-run while the file
            // is checked.
            var worker = new BackgroundWorker();
            worker.DoWork += CheckWorker_DoWork;
            worker.RunWorkerCompleted += CheckWorker_RunWorkerCompleted;

            this.IsProcessing = true;
            CommonItemStateHolder.IsNavigateAvailable = false;
            MainWindow.ShowProgress(true);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 入力値チェック処理開始
        /// </summary>
        private void CheckWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Check returns a CheckResult; any findings are left in the model's CheckNGList for
            // the completion handler.
            e.Result = this._model.Check(_filePath);
        }

        // <summary>
        /// 入力値チェック処理完了
        /// </summary>
        private void CheckWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Progress is hidden before any message box appears and shown again only if the import
            // goes ahead.
            var result = (ImportDepartmentSettingModel.CheckResult)e.Result;
            MainWindow.ShowProgress(false);

            var isExecute = true;
            switch (result)
            {
                case ImportDepartmentSettingModel.CheckResult.CheckNG:
                    bool isCanceled = false;
                    // Findings are handled in list order. A Confirm item is shown only while
                    // isExecute is still true, so after a cancel or an Error item, later
                    // confirmations are skipped; Error items are always shown and stop the import.
                    // With Confirm, Error, Confirm and OK pressed on the first, the error is
                    // shown, the last confirmation is skipped, nothing is imported and no W0004
                    // notice appears, because only a cancelled confirmation sets isCanceled.
                    this._model.CheckNGList.ForEach((item) =>
                        {
                            switch (item.Type)
                            {
                                case ImportDepartmentSettingModel.CheckType.Confirm:
                                    if (isExecute && BMTMessageBox.Confirm(item.Message) == MessageBoxResult.Cancel)
                                    {
                                        isExecute = false;
                                        isCanceled = true;
                                    }
                                    break;
                                case ImportDepartmentSettingModel.CheckType.Error:
                                    BMTMessageBox.Error(item.Message);
                                    isExecute = false;
                                    break;
                            }
                        });

                    if (isCanceled)
                    {
                        BMTMessageBox.Exclamentation("(W0004)処理を中断しました。");
                    }

                    break;
                // Error never reaches CheckNGList handling and always stops the import.
                case ImportDepartmentSettingModel.CheckResult.Error:
                    // エラー発生なので処理終了
                    isExecute = false;
                    BMTMessageBox.Error("(E0021)データ入力処理に失敗しました。");
                    break;
                case ImportDepartmentSettingModel.CheckResult.CheckOK:
                    break;
            }

            // True for CheckOK, or for CheckNG when every shown confirmation was accepted and no
            // Error item appeared.
            if (isExecute)
            {
                var worker = new BackgroundWorker();
                worker.DoWork += ImportWorker_DoWork;
                worker.RunWorkerCompleted += ImportWorker_RunWorkerCompleted;
                // 移動禁止に設定
                CommonItemStateHolder.IsNavigateAvailable = false;
                MainWindow.ShowProgress(true);
                worker.RunWorkerAsync();
            }
            else
            {
                // Clearing IsProcessing here re-enables the import command.
                this.IsProcessing = false;
            }
        }

        /// <summary>
        /// データ取込処理開始
        /// </summary>
        private void ImportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // TermStartSelectedItem and TermEndItem are read when the worker runs.
            e.Result = this._model.Import(_filePath, TermStartSelectedItem, TermEndItem);
        }

        /// <summary>
        /// データ取込処理完了
        /// </summary>
        private void ImportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (bool)e.Result;

            // Cleared on both outcomes, so the import can be run again after a failure.
            this.IsProcessing = false;
            MainWindow.ShowProgress(false);

            if (result)
            {
                BMTMessageBox.Information("(I0005)部課データの入力処理を終了しました。");
                // Only a successful import remembers the file's folder, which the next file dialog
                // opens in.
                Properties.Settings.Default.SelectedDepartmentSettingFolderPath = System.IO.Path.GetDirectoryName(_filePath);
                Properties.Settings.Default.Save();
            }
            else
            {
                BMTMessageBox.Error("(E0021)データ入力処理に失敗しました。");
            }
        }
        #endregion

        #region もどるボタンコマンド
        private ViewModelCommand _GoBackCommand;
        public ViewModelCommand GoBackCommand
        {
            get
            {
                if (_GoBackCommand != null)
                {
                    return _GoBackCommand;
                }

                return _GoBackCommand = new ViewModelCommand(GoBack);
            }
        }

        private void GoBack()
        {
            // Returns to the screen this one was reached from, matching the choice shown by the
            // title and the breadcrumbs.
            switch (CommonItemStateHolder.LastNavigationSource)
            {
                // 部課名・利用用途設定タブからの遷移の場合
                case NavigationSource.DepartmentSetting:
                    SettingTabNavigationCommands.DepartmentSetting.Execute(null);
                    break;
                // 上記以外（ホーム画面ボタン推移）
                default:
                    BMTCommands.GoHome.Execute(null);
                    break;
            }
        }

        #endregion
    }
}
