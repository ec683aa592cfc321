/*
 * Code-behind for the home page that turns menu, tree, search-list and ribbon events into calls on
 * CommonItemStateHolder and the view model, and swaps the page shown in its content frame. The
 * constructor publishes the frame and its NavigationService through static members, so
 * SwitchContentByCurrentContentType can replace the content from any caller. After LeavePage
 * clears them, that method does nothing. Tree, search-result and display-range handlers each work
 * out a year-month, a content type, a target code and a DisplayRange, and pass them to
 * SwitchTarget. Export and print go to the current content only when it implements
 * IDataOutputable.
 */
using Caltevex.Bmt.BMTool.Utility;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.ViewModels.Home;
using Caltevex.Bmt.BMTool.Views.Home.Details;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    /// <summary>
    /// HomeMain.xaml の相互作用ロジック
    /// </summary>
    public partial class HomeMain
    {
        public static HelpCommand Help = new HelpCommand();

        /// <summary>
        /// The field is static so the static switch method can reach the frame of the live page.
        /// The constructor sets it and LeavePage clears it.
        /// </summary>
        private static Frame contentFrame;

        public static NavigationService ContentFrameNavigationService { get; private set; }

        /// <summary>
        /// Stays false until Loaded has run Vm.Initialize, so text changes raised during setup do
        /// not trigger a switch.
        /// </summary>
        private bool isInitialized = false;

        public static void SwitchContentByCurrentContentType()
        {
            // A null service means no page is live, either never built or already left, so there
            // is no frame to fill.
            if (ContentFrameNavigationService == null)
            {
                return;
            }
            // Every call creates a new page instance; earlier pages are not reused.
            switch (CommonItemStateHolder.CurrentContentType)
            {
                case ContentType.ByDepartment:
                    contentFrame.Content = new ByDepartment();
                    break;
                case ContentType.ByLineNumber:
                    contentFrame.Content = new ByLineNumber();
                    break;
                // Any other content type shows the NotAvailable page.
                default:
                    contentFrame.Content = new NotAvailable();
                    break;
            }
        }

        public HomeMain()
        {
            InitializeComponent();
            // Each new instance overwrites these statics, so the most recently built page owns
            // them.
            ContentFrameNavigationService = ContentFrame.NavigationService;
            contentFrame = ContentFrame;
        }

        public void LeavePage()
        {
            // From here on, SwitchContentByCurrentContentType returns at once.
            contentFrame = null;
            ContentFrameNavigationService = null;
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            Logger.Event(this.GetType());
            MainWindow.Quit();
        }

        private void HomeMain_OnLoaded(object sender, RoutedEventArgs e)
        {
            Logger.Event(this.GetType());
            this.Vm.Initialize();
            this.isInitialized = true;
        }

        private void BillingTargetTreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Logger.Event(this.GetType());
            var selectedObject = BillingTargetTreeView.SelectedItem;

            // Only OraganizationLineNumerItem nodes pick a target; selecting any other tree item
            // leaves the view unchanged.
            if (!(selectedObject is OraganizationLineNumerItem))
            {
                return;
            }

            // Turns the range combo box back on, which selecting a search result turns off.
            this.DisplayRangeRibbonComboBox.IsEnabled = true;

            var oraganizationLineNumerItem = selectedObject as OraganizationLineNumerItem;
            int displayedYear;
            // The range is YearRange when DisplayRangeTextBox holds an integer and RecentRange
            // otherwise. The parsed number itself is not used afterwards.
            DisplayRange displayRange =
                int.TryParse(DisplayRangeTextBox.Text, out displayedYear) ? DisplayRange.YearRange : DisplayRange.RecentRange;
            // A year range ends in March of the following year, with the year padded to four
            // digits. For example, fiscal year 2021 gives "202203".
            string yearMonth = displayRange == DisplayRange.YearRange
                ? $"{CommonItemStateHolder.CurrentFiscalYear + 1:D4}03"
                : CommonItemStateHolder.NewestYearMonth;

            // A node with a department code shows department content; otherwise the node's line
            // number becomes the target.
            if (!string.IsNullOrEmpty(oraganizationLineNumerItem.DepartmentCode))
            {
                CommonItemStateHolder.SwitchTarget(yearMonth, ContentType.ByDepartment,
                    oraganizationLineNumerItem.DepartmentCode, displayRange);
            }
            else
            {
                CommonItemStateHolder.SwitchTarget(yearMonth, ContentType.ByLineNumber,
                    oraganizationLineNumerItem.LineNumber, displayRange);
            }
        }

        private void SearchResultBillingTargetListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());
            var selectedObject = SearchResultBillingTargetListBox.SelectedItem;

            if (selectedObject is SearchResultItem)
            {
                // A search result names a single month, so the range selector is disabled.
                this.DisplayRangeRibbonComboBox.IsEnabled = false;
                var item = (SearchResultItem)selectedObject;

                if (item.DepartmentItem != null)
                {
                    CommonItemStateHolder.SwitchTarget(item.DepartmentItem.年月, ContentType.ByDepartment,
                        item.DepartmentItem.部課コード, DisplayRange.SingleRange);
                }

                // This is not an else branch, so an item carrying both a department and a line
                // link issues the line-number switch last.
                if (item.DepartmentLineNumberLinkItem != null)
                {
                    CommonItemStateHolder.SwitchTarget(item.DepartmentLineNumberLinkItem.年月, 
                        ContentType.ByLineNumber, item.DepartmentLineNumberLinkItem.電話番号, DisplayRange.SingleRange);
                }
            }
        }

        private void DisplayRangeTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Logger.Event(this.GetType());
            // Events raised before Loaded are dropped.
            if (!this.isInitialized)
            {
                return;
            }

            MainWindow.ShowProgress(true);
            // Locking the combo box makes range switches that lock the same object run one at a
            // time.
            lock (this.DisplayRangeRibbonComboBox)
            {
                // The range comes from the combo box's shown item, not from the text box. A
                // non-numeric item such as 直近 selects the recent period, and year 2023 gives
                // "202403".
                if (int.TryParse(this.DisplayRangeRibbonComboBox.SelectionBoxItem.ToString(), out var requestedYear))
                {
                    CommonItemStateHolder.SwitchTarget($"{requestedYear + 1:D4}03", ContentType.ByDepartment,
                        Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, DisplayRange.YearRange);
                }
                else
                {
                    // The non-numeric branch always uses the newest year-month with the all-line
                    // department code.
                    CommonItemStateHolder.SwitchTarget(CommonItemStateHolder.NewestYearMonth, ContentType.ByDepartment,
                        Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, DisplayRange.RecentRange);
                }
            }
        }

        private void ExcelExportButton_OnClick(object sender, RoutedEventArgs e)
        {
            Logger.Event(this.GetType());
            // Content that is not IDataOutputable, or that reports no data available, gets error
            // E0006 instead.
            IDataOutputable outputableObject = this.ContentFrame.Content as IDataOutputable;

            if (outputableObject == null || !outputableObject.CanDataOutputAvailable())
            {
                BMTMessageBox.Error("(E0006)現在データ出力機能が使用できません。");
                return;
            }

            // The WinForms dialog appends .xlsx when no extension is typed, requires an existing
            // folder, and does not ask before naming a new file.
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                CreatePrompt = false,
                DefaultExt = "xlsx",
                Filter = "Excelファイル|*.xlsx"
            };
            // Only Cancel aborts; any other result exports to the chosen file name.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            };
            MainWindow.ShowProgress(true);
            outputableObject.ExportExcel(saveFileDialog.FileName);
        }

        private void PrintPreviewButton_OnClick(object sender, RoutedEventArgs e)
        {
            Logger.Event(this.GetType());
            // This is the same gate as export; printing needs no file name.
            IDataOutputable outputableObject = this.ContentFrame.Content as IDataOutputable;

            if (outputableObject == null || !outputableObject.CanDataOutputAvailable())
            {
                BMTMessageBox.Error("(E0006)現在データ出力機能が使用できません。");
                return;
            }

            MainWindow.ShowProgress(true);
            outputableObject.PrintData();
        }

        private void SideTabSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());
            Vm.SideTabSelectedChanged();
            // Only a switch to the department tree re-enables the range box; other tabs leave it
            // as it is.
            if (Vm.SideTabSelectedIndex == HomeMainViewModel.SideTabIndex.DepartmentTree)
            {
                this.DisplayRangeRibbonComboBox.IsEnabled = true;
            }
        }

        private void ContentFrame_OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            // Back navigation in the content frame is cancelled, so its journal can never bring
            // back an earlier page.
            if (e.NavigationMode == NavigationMode.Back)
            {
                e.Cancel = true;
            }
        }

        private void VersinfoButton_OnClick(object sender, RoutedEventArgs e)
        {
            Logger.Event(this.GetType());
            this.VersionInfo.Visibility = Visibility.Visible;
        }

        private void MainMenu_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the right-click as handled stops it from going any further.
            e.Handled = true;
        }
    }
}
