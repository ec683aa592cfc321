/*
 * Backs the page where a term start, a term end and a base year-month are picked before moving on
 * to department settings. Initialize loads the available year-months on a BackgroundWorker through
 * ChooseYearMonthModel. The completion handler fills three separate lists, selects index 0 in
 * each, and only then sets isChooseAvailable, which is what enables ChoosedCommand. Running the
 * command validates the three selections with HasError, recording messages in the base-class error
 * store and the per-field message properties. On success it copies the selections to
 * DepartmentSettingViewModel's static properties and executes the department settings navigation
 * command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Livet.Commands;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Setting;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting
{
    /// <summary>
    /// 年月振分処理ページビューモデル
    /// </summary>
    public class ChooseYearMonthViewModel : BMTViewModel
    {
        #region コマンド・ビュー更新通知プロパティ

        //画面遷移の正当性検証用
        private bool isChooseAvailable = false;

        #region Termメッセージ

        /// <summary>
        /// Written only by HasError, when the end year-month is earlier than the start.
        /// </summary>
        private string _TermErrorMessage;

        public string TermErrorMessage
        {
            get { return _TermErrorMessage; }
            set
            {
                if (_TermErrorMessage == value)
                    return;
                _TermErrorMessage = value;
                this.RaisePropertyChanged();
            }

        }

        #endregion

        #region TermStartYearMonthList

        /// <summary>
        /// Year-months from the last successful load; the three selectable lists are built as
        /// separate copies of it.
        /// </summary>
        private List<DateTime> _YearMonthList;

        private ObservableCollection<DateTime> _TermStartYearMonthList;

        public ObservableCollection<DateTime> TermStartYearMonthList
        {
            get { return _TermStartYearMonthList; }
            set
            {
                if (_TermStartYearMonthList == value)
                    return;
                _TermStartYearMonthList = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// DateTime.MinValue, the default until something is selected, is what HasError treats as
        /// unselected.
        /// </summary>
        private DateTime _termStartSelectedItem;

        public DateTime TermStartSelectedItem
        {
            get
            {
                return _termStartSelectedItem;
            }
            set
            {
                if (_termStartSelectedItem == value)
                    return;
                _termStartSelectedItem = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region TermStartSelectedIndex

        /// <summary>
        /// Set to 0 after a successful load, which is the first entry of TermStartYearMonthList.
        /// </summary>
        private int _TermStartSelectedIndex;

        public int TermStartSelectedIndex
        {
            get { return _TermStartSelectedIndex; }
            set
            {
                if (_TermStartSelectedIndex == value)
                    return;
                _TermStartSelectedIndex = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region TermStartErrorMessage

        /// <summary>
        /// Holds E0013 prefixed with an asterisk while the start is unselected, or an empty string
        /// once it is valid.
        /// </summary>
        private string _TermStartErrorMessage;

        public string TermStartErrorMessage
        {
            get { return _TermStartErrorMessage; }
            set
            {
                if (_TermStartErrorMessage == value)
                    return;
                _TermStartErrorMessage = value;
                this.RaisePropertyChanged();
            }

        }

        #endregion

        #region TermEndYearMonthList

        private ObservableCollection<DateTime> _TermEndYearMonthList;

        public ObservableCollection<DateTime> TermEndYearMonthList
        {
            get { return _TermEndYearMonthList; }
            set
            {
                if (_TermEndYearMonthList == value)
                    return;
                _TermEndYearMonthList = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Compared with TermStartSelectedItem in HasError and must not be earlier than it.
        /// </summary>
        private DateTime _termEndSelectedItem;

        public DateTime TermEndSelectedItem
        {
            get
            {
                return _termEndSelectedItem;
            }
            set
            {
                if (_termEndSelectedItem == value)
                    return;
                _termEndSelectedItem = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region TermEndSelectedIndex

        private int _TermEndSelectedIndex;

        public int TermEndSelectedIndex
        {
            get { return _TermEndSelectedIndex; }
            set
            {
                if (_TermEndSelectedIndex == value)
                    return;
                _TermEndSelectedIndex = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region TermEndErrorMessage

        private string _TermEndErrorMessage;

        public string TermEndErrorMessage
        {
            get { return _TermEndErrorMessage; }
            set
            {
                if (_TermEndErrorMessage == value)
                    return;
                _TermEndErrorMessage = value;
                this.RaisePropertyChanged();
            }

        }

        #endregion

        #region BaseYearMonthList

        private ObservableCollection<DateTime> _BaseYearMonthList;

        public ObservableCollection<DateTime> BaseYearMonthList
        {
            get { return _BaseYearMonthList; }
            set
            {
                if (_BaseYearMonthList == value)
                    return;
                _BaseYearMonthList = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Checked only for being selected; it has no ordering rule against the term.
        /// </summary>
        private DateTime _baseYearMonthSelectedItem;

        public DateTime BaseYearMonthSelectedItem
        {
            get
            {
                return _baseYearMonthSelectedItem;
            }
            set
            {
                if (_baseYearMonthSelectedItem == value)
                    return;
                _baseYearMonthSelectedItem = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region BaseYearMonthSelectedIndex

        private int _BaseYearMonthSelectedIndex;

        public int BaseYearMonthSelectedIndex
        {
            get { return _BaseYearMonthSelectedIndex; }
            set
            {
                if (_BaseYearMonthSelectedIndex == value)
                    return;
                _BaseYearMonthSelectedIndex = value;
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region BaseYearMonthErrorMessage

        private string _BaseYearMonthErrorMessage;

        public string BaseYearMonthErrorMessage
        {
            get { return _BaseYearMonthErrorMessage; }
            set
            {
                if (_BaseYearMonthErrorMessage == value)
                    return;
                _BaseYearMonthErrorMessage = value;
                this.RaisePropertyChanged();
            }

        }

        #endregion

        #region ChoosedCommand

        private ViewModelCommand _ChoosedCommand;

        public ViewModelCommand ChoosedCommand
        {
            get
            {
                // Created on first access with CanChoosed as its guard. The load completion
                // handler calls RaiseCanExecuteChanged on it after deciding isChooseAvailable.
                return _ChoosedCommand ?? (_ChoosedCommand = new ViewModelCommand(TermAndBaseYearMonthChoosed, CanChoosed));
            }
        }

        /// <summary>
        /// Error-store keys, spelled the same as the bound property names, so the IDataErrorInfo
        /// indexer answers for the names WPF asks about.
        /// </summary>
        private class Properties
        {
            public const string TermStartSelectedItem = "TermStartSelectedItem";
            public const string TermEndSelectedItem = "TermEndSelectedItem";
            public const string BaseYearMonthSelectedItem = "BaseYearMonthSelectedItem";
        }
        
        /// <summary>
        /// Allows the command only after a successful year-month load; a failed or empty load
        /// leaves isChooseAvailable false.
        /// </summary>
        private bool CanChoosed()
        {
            if (isChooseAvailable)
            {
                var tempTermStartItem = TermStartSelectedItem;
                var tempTermEndItem = TermEndSelectedItem;
                var tempBaseYearMonth = BaseYearMonthSelectedItem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 年月を確定して締機関ごとの設定画面へ移動する。
        /// </summary>
        ///
        private void TermAndBaseYearMonthChoosed()
        {
            Logger.TraceBeginMethod(GetType());

            //NOTE:最終Validate
            if (HasError())
            {
                // Stays on this page when any check fails; HasError has already set the messages
                // to show.
                Logger.TraceEndMethod(GetType());
                return;
            }
            // 締機関設定画面へ移動する
            DepartmentSettingViewModel.TermStartYearMonth = TermStartSelectedItem;
            DepartmentSettingViewModel.TermEndYearMonth = TermEndSelectedItem;
            DepartmentSettingViewModel.BaseYearMonth = BaseYearMonthSelectedItem;
            // The three values are stored on DepartmentSettingViewModel's static properties first,
            // so they are already set when the navigation command executes.
            SettingTabNavigationCommands.DepartmentSetting.Execute(null);

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// 年月プロパティに対して「未選択」の検証を行う
        /// </summary>
        /// <returns></returns>
        private bool HasError()
        {
            // Accumulates across all checks, so every field's message is refreshed in one pass
            // instead of stopping at the first failure.
            bool hasError = false;
            // TermStartSelectedItem未選択
            if (TermStartSelectedItem == DateTime.MinValue)
            {
                // An unselected field gets E0013 both in the error store, for the binding's error
                // state, and in its own message property, for display.
                var errorMessage = "(E0013)年月を選択してください。";
                AddError(Properties.TermStartSelectedItem, errorMessage);
                TermStartErrorMessage = $@"*{errorMessage}";
                hasError = true;
            }
            else
            {
                var errorMessage = "(E0013)年月を選択してください。";
                // Clears only the E0013 entry; a range error stored under the same key is handled
                // by the check below.
                RemoveError(Properties.TermStartSelectedItem, errorMessage);
                TermStartErrorMessage = string.Empty;
            }
            // TermEndSelectedItem未選択
            if (TermEndSelectedItem == DateTime.MinValue)
            {
                var errorMessage = "(E0013)年月を選択してください。";
                AddError(Properties.TermEndSelectedItem, errorMessage);
                TermEndErrorMessage = $@"*{errorMessage}";
                hasError = true;
            }
            else
            {
                var errorMessage = "(E0013)年月を選択してください。";
                RemoveError(Properties.TermEndSelectedItem, errorMessage);
                TermEndErrorMessage = string.Empty;
            }

            // TermStartSelectedItem、TermEndSelectedItemが選択済み
            if (!hasError)
            {
                // Runs only when both term ends are selected. Example: a start of 2021-04 with an
                // end of 2021-03 fails, while equal months pass because the test is strictly
                // less-than.
                if (TermEndSelectedItem < TermStartSelectedItem)
                {
                    var errorMessage = "(E0014)設定開始年月より終了年月のほうが過去日を指定されています。";
                    // The range error is recorded under both keys so both fields are flagged, yet
                    // UpdateErrorItems lists the message once because it leads both lists.
                    AddError(Properties.TermStartSelectedItem, errorMessage);
                    AddError(Properties.TermEndSelectedItem, errorMessage);
                    TermErrorMessage = $@"*{errorMessage}";
                    hasError = true;
                }
                else
                {
                    var errorMessage = "(E0014)設定開始年月より終了年月のほうが過去日を指定されています。";
                    RemoveError(Properties.TermStartSelectedItem, errorMessage);
                    RemoveError(Properties.TermEndSelectedItem, errorMessage);
                    TermStartErrorMessage = string.Empty;
                    TermEndErrorMessage = string.Empty;
                }
            }
            // BaseYearMonthSelectedItem未選択
            if (BaseYearMonthSelectedItem == DateTime.MinValue)
            {
                // The base year-month is checked even when the term checks failed, so its message
                // is refreshed in the same pass.
                var errorMessage = "(E0013)年月を選択してください。";
                AddError(Properties.BaseYearMonthSelectedItem, errorMessage);
                BaseYearMonthErrorMessage = $@"*{errorMessage}";
                hasError = true;
            }
            else
            {
                var errorMessage = "(E0013)年月を選択してください。";
                RemoveError(Properties.BaseYearMonthSelectedItem, errorMessage);
                BaseYearMonthErrorMessage = string.Empty;
            }

            return hasError;
        }
        #endregion

        #endregion

        #region DB操作

        /// <summary>
        /// Built when the view model is constructed, from one connection string read from
        /// CommonItemStateHolder and two from the application settings.
        /// </summary>
        ChooseYearMonthModel _model = new ChooseYearMonthModel(CommonItemStateHolder.GetTranDB1ConnectionString(),
            Settings.Default.MSTDBConnectionString, Settings.Default.WKDBConnectionString);

        /// <summary>
        /// ページ初期化
        /// 年月プロパティを取得及び選択リストを表示する
        /// </summary>
        public void Initialize()
        {
            Logger.TraceBeginMethod(GetType());
            //DBアクセスには時間がかかるため、別スレッドで処理を分ける。
            var yearMonthListWorker = new System.ComponentModel.BackgroundWorker();
            // FillYearMonthList runs off the UI thread. Its bool result reaches the completion
            // handler through args.Result, and the list itself is read back from the model there.
            yearMonthListWorker.DoWork += (sender, args) => { args.Result = _model.FillYearMonthList(); };
            // BackgroundWorker raises RunWorkerCompleted on the starting thread's synchronization
            // context, so when started from the UI thread the handler can set bound properties
            // directly.
            yearMonthListWorker.RunWorkerCompleted += WorkerOnRunWorkerCompleted;
            yearMonthListWorker.RunWorkerAsync();
            Logger.TraceEndMethod(GetType());
        }

        private void WorkerOnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A false result from FillYearMonthList is reported as a database error. The command
            // is refreshed while isChooseAvailable is still false, so it stays disabled.
            if (!(bool)e.Result)
            {
                // エラーメッセージの表示
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                _ChoosedCommand.RaiseCanExecuteChanged();
                return;
            }

            // A null or empty list is reported as no data and leaves the command disabled in the
            // same way.
            if (_model.YearMonthList == null || !_model.YearMonthList.Any())
            {
                BMTMessageBox.Exclamentation("(W0021)対象となるデータがありません。");
                MainWindow.ShowProgress(false);
                _ChoosedCommand.RaiseCanExecuteChanged();
                return;
            }

            _YearMonthList = _model.YearMonthList;
            // Each list gets its own ObservableCollection over the same year-months, so the three
            // choices are independent of each other.
            TermStartYearMonthList = new ObservableCollection<DateTime>(_YearMonthList);
            TermStartSelectedIndex = 0;
            TermEndYearMonthList = new ObservableCollection<DateTime>(_YearMonthList);
            TermEndSelectedIndex = 0;
            BaseYearMonthList = new ObservableCollection<DateTime>(_YearMonthList);
            BaseYearMonthSelectedIndex = 0;
            // Set only after the lists and indexes are in place, and followed by
            // RaiseCanExecuteChanged so the command re-queries CanChoosed.
            isChooseAvailable = true;

            _ChoosedCommand.RaiseCanExecuteChanged();
            MainWindow.ShowProgress(false);
        }

        #endregion
    }


}
