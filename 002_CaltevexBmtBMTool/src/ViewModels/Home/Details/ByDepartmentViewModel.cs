/*
 * Loads and shapes the data for a per-department billing detail page, and runs its Excel export
 * and print on background workers. Initialize first fills the list of display months from
 * CommonItemStateHolder on the calling thread. A BackgroundWorker then creates a ByDepartmentModel
 * and loads the month range and selected department through it. The completion handler builds, in
 * a fixed order, the month-to-index dictionary, breadcrumb, three column sets, department rows,
 * office rows and detailed phone bill lists. Every builder indexes by display month, so
 * _displayMonthList and _yearMonthIndexDictionary must be current before they run. ExportExcel and
 * PrintPage call _model, so they depend on an Initialize run having created it.
 */
using C1.WPF.FlexGrid;
using C1.WPF.FlexReport;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.BMTool.Views.Home;
using Caltevex.Bmt.Model.DataAccess;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home.Details;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details
{
    /// <summary>
    /// Exposes bindable collections and grid column definitions. All of them are rebuilt together
    /// each time a data load completes successfully.
    /// </summary>
    public class ByDepartmentViewModel : GridPageViewModelBase
    {
        #region クラスフィールド
        /// <summary>
        /// グリッドの列幅の設定に使用します。
        /// </summary>
        public class GridColumnWidth
        {
            /// <summary>
            /// Width of the leading title column in both department grids. The office grid uses its
            /// own fixed width of 142 instead.
            /// </summary>
            public const int BillinYearMonth = 180;
            /// <summary>
            /// Width of the trailing grand-total column in all three grids.
            /// </summary>
            public const int Total = 150;
            public const int BillingFee = 120;
            /// <summary>
            /// 年表示の場合は Auto それ以外は 100 の GridLength を返します。
            /// </summary>
            public static GridLength Detail
            {
                // Read once per month column while columns are built, so each column keeps the
                // width that matches the display range current at that moment.
                get
                {
                    if (CommonItemStateHolder.CurrentDisplayRange != DisplayRange.YearRange)
                    {
                        return new GridLength(100);
                    }
                    return GridLength.Auto;
                }
            }
        }

        /// <summary>
        /// Compared with each record's 部課電話区分. A value of "1" makes the row a Department row; any
        /// other value, including null, makes it a LineNumber row.
        /// </summary>
        private const string DepartmentRecord = "1";
        private const string LineNumberRecord = "2";
        #endregion

        #region クラス内プロパティ
        /// <summary>
        /// Number of months in the display range, taken from the holder's count for the current
        /// range kind.
        /// </summary>
        private int _monthMaxCount;
        /// <summary>
        /// The holder's current year-month as a DateTime. It is the base for the year range and
        /// single range.
        /// </summary>
        private DateTime _currentDateTime;
        /// <summary>
        /// First month of the display range; the display months are consecutive months counted from
        /// here.
        /// </summary>
        private DateTime _originDateTime;
        /// <summary>
        /// Consecutive display months, oldest first. A month's position in this list is its grid
        /// column index and its index into every Fee/FeeText list.
        /// </summary>
        private List<DateTime> _displayMonthList;
        /// <summary>
        /// Maps a year-month string, in the form produced by ToYearMonthString, to its index in
        /// _displayMonthList. Each record's month must be a key here, or the dictionary indexer
        /// throws while rows are built.
        /// </summary>
        private Dictionary<string, int> _yearMonthIndexDictionary;
        /// <summary>
        /// Replaced with a new instance by every Initialize run. Export and print use whichever
        /// instance the last run created.
        /// </summary>
        private ByDepartmentModel _model;
        #endregion

        #region パブリックプロパティ
        /// <summary>
        /// ブレッドクラム に表示するアイテムのリストを取得、または設定します。
        /// </summary>
        public ObservableCollection<BreadCrumbViewItem> CrumbbreadItems
        {
            get { return _crumbbreadItems; }
            set
            {
                // Assigning the same instance again raises no PropertyChanged, so the view rebinds
                // only when a new collection is set.
                if (_crumbbreadItems == value)
                {
                    return;
                }

                _crumbbreadItems = value;
                RaisePropertyChanged("CrumbbreadItems");
            }
        }

        private ObservableCollection<BreadCrumbViewItem> _crumbbreadItems = new ObservableCollection<BreadCrumbViewItem>();

        /// <summary>
        /// Rows in display order: grand total, the selected department's direct children, the
        /// subtotal for other departments, then those other departments' rows.
        /// </summary>
        public ObservableCollection<Entity.BillingByDepartmentItem> BillingFeeListByDepartment
        {
            get
            {
                return _billingFeeListByDepartment;
            }
            set
            {
                if (_billingFeeListByDepartment == value)
                {
                    return;
                }
                _billingFeeListByDepartment = value;
                RaisePropertyChanged(nameof(BillingFeeListByDepartment));
            }
        }
        /// <summary>
        /// The same instance that sits inside BillingFeeListByDepartment as the subtotal row, so
        /// both bindings show one object.
        /// </summary>
        public Entity.BillingByDepartmentItem BillingOtherFeeTotalByDepartment
        {
            get
            {
                return _billingOtherFeeTotalByDepartment;
            }
            set
            {
                if (_billingOtherFeeTotalByDepartment == value)
                {
                    return;
                }
                _billingOtherFeeTotalByDepartment = value;
                RaisePropertyChanged(nameof(BillingOtherFeeTotalByDepartment));
            }
        }
        /// <summary>
        /// A view over only the other-department rows, without either total row.
        /// </summary>
        public ListCollectionView BillingOtherFeeListByDepartment
        {
            get
            {
                return _billingOtherFeeListByDepartment;
            }
            set
            {
                if (_billingOtherFeeListByDepartment == value)
                {
                    return;
                }
                _billingOtherFeeListByDepartment = value;
                RaisePropertyChanged(nameof(BillingOtherFeeListByDepartment));
            }
        }

        public Visibility BillingOtherFeeListByDepartmentVilisibility
        {
            get
            {
                return _billingOtherFeeListByDepartmentVilisibility;
            }
            set
            {
                if (_billingOtherFeeListByDepartmentVilisibility == value)
                {
                    return;
                }
                _billingOtherFeeListByDepartmentVilisibility = value;
                RaisePropertyChanged(nameof(BillingOtherFeeListByDepartmentVilisibility));
            }
        }

        private ObservableCollection<Entity.BillingByDepartmentItem> _billingFeeListByDepartment;

        private Entity.BillingByDepartmentItem _billingOtherFeeTotalByDepartment;

        private ListCollectionView _billingOtherFeeListByDepartment;

        private Visibility _billingOtherFeeListByDepartmentVilisibility;

        /// <summary>
        /// Office rows, grouped in the view by All, then OfficeName, then GroupName.
        /// </summary>
        public ListCollectionView BillingFeeListByOffice
        {
            get
            {
                return _billingFeeListByOffice;
            }
            set
            {
                if (_billingFeeListByOffice == value)
                {
                    return;
                }
                _billingFeeListByOffice = value;
                RaisePropertyChanged(nameof(BillingFeeListByOffice));
            }
        }

        private ListCollectionView _billingFeeListByOffice;

        /// <summary>
        /// タブ区分が「部fき小別請求金額」の場合のグリッドの列定義を取得します。
        /// </summary>
        public List<Column> BillingItemColumnsByOffice
        {
            get
            {
                return _byOfficeColumnItems;
            }
        }

        /// <summary>
        /// The same list instance is cleared and refilled on each load; the property itself never
        /// changes reference.
        /// </summary>
        public List<Column> BillingItemColumnsByDepartment
        {
            get
            {
                return _byDepartmemtColumns;
            }
        }

        /// <summary>
        /// Built like the department columns, and also cleared and refilled in place on each load.
        /// </summary>
        public List<Column> BillingOtherItemColumnsByDepartment
        {
            get
            {
                return _byDepartmemtOtherColumns;
            }
        }

        private readonly List<Column> _byOfficeColumnItems = new List<Column>();

        private readonly List<Column> _byDepartmemtColumns = new List<Column>();

        private readonly List<Column> _byDepartmemtOtherColumns = new List<Column>();

        /// <summary>
        /// Current billing month formatted as "yyyy年 MM月" once loading has completed.
        /// </summary>
        public string DetailedPhoneBillYearMonth
        {
            get
            {
                return _DetailedPhoneBillYearMonth;
            }
            set
            {
                if (_DetailedPhoneBillYearMonth == value)
                {
                    return;
                }
                _DetailedPhoneBillYearMonth = value;
                RaisePropertyChanged(nameof(DetailedPhoneBillYearMonth));
            }
        }

        /// <summary>
        /// Detailed phone bill records whose DemanderCode is '1', sorted by call date.
        /// </summary>
        public ObservableCollection<Entity.DetailedPhoneBillItem> DetailedPhoneBillCaltevexAreaOfficeItems
        {
            get
            {
                return _detailedPhoneBillCaltevexAreaOfficeItems;
            }
            set
            {
                if (_detailedPhoneBillCaltevexAreaOfficeItems == value)
                {
                    return;
                }
                _detailedPhoneBillCaltevexAreaOfficeItems = value;
                RaisePropertyChanged(nameof(DetailedPhoneBillCaltevexAreaOfficeItems));
            }
        }

        /// <summary>
        /// Detailed phone bill records whose DemanderCode is '2', sorted by call date.
        /// </summary>
        public ObservableCollection<Entity.DetailedPhoneBillItem> DetailedPhoneBillCaltevexCommunicationsItems
        {
            get
            {
                return _detailedPhoneBillCaltevexCommunicationsItems;
            }
            set
            {
                if (_detailedPhoneBillCaltevexCommunicationsItems == value)
                {
                    return;
                }
                _detailedPhoneBillCaltevexCommunicationsItems = value;
                RaisePropertyChanged(nameof(DetailedPhoneBillCaltevexCommunicationsItems));
            }
        }

        /// <summary>
        /// Detailed phone bill records whose DemanderCode is '3', sorted by call date.
        /// </summary>
        public ObservableCollection<Entity.DetailedPhoneBillItem> DetailedPhoneBillCaltevexDocomoItems
        {
            get
            {
                return _detailedPhoneBillCaltevexDocomoItems;
            }
            set
            {
                if (_detailedPhoneBillCaltevexDocomoItems == value)
                {
                    return;
                }
                _detailedPhoneBillCaltevexDocomoItems = value;
                RaisePropertyChanged(nameof(DetailedPhoneBillCaltevexDocomoItems));
            }
        }

        private string _DetailedPhoneBillYearMonth;

        private ObservableCollection<Entity.DetailedPhoneBillItem> _detailedPhoneBillCaltevexAreaOfficeItems;
        private ObservableCollection<Entity.DetailedPhoneBillItem> _detailedPhoneBillCaltevexCommunicationsItems;
        private ObservableCollection<Entity.DetailedPhoneBillItem> _detailedPhoneBillCaltevexDocomoItems;

        /// <summary>
        /// EXCELファイルの出力が完了したかを示す値を取得または設定します。
        /// </summary>
        /// <remarks>EXCELファイルの出力が完了した場合は True が設定されます。</remarks>
        public bool IsDataOutputAvailable { get; set; }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// 部課ツリーを表す文字列を作成して取得します。
        /// </summary>
        /// <returns>部課ツリーを表す文字列</returns>
        public string GetCurrentDepartmentTree()
        {
            // Joins the breadcrumb names in collection order. For items A, B, C the result is "A ＞
            // B ＞ C". The first item, and any item named "全回線情報", is appended with no separator
            // before it.
            Logger.TraceBeginMethod(GetType());

            var departmentTree = new StringBuilder();

            CrumbbreadItems.ToList().ForEach(item =>
            {
                if (departmentTree.Length > 0 && item.ViewName != "全回線情報")
                {
                    departmentTree.AppendFormat(" ＞ {0}", item.ViewName);
                }
                else
                {
                    departmentTree.Append(item.ViewName);
                }
            });

            Logger.TraceEndMethod(GetType());

            return departmentTree.ToString();
        }

        /// <summary>
        /// 表示データを初期化します。
        /// </summary>
        public void Initialize()
        {
            Logger.TraceBeginMethod(GetType());

            var initializeWorker = new BackgroundWorker();

            if (initializeWorker.IsBusy)
            {
                return;
            }

            // Cleared before loading starts. It only becomes true again when the completion
            // handler gets through every build step.
            IsDataOutputAvailable = false;

            // Computed on the calling thread before the worker starts, because the DoWork lambda
            // and the completion handler both read the resulting list.
            UpdateCurrentDisplayMonthList();

            initializeWorker.DoWork += (sender, args) =>
            {
                // For a single-month range the load ends at the current month; for the other
                // ranges it ends at the newest available month.
                var endYearMonth = CommonItemStateHolder.CurrentDisplayRange == DisplayRange.SingleRange ? CommonItemStateHolder.CurrentYearMonth : CommonItemStateHolder.NewestYearMonth;

                _model = new ByDepartmentModel(CommonItemStateHolder.GetTranDB1ConnectionString());

                // Passes the first and last display months; an empty list would give
                // default(DateTime) for both. The boolean result is read by
                // worker_RunWorkerCompleted to choose between the error path and building the
                // lists.
                args.Result = _model.FillDepartmentItems(
                    _displayMonthList.FirstOrDefault(),
                    _displayMonthList.LastOrDefault(),
                    CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime(),
                    endYearMonth.YearMonthToDateTime(),
                    CommonItemStateHolder.SelectedDepartmentCode);
            };

            // BackgroundWorker raises RunWorkerCompleted on the synchronization context captured
            // by RunWorkerAsync. Started from the UI thread, the handler can therefore touch bound
            // properties directly.
            initializeWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            initializeWorker.RunWorkerAsync();

            Logger.TraceEndMethod(GetType());
        }
        #endregion

        #region クラスプライベートメソッド
        /// <summary>
        /// 現在の表示範囲の年月リストを更新します。
        /// </summary>
        private void UpdateCurrentDisplayMonthList()
        {
            // Recomputes the month fields from the holder's current display range; it must run
            // again whenever that range or the current month changes.
            _currentDateTime = CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime();

            if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.RecentRange)
            {
                _monthMaxCount = CommonItemStateHolder.RecentRangeMonthCount;
                // Counts back from the newest month so the range ends on it. With a count of 12,
                // the origin is 11 months before the newest month.
                _originDateTime = CommonItemStateHolder.NewestYearMonth.YearMonthToDateTime().AddMonths(((_monthMaxCount - 1) * -1));
            }
            else if (CommonItemStateHolder.CurrentDisplayRange == DisplayRange.YearRange)
            {
                _monthMaxCount = CommonItemStateHolder.YearRangeMonthCount;
                // Starts the range in April. A current month from January to March belongs to the
                // year that began the previous April, so a February in year Y gives an origin of
                // April of Y−1.
                _originDateTime = _currentDateTime.Month < 4 ? new DateTime(_currentDateTime.Year - 1, 4, 1) : new DateTime(_currentDateTime.Year, 4, 1);
            }
            else
            {
                _monthMaxCount = CommonItemStateHolder.SingleMonthRangeMonthCount;
                // The single range starts at the current month itself, with the holder's
                // single-range month count.
                _originDateTime = _currentDateTime;
            }

            // Produces _monthMaxCount consecutive months from the origin; a count of zero gives an
            // empty list.
            _displayMonthList = Enumerable.Range(0, _monthMaxCount).Select(monthIndex => _originDateTime.AddMonths(monthIndex)).ToList();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure it shows the error, hides progress and switches the page to NotAvailable,
            // then returns before any build step. The collections from an earlier load stay as
            // they were, and IsDataOutputAvailable stays false.
            if ((bool)e.Result == false)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                CommonItemStateHolder.SetContentMode(null, ContentType.NotAvailable);
                HomeMain.SwitchContentByCurrentContentType();
                return;
            }

            // Writes back the month the model reports as current. The header text on the next line
            // is then derived from that value rather than the month that was requested.
            CommonItemStateHolder.CurrentYearMonth = _model.CurrentYearMonth.ToYearMonthString();
            DetailedPhoneBillYearMonth = CommonItemStateHolder.CurrentYearMonth.YearMonthToDateTime().ToString("yyyy年 MM月");

            // Must run before the row builders below, because they all look up month indexes in
            // this dictionary.
            BuildYearMonthIndexDictionary();

            BuildBreadcrumbList();

            // Column sets are rebuilt from the same display months as the rows, so FeeText[i] and
            // Fee[i] bindings line up with row list positions.
            BuildBillingByDepartmentColumns();

            BuildOtherBillingByDepartmentColumns();

            BuildBillingByOfficeColumns();

            BuildBillingListByDepartment();

            BuildBillingFeeListByOffice();

            BuildDetailedPhoneBillLists();

            IsDataOutputAvailable = true;

            // Signals that initialization finished successfully; the failure path above returns
            // without raising it.
            RaiseViewModelInitialized(true);
        }

        /// <summary>
        /// ブレッドクラムに表示するデータを作ります。
        /// </summary>
        private void BuildBreadcrumbList()
        {
            // Breadcrumb entries are ordered by their dictionary key. The entry whose department
            // code equals the selected department is marked through the last constructor argument.
            var crumbbreadItems = _model.CrumbbreadList.OrderBy(c => c.Key).Select(c => new BreadCrumbViewItem(c.Value.部課名, Entity.ItemType.Department, c.Value.部課コード, c.Value.部課コード == CommonItemStateHolder.SelectedDepartmentCode));
            CrumbbreadItems = new ObservableCollection<BreadCrumbViewItem>(crumbbreadItems.ToList());

            // Runs after CrumbbreadItems is replaced, since GetCurrentDepartmentTree reads that
            // property to build the text.
            CommonItemStateHolder.SelectedDepartmentText = GetCurrentDepartmentTree();
        }

        private void BuildYearMonthIndexDictionary()
        {
            // Display months are consecutive, so their year-month strings are distinct and
            // ToDictionary does not meet a duplicate key.
            _yearMonthIndexDictionary = _displayMonthList.Select((m, idx) => new { YearMonth = m.ToYearMonthString(), Index = idx }).ToDictionary(m => m.YearMonth, m => m.Index);
        }

        private void BuildBillingByDepartmentColumns()
        {
            _byDepartmemtColumns.Clear();

            // Leftmost column, bound to each row's label text.
            var titleColumn = new Column
            {
                ColumnName = "TitleColumn",
                Header = "請求年月",
                IsReadOnly = true, 
                AllowDragging = false,
                Width = new GridLength(GridColumnWidth.BillinYearMonth),
                HeaderBackground = GridHeaderBackgroundBrush, 
                HeaderForeground = GridHeaderForegroundBrush, 
                AllowSorting = false,
                Binding = new Binding("BillingItemText"),
            };

            _byDepartmemtColumns.Add(titleColumn);

            // One column per display month. The column name starts with 1 when any department
            // record falls in that month and 0 otherwise, then "Fee" and the two-digit index, so
            // index 3 with data becomes "1Fee03". Months without data also get the null-column
            // background.
            _displayMonthList.Select((m, idx) => new { Index = idx, Month = m }).ToList().ForEach(m =>
            {
                // Checks all department records, not just the rows shown in this grid, so a month
                // counts as having data if any department has a record in it.
                var isContainsCurrentYearMonth = _model.BillingItemByDepartment.Any(item => item.年月 == m.Month.ToYearMonthString());

                var column = new Column
                {
                    ColumnName = $"{(isContainsCurrentYearMonth ? 1 : 0)}Fee{m.Index:D2}",
                    Header = string.Format("{0:yyyy.MM}", m.Month),
                    IsReadOnly = true,
                    AllowDragging = false,
                    Tag = m,
                    HeaderHorizontalAlignment = HorizontalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Width = GridColumnWidth.Detail,
                    HeaderBackground = GridHeaderBackgroundBrush,
                    AllowSorting = false,
                    Background = isContainsCurrentYearMonth ? GridNormalColumnBackgroundBrush: GridNullColumnBackgroundBrush,
                    HeaderForeground = GridHeaderForegroundBrush,
                    Binding = new Binding(string.Format("FeeText[{0}]", m.Index))
                };

                _byDepartmemtColumns.Add(column);
            });

            // Trailing column bound to each row's TotalText.
            var totalColumn = new Column
            {
                ColumnName = "Total",
                Header = "総合計",
                IsReadOnly = true,
                AllowDragging = false,
                Width = new GridLength(GridColumnWidth.Total),
                HeaderHorizontalAlignment = HorizontalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right,
                HeaderBackground = GridHeaderBackgroundBrush,
                AllowSorting = false,
                HeaderForeground = GridHeaderForegroundBrush,
                Binding = new Binding("TotalText")
            };

            _byDepartmemtColumns.Add(totalColumn);
        }

        /// <summary>
        /// Same layout as the department columns, for the grid that shows only other-department
        /// rows.
        /// </summary>
        private void BuildOtherBillingByDepartmentColumns()
        {
            _byDepartmemtOtherColumns.Clear();

            var titleColumn = new Column
            {
                ColumnName = "TitleColumn",
                Header = "請求年月",
                IsReadOnly = true,
                AllowDragging = false,
                Width = new GridLength(GridColumnWidth.BillinYearMonth),
                HeaderBackground = GridHeaderBackgroundBrush,
                HeaderForeground = GridHeaderForegroundBrush,
                AllowSorting = false,
                Binding = new Binding("BillingItemText"),
            };

            _byDepartmemtOtherColumns.Add(titleColumn);

            _displayMonthList.Select((m, idx) => new { Index = idx, Month = m }).ToList().ForEach(m =>
            {
                // The data flag checks all department records as well, so flags and backgrounds
                // here match the main department grid month by month.
                var isContainsCurrentYearMonth = _model.BillingItemByDepartment.Any(item => item.年月 == m.Month.ToYearMonthString()); 

                var column = new Column
                {
                    ColumnName = $"{(isContainsCurrentYearMonth ? 1 : 0)}Fee{m.Index:D2}",
                    Header = string.Format("{0:yyyy.MM}", m.Month),
                    IsReadOnly = true,
                    Tag = m,
                    AllowDragging = false,
                    HeaderHorizontalAlignment = HorizontalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Width = GridColumnWidth.Detail,
                    HeaderBackground = GridHeaderBackgroundBrush,
                    AllowSorting = false,
                    Background = isContainsCurrentYearMonth ? GridNormalColumnBackgroundBrush : GridNullColumnBackgroundBrush,
                    HeaderForeground = GridHeaderForegroundBrush,
                    Binding = new Binding(string.Format("FeeText[{0}]", m.Index))
                };

                _byDepartmemtOtherColumns.Add(column);
            });

            var totalColumn = new Column
            {
                ColumnName = "Total",
                Header = "総合計",
                IsReadOnly = true,
                AllowDragging = false,
                Width = new GridLength(GridColumnWidth.Total),
                HeaderHorizontalAlignment = HorizontalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right,
                HeaderBackground = GridHeaderBackgroundBrush,
                AllowSorting = false,
                HeaderForeground = GridHeaderForegroundBrush,
                Binding = new Binding("TotalText")
            };

            _byDepartmemtOtherColumns.Add(totalColumn);
        }

        /// <summary>
        /// Office grid columns bind numeric Fee values rather than preformatted text, so the grid
        /// applies the "##,0" format and sums them in group rows.
        /// </summary>
        private void BuildBillingByOfficeColumns()
        {
            _byOfficeColumnItems.Clear();

            // Office title column, bound to ItemText with a fixed width of 142.
            var titleColumn = new Column
            {
                Header = "請求年月",
                ColumnName = "Title",
                IsReadOnly = true,
                AllowDragging = false,
                Width = new GridLength(142),
                HeaderBackground = GridHeaderBackgroundBrush,
                HeaderForeground = GridHeaderForegroundBrush,
                AllowSorting = false,
                Binding = new Binding("ItemText"),
            };

            _byOfficeColumnItems.Add(titleColumn);

            _displayMonthList.Select((m, idx) => new { Index = idx, Month = m }).ToList().ForEach(m =>
            {
                // A month is flagged as having data when any office record carries that 請求年月.
                var isContainsCurrentYearMonth = _model.BillingItemByOffice.Any(item => item.請求年月 == m.Month.ToYearMonthString());

                // GroupAggregate Sum makes each group header row show the sum of this month's fees
                // for the rows it contains.
                var column = new Column()
                {
                    Header = string.Format("{0:yyyy.MM}", m.Month),
                    ColumnName = $"{(isContainsCurrentYearMonth ? 1 : 0)}Fee{m.Index:D2}",
                    IsReadOnly = true,
                    AllowDragging = false,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Format = "##,0",
                    Width = GridColumnWidth.Detail,
                    HeaderHorizontalAlignment = HorizontalAlignment.Center,
                    HeaderBackground = GridHeaderBackgroundBrush,
                    HeaderForeground = GridHeaderForegroundBrush,
                    Background = isContainsCurrentYearMonth ? GridNormalColumnBackgroundBrush : GridNullColumnBackgroundBrush,
                    AllowSorting = false,
                    Binding = new Binding(string.Format("Fee[{0}]", m.Index)),
                        GroupAggregate = Aggregate.Sum
                };

                _byOfficeColumnItems.Add(column);
            });

            // Total column with no ColumnName; it binds the row's Total property and also sums it
            // in group rows.
            var totalColumn = new Column
            {
                Header = "総合計",
                IsReadOnly = true,
                AllowDragging = false,
                Format = "##,0",
                Width = new GridLength(GridColumnWidth.Total),
                HorizontalAlignment = HorizontalAlignment.Right,
                HeaderHorizontalAlignment = HorizontalAlignment.Center,
                HeaderBackground = GridHeaderBackgroundBrush,
                HeaderForeground = GridHeaderForegroundBrush,
                AllowSorting = false,
                Binding = new Binding("Total"),
                GroupAggregate = Aggregate.Sum
            };

            _byOfficeColumnItems.Add(totalColumn);
        }

        private void BuildBillingListByDepartment()
        {
            // Per-month totals start as null, so a month in which no record has an amount stays
            // blank instead of showing 0.
            var allTotal = _displayMonthList.Select(m => (decimal?)null).ToList();
            var allTotalText = _displayMonthList.Select(m => string.Empty).ToList();

            var otherTotal = _displayMonthList.Select(m => (decimal?)null).ToList();
            var otherTotalText = _displayMonthList.Select(m => string.Empty).ToList();

            // Records whose parent department (上位部課) is the selected one are its direct children.
            // Grouping by コード gives one row per child code, holding that code's records across
            // months.
            var itemsByDepartment = _model.BillingItemByDepartment.Where(item => item.上位部課 == CommonItemStateHolder.SelectedDepartmentCode).GroupBy(bi => bi.コード);

            var billingFeeListByDepartment = new List<Entity.BillingByDepartmentItem>();
            foreach (var itemByDepartment in itemsByDepartment)
            {
                // Label and type are taken from the group's first record; the label is indented
                // with two full-width spaces.
                var item = new Entity.BillingByDepartmentItem
                {
                    BillingItemText = $"　　{itemByDepartment.First().部課名}",
                    BillingItemCode = itemByDepartment.Key,
                    Fee = _displayMonthList.Select(m => (decimal?)null).ToList(),
                    FeeText = _displayMonthList.Select(m => string.Empty).ToList(),
                    Type = itemByDepartment.First().部課電話区分 == DepartmentRecord ? Entity.ItemType.Department : Entity.ItemType.LineNumber
                };

                itemByDepartment.ToList().ForEach(c =>
                {
                    // **********
                    // セルデータ に請求金額を追加します。
                    //   見やすさの為、加算されたのが通話品目以外の場合はマイナスの場合は () で囲みます。

                    var indexMonth = _yearMonthIndexDictionary[c.年月];
                    // The amount is stored even when it is null, so a month without an amount
                    // stays null in this row's Fee.
                    item.Fee[indexMonth] = c.金額;

                    if (c.金額.HasValue && c.親子区分.HasValue)
                    {
                        // Text is set only when both amount and 親子区分 are present. A non-zero 親子区分
                        // wraps the amount in parentheses, so 1234 with 区分 1 shows "(1,234)",
                        // while 区分 0 shows "1,234".
                        item.FeeText[indexMonth] = c.親子区分 != 0 ? $"({c.金額:#,##0})" : $"{c.金額:#,##0}";
                    }

                    if (c.親子区分.HasValue && c.親子区分.Value != 0)
                    {
                        // Keeps the last non-zero 親子区分 seen in the group.
                        item.IsDialinLine = c.親子区分.Value;
                    }

                    // ***** 合計値UP
                    if (c.金額.HasValue)
                    {
                        // Lifted decimal? addition with null yields null, so the month total
                        // becomes 0 on the first amount before anything is added to it.
                        if (!allTotal[indexMonth].HasValue)
                        {
                            allTotal[indexMonth] = 0;
                            allTotalText[indexMonth] = "0";
                        }
                    }

                    // The other-departments subtotal is also set to 0 here. A month where only
                    // direct children have amounts therefore shows "0" in that subtotal instead of
                    // blank.
                    if (c.金額.HasValue)
                    {
                        if (!otherTotal[indexMonth].HasValue)
                        {
                            otherTotal[indexMonth] = 0;
                            otherTotalText[indexMonth] = "0";
                        }
                    }

                    // Only amounts with 親子区分 0 count toward the total. A null 区分 compares unequal
                    // to 0 and adds nothing. Amounts 1000 (区分 0) and 200 (区分 1) in one month give
                    // a total of 1,000.
                    allTotal[indexMonth] = allTotal[indexMonth] + (c.親子区分 == 0 ? c.金額 ?? 0 : 0);

                    allTotalText[indexMonth] = $"{allTotal[indexMonth]:#,##0}";

                });

                billingFeeListByDepartment.Add(item);
            }

            // ***** 配下の部課名 分を追加
            var itemsByOtherDepartment = _model.BillingItemByDepartment.Where(item => item.上位部課 != CommonItemStateHolder.SelectedDepartmentCode).GroupBy(bi => bi.コード);
            var billingFeeListByOtherDepartment = new List<Entity.BillingByDepartmentItem>();
            foreach (var itemByOtherDepartment in itemsByOtherDepartment)
            {
                var item = new Entity.BillingByDepartmentItem
                {
                    All = "その他の部課・回線",
                    BillingItemText = $"　　{itemByOtherDepartment.First().部課名}",
                    BillingItemCode = itemByOtherDepartment.Key,
                    Fee = new List<decimal?>(),
                    FeeText = new List<string>(),
                    Type = itemByOtherDepartment.First().部課電話区分 == DepartmentRecord ? Entity.ItemType.Department : Entity.ItemType.LineNumber
                };

                // Unlike the direct-child rows, Fee starts at 0 for each month, and a null amount
                // below is also stored as 0.
                _displayMonthList.ForEach(m => 
                {
                    item.Fee.Add(0);
                    item.FeeText.Add(string.Empty);
                });

                itemByOtherDepartment.ToList().ForEach(c =>
                {
                    // **********
                    // セルデータ に請求金額を追加します。
                    //   見やすさの為、加算されたのが通話品目以外の場合はマイナスの場合は () で囲みます。

                    var indexMonth = _yearMonthIndexDictionary[c.年月];

                    // ***** 合計値UP
                    if (c.金額.HasValue)
                    {
                        if (!allTotal[indexMonth].HasValue)
                        {
                            allTotal[indexMonth] = 0;
                            allTotalText[indexMonth] = "0";
                        }
                    }

                    if (c.金額.HasValue)
                    {
                        if (!otherTotal[indexMonth].HasValue)
                        {
                            otherTotal[indexMonth] = 0;
                            otherTotalText[indexMonth] = "0";
                        }
                    }

                    // A null amount becomes 0 in Fee, while FeeText stays empty because the text
                    // condition below needs an amount.
                    item.Fee[indexMonth] = c.金額 ?? 0;
                    if (c.金額.HasValue && c.親子区分.HasValue)
                    {
                        item.FeeText[indexMonth] = c.親子区分 != 0 ? $"({c.金額:#,##0})" : $"{c.金額:#,##0}";
                    }

                    if (c.親子区分.HasValue && c.親子区分.Value != 0)
                    {
                        item.IsDialinLine = c.親子区分.Value;
                    }

                    // Each counted amount goes into both the grand total and the other-departments
                    // subtotal.
                    allTotal[indexMonth] = allTotal[indexMonth] + (c.親子区分 == 0 ? c.金額 ?? 0 : 0);

                    allTotalText[indexMonth] = $"{allTotal[indexMonth]:#,##0}";

                    otherTotal[indexMonth] = otherTotal[indexMonth] + (c.親子区分 == 0 ? c.金額 ?? 0 : 0);

                    otherTotalText[indexMonth] = $"{otherTotal[indexMonth]:#,##0}";
                });

                billingFeeListByOtherDepartment.Add(item);
            }

            // Grand total row with no code; its lists are the per-month totals filled above.
            var total = new Entity.BillingByDepartmentItem
            {
                BillingItemText = "合計",
                Fee = allTotal,
                FeeText = allTotalText,
                Type = Entity.ItemType.Total
            };

            // Subtotal row for all records outside the selected department's direct children.
            var otherTotalItem = new Entity.BillingByDepartmentItem
            {
                All = "その他の部課・回線",
                BillingItemText = " その他の部課・回線",
                Fee = otherTotal,
                FeeText = otherTotalText,
                Type = Entity.ItemType.Total
            };
            BillingOtherFeeTotalByDepartment = otherTotalItem;

            // Assembly order sets row order: grand total first, then direct children, then the
            // subtotal, then the other rows.
            var fee = new List<Entity.BillingByDepartmentItem>();
            fee.Add(total);

            fee.AddRange(billingFeeListByDepartment);

            fee.Add(otherTotalItem);

            fee.AddRange(billingFeeListByOtherDepartment);
            BillingFeeListByDepartment = new ObservableCollection<Entity.BillingByDepartmentItem>(fee);
            // The other rows are also exposed alone for the separate grid that lists them.
            BillingOtherFeeListByDepartment = new ListCollectionView(billingFeeListByOtherDepartment);
        }

        private void BuildBillingFeeListByOffice()
        {
            // One row per 小分類コード; names and text come from the first record of each group.
            var groupedItems = _model.BillingItemByOffice.GroupBy(o => o.小分類コード);

            // Distinct non-null billing months across every office record. They decide which
            // months get 0 instead of null below.
            var allYearMonths = _model.BillingItemByOffice.Where(i => i.請求年月 != null).Select(i => i.請求年月).Distinct().ToList();

            var billingFeeListByOffice = new List<Entity.BillingByOfficeItem>();
            foreach (var itemByOffice in groupedItems)
            {
                var first = itemByOffice.First();
                var item = new Entity.BillingByOfficeItem
                {
                    ItemCode = first.小分類コード,
                    OfficeName = first.大分類名称,
                    GroupName = first.中分類名称,
                    ItemText = string.IsNullOrWhiteSpace(first.請求名称) ? string.Empty : first.請求名称.Trim(),
                    ItemYearMonth = new List<DateTime>(_displayMonthList),
                    Fee = _displayMonthList.Select(d => (decimal?)null).ToList()
                };

                itemByOffice.ToList().ForEach(c =>
                {
                    // Records without a billing month are skipped, since they have no column to go
                    // to.
                    if (c.請求年月 == null) return;

                    var dateIndex = _yearMonthIndexDictionary[c.請求年月];
                    item.Fee[dateIndex] = c.金額;
                });

                // In any month where some office record exists, a row without an amount gets 0.
                // Months with no office data at all stay null and show blank.
                allYearMonths.ForEach(ym =>
                {
                    var dateIndex = _yearMonthIndexDictionary[ym];

                    if (item.Fee[dateIndex] == null)
                    {
                        item.Fee[dateIndex] = 0;
                    }
                });

                billingFeeListByOffice.Add(item);
            }

            BillingFeeListByOffice = new ListCollectionView(billingFeeListByOffice);

            // DeferRefresh holds back the view's refresh until the using block ends, so the three
            // group levels are applied in one refresh.
            using (BillingFeeListByOffice.DeferRefresh())
            {
                BillingFeeListByOffice.GroupDescriptions.Clear();
                BillingFeeListByOffice.GroupDescriptions.Add(new PropertyGroupDescription("All"));
                BillingFeeListByOffice.GroupDescriptions.Add(new PropertyGroupDescription("OfficeName"));
                BillingFeeListByOffice.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            }
        }

        private string ConvertToCallDate(string billingYearMonth, string callDate)
        {
            // Reads the year from the first four characters of the billing year-month.
            var year = billingYearMonth.Substring(0, 4).ToInt();

            // A call month of 01 or 02 is moved to the previous year. Billing year Y with call
            // date "0215" gives a string that starts with Y−1.
            if (callDate.Substring(0, 2).ToInt() <= 2)
            {
                year -= 1;
            }

            // Returns the four-digit year followed by the call date string unchanged.
            return $"{year:D4}{callDate}";
        }

        private void BuildDetailedPhoneBillLists()
        {
            // Maps each record to a display item. A null destination becomes empty, the number is
            // trimmed, a null fee becomes 0, and a null requester code becomes default(char). That
            // value matches none of the three codes split on below, so such records land in no
            // list.
            var billList = _model.DetailedPhoneBill.Select((d, index) => new Entity.DetailedPhoneBillItem
            {
                CallDate = d.通話月日,
                BillingYearMonth = d.請求年月,
                BillingNendo = d.請求年度,
                CallStart = d.通話開始時刻,
                Destination = d.通話先地域名 ?? string.Empty,
                Duration = d.通話時間,
                LineNumber = string.IsNullOrEmpty(d.通話先電話番号) ? string.Empty : d.通話先電話番号.Trim(),
                Fee = d.通話料金 ?? 0,
                DemanderCode = d.請求企業コード ?? default(char),
                SortOrder = index,
            }).ToList();

            var sortOrder = 0;

            // The flag is computed once over the whole list and copied to every item before the
            // sort below, which orders by DisplayCallDate.
            var isContainDecember = Entity.DetailedPhoneBillItem.IsContainDecember(billList);
            foreach (var item in billList)
            {
                item.IsParentContainDecember = isContainDecember;
            }

            // OrderBy is a stable sort, so items with equal DisplayCallDate keep their original
            // record order. SortOrder is then renumbered from 0 in the new order.
            billList = billList.OrderBy(d => d.DisplayCallDate).ToList();
            foreach (var item in billList)
            {
                item.SortOrder = sortOrder;
                sortOrder++;
            }

            // Splits the sorted list by requester code; each list keeps the sorted order and its
            // SortOrder values.
            var caltevexAreaOfficeDetailedPhoneBill = billList.Where(dpb => dpb.DemanderCode == '1').ToList();
            var caltevexCommnicationDetailedPhoneBill = billList.Where(dpb => dpb.DemanderCode == '2').ToList();
            var caltevexDocomoDetailedPhoneBill = billList.Where(dpb => dpb.DemanderCode == '3').ToList();

            DetailedPhoneBillCaltevexAreaOfficeItems = new ObservableCollection<Entity.DetailedPhoneBillItem>(caltevexAreaOfficeDetailedPhoneBill);
            DetailedPhoneBillCaltevexCommunicationsItems = new ObservableCollection<Entity.DetailedPhoneBillItem>(caltevexCommnicationDetailedPhoneBill);
            DetailedPhoneBillCaltevexDocomoItems = new ObservableCollection<Entity.DetailedPhoneBillItem>(caltevexDocomoDetailedPhoneBill);
        }

        #endregion

        #region Excelエクスポート

        public void ExportExcel(string path, List<List<object>> billingFeeByDepartmentData, List<List<object>> billingFeeByOfficeData, List<List<object>> detailedTelephoneBillData)
        {
            // Logs only the lists' ToString output, not their contents.
            Logger.TraceBeginMethod(GetType(), path, billingFeeByDepartmentData.ToString(), billingFeeByOfficeData.ToString(), detailedTelephoneBillData.ToString());

            var exportExcelWorker = new BackgroundWorker();

            exportExcelWorker.DoWork += (sender, args) =>
            {
                // Runs the model's export off the UI thread; the boolean it returns chooses the
                // message shown on completion.
                args.Result = _model.ExportExcel(path, billingFeeByDepartmentData, billingFeeByOfficeData, detailedTelephoneBillData);
            };

            exportExcelWorker.RunWorkerCompleted += (sender, args) =>
            {
                if ((bool)args.Result == true)
                {
                    BMTMessageBox.Information("(I0001)Excelファイルの出力が完了しました。");
                }
                else
                {
                    BMTMessageBox.Error("(E0003)Excelファイルを出力に失敗しました。");
                }

                // Progress is hidden after both success and failure.
                MainWindow.ShowProgress(false);
            };

            exportExcelWorker.RunWorkerAsync();

            Logger.TraceEndMethod(GetType());
        }
        #endregion

        #region 帳票印刷
        public void PrintPage(string departmentTree, BillingPrintHeaderItem departmentHeader, List<BillingPrintDetailLine> departmentItem,
            BillingPrintHeaderItem officeHeader, List<BillingPrintDetailLine> officeItem,
            BillingPrintHeaderItem caltevexAreaOffceHeader, List<BillingPrintDetailLine> caltevexAreaOfficeItem,
            BillingPrintHeaderItem caltevexCommHeader, List<BillingPrintDetailLine> caltevexCommItem,
            BillingPrintHeaderItem caltevexDocomoHeader, List<BillingPrintDetailLine> caltevexDocomoItem)
        {
            Logger.TraceBeginMethod(GetType(), departmentTree, departmentHeader.ToString(), departmentItem.ToString(), officeHeader.ToString(), officeItem.ToString(),
                caltevexAreaOffceHeader.ToString(), caltevexAreaOfficeItem.ToString(), caltevexCommHeader.ToString(), caltevexCommItem.ToString(), caltevexDocomoHeader.ToString(), caltevexDocomoItem.ToString());

            // Builds the report off the UI thread. The completion handler casts the result to
            // C1FlexReport for the viewer.
            var documentWorker = new BackgroundWorker();
            documentWorker.DoWork += (sender, args) =>
                {
                    args.Result = _model.GetPrintDocument(departmentTree, departmentHeader, departmentItem, officeHeader, officeItem,
                        caltevexAreaOffceHeader, caltevexAreaOfficeItem, caltevexCommHeader, caltevexCommItem, caltevexDocomoHeader, caltevexDocomoItem);
                };

            documentWorker.RunWorkerCompleted += documentWorker_RunWorkerCompleted;
            documentWorker.RunWorkerAsync();

            Logger.TraceEndMethod(GetType());

        }

        void documentWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The main window is hidden while the modal viewer is open. Its Closed handler shows
            // the window again and hides progress. ShowDialog blocks here until the viewer closes.
            var viewer = new ReportViewer((C1FlexReport)e.Result, "部課別ご利用明細", false);
            MainWindow.Current.Visibility = Visibility.Hidden;
            viewer.Closed += (o, args) =>
            {
                MainWindow.Current.Visibility = Visibility.Visible;
                MainWindow.ShowProgress(false);
            };
            viewer.ShowDialog();
        }
        #endregion
    }
}
