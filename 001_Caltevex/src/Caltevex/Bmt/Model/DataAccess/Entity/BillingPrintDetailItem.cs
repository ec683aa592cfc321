/*
 * One cell of a printed detail row: its text, its horizontal alignment taken from the C1 document
 * AlignHorzEnum, and a flag saying whether the item exists.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using C1.WPF.Document;

    /// <summary>
    /// パフォーマンス結果明細情報アイテム：1項目
    /// </summary>
    public class BillingPrintDetailItem
    {
        #region プロパティ
        /// <summary>
        /// パフォーマンス結果明細情報アイテムのテキストを取得または設定します。
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// パフォーマンス結果明細情報アイテムのテキスト配置を取得または設定します。
        /// </summary>
        public AlignHorzEnum Align { get; set; }

        /// <summary>
        /// 項目が存在するかどうか
        /// </summary>
        public bool IsItemExist { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// BillingPrintDetailItemクラスの新しいインスタンスを初期化する。
        /// </summary>
        public BillingPrintDetailItem()
        {
            // New items count as existing unless a caller clears the flag.
            this.IsItemExist = true;
        }
        #endregion
    }
}
