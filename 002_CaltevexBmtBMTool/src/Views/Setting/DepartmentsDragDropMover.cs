/*
 * Handles dragging one department node onto another inside a C1TreeView. HandleDragOver runs on
 * each drag movement, placing a DropMark on the drag manager's canvas at the top or bottom edge of
 * the node under the pointer and allowing the Move effect only for a valid pair. HandleDragDrop
 * repeats the reserved-code checks on release, asks for confirmation and passes the source and
 * target department codes to the callback supplied by the owner.
 */
using System;

using C1.WPF;
using System.Windows;
using System.Windows.Controls;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Utility;


namespace Caltevex.Bmt.BMTool.Views.Setting
{
    public class DepartmentsDragDropMover
    {
        private readonly C1TreeView targetTree;
        private readonly DropMark mark;

        /// <summary>
        /// Called with the source code then the target code; its bool result is not read here.
        /// </summary>
        private readonly Func<string, string, bool> _MoveDepartment;

        public DepartmentsDragDropMover(C1TreeView tree, Func<string, string, bool> moveDepartment)
        {
            targetTree = tree;
            mark = new DropMark();
            this._MoveDepartment = moveDepartment;
        }
        #region DEPARTMENT DRAG DROP
        public void HandleDragOver(object source, DragDropEventArgs e)
        {
            Logger.TraceBeginMethod(GetType(), source, e.ToString());

            var dragDropManager = source as C1DragDropManager;
            // The marker is added to the canvas only on the first drag-over; afterwards its Parent
            // is set and it is only repositioned.
            if (mark.Parent == null)
            {
                dragDropManager.Canvas.Children.Add(mark);
            }

            // Each call starts from a hidden marker and no effect, so leaving a valid node removes
            // the indicator.
            mark.Visibility = Visibility.Collapsed; // clear last marker
            e.Effect = DragDropEffect.None; // remove drop icon on every change

            // show drop marker
            C1TreeViewItem dest = targetTree.GetNode(e.GetPosition(null));

            // Missing tags or a reserved code on either side make the drop invalid and leave the
            // marker hidden.
            if (IsValidDrop(e.DragSource as C1TreeViewItem, dest))
            {
                // get item rectangle
                Point loc = dest.C1TransformToVisual(dragDropManager.Canvas).Transform(new Point(0, 0));
                Point mousePosition = e.GetPosition(dest);
                // In the lower half of an item the marker moves to its bottom edge: for a
                // 24-pixel-high item, a pointer at Y 15 exceeds 12, so loc.Y grows by 24.
                if (mousePosition.Y > dest.RenderSize.Height / 2)
                {
                    loc.Y += dest.RenderSize.Height;
                }
                // and offset marker to show between rows
                mark.SetValue(Canvas.LeftProperty, loc.X);
                mark.SetValue(Canvas.TopProperty, loc.Y);
                mark.Visibility = Visibility.Visible;

                e.Effect = DragDropEffect.Move; // show drop icon on indicator
            }

            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Both nodes must carry a department code other than the all-lines and unassigned reserved
        /// codes; dropping a node on itself is not rejected here.
        /// </summary>
        private bool IsValidDrop(C1TreeViewItem source, C1TreeViewItem target)
        {
            if (source == null || target == null || source.Tag == null || target.Tag == null)
            {
                return false;
            }

            string sourceDepartmentCode = source.Tag as string;
            string targetDepartmentCode = target.Tag as string;

            return sourceDepartmentCode != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment && sourceDepartmentCode != Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment &&
                   targetDepartmentCode != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment && targetDepartmentCode != Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment;
        }

        /// <summary>
        /// Unlike IsValidDrop, this method does not reject the all-lines node as a target.
        /// </summary>
        public void HandleDragDrop(object source, DragDropEventArgs e)
        {
            Logger.TraceBeginMethod(GetType(), source, e.ToString());

            C1TreeViewItem sourceDepartment = e.DragSource as C1TreeViewItem;
            C1TreeViewItem targetDepartment = targetTree.GetNode(e.GetPosition(null));

            if (sourceDepartment != null && sourceDepartment.Tag != null && targetDepartment != null && targetDepartment.Tag != null)
            {
                var sourceDepartmentCode = sourceDepartment.Tag as string;
                var targetDepartmentCode = targetDepartment.Tag as string;
                var sourceDepartmentName = sourceDepartment.Header as string;
                var targetDepartmentName = targetDepartment.Header as string;

                // Dragging the all-lines node is ignored without a message, whereas the unassigned
                // node shows an error.
                if (sourceDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment) return;

                if (sourceDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment)
                {
                    BMTMessageBox.Error("(E0054)【未所属】は移動できません。");
                    return;
                }

                if (targetDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment)
                {
                    BMTMessageBox.Error("(E0018)未所属配下に部課は作成できません。");
                    return;
                }

                // Dropping a node on itself does nothing.
                if (sourceDepartmentCode == targetDepartmentCode) return;

                if (BMTMessageBox.Confirm("(C0007)選択された部課・回線を「{0}」から「{1}」に移動します。\nよろしいですか？", sourceDepartmentName, targetDepartmentName)
                    == MessageBoxResult.Cancel) return;

                _MoveDepartment(sourceDepartmentCode, targetDepartmentCode);
            }
        }
        #endregion

    }
}
