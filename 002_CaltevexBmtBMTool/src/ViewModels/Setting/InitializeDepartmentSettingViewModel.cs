/*
 * Drives the screen that resets department-level usage purpose settings for a range of months.
 * Initialize creates the model and loads the available months on a background worker; the
 * completion handler fills the start list, picks the displayed end month and marks the screen
 * initialized. The command asks for confirmation, then runs the model's reset on another worker
 * from the selected start month to CommonItemStateHolder.NewestYearMonth. isInitialized and
 * _YearMonthList together decide whether the command may run, so it stays disabled until the load
 * has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using System.Windows;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.Model.Model.Setting;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting
{
    /// <summary>
    /// [BMT012] 部課別利用用途設定初期化画面
    /// </summary>
    public class InitializeDepartmentSettingViewModel : Livet.ViewModel
    {
        /// <summary>
        /// 部課別利用用途設定初期化モデル
        /// </summary>
        private InitializeDepartmentSettingModel _model;

        #region メンバデータ
        /// <summary>
        /// 年月リスト
        /// </summary>
        private List<DateTime> _YearMonthList;

        #endregion

        #region ビューデータ

        /// <summary>
        /// 集計期間開始リスト
        /// </summary>
        private ObservableCollection<DateTime> _TermStartYearMonthList;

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

        /// <summary>
        /// 集計開始期間
        /// </summary>
        private DateTime _termStartSelectedItem;
        public DateTime TermStartSelectedItem
        {
            get { return this._termStartSelectedItem; }
            set
            {
                if (this._termStartSelectedItem == value)
                    return;
                this._termStartSelectedItem = value;
                this.RaisePropertyChanged(() => TermStartSelectedItem);
            }
        }
        
        /// <summary>
        /// 集計期間(開始)選択年月インデックス
        /// </summary>
        private int _TermStartSelectedIndex;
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
                this._InitializeDepartmentAndPurposeSettingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 集計期間(開始)入力エラーメッセージ
        /// </summary>
        private string _TermStartErrorMessage;
        public string TermStartErrorMessage 
        {
            get { return this._TermStartErrorMessage; }
            set
            {
                if (this._TermStartErrorMessage == value)
                    return;
                this._TermStartErrorMessage = value;
                this.RaisePropertyChanged(() => TermStartErrorMessage);
            }
        }
        /// <summary>
        /// 集計期間(終了)
        /// </summary>
        private DateTime _TermEndYearMonth;
        public DateTime TermEndYearMonth {
            // Display only: the command does not read it and passes NewestYearMonth as the end
            // instead.
            get { return this._TermEndYearMonth; }
            set
            {
                if (this._TermEndYearMonth == value)
                    return;
                this._TermEndYearMonth = value;
                this.RaisePropertyChanged(() => TermEndYearMonth);
            }
        }

        #endregion

        #region コマンド

        /// <summary>
        /// Created on first read of InitializeDepartmentAndPurposeSettingCommand; the
        /// TermStartSelectedIndex setter calls RaiseCanExecuteChanged on this field directly.
        /// </summary>
        private Livet.Commands.ViewModelCommand _InitializeDepartmentAndPurposeSettingCommand;

        /// <summary>
        /// 部課別利用用途設定初期化コマンド
        /// </summary>
        public Livet.Commands.ViewModelCommand InitializeDepartmentAndPurposeSettingCommand
        {
            get
            {
                if (_InitializeDepartmentAndPurposeSettingCommand != null)
                {
                    return _InitializeDepartmentAndPurposeSettingCommand;
                }

                return _InitializeDepartmentAndPurposeSettingCommand = new Livet.Commands.ViewModelCommand(InitializeDepartmentAndPurposeSetting, CanInitializeDepartmentAndPurposeSetting);
            }
        }

        /// <summary>
        /// 部課別利用用途設定初期化コマンド可否
        /// </summary>
        /// <returns>コマンドが実行できる場合は true、それ以外の場合は false</returns>
        /// <remarks>
        /// コマンドが実行不可の場合<br/>
        /// ・集計対象期間が取得できなかった<br/>
        /// ・集計対象期間(開始)が未選択
        /// </remarks>
        public bool CanInitializeDepartmentAndPurposeSetting()
        {
            // isInitialized is checked first so _YearMonthList, which has no value before the load
            // finishes, is not read early. After loading, an empty list (also set on a database
            // error) or no selected start keeps the command disabled.
            return isInitialized && _YearMonthList.Any() && !(TermStartSelectedIndex < 0);
        }

        /// <summary>
        /// 部課別利用用途設定初期化コマンド実行
        /// </summary>
        public void InitializeDepartmentAndPurposeSetting()
        {
            // Progress is shown before the confirmation and hidden again on Cancel; on OK it stays
            // up until worker_RunWorkerCompleted.
            MainWindow.ShowProgress(true);

            DateTime fromYearMonth = TermStartSelectedItem;
            // The end of the range is always the newest year month held in CommonItemStateHolder,
            // converted from its string form, not the TermEndYearMonth shown.
            DateTime toYearMonth = StringExtension.YearMonthToDateTime(CommonItemStateHolder.NewestYearMonth);

            // 初期化実行確認
            if (BMTMessageBox.Confirm("(C0017){0:yyyy年MM月}～{1:yyyy年MM月}の部課別利用用途設定の初期化します。\nよろしいですか？",
                fromYearMonth, toYearMonth) == MessageBoxResult.Cancel)
            {
                MainWindow.ShowProgress(false);
                return;
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object sender, DoWorkEventArgs args) =>
            {
                // The worker reads TermStartSelectedItem and NewestYearMonth again when it runs,
                // instead of reusing the values shown in the confirmation.
                args.Result = this._model.InitializeDepartmentAndPurposeSetting(TermStartSelectedItem,
                    StringExtension.YearMonthToDateTime(CommonItemStateHolder.NewestYearMonth));
            };
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 部課別利用用途設定初期化処理完了
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントデータ</param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result is the bool returned by the model; the message is shown before progress is
            // hidden.
            if ((bool)e.Result)
            {
                BMTMessageBox.Information("(I0012)指定期間の部課別利用用途設定を初期化しました。");
            }
            else
            {
                BMTMessageBox.Error("(E0032)指定期間の部課別利用用途設定の初期化に失敗しました。");
            }

            MainWindow.ShowProgress(false);
        }
        #endregion

        #region 初期化

        /// <summary>
        /// 画面初期化処理
        /// </summary>
        public void Initialize()
        {
            // The model exists only after Initialize; CanInitializeDepartmentAndPurposeSetting
            // returns false until the completion handler sets isInitialized.
            this._model = new InitializeDepartmentSettingModel(
                CommonItemStateHolder.GetTranDB1ConnectionString(), 
                CommonItemStateHolder.GetWkDBConnectionString());

            // On completion, initializeWorker_RunWorkerCompleted reads the loaded months back from
            // the model.
            BackgroundWorker yearMonthFillWorker = new BackgroundWorker();

            yearMonthFillWorker.DoWork += (object sender, DoWorkEventArgs args) =>
            {
                args.Result = _model.FillYearMonthList();
            };

            yearMonthFillWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(initializeWorker_RunWorkerCompleted);

            yearMonthFillWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 画面初期化処理完了
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントデータ</param>
        private void initializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (bool)e.Result;
            // Set on both outcomes. On failure _YearMonthList becomes an empty list, so the
            // can-execute check reads it without error and returns false.
            isInitialized = true;

            if (!result)
            {
                _YearMonthList = new List<DateTime>();
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                InitializeDepartmentAndPurposeSettingCommand.RaiseCanExecuteChanged();
                return;
            }

            _YearMonthList = _model.YearMonthList;

            TermStartYearMonthList = new ObservableCollection<DateTime>(_YearMonthList);
            // Index 0 is selected even when the list is empty; the command then stays disabled
            // because _YearMonthList has no entries.
            TermStartSelectedIndex = 0;

            if (!TermStartYearMonthList.Any())
            {
                BMTMessageBox.Information("(I0014)初期化対象となるデータがありません。");
                // With no months to reset, the displayed end falls back to the newest year month;
                // otherwise it is the latest month in the list.
                TermEndYearMonth = StringExtension.YearMonthToDateTime(CommonItemStateHolder.NewestYearMonth);
            }
            else
            {
                TermEndYearMonth = _YearMonthList.Max();
            }

            // Needed because isInitialized and _YearMonthList change without raising any
            // notification of their own.
            InitializeDepartmentAndPurposeSettingCommand.RaiseCanExecuteChanged();
            MainWindow.ShowProgress(false);
        }
        #endregion

        /// <summary>
        /// 画面初期化が完了したか
        /// </summary>
        private bool isInitialized = false;
    }
}
