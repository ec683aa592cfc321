/*
 * Code-behind for a department setting page that pairs a C1 tree of departments with a FlexGrid
 * listing departments and line numbers with their usage purposes. Selecting a tree node makes the
 * view model parse the tree and rebuild its line/purpose items, which
 * FillDepartmentLineNumberToTable copies into the grid. Selected line rows can be given a purpose
 * after character and Shift_JIS length checks. Grid rows can also be pressed, moved and released
 * over a tree node, where a chain of checks runs before the view model moves them. Tree-to-tree
 * drags are delegated to a DepartmentsDragDropMover wired in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Setting;
using C1.WPF;
using C1.WPF.FlexGrid;
using StringExtension = Caltevex.Bmt.BMTCommon.Extensions.StringExtension;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    /// <summary>
    /// DepartmentSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class DepartmentSetting : Page
    {
        #region CONSTANT
        /// <summary>
        /// Limit in full-width characters. The check compares Shift_JIS bytes against twice this
        /// value, so forty half-width characters also pass.
        /// </summary>
        private const int Purpose_Max_Length = 20;

        /// <summary>
        /// Breadcrumb indexes; -1 is used to clear the selection so the same entry can be picked
        /// again.
        /// </summary>
        private const int BREADCRUMB_HOMEPAGE = 0;
        private const int BREADCRUMB_CHOOSE_YEAR_MONTH_PAGE = 1;
        private const int BREADCRUMB_NOT_SELECT = -1;
        #endregion

        /// <summary>
        /// Handles drags that start and end inside the tree; grid-to-tree moves are handled by the
        /// mouse handlers below.
        /// </summary>
        private DepartmentsDragDropMover departmentDragDrop;
        /// <summary>
        /// Collects each item container reported by ItemPrepared, starting from a fresh list on
        /// every Loaded.
        /// </summary>
        private List<UIElement> treeElements;

        /// <summary>
        /// Set on preview mouse down in the grid and cleared on mouse up; a mouse move while it is
        /// true turns on isDepartmentDragging, and the release then acts as a drop onto the tree.
        /// </summary>
        private bool isMouseDown;
        private bool isDepartmentDragging;

        /// <summary>
        /// Column 2 holds a department code only for department rows and is empty for line rows,
        /// which is how the code tells the two kinds of row apart; column 0 holds the department
        /// name or the line number accordingly.
        /// </summary>
        private class PurposeGridColIndex
        {
            public const int DepartmentNameLineNumber = 0;
            public const int Purpose = 1;
            public const int DepartmentCode = 2;
        }

        public DepartmentSetting()
        {
            InitializeComponent();

            // vm.MoveDepartment becomes the callback the mover invokes with the source and target
            // department codes after its own checks.
            departmentDragDrop = new DepartmentsDragDropMover(DepartmentTree, vm.MoveDepartment);
            DepartmentTree.DragOver += departmentDragDrop.HandleDragOver;
            DepartmentTree.DragDrop += departmentDragDrop.HandleDragDrop;
        }

        private void DepartmentSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            treeElements = new List<UIElement>();
            DepartmentTree.ItemPrepared += DepartmentTree_ItemPrepared;
            vm.Initialize(DepartmentTree);
        }

        #region EVENTS

        #region UI_EVENTS
        private void DepartmentTree_ItemPrepared(object sender, ItemPreparedEventArgs e)
        {
            if (e.Item is UIElement) treeElements.Add(e.Item as UIElement);
        }

        private void DepartmentTree_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tree state is parsed first so the command CanExecute checks and the grid refill
            // below see the newly selected node.
            vm.ParseDepartmentTreeItems();

            vm.AddLeafCommand.RaiseCanExecuteChanged();
            vm.RenameLeafCommand.RaiseCanExecuteChanged();
            vm.DeleteLeafCommand.RaiseCanExecuteChanged();

            MainWindow.ShowProgress(true);

            vm.FillLinePurposeItems();
            FillDepartmentLineNumberToTable();
            MainWindow.ShowProgress(false);
        }

        /// <summary>
        /// Rebuilds the grid from scratch, one row per LinePurposeItem, using the row counter as
        /// the index of the row just appended.
        /// </summary>
        private void FillDepartmentLineNumberToTable()
        {
            DepartmentLineNumberTable.Rows.Clear();

            var row = 0;

            vm.LinePurposeItems.ToList().ForEach(item =>
            {
                DepartmentLineNumberTable.Rows.Add(new Row());
                // An item with an empty DepartmentCode is a line row and shows its LineNumber;
                // otherwise the department name is shown.
                DepartmentLineNumberTable[row, PurposeGridColIndex.DepartmentNameLineNumber] = string.IsNullOrEmpty(item.DepartmentCode) ? item.LineNumber : item.DepartmentName;
                // Rows without a line number (department rows) always show an empty purpose.
                DepartmentLineNumberTable[row, PurposeGridColIndex.Purpose] = string.IsNullOrEmpty(item.LineNumber) ? string.Empty : item.Purpose;
                DepartmentLineNumberTable[row, PurposeGridColIndex.DepartmentCode] = item.DepartmentCode;
                row++;
            });

            // Clears the selection so no stale row stays selected after the rows are replaced.
            this.DepartmentLineNumberTable.SelectedIndex = -1;
        }

        private void SetPurposeButton_Click(object sender, RoutedEventArgs e)
        {
            vm.ParseDepartmentTreeItems();

            var tempSelectedLines = new List<string>();
            var selectedRows = GetDepartmentLineGridSelectedRows();

            if (!selectedRows.Any())
            {
                BMTMessageBox.Exclamentation("(W0029)利用用途を設定する対象が選択されていません。");
                return;
            }

            // Purposes apply to line rows only; one department row in the selection rejects the
            // whole request.
            if (selectedRows.Any(row => !string.IsNullOrWhiteSpace(DepartmentLineNumberTable[row, PurposeGridColIndex.DepartmentCode].ToString())))
            {
                BMTMessageBox.Exclamentation("(W0030)部課に利用用途は設定できません。");
                return;
            }

            // For line rows, column 0 holds the line number, which is what SetLinePurpose
            // receives.
            tempSelectedLines.AddRange(selectedRows.Select(row => DepartmentLineNumberTable[row, PurposeGridColIndex.DepartmentNameLineNumber].ToString()));

            // The typed text is read, so a purpose not yet in the list reaches SetLinePurpose, which
            // adds it. Empty text still goes through the checks and can be set.
            var typedPurpose = SetPurposeComboBox.Text;

            if (StringExtension.HasWrongCharacter(typedPurpose))
            {
                BMTMessageBox.Error("(E0049)使用できない文字が指定されています。");
                return;
            }

            if (StringExtension.HasSurrogate(typedPurpose) || !StringExtension.IsShiftJisCharacters(typedPurpose))
            {
                BMTMessageBox.Error("(E0049)使用できない文字が指定されています。");
                return;
            }

            // Full-width characters count two bytes and half-width one, so for example 15
            // full-width plus 10 half-width characters make 40 bytes and pass, while 41 half-width
            // characters fail.
            if (System.Text.Encoding.GetEncoding("shift_jis").GetByteCount(typedPurpose) > Purpose_Max_Length * 2)
            {
                BMTMessageBox.Error("(E0050)利用用途は全角20文字以内（半角40文字以内）で設定してください。");
                return;
            }

            // Only Cancel aborts; any other result proceeds to set the purpose.
            if (BMTMessageBox.Confirm("(C0005)[{0}]に利用用途を設定します。\nよろしいですか？", typedPurpose) == MessageBoxResult.Cancel)
                return;

            vm.SetLinePurpose(tempSelectedLines, typedPurpose);

            // The grid is refilled to show the new purpose, then the input is cleared for the next
            // entry.
            FillDepartmentLineNumberToTable();

            SetPurposeComboBox.Text = string.Empty;
        }

        /// <summary>
        /// The tree is re-parsed before every breadcrumb check so IsNavigationAvailable sees the
        /// current tree state.
        /// </summary>
        private void BreadcrumbListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            vm.ParseDepartmentTreeItems();

            // Setting SelectedIndex to -1 further down raises this handler again; this branch
            // catches that re-entry and returns without further checks.
            if (BreadcrumbListBox.SelectedIndex < BREADCRUMB_HOMEPAGE)
            {
                BreadcrumbListBox.SelectedIndex = BREADCRUMB_NOT_SELECT;
                return;
            }

            // Only a false result from IsNavigationAvailable is acted on here, by clearing the
            // selection.
            if (BreadcrumbListBox.SelectedIndex == BREADCRUMB_HOMEPAGE)
            {
                if (vm.IsNavigationAvailable(DepartmentSettingViewModel.AfterSaveNavigateTo.Home) == false)
                {
                    BreadcrumbListBox.SelectedIndex = BREADCRUMB_NOT_SELECT;
                    return;
                }
            }
            else if (BreadcrumbListBox.SelectedIndex == BREADCRUMB_CHOOSE_YEAR_MONTH_PAGE)
            {
                if (vm.IsNavigationAvailable(DepartmentSettingViewModel.AfterSaveNavigateTo.ChooseYearMonth) == false)
                {
                    BreadcrumbListBox.SelectedIndex = BREADCRUMB_NOT_SELECT;
                    return;
                }
            }

        }

        private void DepartmentLineNumberTable_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
        }

        /// <summary>
        /// Ends a grid press; a drop is processed only if the mouse moved while pressed.
        /// </summary>
        private void DepartmentLineNumberTable_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
            MainWindow.Current.Cursor = Cursors.Arrow;
            if (!isDepartmentDragging) return;

            isDepartmentDragging = false;
            // The mouse position is taken relative to the window root and the tree origin is
            // translated to MainWindow.Current, so both points are compared in the same window
            // coordinates.
            var mousePoint = e.GetPosition(null);
            var treePoint = DepartmentTree.TranslatePoint(new Point(0, 0), MainWindow.Current);
            var treePointExtend = new Point(treePoint.X + DepartmentTree.RenderSize.Width, treePoint.Y + DepartmentTree.RenderSize.Height);

            // Only the horizontal bounds are tested here; a point outside the tree vertically is
            // left to GetNode and the null check that follows.
            if (mousePoint.X < treePoint.X || mousePoint.X > treePointExtend.X) return;
            C1TreeViewItem targetDepartment = DepartmentTree.GetNode(mousePoint);

            if (targetDepartment == null || targetDepartment.Header == null) return;
            var sourceDepartmentName = vm.SelectedDepartmentName;
            var targetDepartmentName = targetDepartment.Header.ToString();
            // The tree item's Tag carries the department code used for every comparison below.
            var targetDepartmentCode = targetDepartment.Tag.ToString();

            // Dropping onto the department whose contents are listed in the grid does nothing.
            if (vm.SelectedDepartmentCode == targetDepartmentCode) return;

            var selectedRows = GetDepartmentLineGridSelectedRows();
            var selectedDepartmentCodes = GetSelectedDepartmentCodes(selectedRows);
            var selectLineNumbers = GetSelectedLineNumbers(selectedRows);

            // Dropping onto one of the departments being dragged does nothing.
            if (selectedDepartmentCodes.Any(s => s == targetDepartmentCode)) return;

            if (selectedDepartmentCodes.Any(code => code == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment))
            {
                BMTMessageBox.Error("(E0054)【未所属】は移動できません。");
                return;
            }

            // Line numbers may not sit directly under the all-lines node, though departments may.
            if (targetDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment && selectLineNumbers.Any())
            {
                BMTMessageBox.Error("(E0055)回線番号は【全回線情報】の直下に移動できません。");
                return;
            }

            if (targetDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment && selectedDepartmentCodes.Any())
            {
                BMTMessageBox.Error("(E0018)未所属配下に部課は作成できません。");
                return;
            }

            // Rejects the whole move if any dragged department would end up beneath one of its own
            // subordinates.
            foreach (var departmentCode in selectedDepartmentCodes)
            {
                if (vm.IsDestinationDepartmentSubordinateSourceDepartment(departmentCode, targetDepartmentCode))
                {
                    BMTMessageBox.Error("(E0056)配下の部課には移動できません。");
                    return;
                }
            }

            if (BMTMessageBox.Confirm("(C0007)選択された部課・回線を「{0}」から「{1}」に移動します。\nよろしいですか？", sourceDepartmentName, targetDepartmentName)
                == MessageBoxResult.Cancel) return;

            // After the move the grid is rebuilt so the moved rows disappear from the current
            // listing.
            vm.MoveSelectedItems(targetDepartmentCode, selectedDepartmentCodes, selectLineNumbers);
            FillDepartmentLineNumberToTable();
        }

        /// <summary>
        /// Returns the department codes of the selected department rows, in row order.
        /// </summary>
        private List<string> GetSelectedDepartmentCodes(List<int> selectedRows)
        {
            return selectedRows
                .Where(rowIndex => !String.IsNullOrEmpty(DepartmentLineNumberTable[rowIndex, PurposeGridColIndex.DepartmentCode].ToString()))
                .Select(rowIndex => DepartmentLineNumberTable[rowIndex, PurposeGridColIndex.DepartmentCode].ToString())
                .ToList();
        }

        /// <summary>
        /// Returns the line numbers of the selected line rows, in row order; together with
        /// GetSelectedDepartmentCodes it splits the selection by row kind.
        /// </summary>
        private List<string> GetSelectedLineNumbers(List<int> selectedRows)
        {
            return selectedRows
                .Where(rowIndex => String.IsNullOrEmpty(DepartmentLineNumberTable[rowIndex, PurposeGridColIndex.DepartmentCode].ToString()))
                .Select(rowIndex => DepartmentLineNumberTable[rowIndex, PurposeGridColIndex.DepartmentNameLineNumber].ToString())
                .ToList();
        }

        private List<int> GetDepartmentLineGridSelectedRows()
        {
            return DepartmentLineNumberTable.Rows.Where(r => r.Selected).Select(r => r.Index).ToList();
        }

        /// <summary>
        /// Blocks selection changes during a drag so the rows selected when the drag began are the
        /// ones moved on release.
        /// </summary>
        private void DepartmentLineNumberTable_OnSelectionChanging(object sender, CellRangeEventArgs e)
        {
            if (isDepartmentDragging)
                e.Cancel = true;
        }

        /// <summary>
        /// Any movement while the button is down counts as a drag; there is no distance threshold.
        /// </summary>
        private void DepartmentLineNumberTable_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!isMouseDown)
            {
                MainWindow.Current.Cursor = Cursors.Arrow;
                return;
            }

            isDepartmentDragging = true;
            MainWindow.Current.Cursor = Cursors.Cross;
        }

        /// <summary>
        /// Enables purpose setting only when the selected row's column 0 parses as a decimal, i.e.
        /// a numeric line number; a department name such as "Sales" fails the parse and disables
        /// it, and a negative e.Row leaves it enabled.
        /// </summary>
        private void DepartmentLineNumberTable_OnSelectionChanged(object sender, CellRangeEventArgs e)
        {
            decimal result;

            if (e.Row >= 0 && !decimal.TryParse(DepartmentLineNumberTable[e.Row, PurposeGridColIndex.DepartmentNameLineNumber].ToString(), out result))
            {
                vm.SetPurposeEnabled = false;
                return;
            }

            vm.SetPurposeEnabled = true;
        }
        #endregion

        #region KEY_EVENTS
        /// <summary>
        /// Backspace and Alt+Left/Right are marked handled so the page cannot be navigated back or
        /// forward from the keyboard.
        /// </summary>
        private void DepartmentSetting_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back ||
               (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt) ||
               (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                e.Handled = true; //Preventing back navigation
            }
        }
        #endregion
        #endregion
    }
}
