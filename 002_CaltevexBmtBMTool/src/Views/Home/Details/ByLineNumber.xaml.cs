/*
 * Code-behind for a per-line billing page. On Loaded it sets cell factories, creates its view
 * model and waits for ViewModelInitialized. That event adds the view model's columns, binds the
 * data, sets first selections and sort icons on the grids, then hides the progress indicator.
 * Three call-detail grids each record their last selected column, so after a sort the same item
 * can be reselected in that column. Breadcrumbs and year-month links switch targets through
 * CommonItemStateHolder, while export and print read table data from the grids and pass it to the
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity;
using C1.WPF;
using C1.WPF.FlexGrid;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// ByLineNumber.xaml の相互作用ロジック
    /// </summary>
    public partial class ByLineNumber : Page, IDataOutputable, IDisposable
    {
        /// <summary>
        /// Created in the Loaded handler, not the constructor, so ExportExcel, PrintData,
        /// CanDataOutputAvailable and Dispose need the page to have loaded first.
        /// </summary>
        private ByLineNumberViewModel vm;

        /// <summary>
        /// Last selected column of each call-detail grid. Each is set by its grid's
        /// SelectionChanged handler, reset to 0 after initialization, and reused when reselecting
        /// after a sort.
        /// </summary>
        private int _selectedUsageFeeCaltevexAreaOffice;
        private int _selectedUsageFeeCaltevexCommGrid;
        private int _selectedUsageFeeCaltevexDocomo;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ByLineNumber()
        {
            this.InitializeComponent();
        }

        private void ByLineNumber_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            BillingFeeListByLineNumberGrid.CellFactory = new LineNumberTitleCellFactory();

            // Kept in a local so the initialization callback can later hand it the view model's
            // totals by office and by group name.
            var billingFeeDetailCellFactory = new BillingFeeDetailGridCellFactory();
            BillingFeeDetailGrid.CellFactory = billingFeeDetailCellFactory;

            this.vm = new ByLineNumberViewModel();

            // Subscribed before Initialize is called, so the event is not missed if Initialize
            // raises it at once.
            this.vm.ViewModelInitialized += (s, e1) =>
            {
                // The view model supplies these columns, and they are appended to the grid's
                // existing columns.
                vm.BillingItemColumnsByLineNumber.ForEach(col => this.BillingFeeListByLineNumberGrid.Columns.Add(col));
                this.BillingFeeDetailGrid.Columns.Add(vm.BillingFeeColumn);

                billingFeeDetailCellFactory.DetailedPhoneBillTotalByOffice =
                    this.vm.DetailedPhoneBillTotalByOffice;

                billingFeeDetailCellFactory.DetailedPhoneBillTotalByGroupName =
                    this.vm.DetailedPhoneBillTotalByGroupName;

                // DataContext is set only after columns and cell factory totals are in place.
                this.DataContext = this.vm;

                // Selection is set only when rows exist, because selecting in an empty grid has no
                // target.
                if (BillingFeeListByLineNumberGrid.Rows.Count > 0)
                {
                    BillingFeeListByLineNumberGrid.Select(0, 0);
                }

                if (vm.DetailedPhoneBill.Count > 0)
                {
                    // Chooses the row index equal to the number of group descriptions. For
                    // example, with 2 groupings row 2 is selected, so the first two rows are
                    // skipped.
                    BillingFeeDetailGrid.Select(vm.DetailedPhoneBill.GroupDescriptions.Count, 0);
                }

                // Column memory restarts at the first column each time the view model initializes.
                _selectedUsageFeeCaltevexAreaOffice = 0;
                _selectedUsageFeeCaltevexCommGrid = 0;
                _selectedUsageFeeCaltevexDocomo = 0;

                // Each call-detail grid selects its first row in the remembered column, which is 0
                // here.
                if (DetailedTelephoneBillGrid.Rows.Count > 0)
                {
                    DetailedTelephoneBillGrid.Select(0, _selectedUsageFeeCaltevexAreaOffice);
                }

                if (UsageFeeCaltevexCommGrid.Rows.Count > 0)
                {
                    UsageFeeCaltevexCommGrid.Select(0, _selectedUsageFeeCaltevexCommGrid);
                }

                if (UsageFeeCaltevexDocomoGrid.Rows.Count > 0)
                {
                    UsageFeeCaltevexDocomoGrid.Select(0, _selectedUsageFeeCaltevexDocomo);
                }

                // Replaces the default sort glyphs on the three call-detail grids with the white
                // icons built by the two factory methods below.
                DetailedTelephoneBillGrid.SortAscendingIconTemplate = new C1IconTemplate(CreateWhiteSortAscendingIcon);
                DetailedTelephoneBillGrid.SortDescendingIconTemplate = new C1IconTemplate(CreateWhiteSortDescendingIcon);

                UsageFeeCaltevexCommGrid.SortAscendingIconTemplate = new C1IconTemplate(CreateWhiteSortAscendingIcon);
                UsageFeeCaltevexCommGrid.SortDescendingIconTemplate = new C1IconTemplate(CreateWhiteSortDescendingIcon);

                UsageFeeCaltevexDocomoGrid.SortAscendingIconTemplate = new C1IconTemplate(CreateWhiteSortAscendingIcon);
                UsageFeeCaltevexDocomoGrid.SortDescendingIconTemplate = new C1IconTemplate(CreateWhiteSortDescendingIcon);

                // The progress indicator stays up until the callback has finished configuring the
                // grids.
                MainWindow.ShowProgress(false);
            };

            // Starts loading. The grid setup above runs only when ViewModelInitialized is raised.
            this.vm.Initialize();
        }

        /// <summary>
        /// Icon factory for C1IconTemplate that builds an upward triangle, white (#ffffff) and 10
        /// units high. A new icon is created on every call.
        /// </summary>
        public C1Icon CreateWhiteSortAscendingIcon()
        {
            var icon = C1IconTemplate.TriangleNorth.CreateIcon();

            icon.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
            icon.Height = 10;

            return icon;
        }

        /// <summary>
        /// Same as the ascending factory, but uses a downward triangle.
        /// </summary>
        public C1Icon CreateWhiteSortDescendingIcon()
        {
            var icon = C1IconTemplate.TriangleSouth.CreateIcon();

            icon.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
            icon.Height = 10;

            return icon;
        }

        #endregion

        #region Events

        /// <summary>
        /// Ignores empty selections and items that are not BreadCrumbViewItem. The current
        /// year-month and display range are kept, and only the content type and key change.
        /// </summary>
        private void BreadcrumbingListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            if (this.BreadcrumbingListBox.SelectedItem == null)
            {
                return;
            }

            if (!(this.BreadcrumbingListBox.SelectedItem is BreadCrumbViewItem))
            {
                return;
            }

            var breadcrumb = (BreadCrumbViewItem) this.BreadcrumbingListBox.SelectedItem;

            // A line number that is null, empty or only whitespace counts as missing, so the
            // department view is opened with the item's department code.
            if (string.IsNullOrWhiteSpace(breadcrumb.LineNumber))
            {
                // 回線別に遷移できないので、部署別

                CommonItemStateHolder.SwitchTarget(
                    CommonItemStateHolder.CurrentYearMonth,
                    ContentType.ByDepartment,
                    breadcrumb.DepartmentCode,
                    CommonItemStateHolder.CurrentDisplayRange);

                return;
            }

            CommonItemStateHolder.SwitchTarget(
                CommonItemStateHolder.CurrentYearMonth,
                ContentType.ByLineNumber,
                breadcrumb.LineNumber,
                CommonItemStateHolder.CurrentDisplayRange);
        }

        /// <summary>
        /// Reacts only to clicks on a text Run whose Tag is a string; any other source or tag type
        /// is ignored.
        /// </summary>
        private void BillingFeeListByLineNumberGrid_OnClick(object sender, MouseButtonEventArgs e)
        {
            if (!(e.OriginalSource is Run))
            {
                return;
            }

            var run = (Run) e.OriginalSource;

            if (run.Tag == null)
            {
                return;
            }

            if (run.Tag is string)
            {
                // 対象年月
                var yearMonth = run.Tag.ToString();

                // Reads the year from characters 0-3 and the month from characters 5-6, skipping
                // the separator at index 4. For example "yyyy/mm" becomes "yyyymm". A tag shorter
                // than 7 characters throws. The selected line number and display range stay the
                // same.
                CommonItemStateHolder.SwitchTarget(
                    yearMonth.Substring(0, 4) + yearMonth.Substring(5, 2),
                    ContentType.ByLineNumber,
                    CommonItemStateHolder.SelectedLineNumber,
                    CommonItemStateHolder.CurrentDisplayRange);
            }
        }


        /// <summary>
        /// After a sort, finds the row whose item has the SortOrder of the item selected before the
        /// sort. It reselects that row in the remembered column, so the selection follows the item
        /// to its new position.
        /// </summary>
        private void DetailedTelephoneBillGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            if (DetailedTelephoneBillGrid.SelectedItem == null)
            {
                return;
            }
            int sortOrderWhenSelected =
                ((DetailedPhoneBillItem) DetailedTelephoneBillGrid.SelectedItem).SortOrder;

            // Each row's DataItem is cast to DetailedPhoneBillItem. SingleOrDefault throws if two
            // rows share the same SortOrder.
            int? detailsLinesRowNo = DetailedTelephoneBillGrid.Rows
                .Where(m => ((DetailedPhoneBillItem) m.DataItem).SortOrder == sortOrderWhenSelected)
                .Select(m => m.Index)
                .SingleOrDefault();

            if (detailsLinesRowNo != null)
            {
                DetailedTelephoneBillGrid.Select(detailsLinesRowNo.Value, _selectedUsageFeeCaltevexAreaOffice);
            }
        }

        /// <summary>
        /// Keeps the column of each selection so a later sort can restore it.
        /// </summary>
        private void DetailedTelephoneBillGrid_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            _selectedUsageFeeCaltevexAreaOffice = e.Column;
        }

        /// <summary>
        /// Same reselect-after-sort logic as the grid above, applied to this grid and its own
        /// column field.
        /// </summary>
        private void UsageFeeCaltevexCommGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            if (UsageFeeCaltevexCommGrid.SelectedItem == null)
            {
                return;
            }
            int sortOrderWhenSelected =
                ((DetailedPhoneBillItem) UsageFeeCaltevexCommGrid.SelectedItem).SortOrder;

            int? detailsLinesRowNo = UsageFeeCaltevexCommGrid.Rows
                .Where(m => ((DetailedPhoneBillItem) m.DataItem).SortOrder == sortOrderWhenSelected)
                .Select(m => m.Index)
                .SingleOrDefault();

            if (detailsLinesRowNo != null)
            {
                UsageFeeCaltevexCommGrid.Select(detailsLinesRowNo.Value, _selectedUsageFeeCaltevexCommGrid);
            }
        }

        private void UsageFeeCaltevexCommGrid_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            // Column index kept for UsageFeeCaltevexCommGrid_OnSortedColumn.
            _selectedUsageFeeCaltevexCommGrid = e.Column;
        }

        /// <summary>
        /// Same reselect-after-sort logic, using this grid's remembered column.
        /// </summary>
        private void UsageFeeCaltevexDocomoGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            if (UsageFeeCaltevexDocomoGrid.SelectedItem == null)
            {
                return;
            }
            int sortOrderWhenSelected =
                ((DetailedPhoneBillItem) UsageFeeCaltevexDocomoGrid.SelectedItem).SortOrder;

            int? detailsLinesRowNo = UsageFeeCaltevexDocomoGrid.Rows
                .Where(m => ((DetailedPhoneBillItem) m.DataItem).SortOrder == sortOrderWhenSelected)
                .Select(m => m.Index)
                .SingleOrDefault();

            if (detailsLinesRowNo != null)
            {
                UsageFeeCaltevexDocomoGrid.Select(detailsLinesRowNo.Value, _selectedUsageFeeCaltevexDocomo);
            }
        }

        private void UsageFeeCaltevexDocomoGrid_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            // Column index kept for UsageFeeCaltevexDocomoGrid_OnSortedColumn.
            _selectedUsageFeeCaltevexDocomo = e.Column;
        }

        #endregion

        /// <summary>
        /// Reads the summary and detail grids using the current department tree. A combined
        /// call-detail table is added only when any of the three detail collections has items;
        /// otherwise the shorter ExportExcel overload is used.
        /// </summary>
        public void ExportExcel(string exportExcelFilePath)
        {
            Logger.TraceBeginMethod(this.GetType(), new object[] {exportExcelFilePath});

            var currentDepTree = this.vm.GetCurrentDepartmentTree();

            var billingFeeList = BillingFeeListByLineNumberGrid.GetTableDataFromFlexGrid(currentDepTree);
            var billingFeeDetail = BillingFeeDetailGrid.GetTableDataFromFlexGrid(
                currentDepTree);

            // 電話明細があるときだけ通話料金の内訳を出すようにする

            if (vm.DetailedPhoneBillCaltevexAreaOfficeItems.Any() ||
                vm.DetailedPhoneBillCaltevexCommunicationsItems.Any() ||
                vm.DetailedPhoneBillCaltevexDocomoItems.Any()
                )
            {
                // The three grids' tables are joined with Union, which also drops rows that
                // compare equal. The first grid gets both the department tree and its label, the
                // other two only their label.
                var usageFee =
                    DetailedTelephoneBillGrid.GetTableDataFromFlexGrid(
                        new List<object>
                        {
                            currentDepTree,
                            "NTT地域会社",
                        })
                        .Union(UsageFeeCaltevexCommGrid.GetTableDataFromFlexGrid(
                            "NTTコミュニケーションズ"))
                        .Union(UsageFeeCaltevexDocomoGrid.GetTableDataFromFlexGrid(
                            "NTTドコモ"))
                        .ToList();

                this.vm.ExportExcel(exportExcelFilePath,
                    billingFeeList, billingFeeDetail, usageFee);
            }
            else
            {
                this.vm.ExportExcel(exportExcelFilePath,
                    billingFeeList, billingFeeDetail);
            }

            Logger.TraceEndMethod(this.GetType());
        }

        /// <summary>
        /// Builds print headers and detail lines from each grid and passes them to the matching
        /// PrintData overload. The call-detail sections are included under the same condition as in
        /// ExportExcel.
        /// </summary>
        public void PrintData()
        {
            var billingFeeListHeader =
                BillingFeeListByLineNumberGrid.GetPrintHeaderItem("回線別ご利用料金");

            var billingFeeListDetail =
                BillingFeeListByLineNumberGrid.GetPrintDetailLineItems();

            var billingFeeDetailHeader =
                BillingFeeDetailGrid.GetPrintHeaderItem("ご利用料金内訳");

            var billingFeeDetailDetail =
                BillingFeeDetailGrid.GetPrintDetailLineItems();

            // 電話明細があるときだけ通話料金の内訳を出すようにする

            if (vm.DetailedPhoneBillCaltevexAreaOfficeItems.Any() ||
                vm.DetailedPhoneBillCaltevexCommunicationsItems.Any() ||
                vm.DetailedPhoneBillCaltevexDocomoItems.Any()
                )
            {
                var usageFeeHeader =
                    DetailedTelephoneBillGrid.GetPrintHeaderItem("通話明細内訳 - NTT地域会社");

                // A collapsed expander still prints its section header, but with an empty list of
                // detail lines.
                var usageFeeHeaderDetail =
                    CaltevexAreaOfficeExpander.IsExpanded
                        ? DetailedTelephoneBillGrid.GetPhoneBillingDetailLineItems()
                        : new List<Caltevex.Bmt.Model.DataAccess.Entity.BillingPrintDetailLine>();

                var usageFeeNttcomHeader =
                    UsageFeeCaltevexCommGrid.GetPrintHeaderItem("通話明細内訳 - NTTコミュニケーションズ");

                var usageFeeNttcomHeaderDetail =
                    CaltevexCommExpander.IsExpanded
                        ? UsageFeeCaltevexCommGrid.GetPhoneBillingDetailLineItems()
                        : new List<Caltevex.Bmt.Model.DataAccess.Entity.BillingPrintDetailLine>();

                var usageFeeCaltevexDocomoHeader =
                    UsageFeeCaltevexDocomoGrid.GetPrintHeaderItem("通話明細内訳 - NTTドコモ");

                var usageFeeCaltevexDocomoHeaderDetail =
                    CaltevexDocomoExpander.IsExpanded
                        ? UsageFeeCaltevexDocomoGrid.GetPhoneBillingDetailLineItems()
                        : new List<Caltevex.Bmt.Model.DataAccess.Entity.BillingPrintDetailLine>();

                this.vm.PrintData(billingFeeListHeader, billingFeeListDetail,
                    billingFeeDetailHeader, billingFeeDetailDetail,
                    usageFeeHeader, usageFeeHeaderDetail,
                    usageFeeNttcomHeader, usageFeeNttcomHeaderDetail,
                    usageFeeCaltevexDocomoHeader, usageFeeCaltevexDocomoHeaderDetail);
            }
            else
            {
                this.vm.PrintData(billingFeeListHeader, billingFeeListDetail,
                    billingFeeDetailHeader, billingFeeDetailDetail);
            }
        }

        /// <summary>
        /// Delegates to the view model's flag, so it needs the view model created on Loaded.
        /// </summary>
        public bool CanDataOutputAvailable()
        {
            return this.vm.IsDataOutputAvailable;
        }

        /// <summary>
        /// Makes sure the view model is disposed at most once, however many times Dispose is
        /// called.
        /// </summary>
        private bool _disposed;

        public void Dispose()
        {
            if (!this._disposed)
            {
                this.vm.Dispose();
            }

            this._disposed = true;
        }
    }
}
