/*
 * Provides extension methods that turn the rows a C1FlexGrid shows into data for printing. The
 * GetTableDataFromFlexGrid overloads all funnel into the list overload, which builds one list per
 * output row and indents the first cell with full-width spaces by group level. GetPrintHeaderItem
 * maps column headers and their alignment. The two detail-line methods walk the rows while
 * tracking the group level and collapse state, and add one line per grid row. They fill cells only
 * for rows not hidden under a collapsed group, and differ only in decimal format and in how
 * IsItemExist is decided.
 */
using System.Collections.Generic;
using System.Windows;

using C1.WPF;
using C1.WPF.Document;
using C1.WPF.FlexGrid;

using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.Model.DataAccess.Entity;

namespace Caltevex.Bmt.BMTool.Views
{
    /// <summary>
    /// Every method here treats a column whose ColumnName starts with "0" specially: its cells are
    /// printed empty or marked as not existing.
    /// </summary>
    public static class C1FlexGridExtension
    {
        /// <summary>
        /// C1のデータグリッドから、印刷用データを取得する拡張メソッド
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <returns>取得結果</returns>
        public static List<List<object>> GetTableDataFromFlexGrid(this C1FlexGrid grid)
        {
            // Adds no header rows, so the column-header row is the first row of the result.
            return GetTableDataFromFlexGrid(grid, new List<object>());
        }

        /// <summary>
        /// C1のデータグリッドから、印刷用データを取得する拡張メソッド
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <param name="headerText">ヘッダに表示する文字列</param>
        /// <returns>取得結果</returns>
        public static List<List<object>> GetTableDataFromFlexGrid(this C1FlexGrid grid, string headerText)
        {
            // Wraps the single text as one header row.
            return GetTableDataFromFlexGrid(grid, new List<object> { headerText });
        }

        /// <summary>
        /// C1のデータグリッドから、印刷用データを取得する拡張メソッド
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <param name="headerTexts">ヘッダに表示する文字列</param>
        /// <returns>取得結果</returns>
        public static List<List<object>> GetTableDataFromFlexGrid(this C1FlexGrid grid, List<object> headerTexts)
        {
            // Layout of the result: one single-cell row per header text, one column-header row,
            // then one row per grid row. For example, 2 header texts and a 3-row grid give 6
            // lists.
            var items = new List<List<object>>();

            // Header文字列設定
            headerTexts.ForEach((t) =>
            {
                items.Add(new List<object>() { t });
            });

            // ColumnHeader
            var columns = new List<object>();
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                // A null header becomes an empty string, so the column positions in this row stay
                // aligned with the detail rows.
                columns.Add(grid.Columns[i].Header ?? string.Empty);
            }
            items.Add(columns);

            // 明細
            var currentHierarchyLevel = 0;
            // currentHierarchyLevel carries over between rows, so a data row takes the level of
            // the last group row above it.
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                var rowHeader = (object)string.Empty;
                if (grid.Rows[i] is GroupRow)
                {
                    var g = (GroupRow)grid.Rows[i];
                    // Group rows show their trimmed group name in the first column instead of a
                    // cell value.
                    rowHeader = g.Group.Name.ToString().Trim();
                    currentHierarchyLevel = g.Level;
                }

