/*
 * Code-behind for a billing-detail view that shows charges by department and by office, plus three
 * sortable call-detail grids. On load it assigns cell factories and subscribes to the view model's
 * initialization event, then calls Initialize; that event rebuilds the grid columns, binds the
 * view model and resets each grid's selection. Clicks on tagged cell text and breadcrumb choices
 * hand a new year-month, department or line target to CommonItemStateHolder.SwitchTarget. Export
 * and print read the grids' current contents and pass them to the view model. Three int fields
 * hold each call-detail grid's last selected column, so a sort can reselect the same record in
 * that column.
 */
using System;
using System.Data;
using System.Linq;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity;
using Caltevex.Bmt.Model.DataAccess.Entity;
using C1.WPF.FlexGrid;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// ByDepartment.xaml の相互作用ロジック
    /// </summary>
    public partial class ByDepartment : IDataOutputable
    {
        /// <summary>
        /// Last column index selected in DetailedTelephoneBillGrid. Its SelectionChanged handler
        /// writes it, and both initialization and the post-sort handler read it back. It is reset
        /// to 0 on every initialization, so the first cell is selected.
        /// </summary>
        private int selectedUsageFeeCaltevexAreaOffice = 0;
        /// <summary>
        /// Last column index selected in UsageFeeCaltevexCommGrid. It is used the same way as the
        /// field above.
        /// </summary>
        private int selectedUsageFeeCaltevexCommGrid = 0;
        /// <summary>
        /// Last column index selected in UsageFeeCaltevexDocomoGrid. It is used the same way as the
        /// field above.
        /// </summary>
        private int selectedUsageFeeCaltevexDocomo = 0;

        /// <summary>
        /// ByDepartmentViewModelオブジェクトの取得、設定を行います。
        /// </summary>
        private ByDepartmentViewModel vm = new ByDepartmentViewModel();

        /// <summary>
        /// ByDepartmentクラスの新しいインスタンスを初期化します。
        /// </summary>
        public ByDepartment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// イベントハンドラ: ByDepartment_OnLoaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ByDepartment_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            //部課ごとのデータを表示するグリッドMAIN
            BillingFeeByDepartmentGrid.CellFactory = new BillingFeeByDepartmentGridCellFactory();
            //会社ごとのデータを表示するグリッドMAIN
            BillingFeeByOfficeGrid.CellFactory = new BillingFeeByOfficeGridCellFactory();

            // The handler is attached before vm.Initialize is called below, so it is in place if
            // the view model raises the event during that call.
            vm.ViewModelInitialized += (s, e1) =>
            {
                // 部課ごとのデータを表示するグリッドMAIN の列を設定
                this.BillingFeeByDepartmentGrid.Columns.Clear();
                // Columns come from the view model rather than XAML, and are cleared first so that
                // a repeated initialization does not append a second set of columns.
                vm.BillingItemColumnsByDepartment.ForEach(col => BillingFeeByDepartmentGrid.Columns.Add(col));

                // その他の部課・回線 を表示するグリッドの列を設定
                this.BillingOtherFeeByDepartmentGrid.Columns.Clear();
                // The other-departments/lines grid gets only column setup here. No cell factory or
                // selection is applied to it.
                vm.BillingOtherItemColumnsByDepartment.ForEach(col => BillingOtherFeeByDepartmentGrid.Columns.Add(col));

                // 会社ごとのデータを表示するグリッドMAIN の列を設定
                this.BillingFeeByOfficeGrid.Columns.Clear();
                // Office columns are rebuilt the same way. The grouping collapse below needs these
                // columns and the bound data in place first.
                vm.BillingItemColumnsByOffice.ForEach(col => BillingFeeByOfficeGrid.Columns.Add(col));


                //リスト表示のBindingContext設定
                this.DataContext = vm;
                // This runs after DataContext is set, so the office rows are already bound and
                // grouped. Level 1 collapses each group below its top level.
                BillingFeeByOfficeGrid.CollapseGroupsToLevel(1);

                //表示データセット後の行選択初期化処理
                if (this.BillingFeeByDepartmentGrid.Rows.Count > 0)
                {
                    // Selects the first cell only when rows exist. Calling Select on an empty grid
                    // has no row 0 to target.
                    this.BillingFeeByDepartmentGrid.Select(0, 0);
                }

                //NTT地域会社用のGridの行選択変更値初期化
                selectedUsageFeeCaltevexAreaOffice = 0;

                //NTTコミュニケーション用のGridの行選択変更値初期化
                selectedUsageFeeCaltevexCommGrid = 0;

                //NTTdocomo用のGridの行選択変更値初期化
                selectedUsageFeeCaltevexDocomo = 0;

                // All three column fields were just reset to 0, so each call-detail grid that has
                // rows starts with its cell at row 0, column 0 selected.
                if (this.DetailedTelephoneBillGrid.Rows.Count > 0)
                {
                    this.DetailedTelephoneBillGrid.Select(0, this.selectedUsageFeeCaltevexAreaOffice);
                }

                if (this.UsageFeeCaltevexCommGrid.Rows.Count > 0)
                {
                    this.UsageFeeCaltevexCommGrid.Select(0, this.selectedUsageFeeCaltevexCommGrid);
                }

                if (this.UsageFeeCaltevexDocomoGrid.Rows.Count > 0)
                {
                    this.UsageFeeCaltevexDocomoGrid.Select(0, this.selectedUsageFeeCaltevexDocomo);
                }

                //ソートのアイコンを白にする
                this.DetailedTelephoneBillGrid.SortAscendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortAscendingIcon);
                // Both sort icons for each call-detail grid are replaced with the white triangles
                // built by the two factory methods below.
                this.DetailedTelephoneBillGrid.SortDescendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortDescendingIcon);
                this.UsageFeeCaltevexCommGrid.SortAscendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortAscendingIcon);
                this.UsageFeeCaltevexCommGrid.SortDescendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortDescendingIcon);
                this.UsageFeeCaltevexDocomoGrid.SortAscendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortAscendingIcon);
                this.UsageFeeCaltevexDocomoGrid.SortDescendingIconTemplate = new C1.WPF.C1IconTemplate(CreateWhiteSortDescendingIcon);

                //非表示
                MainWindow.ShowProgress(false);
            };
            //画面初期化用のメソッドを呼出す
            vm.Initialize();
        }

        /// <summary>
        /// ソートの白い▲アイコンを作る
        /// </summary>
        /// <returns>C1Icon。白い▲アイコン</returns>
        public C1.WPF.C1Icon CreateWhiteSortAscendingIcon()
        {
            // Builds an upward triangle icon, 10 units high with a white foreground.
            // C1IconTemplate calls this each time it needs an ascending-sort icon.
            C1.WPF.C1Icon icn = C1.WPF.C1IconTemplate.TriangleNorth.CreateIcon();
            icn.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            icn.Height = 10;
            return icn;
        }

        /// <summary>
        /// ソートの白い▼アイコンを作る
        /// </summary>
        /// <returns>C1Icon。白い▼アイコン</returns>
        public C1.WPF.C1Icon CreateWhiteSortDescendingIcon()
        {
            // Builds the downward counterpart of the ascending icon, with the same white brush and
            // 10-unit height.
            C1.WPF.C1Icon icn = C1.WPF.C1IconTemplate.TriangleSouth.CreateIcon();
            icn.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            icn.Height = 10;
            return icn;
        }

        /// <summary>
        /// 階層選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BreadcrumbingListBox_OnSelectionChanged(object sender,
            System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selection can change to null or to a non-breadcrumb item, for example when the list
            // is cleared. Both cases are ignored.
            if (!(BreadcrumbingListBox.SelectedItem is BreadCrumbViewItem))
            {
                return;
            }

            // Jumps to the chosen breadcrumb's department and keeps the current year-month and
            // display range.
            var target = (BreadCrumbViewItem)this.BreadcrumbingListBox.SelectedItem;
            CommonItemStateHolder.SwitchTarget(CommonItemStateHolder.CurrentYearMonth,
                ContentType.ByDepartment, target.DepartmentCode, CommonItemStateHolder.CurrentDisplayRange);
        }

        /// <summary>
        /// 部課ごとのデータを表示するグリッドMAIN クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BillingFeeByDepartmentGrid_OnClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //クリックされた表示が Run 要素でない場合はイベントを終了
            if (!(e.OriginalSource is System.Windows.Documents.Run))
            {
                // Only clicks that land on Run text can carry a navigation Tag. Clicks on padding
                // or other visuals fall through here.
                return;
            }

            //クリックされた ビューの要素（に代入している Cell）の Tag
            System.Windows.Documents.Run tbx = (System.Windows.Documents.Run)e.OriginalSource;
            // A Run without a Tag is plain text and not a link.
            if (tbx.Tag == null)
            {
                return;
            }
            
            // クリック処理：共通部課ごとのデータを表示する共通ボタンの処理
            if (tbx.Tag is BillingByDepartmentItem)
            {
                // A department row opens this same view for that department. Any other item type
                // opens the by-line-number view, both using BillingItemCode.
                BillingByDepartmentItem tag = (BillingByDepartmentItem)tbx.Tag;
                
                // 取得したいコード取得
                if (tag.Type == ItemType.Department)
                {
                    CommonItemStateHolder.SwitchTarget(
                        CommonItemStateHolder.CurrentYearMonth,
                        ContentType.ByDepartment,
                        tag.BillingItemCode,
                        CommonItemStateHolder.CurrentDisplayRange);
                }
                else
                {
                    CommonItemStateHolder.SwitchTarget(
                        CommonItemStateHolder.CurrentYearMonth,
                        ContentType.ByLineNumber,
                        tag.BillingItemCode,
                        CommonItemStateHolder.CurrentDisplayRange);
                }
            }

            //クリック処理：年月のリンク対応
            if (tbx.Tag is string) 
            {
                // A string tag is a year-month link. Characters 0–3 and 5–6 are joined, dropping
                // the separator at index 4, so a seven-character tag becomes six characters. A tag
                // shorter than seven characters makes Substring throw.
                string target = tbx.Tag.ToString();
                CommonItemStateHolder.SwitchTarget(target.Substring(0, 4) + target.Substring(5, 2),
                    ContentType.ByDepartment, CommonItemStateHolder.SelectedDepartmentCode,
                    CommonItemStateHolder.CurrentDisplayRange);
            }
        }

        /// <summary>
        /// Exports the grid contents as currently displayed, including their sort order, and passes
        /// them to the view model to write the file.
        /// </summary>
        public void ExportExcel(string exportExcelFilePath)
        {
            // The department path heads the department, office and first call-detail tables. The
            // other two call-detail tables get only a carrier label.
            string departmentTree = vm.GetCurrentDepartmentTree();
            var departmentExcelList = this.BillingFeeByDepartmentGrid.GetTableDataFromFlexGrid(departmentTree);
            var officeExcelList = this.BillingFeeByOfficeGrid.GetTableDataFromFlexGrid(departmentTree);
            // The first call-detail table receives a list of two header values instead of a single
            // string.
            var detailExcelList = this.DetailedTelephoneBillGrid
                .GetTableDataFromFlexGrid(new System.Collections.Generic.List<object> { departmentTree, "NTT地域会社" });
            // The three call-detail tables are merged into one list. Union, unlike Concat, drops
            // any entry equal to an earlier one under the element type's default equality.
            detailExcelList = detailExcelList
                .Union(this.UsageFeeCaltevexCommGrid.GetTableDataFromFlexGrid("NTTコミュニケーションズ"))
                .Union(this.UsageFeeCaltevexDocomoGrid.GetTableDataFromFlexGrid("NTTドコモ"))
                .ToList();

            // The view model receives three table lists: department, office and the combined call
            // detail.
            vm.ExportExcel(exportExcelFilePath, departmentExcelList, officeExcelList, detailExcelList);
        }

        /// <summary>
        /// データを印刷します。
        /// </summary>
        public void PrintData()
        {
            // Gathers a header and detail lines from each grid and passes all of them to
            // vm.PrintPage in a fixed order: department, office, then the three call-detail grids.
            string currentDepartmentTree = vm.GetCurrentDepartmentTree();
            BillingPrintHeaderItem departmentHeaderItem = this.BillingFeeByDepartmentGrid.GetPrintHeaderItem("部課別ご利用料金");
            System.Collections.Generic.List<BillingPrintDetailLine> departmentDetailLineBuilder = this.BillingFeeByDepartmentGrid.GetPrintDetailLineItems();

            BillingPrintHeaderItem officeHeaderBuilder = this.BillingFeeByOfficeGrid.GetPrintHeaderItem("会社別ご利用料金");
            System.Collections.Generic.List<BillingPrintDetailLine> officeDetailLineBuilder = this.BillingFeeByOfficeGrid.GetPrintDetailLineItems();

            BillingPrintHeaderItem phoneBillHeaderItem = this.DetailedTelephoneBillGrid.GetPrintHeaderItem("通話明細内訳 - NTT地域会社");
            // A collapsed expander contributes an empty detail list, but its header is still
            // passed. The collapsed grids are therefore printed as headers without lines.
            System.Collections.Generic.List<BillingPrintDetailLine> phoneBillDetailLineBuilder = this.CaltevexAreaOfficeExpander.IsExpanded ? this.DetailedTelephoneBillGrid.GetPhoneBillingDetailLineItems() : new System.Collections.Generic.List<BillingPrintDetailLine>();

            BillingPrintHeaderItem caltevexCommHeaderItem = this.UsageFeeCaltevexCommGrid.GetPrintHeaderItem("通話明細内訳 - NTTコミュニケーションズ");
            // The same expander rule applies to the second call-detail grid.
            System.Collections.Generic.List<BillingPrintDetailLine> caltevexCommDetailLineBuilder = this.CaltevexCommExpander.IsExpanded ? this.UsageFeeCaltevexCommGrid.GetPhoneBillingDetailLineItems() : new System.Collections.Generic.List<BillingPrintDetailLine>();

            BillingPrintHeaderItem caltevexDocomoHeaderItem = this.UsageFeeCaltevexDocomoGrid.GetPrintHeaderItem("通話明細内訳 - NTTドコモ");
            // The same expander rule applies to the third call-detail grid.
            System.Collections.Generic.List<BillingPrintDetailLine> caltevexDocomoDetailLineBuilder = this.CaltevexDocomoExpander.IsExpanded ? this.UsageFeeCaltevexDocomoGrid.GetPhoneBillingDetailLineItems() : new System.Collections.Generic.List<BillingPrintDetailLine>();
            vm.PrintPage(currentDepartmentTree,
                departmentHeaderItem, departmentDetailLineBuilder, officeHeaderBuilder, officeDetailLineBuilder,
                phoneBillHeaderItem, phoneBillDetailLineBuilder, caltevexCommHeaderItem,
                caltevexCommDetailLineBuilder, caltevexDocomoHeaderItem, caltevexDocomoDetailLineBuilder);
        }

        /// <summary>
        /// データ出力可能か
        /// </summary>
        public bool CanDataOutputAvailable()
        {
            // Returns the view model's flag, which decides whether export and print are offered
            // for this view.
            return vm.IsDataOutputAvailable;
        }

        #region "通話明細内訳"ソート部分

        /// <summary>
        /// ソート数チェック
        /// </summary>
        private void DetailedTelephoneBillGrid_OnSortingColumn(object sender, CellRangeEventArgs e)
        {
            // A sort is refused outright when the row count exceeds SortAvailableLimit. For
            // example, with a limit of 1000 and a warning limit of 500, 1200 rows are refused, 700
            // rows ask for confirmation, and 400 rows sort without a prompt.
            if (vm.DetailedPhoneBillCaltevexAreaOfficeItems.Count > Settings.Default.SortAvailableLimit)
            {
                BMTMessageBox.Exclamentation("(W0022)ソート可能件数({0}件)を超えているため、ソートできません。", Settings.Default.SortAvailableLimit);
                e.Cancel = true;
            }
            else if (vm.DetailedPhoneBillCaltevexAreaOfficeItems.Count > Settings.Default.SortWarningLimit)
            {
                // Only an explicit Cancel answer stops the sort. Any other result lets it proceed.
                if (BMTMessageBox.Confirm("(C0019)ソートに時間が掛かりますが、よろしいですか？") == System.Windows.MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ソート後処理：選択行保持
        /// </summary>
        private void DetailedTelephoneBillGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            //現在選択中のレコードにて処理継続
            if (DetailedTelephoneBillGrid.SelectedItem == null)
            {
                return;
            }
            // SortOrder identifies the selected record independently of its row position, which
            // changes after sorting.
            var selSortOrder = ((DetailedPhoneBillItem)DetailedTelephoneBillGrid.SelectedItem).SortOrder;

            // The selected record is searched for among the re-sorted rows by its SortOrder. Every
            // row's DataItem is cast to DetailedPhoneBillItem.
            var selRows = from m in DetailedTelephoneBillGrid.Rows
                          where (((DetailedPhoneBillItem)m.DataItem).SortOrder == selSortOrder)
                          select m.Index;

            // SingleOrDefault yields 0 when no row matches and throws when more than one row
            // shares the SortOrder. SortOrder must therefore be unique within the grid.
            var selectedRowIndex = selRows.SingleOrDefault();

            if (selectedRowIndex != null)
            {
                // Reselects the moved record in the column that was last saved by the
                // SelectionChanged handler.
                this.DetailedTelephoneBillGrid.Select(selectedRowIndex, this.selectedUsageFeeCaltevexAreaOffice);
            }
        }

        /// <summary>
        /// 選択変更時イベント（明細行選択の初期化処理）
        /// </summary>
        private void DetailedTelephoneBillGrid_OnSelectionChanged(object sender, C1.WPF.FlexGrid.CellRangeEventArgs e)
        {
            // 列選択値退避
            this.selectedUsageFeeCaltevexAreaOffice = e.Column;
        }

        #endregion

        #region "通話明細内訳 （NTTコミュニケーションズ）"ソート部分

        /// <summary>
        /// ソート数チェック
        /// </summary>
        private void UsageFeeCaltevexCommGrid_OnSortingColumn(object sender, CellRangeEventArgs e)
        {
            // Applies the same two sort limits, this time measured against the communications item
            // collection.
            if (vm.DetailedPhoneBillCaltevexCommunicationsItems.Count > Settings.Default.SortAvailableLimit)
            {
                BMTMessageBox.Exclamentation("(W0022)ソート可能件数({0}件)を超えているため、ソートできません。", Settings.Default.SortAvailableLimit);
                e.Cancel = true;
            }
            else if (vm.DetailedPhoneBillCaltevexCommunicationsItems.Count > Settings.Default.SortWarningLimit)
            {
                if (BMTMessageBox.Confirm("(C0019)ソートに時間が掛かりますが、よろしいですか？") == System.Windows.MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ソート後処理：選択行保持
        /// </summary>
        private void UsageFeeCaltevexCommGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            //現在選択中のレコードにて処理継続
            if (UsageFeeCaltevexCommGrid.SelectedItem == null)
            {
                return;
            }
            // Uses the same SortOrder lookup as the first call-detail grid, so the selection
            // follows the record after sorting.
            var selSortOrder = ((DetailedPhoneBillItem)UsageFeeCaltevexCommGrid.SelectedItem).SortOrder;

            var selRows = from n in UsageFeeCaltevexCommGrid.Rows
                          where (((DetailedPhoneBillItem)n.DataItem).SortOrder == selSortOrder)
                          select n.Index;

            // Values in this grid must also have a unique SortOrder for SingleOrDefault to return
            // a row.
            var selectedRowIndex = selRows.SingleOrDefault();

            if (selectedRowIndex != null)
            {
                // Restores the selection using the column saved for this grid.
                this.UsageFeeCaltevexCommGrid.Select(selectedRowIndex, this.selectedUsageFeeCaltevexCommGrid);
            }

        }

        /// <summary>
        /// 選択変更時イベント（明細行選択の初期化処理）
        /// </summary>
        private void UsageFeeCaltevexCommGrid_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            // 列選択値退避
            this.selectedUsageFeeCaltevexCommGrid = e.Column;
        }
        #endregion

        #region "通話明細内訳 （NTTdocomo）"ソート部分

        /// <summary>
        /// ソート数チェック
        /// </summary>
        private void UsageFeeCaltevexDocomoGrid_OnSortingColumn(object sender, CellRangeEventArgs e)
        {
            // Applies the same two sort limits, this time measured against the mobile item
            // collection.
            if (vm.DetailedPhoneBillCaltevexDocomoItems.Count > Settings.Default.SortAvailableLimit)
            {
                BMTMessageBox.Exclamentation("(W0022)ソート可能件数({0}件)を超えているため、ソートできません。", Settings.Default.SortAvailableLimit);
                e.Cancel = true;
            }
            else if (vm.DetailedPhoneBillCaltevexDocomoItems.Count > Settings.Default.SortWarningLimit)
            {
                if (BMTMessageBox.Confirm("(C0019)ソートに時間が掛かりますが、よろしいですか？") == System.Windows.MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ソート後処理：選択行保持
        /// </summary>
        private void UsageFeeCaltevexDocomoGrid_OnSortedColumn(object sender, CellRangeEventArgs e)
        {
            //現在選択中のレコードにて処理継続
            if (UsageFeeCaltevexDocomoGrid.SelectedItem == null)
            {
                return;
            }
            // Uses the same SortOrder lookup as the other call-detail grids, keeping the same
            // record selected after sorting.
            var selSortOrder = ((DetailedPhoneBillItem)UsageFeeCaltevexDocomoGrid.SelectedItem).SortOrder;

            var selRows = from o in UsageFeeCaltevexDocomoGrid.Rows
                          where (((DetailedPhoneBillItem)o.DataItem).SortOrder == selSortOrder)
                          select o.Index;

            // SortOrder must be unique within this grid as well.
            var selectedRowIndex = selRows.SingleOrDefault();

            if (selectedRowIndex != null)
            {
                // Restores the selection using the column saved for this grid.
                this.UsageFeeCaltevexDocomoGrid.Select(selectedRowIndex, this.selectedUsageFeeCaltevexDocomo);
            }

        }

        /// <summary>
        /// 選択変更時イベント（明細行選択の初期化処理）
        /// </summary>
        private void UsageFeeCaltevexDocomoGrid_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            // 列選択値退避
            this.selectedUsageFeeCaltevexDocomo = e.Column;
        }

        #endregion
    }
}
