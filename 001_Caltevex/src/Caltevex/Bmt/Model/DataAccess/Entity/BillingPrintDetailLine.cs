/*
 * One printed detail row made of ordered cells, with a hierarchy level where 0 means no grouping,
 * plus flags marking grouping rows and their collapsed state.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// パフォーマンス結果明細：1行
    /// </summary>
    public class BillingPrintDetailLine
    {
        #region プロパティ
        /// <summary>
        /// パフォーマンス結果明細情報1行のアイテムリスト
        /// </summary>
        public List<BillingPrintDetailItem> Items { get; set; }

        /// <summary>
        /// 階層レベル(0=グループ化しない)
        /// </summary>
        public int HierarcyLevel { get; set; }

        /// <summary>
        /// グループ部品行かどうかのフラグを取得または設定します。
        /// </summary>
        public bool IsGroupingLine { get; set; }

        /// <summary>
        /// 折りたたみ状態のフラグを取得または設定します。
        /// </summary>
        public bool IsCollapse { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// BillingPrintDetailLineクラスの新しいインスタンスを初期化する。
        /// </summary>
        public BillingPrintDetailLine()
        {
            // Created empty so cells can be added straight away; the public setter can still
            // replace it.
            this.Items = new List<BillingPrintDetailItem>();
        }
        #endregion
    }
}