                var row = new List<object>();
                for (int j = 0; j < grid.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        // Data rows, and group rows whose name is empty, fall back to the grid's
                        // first-column cell value.
                        if (string.IsNullOrEmpty(rowHeader.ToString()))
                        {
                            rowHeader = grid[i, j] ?? string.Empty;
                        }

                        var header = new System.Text.StringBuilder();
                        // Group rows are indented by their level and data rows by one more. For
                        // example, a level-1 group row gets one full-width space and a data row
                        // below it gets two.
                        for (int h = 0; h < currentHierarchyLevel + (grid.Rows[i] is GroupRow ? 0 : 1); h++)
                        {

                            header.Append("　");
                        }
                        header.Append(rowHeader);

                        row.Add(header.ToString());
                    }
                    else if (grid.Columns[j].ColumnName.StartsWith("0"))
                    {
                        // Columns whose name starts with "0" print as empty, whatever the cell
                        // holds.
                        row.Add(string.Empty);
                    }
                    else
                    {
                        row.Add(grid[i, j] ?? string.Empty);
                    }
                }
                items.Add(row);
            }

            return items;
        }

        /// <summary>
        /// C1のヘッダから、印刷用ヘッダを取得する拡張メソッド
        /// アライメントはヘッダはCenter、明細は左→右 Left、Right固定とする
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <param name="headerText">帳票への出力先の文字列情報</param>
        /// <returns>印刷用ヘッダ情報</returns>
        public static BillingPrintHeaderItem GetPrintHeaderItem(this C1FlexGrid grid, string headerText)
        {
            // Gets one header item per grid column, in column order.
            var res = new BillingPrintHeaderItem
            {
                HeaderText = headerText
            };

            foreach (Column c in grid.Columns)
            {
                // Only a Center header stays Center; every other header alignment, such as Right
                // or Stretch, prints as Left.
                var item = new BillingPrintDetailItem
                {
                    Text = c.Header,
                    Align = c.HeaderHorizontalAlignment == HorizontalAlignment.Center ? AlignHorzEnum.Center : AlignHorzEnum.Left,
                };

                res.HeaderItems.Add(item);
            }

            return res;
        }

        /// <summary>
        /// C1のデータグリッドから、印刷用明細行を取得する拡張メソッド
        /// アライメントはヘッダはCenter、明細は左 Left、数値 Right固定とする
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <returns>印刷用明細行情報</returns>
        public static List<BillingPrintDetailLine> GetPrintDetailLineItems(this C1FlexGrid grid)
        {
            // Gets one line per grid row, including rows hidden under a collapsed group; those
            // lines simply have no items.
            var res = new List<BillingPrintDetailLine>();

            var rowCount = grid.Rows.Count;
            var colCount = grid.Columns.Count;

            // The level of the last group row seen, carried over to the data rows below it.
            var verifyHierarchyLevel = 0;
            // The level of the shallowest collapsed group that is currently hiding rows.
            var limitHierarchyLevel = 0;
            var isVerifyVisible = false;
            // True while rows fall inside a collapsed group.
            var isHiddenVerifySetting = false;
            var groupName = string.Empty;

            for (int i = 0; i < rowCount; i++)
            {
                // 印刷用行データのインスタンスの作成
                var line = new BillingPrintDetailLine();
                bool isOnCollaspingProcedure = false;

                // GridRowがGroupRowのクラスであれば、階層情報を取得する
                if (grid.Rows[i] is GroupRow)
                {
                    isOnCollaspingProcedure = true;
                    var groupRow = (GroupRow)grid.Rows[i];
                    groupName = (string)groupRow.Group.Name;
                    verifyHierarchyLevel = groupRow.Level;
                    isVerifyVisible = groupRow.IsCollapsed;

                    // 折りたたみ設定されていることを示す
                    if (isVerifyVisible && !isHiddenVerifySetting)
                    {
                        // The first collapsed group starts hiding and sets the limit to its own
                        // level.
                        isHiddenVerifySetting = true;
                        limitHierarchyLevel = verifyHierarchyLevel;
                    }
                    // else if intend to limit item, reset limitHierarchyLevel
                    else if (isVerifyVisible && limitHierarchyLevel > verifyHierarchyLevel)
                    {
                        // While hiding, a collapsed group at a shallower level lowers the limit to
                        // that level.
                        limitHierarchyLevel = verifyHierarchyLevel;
                    }
                    else if (!isVerifyVisible)
                    {
                        // Any expanded group row ends the hidden region, so the rows after it are
                        // filled again.
                        isHiddenVerifySetting = false;
                    }
                }

                // 行にアイテムを追加する前に、行データをリストに追加する（集計行の段組設定がひとつ下の階層に、表示されないため）
                line.HierarcyLevel = verifyHierarchyLevel;
                line.IsGroupingLine = isOnCollaspingProcedure;
                line.IsCollapse = isVerifyVisible;

                // The line is added before its items, so a skipped row still appears with its
                // level and flags but no items.
                res.Add(line);

                // 折りたたまれている行の場合、値の設定は行わない（折りたたみ階層以上のグループ行を除く）
                if (isHiddenVerifySetting && (limitHierarchyLevel < verifyHierarchyLevel || !isOnCollaspingProcedure))
                {
                    // Skips data rows and deeper group rows inside a collapsed region. For
                    // example, a collapsed level-0 group sets the limit to 0, so a collapsed
                    // level-1 group below it is skipped; the next level-0 group row is filled.
                    continue;
                }

                // 列情報を見ながら、グリッドからData情報を設定する
                for (int j = 0; j < colCount; j++)
                {
                    // A null cell becomes an empty string, so the ToString calls below never see
                    // null.
                    var val = grid[i, j] ?? string.Empty;
                    if (j == 0 && isOnCollaspingProcedure)
                    {
                        // A group row prints its group name in the first column instead of the
                        // cell value.
                        val = groupName;
                    }

                    var itemExists = !grid.Columns[j].ColumnName.StartsWith("0");
                    // The first column is left-aligned and every other column right-aligned,
                    // whatever the grid shows.
                    var align = j == 0 ? AlignHorzEnum.Left : AlignHorzEnum.Right;

                    // Decimals are formatted with "##,##0", e.g. 1234567.6m becomes "1,234,568";
                    // other values are trimmed at the end. IsItemExist is false for "0" columns
                    // and for blank text.
                    var item = new BillingPrintDetailItem
                    {
                        Text = val is decimal ?
                            ((decimal)val).ToString("##,##0") :
                            val.ToString().TrimEnd(),
                        Align = align,
                        IsItemExist = itemExists && val != null && !string.IsNullOrWhiteSpace(val.ToString())
                    };

                    line.Items.Add(item);
                }
            }

            return res;
        }
        /// <summary>
        /// C1のデータグリッドから、印刷用明細行を取得する拡張メソッド
        /// アライメントはヘッダはCenter、明細は左 Left、数値 Right固定とする
        /// 通話料金書式：##,##0.0
        /// </summary>
        /// <param name="grid">データグリッドの拡張元</param>
        /// <returns>印刷用明細行情報</returns>
        public static List<BillingPrintDetailLine> GetPhoneBillingDetailLineItems(this C1FlexGrid grid)
        {
            // Follows the same row walk and hiding rules as GetPrintDetailLineItems; only the
            // decimal format and IsItemExist differ.
            var res = new List<BillingPrintDetailLine>();

            var rowCount = grid.Rows.Count;
            var colCount = grid.Columns.Count;

            var verifyHierarchyLevel = 0;
            var limitHierarchyLevel = 0;
            var isVerifyVisible = false;
            var isHiddenVerifySetting = false;
            var groupName = string.Empty;

            for (int i = 0; i < rowCount; i++)
            {
                // 印刷用行データのインスタンスの作成
                var line = new BillingPrintDetailLine();
                bool isOnCollaspingProcedure = false;

                // GridRowがGroupRowのクラスであれば、階層情報を取得する
                if (grid.Rows[i] is GroupRow)
                {
                    isOnCollaspingProcedure = true;
                    var groupRow = (GroupRow)grid.Rows[i];
                    groupName = (string)groupRow.Group.Name;
                    verifyHierarchyLevel = groupRow.Level;
                    isVerifyVisible = groupRow.IsCollapsed;

                    // 折りたたみ設定されていることを示す
                    if (isVerifyVisible && !isHiddenVerifySetting)
                    {
                        // The first collapsed group starts hiding and sets the limit to its own
                        // level.
                        isHiddenVerifySetting = true;
                        limitHierarchyLevel = verifyHierarchyLevel;
                    }
                    // else if intend to limit item, reset limitHierarchyLevel
                    else if (isVerifyVisible && limitHierarchyLevel > verifyHierarchyLevel)
                    {
                        limitHierarchyLevel = verifyHierarchyLevel;
                    }
                    else if (!isVerifyVisible)
                    {
                        // Any expanded group row ends the hidden region.
                        isHiddenVerifySetting = false;
                    }
                }

                // 行にアイテムを追加する前に、行データをリストに追加する（集計行の段組設定がひとつ下の階層に、表示されないため）
                line.HierarcyLevel = verifyHierarchyLevel;
                line.IsGroupingLine = isOnCollaspingProcedure;
                line.IsCollapse = isVerifyVisible;

                res.Add(line);

                // 折りたたまれている行の場合、値の設定は行わない（折りたたみ階層以上のグループ行を除く）
                if (isHiddenVerifySetting && (limitHierarchyLevel < verifyHierarchyLevel || !isOnCollaspingProcedure))
                {
                    // Skips data rows and deeper group rows inside the collapsed region, leaving
                    // their lines empty.
                    continue;
                }

                // 列情報を見ながら、グリッドからData情報を設定する
                for (int j = 0; j < colCount; j++)
                {
                    var val = grid[i, j] ?? string.Empty;
                    if (j == 0 && isOnCollaspingProcedure)
                    {
                        val = groupName;
                    }

                    var itemExists = !grid.Columns[j].ColumnName.StartsWith("0");
                    var align = j == 0 ? AlignHorzEnum.Left : AlignHorzEnum.Right;

                    // Decimals keep one decimal place, e.g. 1234.56m becomes "1,234.6".
                    // IsItemExist depends only on the column name, so blank cells in normal
                    // columns still count as existing.
                    var item = new BillingPrintDetailItem
                    {
                        Text = val is decimal ?
                            ((decimal)val).ToString("##,##0.0") :
                            val.ToString().TrimEnd(),
                        Align = align,
                        IsItemExist = itemExists
                    };

                    line.Items.Add(item);
                }
            }

            return res;
        }
    }
}
