/*
 * Loads the billing data for one selected line number, shapes it into collections the grids can
 * bind to, and handles Excel export and printing of that data. Initialize works out the months to
 * show from the shared display range, then runs the model's database load on a BackgroundWorker.
 * When the load succeeds, the completion handler builds the breadcrumbs, a month-to-column-index
 * map, the month columns, the single total row, the grouped detail view with its office and group
 * totals, and the call-detail lists split by DemanderCode. The builders share _model,
 * _displayMonthList and _yearMonthIndexDictionary, and each relies on the ones before it having
 * run. Export and print reuse _model on their own background workers, then turn progress off or
 * open a report viewer when they finish.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using C1.WPF.FlexGrid;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.BMTool.Views.Home;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home.Details;
using C1.WPF;
using C1.WPF.FlexReport;
using ItemType = Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity.ItemType;
using BillingPrintDetailLine = Caltevex.Bmt.Model.DataAccess.Entity.BillingPrintDetailLine;
using DisplayRange = Caltevex.Bmt.BMTool.Models.DisplayRange;
using BillingPrintHeaderItem = Caltevex.Bmt.Model.DataAccess.Entity.BillingPrintHeaderItem;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details
{
    /// <summary>
    /// Derives from GridPageViewModelBase, which supplies the members used here but not declared
    /// here, such as RaisePropertyChanged, RaiseViewModelInitialized and the grid header and column
    /// brushes.
    /// </summary>
    public class ByLineNumberViewModel : GridPageViewModelBase
    {
        #region property

        private const bool ItemIsCurrent = true;
        private const bool ItemIsNotCurrent = false;

        /// <summary>
        /// Breadcrumb path shown for the selected line. BuildBreadcrumbList replaces it as a whole,
        /// and GetCurrentDepartmentTree reads it to build the department text.
        /// </summary>
        private ObservableCollection<BreadCrumbViewItem> _crumbbreadItems = new ObservableCollection<BreadCrumbViewItem>();

        public ObservableCollection<BreadCrumbViewItem> CrumbbreadItems
        {
            get { return _crumbbreadItems; }
            set
            {
                // Returning early on the same reference avoids a redundant change notification.
                // Every notifying setter in this class uses the same guard.
                if (this._crumbbreadItems == value)
                    return;

                this._crumbbreadItems = value;
                this.RaisePropertyChanged("CrumbbreadItems");
            }
        }

        /// <summary>
        /// Number of months in the current display range. UpdateCurrentDisplayMonthList sets it,
        /// and it becomes the length of _displayMonthList.
        /// </summary>
        private int _monthMaxCount;
        private DateTime _currentDateTime;
        /// <summary>
        /// First displayed month; every later column month is counted forward from it.
        /// </summary>
        private DateTime _originDateTime;
        /// <summary>
        /// Displayed months in ascending order, one per month column. Its positions are the indexes
        /// used in the Fee and FeeText lists.
        /// </summary>
        private List<DateTime> _displayMonthList;
        /// <summary>
        /// Created inside the background load, then reused by the completion handler, export and
        /// print. Those all depend on Initialize having completed first.
        /// </summary>
        private ByLineNumberModel _model;
        /// <summary>
        /// Maps each year-month string produced by ToYearMonthString to its position in
        /// _displayMonthList. This lets a billing row be placed in its column without searching.
        /// </summary>
        private Dictionary<string, int> _yearMonthIndexDictionary;
        /// <summary>
        /// Sorted detail rows built by BuildBillingFeeListByOffice, which
        /// AggregateBillingFeeListByOffice then walks a second time.
        /// </summary>
        private List<BillingDetail> detailedPhoneBill;

        private string _UtilizationPurpose;

        public string UtilizationPurpose
        {
            get { return _UtilizationPurpose; }
            set
            {
                if (_UtilizationPurpose == value)
                    return;

                _UtilizationPurpose = value;
                RaisePropertyChanged("UtilizationPurpose");
            }
        }

        /// <summary>
        /// Filled during each load by BuildBillingByLineNumberColumns.
        /// BillingItemColumnsByLineNumber hands out this same list object.
        /// </summary>
        private readonly List<C1.WPF.FlexGrid.Column> _byLineNumberColumns = new List<C1.WPF.FlexGrid.Column>();
        private ObservableCollection<BillingItemByLine> _billingFeeListByLineNumber;

        public ObservableCollection<BillingItemByLine> BillingFeeListByLineNumber
        {
            get { return _billingFeeListByLineNumber; }
            set
            {
                if (this._billingFeeListByLineNumber == value)
                    return;

                this._billingFeeListByLineNumber = value;
                this.RaisePropertyChanged("BillingFeeListByLineNumber");
            }
        }

        public List<C1.WPF.FlexGrid.Column> BillingItemColumnsByLineNumber
        {
            get { return _byLineNumberColumns; }
        }

        private ListCollectionView _billingFeeList;

        public ListCollectionView BillingFeeList
        {
            get { return _billingFeeList; }
            set
            {
                if (this._billingFeeList == value)
                    return;

                this._billingFeeList = value;
                this.RaisePropertyChanged("BillingFeeList");
            }
        }

        private ObservableCollection<DetailedPhoneBillItem> _detailedPhoneBillCaltevexAreaOfficeItems;

        public ObservableCollection<DetailedPhoneBillItem> DetailedPhoneBillCaltevexAreaOfficeItems
        {
            get { return _detailedPhoneBillCaltevexAreaOfficeItems; }
            set
            {
                if (this._detailedPhoneBillCaltevexAreaOfficeItems == value)
                    return;

                this._detailedPhoneBillCaltevexAreaOfficeItems = value;
                this.RaisePropertyChanged("DetailedPhoneBillCaltevexAreaOfficeItems");
            }
        }

        private ObservableCollection<DetailedPhoneBillItem> _detailedPhoneBillCaltevexCommunicationsItems;

        public ObservableCollection<DetailedPhoneBillItem> DetailedPhoneBillCaltevexCommunicationsItems
        {
            get { return _detailedPhoneBillCaltevexCommunicationsItems; }
            set
            {
                if (this._detailedPhoneBillCaltevexCommunicationsItems == value)
                    return;

                this._detailedPhoneBillCaltevexCommunicationsItems = value;
                this.RaisePropertyChanged("DetailedPhoneBillCaltevexCommunicationsItems");
            }
        }

        private ObservableCollection<DetailedPhoneBillItem> _detailedPhoneBillCaltevexDocomoItems;

        public ObservableCollection<DetailedPhoneBillItem> DetailedPhoneBillCaltevexDocomoItems
        {
            get { return _detailedPhoneBillCaltevexDocomoItems; }
            set
            {
                if (this._detailedPhoneBillCaltevexDocomoItems == value)
                    return;

                this._detailedPhoneBillCaltevexDocomoItems = value;
                this.RaisePropertyChanged("DetailedPhoneBillCaltevexDocomoItems");
            }
        }

        /// <summary>
        /// Single-month fee column whose header shows the current year-month.
        /// CreateBillingFeeColumn builds it after CurrentYearMonth has been refreshed from the
        /// model.
        /// </summary>
        public Column BillingFeeColumn { get; private set; }

        private ListCollectionView _DetailedPhoneBill;

        public ListCollectionView DetailedPhoneBill
        {
            get { return _DetailedPhoneBill; }
            set
            {
                if (this._DetailedPhoneBill == value)
                    return;

                this._DetailedPhoneBill = value;
                this.RaisePropertyChanged("DetailedPhoneBill");
            }
        }

        /// <summary>
        /// Cleared at the start of each load and set true only after a successful load, so it stays
        /// false when the database step fails.
        /// </summary>
        public bool IsDataOutputAvailable { get; set; }

        /// <summary>
        /// Office-level and group-level subtotal rows from AggregateBillingFeeListByOffice. Both
        /// lists grow together when the office changes, while a group change adds only to the group
        /// list.
        /// </summary>
        public List<BillingDetail> DetailedPhoneBillTotalByOffice { get; private set; }
        public List<BillingDetail> DetailedPhoneBillTotalByGroupName { get; private set; }

        #endregion

        #region method

        /// <summary>
        /// Joins the breadcrumb view names with a full-width ＞ separator. Crumbs A, B and C give "A
        /// ＞ B ＞ C", and an empty breadcrumb gives an empty string.
        /// </summary>
        public string GetCurrentDepartmentTree()
        {
            var departmentTree = new StringBuilder();
            CrumbbreadItems.ToList().ForEach(item =>
            {
                // The first name is appended without a separator, so the separator only ever
                // appears between two names.
                if (departmentTree.Length > 0)
                    departmentTree.AppendFormat(" ＞ {0}", item.ViewName);
                else
                    departmentTree.Append(item.ViewName);
            });

            return departmentTree.ToString();
        }


        /// <summary>
        /// Starts a reload in three stages: it computes the month range on the calling thread,
        /// loads from the database on a background thread, and finishes in
        /// worker_RunWorkerCompleted.
        /// </summary>
        public void Initialize()
        {
            Logger.TraceBeginMethod(this.GetType());
            var worker = new BackgroundWorker();

            if (worker.IsBusy)
                return;

            // Cleared before the load, so the flag reads false until worker_RunWorkerCompleted
            // finishes successfully.
            IsDataOutputAvailable = false;

            // Must run before RunWorkerAsync, because the DoWork lambda reads the first and last
            // entries of _displayMonthList.
            UpdateCurrentDisplayMonthList();

            worker.DoWork += (sender, args) =>
            {
                // The model is created on the worker thread and kept in _model for the completion
                // handler and for later export and print calls.
                _model = new ByLineNumberModel(CommonItemStateHolder.GetTranDB1ConnectionString());

                // The model returns a bool, which worker_RunWorkerCompleted casts to choose
                // between the error path and building the view data.
                args.Result = _model.FillLineNumberItems(
                    _displayMonthList.FirstOrDefault(),
                    _displayMonthList.LastOrDefault(),
                    CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime(),
                    CommonItemStateHolder.NewestYearMonth.YearMonthToDateTime(),
                    CommonItemStateHolder.SelectedLineNumber
                    );
            };

            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            worker.RunWorkerAsync();
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Sets _currentDateTime, _monthMaxCount and _originDateTime from the shared display range.
        /// It then lists _monthMaxCount consecutive months starting at the origin.
        /// </summary>
        private void UpdateCurrentDisplayMonthList()
        {
            _currentDateTime = CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime();

            if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.RecentRange)
            {
                _monthMaxCount = CommonItemStateHolder.RecentRangeMonthCount;
                // The recent range ends at the newest month. With a count of 3 the origin is the
                // newest month minus 2 months, so the list shows that month and the two before it.
                _originDateTime = CommonItemStateHolder.NewestYearMonth.YearMonthToDateTime().AddMonths((_monthMaxCount - 1) * (-1));
            }
            else if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.YearRange)
            {
                _monthMaxCount = CommonItemStateHolder.YearRangeMonthCount;
                // The year range starts at April of the fiscal year that contains the current
                // month. A current month of February gives April of the previous year, while May
                // gives April of the same year.
                _originDateTime = (_currentDateTime.Month < 4)
                    ? new DateTime(_currentDateTime.Year - 1, 4, 1)
                    : new DateTime(_currentDateTime.Year, 4, 1);
            }
            else
            {
                _monthMaxCount = CommonItemStateHolder.SingleMonthRangeMonthCount;
                // Any other range starts at the current month itself, with the count taken from
                // SingleMonthRangeMonthCount.
                _originDateTime = _currentDateTime;
            }

            _displayMonthList = Enumerable.Range(0, _monthMaxCount).Select(monthIndex => _originDateTime.AddMonths(monthIndex)).ToList();
        }

        /// <summary>
        /// Runs when the background load ends. On failure it shows the error, hides progress and
        /// switches the home content to the not-available view; on success it builds every
        /// displayed collection in a fixed order.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result)
            {
                // Shows the database error message with code E0002 and leaves
                // IsDataOutputAvailable false.
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                CommonItemStateHolder.SetContentMode(null, ContentType.NotAvailable);
                HomeMain.SwitchContentByCurrentContentType();
                return;
            }

            // 表示してよい請求年月を取得
            CommonItemStateHolder.CurrentYearMonth = _model.CurrentYearMonth.ToYearMonthString();

            // 使用用途
            UtilizationPurpose = _model.LineNumberInfo.利用用途;

            // BreadCrumb構築
            BuildBreadcrumbList();

            // 請求年月Indexのディクショナリを作成
            BuildYearMonthIndexDictionary();

            // The order of the steps below matters. BuildBillingListByLineNumber looks months up
            // in the dictionary built above, CreateBillingFeeColumn reads the CurrentYearMonth
            // just refreshed, and AggregateBillingFeeListByOffice walks the list that
            // BuildBillingFeeListByOffice stores.
            BuildBillingByLineNumberColumns();

            CreateBillingFeeColumn();
            BuildBillingListByLineNumber();

            BuildBillingFeeListByOffice();
            AggregateBillingFeeListByOffice();
            BuildDetailedPhoneBillLists();

            IsDataOutputAvailable = true;
            // Tells the view that loading succeeded. The failure path returns before this line and
            // never raises it.
            RaiseViewModelInitialized(true);
        }

        #region BreadCrumbの構築
        /// <summary>
        /// BreadCrumbの構築
        /// </summary>
        private void BuildBreadcrumbList()
        {
            // Department crumbs are ordered by ascending key of the model's dictionary, and each
            // one is marked as not current.
            var list = _model.CrumbbreadList.OrderBy(c => c.Key)
                .Select(c => new BreadCrumbViewItem(c.Value.部課名, ItemType.Department, c.Value.部課コード, false));

            // The line number itself is always the last crumb and the only one marked current.
            var current =
                new BreadCrumbViewItem(_model.LineNumberInfo.電話番号, ItemType.LineNumber,
                    _model.LineNumberInfo.電話番号, true);

            var allCrumbs = list.ToList();
            allCrumbs.Add(current);

            CrumbbreadItems = new ObservableCollection<BreadCrumbViewItem>(allCrumbs);

            // Stores the joined department path in the shared state holder.
            CommonItemStateHolder.SelectedDepartmentText = GetCurrentDepartmentTree();
        }
        #endregion


        #region Helper-Methods

        #region 請求年月の位置をあらかじめ計算しておくDictionary
        /// <summary>
        /// 請求年月の位置をあらかじめ計算しておくDictionary
        /// </summary>
        private void BuildYearMonthIndexDictionary()
        {
            // Each index is the month's position in _displayMonthList. ToDictionary throws on
            // duplicate keys, but consecutive months never produce the same string.
            _yearMonthIndexDictionary = _displayMonthList
                .Select((m, idx) => new { YearMonth = m.ToYearMonthString(), Index = idx })
                .ToDictionary(m => m.YearMonth, m => m.Index);
        }
        #endregion

        #region 請求項目一覧のColumnデータをもとに、C1.WPF.FlexGrid.Columnのリストを構築します
        /// <summary>
        /// 請求項目一覧のColumnデータをもとに、C1.WPF.FlexGrid.Columnのリストを構築します
        /// </summary>
        private void BuildBillingByLineNumberColumns()
        {
            // Adds one read-only column per displayed month. Each is bound by index to FeeText, so
            // a column's position and its list position always match.
            _displayMonthList.Select((m, idx) => new { Index = idx, Month = m })
            .ToList()
            .ForEach(m =>
            {
                // A month counts as having data when any model row carries its year-month string.
                // Such a month gets the normal background and a leading 1 in ColumnName; a month
                // without data gets the null-column background and a leading 0.
                bool isAllDateColumn = _model.BillingItemByLineNumber.Any(item => item.請求年月 == m.Month.ToYearMonthString());

                // ColumnName is the digit 1 or 0 followed by the yyyy.MM text, and Tag keeps the
                // anonymous index/month pair.
                var monthColumn = new Column
                {
                    ColumnName = string.Format("{0}{1:yyyy.MM}", (isAllDateColumn ? 1 : 0), m.Month),
                    Header = string.Format("{0:yyyy.MM}", m.Month),
                    IsReadOnly = true,
                    AllowDragging = false,
                    AllowMerging = false,
                    Tag = m,
                    Format = "##,#",
                    HeaderHorizontalAlignment = HorizontalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Width = ByDepartmentViewModel.GridColumnWidth.Detail,
                    HeaderBackground = GridHeaderBackgroundBrush,
                    AllowSorting = false,
                    HeaderForeground = GridHeaderForegroundBrush,
                    Background = (isAllDateColumn) ? GridNormalColumnBackgroundBrush : GridNullColumnBackgroundBrush,
                    Binding = new Binding(string.Format("FeeText[{0}]", m.Index))
                };

                _byLineNumberColumns.Add(monthColumn);
            });

            // 切り替え期間も「１ヶ月のみ」の場合は、「総合計」は表示しない
            if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.SingleRange)
                return;

            // 総合計
            _byLineNumberColumns.Add(
                new Column
                {
                    Header = "総合計",
                    IsReadOnly = true,
                    AllowDragging = false,
                    AllowMerging = false,
                    Format = "##,#",
                    Width = new GridLength(ByDepartmentViewModel.GridColumnWidth.Total),
                    HeaderHorizontalAlignment = HorizontalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    HeaderBackground = GridHeaderBackgroundBrush,
                    AllowSorting = false,
                    HeaderForeground = GridHeaderForegroundBrush,
                    Binding = new Binding("TotalText"),
                }
            );
        }

        /// <summary>
        /// Builds a separate single column named MonthlyFee, bound to FeeText as a whole, with the
        /// current year-month as its header.
        /// </summary>
        private void CreateBillingFeeColumn()
        {
            BillingFeeColumn = new Column
            {
                Width = new GridLength(ByDepartmentViewModel.GridColumnWidth.BillingFee),
                Binding = new Binding("FeeText"),
                ColumnName = "MonthlyFee",
                IsReadOnly = true,
                AllowDragging = false,
                AllowMerging = false,
                AllowSorting = false,
                HorizontalAlignment = HorizontalAlignment.Right,
                Header = string.Format("{0:yyyy.MM}", CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime()),
                HeaderHorizontalAlignment = HorizontalAlignment.Center,
                HeaderBackground = GridHeaderBackgroundBrush,
                HeaderForeground = GridHeaderForegroundBrush,
            };
        }
        #endregion

        #region 請求料金の一覧データを構築
        /// <summary>
        /// 請求料金の一覧データを構築
        /// </summary>
        private void BuildBillingListByLineNumber()
        {
            // Collapses every model row into one total row for the line, with each row writing its
            // month's slot in Fee and FeeText.
            var billingList = new List<BillingItemByLine>();
            BillingItemByLine parentMonthlyFee = null;
            foreach (var item in _model.BillingItemByLineNumber)
            {
                // The row is created on the first item, with one null fee and one empty text per
                // displayed month. It takes its BillingItemCode from that first item's 電話番号.
                if (parentMonthlyFee == null)
                {
                    parentMonthlyFee = new BillingItemByLine
                    {
                        BillingItemText = "合計",
                        BillingItemCode = item.電話番号,
                        Fee = _displayMonthList.Select(m => (decimal?)null).ToList(),
                        FeeText = _displayMonthList.Select(m => string.Empty).ToList()
                    };
                }

                // Every item's 請求年月 must be a displayed month, because the dictionary indexer
                // throws otherwise. When two items share a month, the later one's values remain.
                var idx = _yearMonthIndexDictionary[item.請求年月];
                parentMonthlyFee.Fee[idx] = item.内訳金額;

                if (item.内訳金額 != null)
                {
                    // When 親子区分 is 0, an amount of 12345 shows as 12,345; any other value shows it
                    // as (12,345). A null 親子区分 also gets the parenthesized form, because it does
                    // not equal 0.
                    parentMonthlyFee.FeeText[idx] = item.親子区分 == 0
                        ? String.Format("{0:#,##0}", item.内訳金額)          // 通常表示
                        : String.Format("({0:#,##0})", item.内訳金額);       // かっこ表示
                }
                else
                {
                    // A null amount sets the cell text to null, replacing the empty string set at
                    // creation.
                    parentMonthlyFee.FeeText[idx] = null;
                }

                // Only a nonzero 親子区分 is copied, so the last nonzero value wins and rows with zero
                // or null never reset it.
                if (item.親子区分 != null && item.親子区分 != 0)
                    parentMonthlyFee.IsDialInLineNumber = item.親子区分.GetValueOrDefault();
            }

            // With no model rows the loop never runs, and the collection receives the row that is
            // still null.
            billingList.Add(parentMonthlyFee);
            BillingFeeListByLineNumber = new ObservableCollection<BillingItemByLine>(billingList);
        }
        #endregion

        #region 請求料金/内訳のリストビューを構築
        /// <summary>
        /// 請求料金/内訳のリストビューを構築
        /// </summary>
        private void BuildBillingFeeListByOffice()
        {
            // Rows are ordered by ソートキー. AggregateBillingFeeListByOffice detects office and group
            // changes only between neighbouring rows, so its subtotals follow this order.
            detailedPhoneBill = _model.BillingDeitalItems.OrderBy(o => o.ソートキー).Select(o => new BillingDetail
            {
                ItemCode = o.ソートキー,
                OfficeName = o.請求企業名,                  // 請求企業名
                GroupName = o.利用会社名,                   // 利用会社名
                ItemText = o.請求内訳,                      // 請求内訳
                Fee =   o.内訳金額,                        // 金額
                ReprintFlag = o.再掲表示,                  // 再掲表示
                SubtractAvailabeFlag = o.減算不能区分,      // 減算不能区分
                SubLineNumberAggregateFlag = o.子番号集計区分,              // 子番号集計区分
                DialInFlag = o.ダイヤルイン区分,              // ダイヤルイン
                HierarchyType = o.親子区分,  // 親子区分
                TaxTypeName = o.税区分名                     // 税区分名称
            }).ToList();
            DetailedPhoneBill = new ListCollectionView(detailedPhoneBill);
            // DeferRefresh batches the grouping changes, so the view regroups once when the using
            // block ends: first by OfficeName, then by GroupName within each office.
            using (DetailedPhoneBill.DeferRefresh())
            {
                DetailedPhoneBill.GroupDescriptions.Clear();
                DetailedPhoneBill.GroupDescriptions.Add(new PropertyGroupDescription("OfficeName"));
                DetailedPhoneBill.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            }
        }

        /// <summary>
        /// 請求料金/内訳の合計計算済みリストビューを構築
        /// </summary>
        private void AggregateBillingFeeListByOffice()
        {
            // Walks the sorted rows once, keeping a running office total and group total. It
            // appends each total when its office or group changes, and appends the final pair
            // after the loop.
            DetailedPhoneBillTotalByOffice = new List<BillingDetail>();
            DetailedPhoneBillTotalByGroupName = new List<BillingDetail>();
            // The starting totals have an empty OfficeName, so the first row with a non-empty
            // OfficeName counts as an office change while nothing has been flushed yet.
            var officeTotal = new BillingDetail
            {
                OfficeName = string.Empty,
                GroupName = string.Empty,
                ReprintFlag = "0",
                SubtractAvailabeFlag = "0",
                HierarchyType = 0,
                IsBracketDisplay = false,
            };
            var groupTotal = new BillingDetail
            {
                OfficeName = string.Empty,
                GroupName = string.Empty,
                ReprintFlag = "0",
                SubtractAvailabeFlag = "0",
                HierarchyType = 0,
                IsBracketDisplay = false,
            };

            foreach (var dpb in detailedPhoneBill)
            {
                // An office change closes both the office total and its current group total, then
                // starts new totals for the row's office and group.
                if (dpb.OfficeName != officeTotal.OfficeName)
                {
                    // The empty-name check keeps the blank starting totals out of the lists.
                    if (!string.IsNullOrEmpty(officeTotal.OfficeName))
                    {
                        DetailedPhoneBillTotalByOffice.Add(officeTotal);
                        DetailedPhoneBillTotalByGroupName.Add(groupTotal);
                    }

                    officeTotal = new BillingDetail
                    {
                        OfficeName = dpb.OfficeName,
                        GroupName = string.Empty,
                        ReprintFlag = "0",
                        SubtractAvailabeFlag = "0",
                        HierarchyType = 0,
                        IsBracketDisplay = false,
                    };

                    groupTotal = new BillingDetail
                    {
                        OfficeName = dpb.OfficeName,
                        GroupName = dpb.GroupName,
                        ReprintFlag = "0",
                        SubtractAvailabeFlag = "0",
                        HierarchyType = 0,
                        IsBracketDisplay = false,
                    };
                }
                else if (dpb.GroupName != groupTotal.GroupName)
                {
                    // A group change within the same office flushes only the group total, while
                    // the office total keeps accumulating.
                    if (!string.IsNullOrEmpty(officeTotal.OfficeName))
                    {
                        DetailedPhoneBillTotalByGroupName.Add(groupTotal);
                    }

                    groupTotal = new BillingDetail
                    {
                        OfficeName = dpb.OfficeName,
                        GroupName = dpb.GroupName,
                        ReprintFlag = "0",
                        SubtractAvailabeFlag = "0",
                        HierarchyType = 0,
                        IsBracketDisplay = false,
                    };
                }

                // A row with a ReprintFlag other than "0" can still open a new office or group
                // total above, but it adds nothing to any fee or flag.
                if (dpb.ReprintFlag != "0")
                    continue;

                // 子番号から記述がある場合はかっこ表示
                if (dpb.SubLineNumberAggregateFlag != 0
                    || dpb.HierarchyType != 0
                    || dpb.DialInFlag != "0")
                {
                    // A child-number, hierarchy or dial-in marker parenthesizes the office total.
                    // The group total is parenthesized only in the hierarchy or dial-in case.
                    officeTotal.IsBracketDisplay = true;

                    if (dpb.HierarchyType != 0 || dpb.DialInFlag != "0")
                    {
                        groupTotal.IsBracketDisplay = true;
                    }
                }

                // 減額不能区分がついていたら
                if (dpb.SubtractAvailabeFlag != "0")
                {
                    // 減額不能料金
                    officeTotal.Fee = dpb.Fee * -1;

                    // 減額不能区分
                    officeTotal.SubtractAvailabeFlag = dpb.SubtractAvailabeFlag;

                    // 減算不能金額の場合は、料金をかっこ表示する
                    officeTotal.IsBracketDisplay = true;
                }
                else if (officeTotal.SubtractAvailabeFlag == null ||
                         officeTotal.SubtractAvailabeFlag == "0")
                {
                    // 減額不能区分がついていない場合は加算する
                    officeTotal.Fee += dpb.Fee;
                    // Until a non-subtractable row appears in this office, each row adds its fee
                    // to both totals.
                    groupTotal.Fee += dpb.Fee;
                }
                else
                {
                    // Once a non-subtractable row has replaced the office fee with its negated
                    // amount, that row adds nothing to the group, and later rows in the office add
                    // only to the group total. For example, fees 100 and 200, then a
                    // non-subtractable 50, then 10 leave the office fee at -50 and the group fee
                    // at 310.
                    groupTotal.Fee += dpb.Fee;
                }
            }

            // 合計加算
            DetailedPhoneBillTotalByOffice.Add(officeTotal);
            // The last office and group totals are appended in every case, so even with no detail
            // rows each list holds one entry: the blank starting total.
            DetailedPhoneBillTotalByGroupName.Add(groupTotal);
        }

        private string ConvertToCallDate(string billingYearMonth, string callDate)
        {
            var year = billingYearMonth.Substring(0, 4).ToInt();
            if (callDate.Substring(0, 2).ToInt() <= 2)
            {
                --year;
            }

            return $"{year:D4}{callDate}";
        }

        /// <summary>
        /// Maps the model's call rows, sorts them by DisplayCallDate, renumbers SortOrder, and
        /// splits them by DemanderCode into three bound collections.
        /// </summary>
        private void BuildDetailedPhoneBillLists()
        {
            // SortOrder starts as the model's row index. A null 通話料金 becomes 0, and a null 請求企業コード
            // becomes its type's default value.
            var items = _model.DetailedPhoneBill.Select((d, index) => new DetailedPhoneBillItem()
            {
                CallDate = d.通話月日,
                BillingYearMonth = d.請求年月,
                BillingNendo = d.請求年度,
                CallStart = d.通話開始時刻,
                Destination = d.通話先地域名 ?? string.Empty,
                Duration = d.通話時間,
                LineNumber = string.IsNullOrEmpty(d.通話先電話番号) ? string.Empty : d.通話先電話番号.Trim(),
                Fee = d.通話料金 ?? 0,
                DemanderCode = d.請求企業コード.GetValueOrDefault(),
                SortOrder = index
            }).ToList();

            int sortOrderNo = 0;
            // The December check runs once over all rows, and the same flag is stored on every
            // item before the sort.
            var parentIsContainDecember = DetailedPhoneBillItem.IsContainDecember(items);

            foreach (var dpb in items)
                dpb.IsParentContainDecember = parentIsContainDecember;

            // OrderBy is a stable sort, so rows with the same DisplayCallDate keep their model
            // order. SortOrder is then rewritten as 0, 1, 2 and so on in the new order.
            items = items.OrderBy(d => d.DisplayCallDate).ToList();

            foreach (var item in items)
            {
                item.SortOrder = sortOrderNo;
                sortOrderNo++;
            }

            #region 企業ごとに分けて表示させる
            //請求企業がNTT東日本エリア営業本部一覧
            var CaltevexAreaOffceList = items.Where(dpb => dpb.DemanderCode == '1').ToList();

            //請求企業がＮＴＴコミュニケーションズ株式会社一覧
            var CaltevexCommList = items.Where(dpb => dpb.DemanderCode == '2').ToList();

            //請求企業がＮＴＴドコモ株式会社一覧
            var CaltevexDocomoList = items.Where(dpb => dpb.DemanderCode == '3').ToList();

            // Rows whose DemanderCode matches none of the three values end up in no collection.
            DetailedPhoneBillCaltevexAreaOfficeItems = new ObservableCollection<DetailedPhoneBillItem>(CaltevexAreaOffceList);
            DetailedPhoneBillCaltevexCommunicationsItems = new ObservableCollection<DetailedPhoneBillItem>(CaltevexCommList);
            DetailedPhoneBillCaltevexDocomoItems = new ObservableCollection<DetailedPhoneBillItem>(CaltevexDocomoList);
            #endregion

        }
        #endregion

        #region Excel出力
        /// <summary>
        /// Exports the line-number list, fee details and call details through the model on a
        /// background worker, then shows a success or failure message when it finishes.
        /// </summary>
        public void ExportExcel(string exportExcelFilePath,
            List<List<object>> billingFeeListByLineNumberData,
            List<List<object>> billingFeeDetailData,
            List<List<object>> detailedTelephoneBillData)
        {
            // All list arguments are logged with ToString before the worker starts, so each must
            // be non-null.
            Logger.TraceBeginMethod(this.GetType(), exportExcelFilePath, billingFeeListByLineNumberData.ToString(), billingFeeDetailData.ToString(), detailedTelephoneBillData.ToString());
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.ExportExcel(
                    exportExcelFilePath,
                    billingFeeListByLineNumberData,
                    billingFeeDetailData,
                    detailedTelephoneBillData);
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                // The model's bool result chooses the completion or the failure message, and
                // progress is turned off in both cases.
                if ((bool)args.Result)
                {
                    BMTMessageBox.Information("(I0001)Excelファイルの出力が完了しました。");
                }
                else
                {
                    BMTMessageBox.Error("(E0003)Excelファイルを出力に失敗しました。");
                }

                MainWindow.ShowProgress(false);
            };

            worker.RunWorkerAsync();
            Logger.TraceEndMethod(this.GetType());
        }
        /// <summary>
        /// Same flow as the four-argument overload, but without the call-detail data.
        /// </summary>
        public void ExportExcel(string exportExcelFilePath,
            List<List<object>> billingFeeListByLineNumberData,
            List<List<object>> billingFeeDetailData)
        {
            Logger.TraceBeginMethod(this.GetType(), exportExcelFilePath, billingFeeListByLineNumberData.ToString(), billingFeeDetailData.ToString());
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.ExportExcel(
                    exportExcelFilePath,
                    billingFeeListByLineNumberData,
                    billingFeeDetailData);
            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                if ((bool)args.Result)
                {
                    BMTMessageBox.Information("(I0001)Excelファイルの出力が完了しました。");
                }
                else
                {
                    BMTMessageBox.Error("(E0003)Excelファイルを出力に失敗しました。");
                }

                MainWindow.ShowProgress(false);
            };

            worker.RunWorkerAsync();
            Logger.TraceEndMethod(this.GetType());
        }

        #endregion

        #region 印刷
        /// <summary>
        /// 印刷(電話帳明細も含む)
        /// ※回線別料金一覧、回線別料金一覧内訳、全国通話明細 
        /// </summary>
        public void PrintData(BillingPrintHeaderItem billingFeeListByLineNumberHeader,
                              List<BillingPrintDetailLine> billingFeeListByLineNumberItems,
                              BillingPrintHeaderItem billingFeeDetailHeader,
                              List<BillingPrintDetailLine> billingFeeDetailItems,
                              BillingPrintHeaderItem caltevexAreaOffceHeader,
                              List<BillingPrintDetailLine> caltevexAreaOfficeItem,
                              BillingPrintHeaderItem caltevexCommHeader,
                              List<BillingPrintDetailLine> caltevexCommItem,
                              BillingPrintHeaderItem caltevexDocomoHeader,
                              List<BillingPrintDetailLine> caltevexDocomoItem)
        {
            // Every header and item list is logged with ToString, so none of them may be null.
            Logger.TraceBeginMethod(this.GetType(), billingFeeListByLineNumberHeader.ToString(), billingFeeListByLineNumberItems.ToString(),
                                                      billingFeeDetailHeader.ToString(), billingFeeDetailItems.ToString(),caltevexAreaOffceHeader.ToString(),
                                                        caltevexAreaOfficeItem.ToString(), caltevexCommHeader.ToString(), caltevexCommItem.ToString(),
                                                        caltevexDocomoHeader.ToString(),caltevexDocomoItem.ToString());
            var worker = new BackgroundWorker();

            worker.DoWork += (sender, args) =>
            {
                // The model builds the report on the worker thread and also receives the
                // breadcrumb path from GetCurrentDepartmentTree. The completion handler casts the
                // result to C1FlexReport.
                args.Result = _model.GetPrintDocument(GetCurrentDepartmentTree(),
                                                      billingFeeListByLineNumberHeader,
                                                      billingFeeListByLineNumberItems,
                                                      billingFeeDetailHeader,
                                                      billingFeeDetailItems,
                                                      caltevexAreaOffceHeader,
                                                      caltevexAreaOfficeItem,
                                                      caltevexCommHeader,
                                                      caltevexCommItem,
                                                      caltevexDocomoHeader,
                                                      caltevexDocomoItem
                                                      );
            };

            worker.RunWorkerCompleted += printWorker_RunWorkerCompleted;

            worker.RunWorkerAsync();
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Shows the built report in a modal ReportViewer and hides the main window while it is
        /// open. When the viewer closes, the main window is shown again and progress is turned off.
        /// </summary>
        private void printWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var rv = new ReportViewer((C1FlexReport)e.Result, "回線別ご利用料金", false);

            MainWindow.Current.Visibility = Visibility.Hidden;

            // The Closed handler is attached before ShowDialog, which blocks until the viewer
            // closes.
            rv.Closed += (o, args) =>
            {
                MainWindow.Current.Visibility = Visibility.Visible;
                MainWindow.ShowProgress(false);
            };

            rv.ShowDialog();
        }

        /// <summary>
        /// 印刷(電話帳明細を除く)
        /// ※回線別料金一覧、回線別料金一覧内訳 
        /// </summary>
        public void PrintData(BillingPrintHeaderItem billingFeeListByLineNumberHeader,
                              List<BillingPrintDetailLine> billingFeeListByLineNumberItems,
                              BillingPrintHeaderItem billingFeeDetailHeader,
                              List<BillingPrintDetailLine> billingFeeDetailItems)
        {
            // Logs only the first header and its item list, then builds a report with the two fee
            // sections and no call details.
            Logger.TraceBeginMethod(this.GetType(), billingFeeListByLineNumberHeader.ToString(), billingFeeListByLineNumberItems.ToString());
            var worker = new BackgroundWorker();

            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.GetPrintDocument(GetCurrentDepartmentTree(),
                                                      billingFeeListByLineNumberHeader,
                                                      billingFeeListByLineNumberItems,
                                                      billingFeeDetailHeader,
                                                      billingFeeDetailItems);
            };

            worker.RunWorkerCompleted += printWorkerExceptPhoneBillingDetail_RunWorkerCompleted;

            worker.RunWorkerAsync();
            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Handles the viewer the same way as printWorker_RunWorkerCompleted, for the report
        /// without call details.
        /// </summary>
        private void printWorkerExceptPhoneBillingDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var rv = new ReportViewer((C1FlexReport)e.Result, "回線別ご利用料金", false);

            MainWindow.Current.Visibility = Visibility.Hidden;

            rv.Closed += (o, args) =>
            {
                MainWindow.Current.Visibility = Visibility.Visible;
                MainWindow.ShowProgress(false);
            };

            rv.ShowDialog();
        }
        #endregion

        #endregion

        #endregion

    }
}
