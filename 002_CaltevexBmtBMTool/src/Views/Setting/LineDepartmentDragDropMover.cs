/*
 * Holds a line grid, a department tree and one DropMark. During drag-over it attaches the mark
 * once to the drag manager's canvas and keeps it collapsed.
 */
using C1.WPF;
using C1.WPF.FlexGrid;
using Caltevex.Bmt.BMTool.Utility;
using System.Windows;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    public class LineDepartmentDragDropMover
    {
        C1FlexGrid grid;
        C1TreeView tree;
        DropMark mark;

        public LineDepartmentDragDropMover(C1FlexGrid lineGrid, C1TreeView departmentTree)
        {
            grid = lineGrid;
            tree = departmentTree;
            mark = new DropMark();
        }

        internal void HandleDragOver(object sender, DragEventArgs e)
        {
            Logger.TraceBeginMethod(GetType(), sender, e.ToString());
            C1DragDropManager mgr = sender as C1DragDropManager;
            // The Parent check keeps the same element from being added twice, which WPF rejects.
            // The sender must be a C1DragDropManager, or mgr is null.
            if (mark.Parent == null)
                mgr.Canvas.Children.Add(mark);
            mark.Visibility = Visibility.Collapsed;
            Logger.TraceEndMethod(GetType());
        }

        internal void HandleDragDrop(object source, DragDropEventArgs e)
        {
        }
    }
}
