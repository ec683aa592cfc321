/*
 * A header entry pairing a label with its value cells, reusing BillingPrintDetailItem for those
 * values.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// 見出し情報アイテム：1項目
    /// </summary>
    public class BillingPrintHeaderItem
    {
        #region プロパティ
        /// <summary>
        /// 見出し情報アイテム情報のテキスト(項目名)を取得または設定します。
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// 見出し情報アイテム情報のアイテムリスト(値)を取得または設定します。
        /// </summary>
        public List<BillingPrintDetailItem> HeaderItems { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// BillingPrintHeaderItemクラスの新しいインスタンスを初期化する。
        /// </summary>
        public BillingPrintHeaderItem()
        {
            // Starts empty so values can be added without a null check.
            this.HeaderItems = new List<BillingPrintDetailItem>();
        }
        #endregion
    }
}
