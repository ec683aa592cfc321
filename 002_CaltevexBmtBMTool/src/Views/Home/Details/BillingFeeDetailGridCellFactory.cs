/*
 * A C1FlexGrid cell factory that puts each group row's fee into the grid and shades empty cells.
 * When column 1 of a group row is drawn, the group's name is looked up first in
 * DetailedPhoneBillTotalByOffice by OfficeName, then in DetailedPhoneBillTotalByGroupName by
 * GroupName. The FeeText of the first match is written into column 2 of that row. If the name
 * matches in neither list, column 2 is left as it is. Both lists start empty, so no fee is written
 * until the owner fills them. Cells after column 0 that hold null get a light gray fill and no
 * content.
 */
using Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity;
using C1.WPF.FlexGrid;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// 請求金額内訳(端末分担区分別請求書)一覧画面（本店課別一覧）請求金額更新クラス
    /// </summary>
    public class BillingFeeDetailGridCellFactory : CellFactory
    {
        /// <summary>検索結果(本店課別)を取得・格納</summary>
        public List<BillingDetail> DetailedPhoneBillTotalByOffice { get; set; }

        /// <summary>検索結果(課名称別)を取得・格納</summary>
        public List<BillingDetail> DetailedPhoneBillTotalByGroupName { get; set; }

        /// <summary>
        /// 請求金額内訳(端末分担区分別請求書)一覧画面（本店課別一覧）請求金額更新クラス
        /// </summary>
        public BillingFeeDetailGridCellFactory()
        {
            // Starting both lists empty rather than null lets the Any lookups run before any
            // search results are assigned.
            DetailedPhoneBillTotalByOffice = new List<BillingDetail>();
            DetailedPhoneBillTotalByGroupName = new List<BillingDetail>();
        }

        /// <summary>
        /// 一覧画面にデータを埋める
        /// </summary>
        /// <param name="grid">請求金額内訳(端末分担区分別請求書)一覧画面（本店課別一覧）</param>
        /// <param name="bdr">セルの中身データ</param>
        /// <param name="rng">セルの行、列番号</param>
        public override void CreateCellContent(C1FlexGrid grid, Border bdr, CellRange rng)
        {           
            // Grid(課名称)のグループ行かつ2列目であれば                           
            if (grid.Rows[rng.Row] is GroupRow && rng.Column == 1)
            {
                // The group's Name is compared through ToString() with the names stored in the two
                // lists.
                var grow = (GroupRow)grid.Rows[rng.Row];
                // 検索結果(本店課別)にデータが存在していれば                    
                if (this.DetailedPhoneBillTotalByOffice.Any(i => i.OfficeName == grow.Group.Name.ToString()))
                {
                    // Any has already found a match, so FirstOrDefault returns that entry rather
                    // than null. If several entries share the office name, only the first is used.
                    var detail = this.DetailedPhoneBillTotalByOffice.FirstOrDefault(i => i.OfficeName == grow.Group.Name.ToString());
                    // 請求金額を追加
                    grid[rng.Row, 2] = detail.FeeText;
                }
                // 検索結果(課名称別)にデータが存在していれば
                else if (this.DetailedPhoneBillTotalByGroupName.Any(i => i.GroupName == grow.Group.Name.ToString()))
                {
                    // This lookup runs only when no office name matched, so an office total wins
                    // when a name appears in both lists.
                    var detail = this.DetailedPhoneBillTotalByGroupName.FirstOrDefault(i => i.GroupName == grow.Group.Name.ToString());
                    // 請求金額を追加
                    grid[rng.Row, 2] = detail.FeeText;
                }
            }
            
            // 1列目以降かつ値がなければ背景色をグレーに
            if (rng.Column > 0 &&
                grid[rng.Row, rng.Column] == null)
            {
                // A fresh brush is built for each empty cell drawn.
                bdr.Background = new SolidColorBrush(Colors.LightGray);

                // Skipping the base call leaves the cell with no text, only the gray background.
                return;
            }

            // Column 0 and cells with a value get the default content.
            base.CreateCellContent(grid, bdr, rng);
        }
    }
}
