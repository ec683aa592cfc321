using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using C1.WPF.FlexGrid;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// 回線番号用
    /// </summary>
    public class LineNumberTitleCellFactory : CellFactory
    {
        /// <summary>
        /// Creates the column header content.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="bdr"></param>
        /// <param name="rng"></param>
        public override void CreateColumnHeaderContent(C1FlexGrid grid, Border bdr, CellRange rng)
        {
            // call base method to let grid do its work
            base.CreateColumnHeaderContent(grid, bdr, rng);

            // get the header
            string header = grid.Columns[rng.Column].Header;

            // add an underlined text
            var tb = new TextBlock();
            {
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Foreground = new SolidColorBrush(Colors.White);
            }

            // As in the department grid, these two headers stay plain, and every other header is
            // an underlined Run tagged with its own text.
            if (header == "請求年月" || header == "総合計")
            {
                tb.Text = header;
            }
            else
            {
                tb.Inlines.Add(new Underline(new Run(header) { Tag = header }));
            }

            // This replaces any child the base call put in the border.
            bdr.Child = tb;
        }

        /// <summary>
        /// Creates the cell content.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="bdr"></param>
        /// <param name="rng"></param>
        public override void CreateCellContent(C1FlexGrid grid, Border bdr, CellRange rng)
        {
            // Column 0 always gets the default content, even when its value is null.
            if (rng.Column > 0)
            {
                // no data
                if (grid[rng.Row, rng.Column] == null)
                {
                    // Only null turns grey here. An empty string still goes through the default
                    // rendering.
                    bdr.Background = new SolidColorBrush(Colors.LightGray);
                    return;
                }
            }

            // let the grid do the default work
            base.CreateCellContent(grid, bdr, rng);
        }
    }
}
