/*
 * A C1FlexGrid cell factory that tidies group-row values and shades empty cells before a cell is
 * drawn. On a group row, in any column after the first, a column whose name starts with "0" is
 * blanked to an empty string, and any other null value becomes "0". Both changes are written back
 * into the grid. In those columns a cell still holding null is painted light gray with no content.
 * Column 0 and all filled cells are drawn by the base factory.
 */
using C1.WPF.FlexGrid;
using System.Windows.Controls;
using System.Windows.Media;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// 本店一括請求内訳(端末分担区分別請求書)一覧画面（本店課別一覧）請求金額更新クラス
    /// </summary>
    public class BillingFeeByOfficeGridCellFactory : CellFactory
    {
        /// <summary>
        /// 本店一括請求内訳(端末分担区分別請求書)一覧画面（本店課別一覧）請求金額更新クラス
        /// </summary>
        public BillingFeeByOfficeGridCellFactory()
        {
        }

        /// <summary>
        /// 一覧画面にデータを埋める
        /// </summary>
        /// <param name="grid">本店一括請求内訳(端末分担区分別請求書)一覧画面（本店課別一覧）</param>
        /// <param name="bdr">セルの中身データ</param>
        /// <param name="rng">セルの行、列番号</param>
        public override void CreateCellContent(C1FlexGrid grid, Border bdr, CellRange rng)
        {
            // 1列目以降
            if (rng.Column > 0)
            {
                // Grid(課名称)が該当行であれば
                if (grid.Rows[rng.Row] is GroupRow)
                {
                    // 列名の先頭文字が0であれば
                    if (grid.Columns[rng.Column].ColumnName.Substring(0, 1) == "0")
                    {
                        // からを入れ込んで初期化
                        grid[rng.Row, rng.Column] = string.Empty;
                    }
                    // nullであれば
                    else if (grid[rng.Row, rng.Column] == null)
                    {
                        // 0を入れ込んで初期化
                        grid[rng.Row, rng.Column] = "0";
                    }
                }

                // 値がなければ
                if (grid[rng.Row, rng.Column] == null)
                {
                    // 背景をグレー色で埋める
                    bdr.Background = new SolidColorBrush(Colors.LightGray);
                    // Returning here skips the base content, so only the gray fill shows. A group
                    // row can never reach this point, because the steps above leave it no null
                    // value.
                    return;
                }
            }

            // Column 0 is never grayed, even when its value is null.
            base.CreateCellContent(grid, bdr, rng);
        }
    }
}
