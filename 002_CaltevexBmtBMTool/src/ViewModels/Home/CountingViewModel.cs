/*
 * Backs a breakdown-summary screen. It loads search-condition lists for a month and lets the user
 * narrow by department, line, billing line and detail name. It then searches, prints or exports
 * the matching billing statement rows. All database work goes to one CountingModel instance and
 * runs on BackgroundWorker threads, and each completion handler copies the model's state into the
 * bound collections and hides the progress indicator. Initialize must run first: its completion
 * builds the month list and sets SelectedYearMonth, and from then on every month change reloads
 * the condition lists. A search has two steps, a count check that may stop or warn and then the
 * fetch that fills SearchResultItems and the total.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Livet;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    public class CountingViewModel : ViewModel
    {
        private int currentCount = 0;

        /// <summary>
        /// The model is built once per view model from the warning limit, the maximum result count
        /// and the connection string. It keeps the condition lists, the last search result and its
        /// count between calls, so the fetch, print and export steps all read state left by earlier
        /// steps.
        /// </summary>
        private readonly CountingModel _model = new CountingModel(
            Settings.Default.SearchResultWarningLimitOnCountingDetail,
            Settings.Default.SearchResultMaximumOnCountingDetail,
            CommonItemStateHolder.GetTranDB1ConnectionString());

        #region 変数宣言

        private object _crumbbreadSelectedItem;

        /// <summary>
        /// Two fixed breadcrumb entries that point to the same route; they differ only in their
        /// text and the boolean flag.
        /// </summary>
        private ObservableCollection<BreadCrumbViewItem> crumbbreadingItems = new ObservableCollection<BreadCrumbViewItem>()
        {
            new BreadCrumbViewItem("総請求画面", "Home/HomeMain", false),
            new BreadCrumbViewItem("内訳別集計表示", "Home/HomeMain", true),
        };
        /// <summary>
        /// Stays null until Initialize completes, and CanPrint and CanExportExcel enable their
        /// commands only once it is non-null.
        /// </summary>
        private ObservableCollection<BillingStatementItem> _SearchResultItems;
        private string _SearchResultTolalPrice;
        /// <summary>
        /// The month shown as the heading of the current result; a search copies SelectedYearMonth
        /// into it before running.
        /// </summary>
        private DateTime _targetYearMonth;

        /// <summary>
        /// The four selected strings come from the condition combo boxes; an empty or whitespace
        /// department or line falls back to the values in CommonItemStateHolder when searching.
        /// </summary>
        private string _SelectedDepartment;
        private int _SelectedDepartmentIndex;

        private string _SelectedLineNumber;
        private int _SelectedLineNumberIndex;

        private string _SelectedBillingLineNumber;
        private int _SelectedBillingLineNumberIndex;

        private string _SelectedDetailName;
        private int _SelectedDetailNameIndex;

        private DateTime _SelectedYearMonth;
        private int _SelectedYearMonthIndex;

        private string _TargetPosition;

        private ViewModelCommand _SearchCommand;
        private ViewModelCommand _PrintCommand;
        private ViewModelCommand _ExcelCommaond;

        #endregion 変数宣言

        #region プロパティ

        public ObservableCollection<BreadCrumbViewItem> CrumbbreadItems
        {
            get { return crumbbreadingItems; }
        }

        /// <summary>
        /// The setters here raise PropertyChanged only when the value really changes, so assigning
        /// the current value again causes no binding update and no side effect.
        /// </summary>
        public object CrumbbreadSelectedItem
        {
            get { return _crumbbreadSelectedItem; }
            set
            {
                if (_crumbbreadSelectedItem == value) return;
                _crumbbreadSelectedItem = value;
                RaisePropertyChanged("CrumbbreadSelectedItem");
            }
        }

        /// <summary>
        /// Filled newest first by InitializeYearMonth.
        /// </summary>
        public ObservableCollection<DateTime> YearMonthItems { get; private set; }

        /// <summary>
        /// Each of the four condition lists holds an empty placeholder at index 0 ahead of the
        /// model's items, so index 0 means no narrowing on that field.
        /// </summary>
        public ObservableCollection<部課情報Ｆ> DepartmentItems { get; private set; }

        public ObservableCollection<利用料金内訳Ｆ> LineNumberItems { get; private set; }

        public ObservableCollection<利用料金内訳Ｆ> BillingLineNumberItems { get; private set; }

        public ObservableCollection<利用料金内訳Ｆ> DetailNameItems { get; private set; }

        /// <summary>
        /// Replaced as a whole collection after each search rather than edited item by item; the
        /// early return compares references, so a new empty collection still raises the change.
        /// </summary>
        public ObservableCollection<BillingStatementItem> SearchResultItems
        {
            get { return _SearchResultItems; }
            private set
            {
                if (_SearchResultItems == value)
                    return;
                _SearchResultItems = value;
                RaisePropertyChanged("SearchResultItems");
            }
        }

        /// <summary>
        /// Holds the formatted total, or an empty string when there is no result.
        /// </summary>
        public string SearchResultTolalPrice
        {
            get { return _SearchResultTolalPrice; }
            set
            {
                if (_SearchResultTolalPrice == value) return;
                _SearchResultTolalPrice = value;
                RaisePropertyChanged("SearchResultTolalPrice");
            }
        }

        public DateTime TargetYearMonth
        {
            get { return _targetYearMonth; }
            set
            {
                if (_targetYearMonth == value)
                    return;
                _targetYearMonth = value;
                RaisePropertyChanged("TargetYearMonth");
            }
        }

        public string SelectedDepartment
        {
            get { return _SelectedDepartment; }
            set
            {
                if (_SelectedDepartment == value) return;
                _SelectedDepartment = value;
                RaisePropertyChanged("SelectedDepartment");
            }
        }

        public int SelectedDepartmentIndex
        {
            get { return _SelectedDepartmentIndex; }
            set
            {
                if (_SelectedDepartmentIndex == value) return;
                _SelectedDepartmentIndex = value;
                RaisePropertyChanged("SelectedDepartmentIndex");
            }
        }

        public string SelectedLineNumber
        {
            get { return _SelectedLineNumber; }
            set
            {
                if (_SelectedLineNumber == value) return;
                _SelectedLineNumber = value;
                RaisePropertyChanged("SelectedLineNumber");
            }
        }

        public int SelectedLineNumberIndex
        {
            get { return _SelectedLineNumberIndex; }
            set
            {
                if (_SelectedLineNumberIndex == value) return;
                _SelectedLineNumberIndex = value;
                RaisePropertyChanged("SelectedLineNumberIndex");
            }
        }

        public string SelectedBillingLineNumber
        {
            get { return _SelectedBillingLineNumber; }
            set
            {
                if (_SelectedBillingLineNumber == value) return;
                _SelectedBillingLineNumber = value;
                RaisePropertyChanged("SelectedBillingLineNumber");
            }
        }

        public int SelectedBillingLineNumberIndex
        {
            get { return _SelectedBillingLineNumberIndex; }
            set
            {
                if (_SelectedBillingLineNumberIndex == value) return;
                _SelectedBillingLineNumberIndex = value;
                RaisePropertyChanged("SelectedBillingLineNumberIndex");
            }
        }

        public string SelectedDetailName
        {
            get { return _SelectedDetailName; }
            set
            {
                if (_SelectedDetailName == value) return;
                _SelectedDetailName = value;
                RaisePropertyChanged("SelectedDetailName");
            }
        }

        public int SelectedDetailNameIndex
        {
            get { return _SelectedDetailNameIndex; }
            set
            {
                if (_SelectedDetailNameIndex == value) return;
                _SelectedDetailNameIndex = value;
                RaisePropertyChanged("SelectedDetailNameIndex");
            }
        }

        /// <summary>
        /// Unlike the other setters, a real change here starts a background reload of all four
        /// condition lists. That reload also clears the displayed and stored search result.
        /// </summary>
        public DateTime SelectedYearMonth
        {
            get { return _SelectedYearMonth; }
            set
            {
                if (_SelectedYearMonth == value) return;
                _SelectedYearMonth = value;
                RaisePropertyChanged("SelectedYearMonth");
                UpdateComboBoxOnYearMonthSelectionChanged();
            }
        }

        public int SelectedYearMonthIndex
        {
            get { return _SelectedYearMonthIndex; }
            set
            {
                if (_SelectedYearMonthIndex == value) return;
                _SelectedYearMonthIndex = value;
                RaisePropertyChanged("SelectedYearMonthIndex");
            }
        }

        public string TargetPosition
        {
            get { return _TargetPosition; }
            set
            {
                if (_TargetPosition == value) return;
                _TargetPosition = value;
                RaisePropertyChanged("TargetPosition");
            }
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// The collections are created empty so that bindings have targets before Initialize fills
        /// them.
        /// </summary>
        public CountingViewModel()
        {
            YearMonthItems = new ObservableCollection<DateTime>();
            DepartmentItems = new ObservableCollection<部課情報Ｆ>();
            LineNumberItems = new ObservableCollection<利用料金内訳Ｆ>();
            BillingLineNumberItems = new ObservableCollection<利用料金内訳Ｆ>();
            DetailNameItems = new ObservableCollection<利用料金内訳Ｆ>();
        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// Each call starts its own worker, so quick successive month changes can run several
        /// reloads at once, and each completion refills the lists with whatever the model holds at
        /// that moment.
        /// </summary>
        private void UpdateComboBoxOnYearMonthSelectionChanged()
        {
            Logger.Event(GetType());
            var updateComboBoxWorker = new BackgroundWorker();
            updateComboBoxWorker.DoWork += updateComboBoxWorker_DoWork;
            updateComboBoxWorker.RunWorkerCompleted += updateComboBoxWorker_RunWorkerCompleted;
            updateComboBoxWorker.RunWorkerAsync();
        }

        private void updateComboBoxWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // By-department screens load conditions by department code, and all other screens load by
            // line number. The month is converted with ToYearMonthString, while Initialize passes
            // CurrentYearMonth straight through.
            if (CommonItemStateHolder.CurrentContentType == ContentType.ByDepartment)
            {
                e.Result = _model.FillSearchConditionListByDepartmentCode(CommonItemStateHolder.SelectedDepartmentCode,
                    SelectedYearMonth.ToYearMonthString());
            }
            else
            {
                e.Result = _model.FillSearchConditionListByLineNumber(CommonItemStateHolder.SelectedLineNumber,
                    SelectedYearMonth.ToYearMonthString());
            }
        }

        /// <summary>
        /// The worker's result is the model's success flag. On false an error is shown and the
        /// lists keep their previous contents.
        /// </summary>
        private void updateComboBoxWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                return;
            }

            // The old search result is cleared from the view and from the model, so print and
            // export cannot run against rows from another month.
            DepartmentItems.Clear();
            LineNumberItems.Clear();
            BillingLineNumberItems.Clear();
            DetailNameItems.Clear();
            if (SearchResultItems != null)
                SearchResultItems.Clear();

            if (_model.SearchResult != null && _model.SearchResult.Any())
                _model.ClearSearchResult();

            // Placeholders go in first so that index 0 is always the empty choice.
            DepartmentItems.Add(new 部課情報Ｆ() { 部課コード = string.Empty, 部課名 = string.Empty });
            LineNumberItems.Add(new 利用料金内訳Ｆ() { 電話番号 = string.Empty });
            BillingLineNumberItems.Add(new 利用料金内訳Ｆ() { 請求番号 = string.Empty, 電話番号 = string.Empty });
            DetailNameItems.Add(new 利用料金内訳Ｆ() { 請求内訳 = string.Empty, 擬似内訳コード = string.Empty });

            // The model's items follow in the model's order after the placeholder.
            _model.DepartmentItems.ForEach(departmentItem => DepartmentItems.Add(departmentItem));
            _model.LineNumberItems.ForEach(lineNumberItem => LineNumberItems.Add(lineNumberItem));
            _model.BillingLineNumberItems.ForEach(
                billingLineNumberItem => BillingLineNumberItems.Add(billingLineNumberItem));
            _model.DetailNameItems.ForEach(detailNameItem => DetailNameItems.Add(detailNameItem));

            // Every combo goes back to the placeholder, which drops any narrowing chosen for the
            // previous month.
            SelectedDepartmentIndex = 0;
            SelectedLineNumberIndex = 0;
            SelectedBillingLineNumberIndex = 0;
            SelectedDetailNameIndex = 0;

            MainWindow.ShowProgress(false);
        }

        /// <summary>
        /// Builds the selectable months around the holder's current month, either as a fiscal year
        /// starting in April or as a recent window ending on the current month.
        /// </summary>
        private void InitializeYearMonth()
        {
            var targetDateTime = CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime();
            DateTime targetFromDateTime;
            int range;
            if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.YearRange)
            {
                // Months 1 to 3 belong to the fiscal year that began the previous April. For
                // example, month 2 of year Y starts at April 1 of Y-1, and month 7 of year Y
                // starts at April 1 of Y.
                targetFromDateTime = targetDateTime.Month < 4
                    ? new DateTime(targetDateTime.Year - 1, 4, 1)
                    : new DateTime(targetDateTime.Year, 4, 1);
                range = CommonItemStateHolder.YearRangeMonthCount;
            }
            else
            {
                // Steps back count-1 months so the window ends on the current month. With a count
                // of 6 and a current month of 9, the start is month 4 and the window covers months
                // 4 to 9.
                targetFromDateTime =
                    targetDateTime.AddMonths((CommonItemStateHolder.RecentRangeMonthCount - 1) * -1);
                range = CommonItemStateHolder.RecentRangeMonthCount;
            }

            // Generates range months from the start and adds them newest first. In the fiscal-year
            // case with a count of 12 from April, this gives March of the next year down to April,
            // which can include months after the current one. Items are appended without clearing
            // the list.
            Enumerable.Range(0, range).Select(idx => targetFromDateTime.AddMonths(idx)).OrderByDescending(
                d => d).ToList().ForEach(result => YearMonthItems.Add(result));
            // Assigning through the property starts the condition-list reload for this month when
            // it differs from the previous value.
            SelectedYearMonth = targetDateTime;
        }

        /// <summary>
        /// Returns at once; the lists, month choices and empty result are set up later in
        /// initializeWorker_RunWorkerCompleted. This method does not show the progress indicator
        /// itself, but the completion handler hides it.
        /// </summary>
        public void Initialize()
        {
            Logger.Event(GetType());
            Logger.TraceBeginMethod(GetType());
            var initializeWorker = new BackgroundWorker();
            initializeWorker.DoWork += initializeWorker_DoWork;
            initializeWorker.RunWorkerCompleted += initializeWorker_RunWorkerCompleted;
            initializeWorker.RunWorkerAsync();

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Runs in this order: build the months (which may start a reload), fill the lists from the
        /// model, reset the selections, then set the heading, the position text and an empty
        /// result.
        /// </summary>
        private void initializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                return;
            }

            InitializeYearMonth();

            DepartmentItems.Clear();
            LineNumberItems.Clear();
            BillingLineNumberItems.Clear();
            DetailNameItems.Clear();

            DepartmentItems.Add(new 部課情報Ｆ() { 部課コード = string.Empty, 部課名 = string.Empty });
            LineNumberItems.Add(new 利用料金内訳Ｆ() { 電話番号 = string.Empty });
            BillingLineNumberItems.Add(new 利用料金内訳Ｆ() { 請求番号 = string.Empty, 電話番号 = string.Empty });
            DetailNameItems.Add(new 利用料金内訳Ｆ() { 請求内訳 = string.Empty, 擬似内訳コード = string.Empty });

            _model.DepartmentItems.ForEach(departmentItem => DepartmentItems.Add(departmentItem));
            _model.LineNumberItems.ForEach(lineNumberItem => LineNumberItems.Add(lineNumberItem));
            _model.BillingLineNumberItems.ForEach(
                billingLineNumberItem => BillingLineNumberItems.Add(billingLineNumberItem));
            _model.DetailNameItems.ForEach(detailNameItem => DetailNameItems.Add(detailNameItem));

            SelectedDepartmentIndex = 0;
            SelectedLineNumberIndex = 0;
            SelectedBillingLineNumberIndex = 0;
            SelectedDetailNameIndex = 0;

            // Uses the same holder month that InitializeYearMonth selected, so the heading and the
            // combo agree at start.
            TargetYearMonth = CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime();
            TargetPosition = CommonItemStateHolder.SelectedDepartmentText;
            // Making SearchResultItems non-null here enables the Print and Excel commands'
            // CanExecute even before any search.
            SearchResultItems = new ObservableCollection<BillingStatementItem>();
            SearchResultTolalPrice = string.Empty;

            MainWindow.ShowProgress(false);
        }

        private void initializeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (CommonItemStateHolder.CurrentContentType == ContentType.ByDepartment)
            {
                e.Result =
                    _model.FillSearchConditionListByDepartmentCode(
                        CommonItemStateHolder.SelectedDepartmentCode, CommonItemStateHolder.CurrentYearMonth);
            }
            else
            {
                e.Result =
                    _model.FillSearchConditionListByLineNumber(
                        CommonItemStateHolder.SelectedLineNumber, CommonItemStateHolder.CurrentYearMonth);
            }
        }

        #endregion メソッド

        #region コマンド

        /// <summary>
        /// Created on first access with no CanExecute delegate, so the search command is always
        /// enabled.
        /// </summary>
        public ViewModelCommand SearchCommand
        {
            get { return _SearchCommand ?? (_SearchCommand = new ViewModelCommand(SearchBillingDetailItems)); }
        }

        private bool CanSearchBillingDetailItems()
        {
            var target = SelectedYearMonth;
            return true;
        }

        /// <summary>
        /// First step of a search: asks the model for a status from the count check, and
        /// worker_RunWorkerCompleted decides whether the fetch runs.
        /// </summary>
        private void SearchBillingDetailItems()
        {
            Logger.Event(GetType());
            TargetYearMonth = SelectedYearMonth;

            // The placeholder selection is an empty string, so choosing it searches by the
            // holder's department code instead.
            string searchTargetDepartment = string.IsNullOrWhiteSpace(SelectedDepartment)
                ? CommonItemStateHolder.SelectedDepartmentCode
                : SelectedDepartment;
            string searchTargetLineNumber = string.IsNullOrWhiteSpace(SelectedLineNumber)
                ? CommonItemStateHolder.SelectedLineNumber
                : SelectedLineNumber;

            MainWindow.ShowProgress(true);
            var worker = new BackgroundWorker();
            // The department and line strings are fixed before the worker starts, while the
            // billing line, detail name and month are read from the properties when the worker
            // runs.
            worker.DoWork += (sender, args) =>
            {
                args.Result =
                    _model.GetSearchResultStatus(
                        searchTargetDepartment,
                        searchTargetLineNumber,
                        SelectedBillingLineNumber,
                        SelectedDetailName,
                        SelectedYearMonth.ToYearMonthString());
            };
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.RunWorkerAsync();

        }
        /// <summary>
        /// The displayed result is cleared before the status is checked, so an earlier result
        /// disappears whatever the outcome.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (SearchResultStatus)e.Result;

            SearchResultItems = new ObservableCollection<BillingStatementItem>();
            SearchResultTolalPrice = string.Empty;
            // Re-queries CanPrint and CanExportExcel after SearchResultItems has been replaced.
            _PrintCommand.RaiseCanExecuteChanged();
            _ExcelCommaond.RaiseCanExecuteChanged();

            // Progress is hidden before any message box and is shown again only if the fetch
            // proceeds.
            MainWindow.ShowProgress(false);

            if (result == SearchResultStatus.Error)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                return;
            }

            if (result == SearchResultStatus.LimitCountOver)
            {
                // The maximum is formatted with thousands separators, so 10000 appears as 10,000.
                BMTMessageBox.Exclamentation(
                    "(W0001)絞り込み結果が表示可能件数{0:#,##0}件を超過したため、表示できません。\n" +
                    "絞り込み条件を変更し、再度抽出処理を実施してください。",
                    Settings.Default.SearchResultMaximumOnCountingDetail);
                return;
            }

            // With the warning status, Cancel stops the search and OK continues to the fetch.
            // The NoResultExist check comes after this and does not depend on the confirmation.
            if (result == SearchResultStatus.WarningCountOver &&
                BMTMessageBox.Confirm("(C0001)データ抽出に時間がかかりますがよろしいですか？")
                == MessageBoxResult.Cancel)
            {
                return;
            }
            if (result == SearchResultStatus.NoResultExist)
            {
                BMTMessageBox.Exclamentation("(W0026)抽出条件に該当するデータがありません。");
                return;
            }

            MainWindow.ShowProgress(true);
            // The fallback is recomputed from the current selections, in the same way as in the
            // count step.
            string searchTargetDepartment = string.IsNullOrWhiteSpace(SelectedDepartment)
                ? CommonItemStateHolder.SelectedDepartmentCode
                : SelectedDepartment;
            string searchTargetLineNumber = string.IsNullOrWhiteSpace(SelectedLineNumber)
                ? CommonItemStateHolder.SelectedLineNumber
                : SelectedLineNumber;
            var searchWorker = new BackgroundWorker();
            searchWorker.DoWork += (o, args) =>
            {
                args.Result =
                    _model.FillSearchResult(
                        searchTargetDepartment,
                        searchTargetLineNumber,
                        SelectedBillingLineNumber,
                        SelectedDetailName,
                        SelectedYearMonth.ToYearMonthString());
            };
            searchWorker.RunWorkerCompleted += searchWorker_RunWorkerCompleted;
            searchWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Second step of a search; the worker's result is the model's success flag for the fetch.
        /// </summary>
        private void searchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((bool)e.Result)
            {
                // Copies the model's result into a new collection, so SearchResultItems does not
                // change if the model's list changes later.
                SearchResultItems = new ObservableCollection<BillingStatementItem>(_model.SearchResult);
                // With "##,##0", a total of 1234567 gives 1,234,567 and a total of 0 gives 0.
                SearchResultTolalPrice = _model.SearchResultTotalPrice.ToString("##,##0");
            }
            else
            {
                SearchResultItems = new ObservableCollection<BillingStatementItem>();
                SearchResultTolalPrice = string.Empty;
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
            }

            _PrintCommand.RaiseCanExecuteChanged();
            _ExcelCommaond.RaiseCanExecuteChanged();
            MainWindow.ShowProgress(false);
        }

        /// <summary>
        /// Created on first access; its CanExecute is CanPrint.
        /// </summary>
        public ViewModelCommand PrintCommand
        {
            get { return _PrintCommand ?? (_PrintCommand = new ViewModelCommand(Print, CanPrint)); }
        }

        public ViewModelCommand ExcelCommand
        {
            get { return _ExcelCommaond ?? (_ExcelCommaond = new ViewModelCommand(ExportExcel, CanExportExcel)); }
        }

        /// <summary>
        /// True for an empty collection too, since only null disables export.
        /// </summary>
        private bool CanExportExcel()
        {
            return SearchResultItems != null;
        }

        /// <summary>
        /// Asks for confirmation when the model's stored count reaches the warning limit. For
        /// example, with a limit of 1000 a count of exactly 1000 already asks. Cancel stops the
        /// export before the save dialog opens.
        /// </summary>
        private void ExportExcel()
        {
            Logger.Event(GetType());
            if (_model.ResultCount >= Settings.Default.SearchResultWarningLimitOnCountingDetail &&
                BMTMessageBox.Confirm("(C0002)Excelの出力に時間がかかりますが、よろしいですか？")
                == MessageBoxResult.Cancel)
                return;

            var exportExcelDlg = new Microsoft.Win32.SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                CreatePrompt = false,
                DefaultExt = "xlsx",
                Filter = "Excelファイル|*.xlsx"
            };

            // ShowDialog returns a nullable bool, and only an explicit false stops the export
            // here.
            if (exportExcelDlg.ShowDialog() == false) return;

            MainWindow.ShowProgress(true);
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                // The model writes its stored search result to the chosen path, with
                // TargetPosition passed along; the result is a success flag.
                args.Result = _model.ExportExcel(exportExcelDlg.FileName, TargetPosition);
            };

            worker.RunWorkerCompleted += excelExportWorker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Reports success or failure of the export, then hides progress in both cases.
        /// </summary>
        private void excelExportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((bool)e.Result)
            {
                BMTMessageBox.Information("(I0001)Excelファイルの出力が完了しました。");
            }
            else
            {
                BMTMessageBox.Error("(E0003)Excelファイルを出力に失敗しました。");
            }
            MainWindow.ShowProgress(false);
        }

        private bool CanPrint()
        {
            // Same rule as CanExportExcel: enabled whenever SearchResultItems is not null.
            return SearchResultItems != null;
        }

        /// <summary>
        /// Uses the same warning-limit check as ExportExcel. It then builds the report in the
        /// background from the model's stored result, TargetPosition and the currently selected
        /// month.
        /// </summary>
        private void Print()
        {
            Logger.Event(GetType());
            if (_model.ResultCount >= Settings.Default.SearchResultWarningLimitOnCountingDetail &&
                BMTMessageBox.Confirm("(C0003)印刷プレビュー表示に時間がかかりますが、よろしいですか？") == MessageBoxResult.Cancel)
            {
                return;
            }

            MainWindow.ShowProgress(true);
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.GetPrintDocument(TargetPosition, SelectedYearMonth);
            };
            worker.RunWorkerCompleted += PrintWorkerOnRunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// A null report means building it failed. Otherwise the main window is hidden while the
        /// preview is open.
        /// </summary>
        private void PrintWorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            var resultDocument = (C1.WPF.FlexReport.C1FlexReport)runWorkerCompletedEventArgs.Result;

            if (resultDocument == null)
            {
                BMTMessageBox.Error("(E0004)印刷出力に失敗しました。");
                MainWindow.ShowProgress(false);
                return;
            }

            var printViewWindow = new ReportViewer(resultDocument, "内訳別集計表示",true);
            MainWindow.Current.Visibility = System.Windows.Visibility.Hidden;
            // The main window is restored and progress is hidden only when the preview closes, so
            // the indicator stays on while the preview is shown.
            printViewWindow.Closed += (o, args) =>
            {
                MainWindow.Current.Visibility = System.Windows.Visibility.Visible;
                MainWindow.ShowProgress(false);
            };
            // ShowDialog blocks until the preview closes, and the Closed handler runs before it
            // returns.
            printViewWindow.ShowDialog();
        }

        #endregion //コマンド
    }
}
