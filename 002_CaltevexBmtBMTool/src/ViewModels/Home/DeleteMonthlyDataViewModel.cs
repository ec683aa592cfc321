/*
 * Lets the user pick a year-month and delete that month's data, running each database step on a
 * BackgroundWorker so the screen stays responsive. Initialize loads the month list. Delete asks
 * for confirmation and then runs the deletion. On success its completion handler sets a
 * data-update flag and starts a database shrink, and the shrink's handler reloads the month list
 * and resets the selection. Changes to IsProcessing, DeleteTargetSelectedIndex and the list all
 * re-query CanDelete, so the button is enabled only when a month is selected and no worker is
 * running.
 */
using Livet;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Constants;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Home;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    /// <summary>
    /// データ削除画面ViewModel
    /// </summary>
    public class DeleteMonthlyDataViewModel : BMTViewModel
    {
        #region フィールド

        /// <summary>
        /// 削除対象年月リスト
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<DateTime> _DeleteTargetYearMonthList;

        /// <summary>
        /// 削除対象年月選択値
        /// </summary>
        private DateTime _DeleteTargetSelectedItem;

        /// <summary>
        /// 削除対象年月選択インデックス
        /// </summary>
        private int _DeleteTargetSelectedIndex;

        /// <summary>
        /// バックグラウンド処理実行中フラグ
        /// </summary>
        private bool _IsProcessing;

        /// <summary>
        /// 削除実行コマンド
        /// </summary>
        private ViewModelCommand _DeleteCommand;

        #endregion

        #region プロパティ

        /// <summary>
        /// 削除対象年月リスト
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DateTime> DeleteTargetYearMonthList
        {
            get { return _DeleteTargetYearMonthList; }
            set
            {
                // The comparison is by reference, so assigning a new collection with the same
                // months still raises the change and refreshes the bound list; assigning the same
                // instance does nothing.
                if (Object.ReferenceEquals(_DeleteTargetYearMonthList, value))
                {
                    return;
                }

                _DeleteTargetYearMonthList = value;
                this.RaisePropertyChanged("DeleteTargetYearMonthList");

                // The list setter also re-queries CanDelete. The DeleteCommand getter creates the
                // command on first use, so this call works even before the command has been bound.
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 削除対象年月選択値
        /// </summary>
        public DateTime DeleteTargetSelectedItem
        {
            get { return _DeleteTargetSelectedItem; }
            set
            {
                if (_DeleteTargetSelectedItem == value)
                {
                    return;
                }
                _DeleteTargetSelectedItem = value;
                this.RaisePropertyChanged("DeleteTargetSelectedItem");
            }
        }

        /// <summary>
        /// 削除対象年月選択インデックス
        /// </summary>
        public int DeleteTargetSelectedIndex
        {
            get { return _DeleteTargetSelectedIndex; }
            set
            {
                if (_DeleteTargetSelectedIndex == value)
                {
                    return;
                }

                // The index drives CanDelete: -1 means nothing is selected and disables the
                // command, while any value of 0 or above enables it when no work is running.
                _DeleteTargetSelectedIndex = value;
                this.RaisePropertyChanged("DeleteTargetSelectedIndex");

                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// バックグラウンド処理実行中フラグ
        /// </summary>
        public bool IsProcessing
        {
            get { return _IsProcessing; }
            set
            {
                if (_IsProcessing == value)
                {
                    return;
                }

                // Set true before a worker starts and false on each completion path, so the
                // command stays disabled across the whole delete-then-shrink chain.
                _IsProcessing = value;
                this.RaisePropertyChanged("IsProcessing");

                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region コマンド

        #region 初期化処理

        /// <summary> モデル </summary>
        private DeleteMonthlyDataModel _model = new DeleteMonthlyDataModel(
            CommonItemStateHolder.GetTranDB1ConnectionString()
            , CommonItemStateHolder.DatabaseNameTranDB1
            , CommonItemStateHolder.DatabaseNameTranDB2
            , CommonItemStateHolder.DatabaseNameTranDB3
            , Settings.Default.TRANOUTDB1DBName
            , Settings.Default.TRANOUTDB2DBName
            , Settings.Default.TRANOUTDB3DBName);

        /// <summary>
        /// 画面初期化メソッド
        /// </summary>
        public void Initialize()
        {
            //ログ出力
            Caltevex.Bmt.BMTool.Utility.Logger.Event(this.GetType());
            Caltevex.Bmt.BMTool.Utility.Logger.TraceBeginMethod(this.GetType());

            // Starting at -1 keeps the delete command disabled until the month list has loaded and
            // an entry is selected.
            DeleteTargetSelectedIndex = -1;

            //  初期化
            //BackgroundWorker初期化
            var initializeWorker = new System.ComponentModel.BackgroundWorker();
            // DoWork runs on a pool thread and only fetches data. The completed handler, raised on
            // the thread that started the worker, is where the bound properties are touched.
            initializeWorker.DoWork += InitializeWorker_DoWork;
            initializeWorker.RunWorkerCompleted += InitializeWorker_RunWorkerCompleted;

            //非同期処理起動
            initializeWorker.RunWorkerAsync();

            Caltevex.Bmt.BMTool.Utility.Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// 初期化処理Worker処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitializeWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //年月リスト取得
            e.Result = _model.FillYearMonthList();
        }

        /// <summary>
        /// 初期化処理Worker処理終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // データベースのレスポンス応答処理
            if (!(bool)e.Result)
            {
                // When FillYearMonthList returns false, the list is left unset and the index stays
                // -1, so deletion remains unavailable.
                MainWindow.ShowProgress(false);
                BMTMessageBox.Error(BMTMessages.Error.E0002);
                return;
            }
            //対象年月一覧に格納
            DeleteTargetYearMonthList = new System.Collections.ObjectModel.ObservableCollection<DateTime>(_model.YearMonthList);
            // ViewModelのコンボボックス初期選択値設定
            this.InitializeSelectedYearMonth();

            MainWindow.ShowProgress(false);

            // 削除対象データ無のご通知
            if (DeleteTargetYearMonthList == null || !DeleteTargetYearMonthList.Any())
            {
                // An empty list after a successful load is not treated as an error; the user only
                // gets a warning that there is nothing to delete.
                BMTMessageBox.Exclamentation(BMTMessages.Exclamentation.W0016);
            }
        }

        /// <summary>
        /// コンボボックスの初期選択値を設定します。
        /// </summary>
        private void InitializeSelectedYearMonth()
        {
            // With at least one month, the first entry is selected, which enables the command.
            // Only the index is set in this branch, not DeleteTargetSelectedItem.
            if (this.DeleteTargetYearMonthList != null && this.DeleteTargetYearMonthList.Any())
            {
                this.DeleteTargetSelectedIndex = 0;
            }
            else
            {
                // With no months, the selected value goes back to DateTime's default.
                this.DeleteTargetSelectedItem = default(DateTime);
            }
        }

        #endregion

        #region 削除

        /// <summary> 削除実行コマンド </summary>
        public ViewModelCommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Lazy creation ties the command to Delete and CanDelete. Every
                    // RaiseCanExecuteChanged call in the setters goes through this getter.
                    _DeleteCommand = new ViewModelCommand(Delete, CanDelete);
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// 実行可能判定処理
        /// </summary>
        /// <returns>実行可能かどうか</returns>
        private bool CanDelete()
        {
            // Example: index 2 with IsProcessing false gives true; index -1, or any index while a
            // worker is running, gives false.
            return (this.DeleteTargetSelectedIndex >= 0) && (!this.IsProcessing);
        }

        /// <summary>
        /// 実行処理
        /// </summary>
        private void Delete()
        {
            //ログ出力
            Caltevex.Bmt.BMTool.Utility.Logger.Event(this.GetType());

            //確認メッセージ
            if (BMTMessageBox.Confirm(BMTMessages.Confirmation.C0012, this.DeleteTargetSelectedItem.ToString("yyyy年MM月")) == System.Windows.MessageBoxResult.OK)
            {
                // Reached only when the user answers OK to the confirmation. The confirmation text
                // shows the selected month as a four-digit year and a two-digit month with 年 and 月
                // suffixes.
                var deleteWorker = new System.ComponentModel.BackgroundWorker();
                deleteWorker.DoWork += (sender, args) =>
                {
                    // The selected month is read inside the worker when it runs. The model
                    // receives it as a year-month string from the ToYearMonthString extension.
                    args.Result = _model.Delete(this.DeleteTargetSelectedItem.ToYearMonthString()); //データ削除を実施し、結果を取得する
                };
                deleteWorker.RunWorkerCompleted += this.DeleteWorker_RunWorkerCompleted;

                // These steps run before RunWorkerAsync so the command is disabled and navigation
                // is blocked before the deletion can start.
                this.IsProcessing = true;
                CommonItemStateHolder.IsNavigateAvailable = false;
                MainWindow.ShowProgress(true);
                deleteWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 削除処理Worker処理終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Success continues in two further steps: the flag update runs here synchronously,
            // then the shrink runs on its own worker.
            if ((bool)e.Result)
            {  //データベース削除処理成功

                //データ更新フラグON
                if (this._model.UpdateSystemManagementsDataUpdateFlg())
                {
                    //データベースの圧縮処理を開始
                    var shrinkWorker = new System.ComponentModel.BackgroundWorker();
                    shrinkWorker.DoWork += ShrinkWorker_DoWork;
                    shrinkWorker.RunWorkerCompleted += ShrinkWorker_RunWorkerCompleted;

                    // IsProcessing is already true from Delete; setting it again keeps the command
                    // disabled until the shrink finishes.
                    this.IsProcessing = true;
                    MainWindow.ShowProgress(true);
                    shrinkWorker.RunWorkerAsync();
                    
                }
                else
                {
                    // The deletion succeeded but the flag update failed, so processing ends with
                    // error E0024 and no shrink is attempted.
                    IsProcessing = false;
                    MainWindow.ShowProgress(false);
                    BMTMessageBox.Error(BMTMessages.Error.E0024);
                }
            }
            else
            {  //データベース削除処理失敗

                // The deletion failed, so work ends without touching the flag, the shrink or the
                // month list.
                this.IsProcessing = false;
                MainWindow.ShowProgress(false);
                BMTMessageBox.Error(BMTMessages.Error.E0023);
            }

        }

        /// <summary>
        /// データベースの圧縮処理Worker処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShrinkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //データベースの圧縮を実行する
            e.Result = _model.ShrinkDatabase();
        }

        /// <summary>
        /// 削除処理Worker処理終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShrinkWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //逐次化して、年月リスト再取得
            bool fillYearMonthListResult = _model.FillYearMonthList();

            // The month list has already been reloaded synchronously above, before IsProcessing is
            // cleared, so the command cannot be re-enabled while the refresh is still running.
            this.IsProcessing = false;
            MainWindow.ShowProgress(false);

            //削除完了メッセージを表示します。
            BMTMessageBox.Information(BMTMessages.Information.I0008);

            // The completion message comes first because the deletion itself succeeded; a shrink
            // failure only adds error E0008 afterwards.
            if (!(bool)e.Result)
            { //圧縮失敗
                BMTMessageBox.Error(BMTMessages.Error.E0008);
            }

            // If the reload fails, an empty collection replaces the list, so the deleted month can
            // no longer be chosen.
            if (fillYearMonthListResult)
            {
                //年月リスト取得OK
                DeleteTargetYearMonthList = new System.Collections.ObjectModel.ObservableCollection<DateTime>(_model.YearMonthList);
            }
            else
            {
                //年月リスト取得NG
                BMTMessageBox.Error(BMTMessages.Error.E0002);

                //空のリストを設定
                DeleteTargetYearMonthList = new System.Collections.ObjectModel.ObservableCollection<DateTime>();
            }

            // ViewModelのコンボボックス初期選択値設定
            this.InitializeSelectedYearMonth();
        }

        #endregion

        #endregion
    }
}
