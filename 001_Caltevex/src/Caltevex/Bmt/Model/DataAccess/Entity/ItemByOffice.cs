namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 用途別集計を集計する際に使うデータのクエリのエンティティクラス
    /// </summary>
    public class ItemByOffice
    {
        #region プロパティ

        /// <summary>
        /// 小分類コード
        /// </summary>
        public string 小分類コード { get; set; }

        /// <summary>
        /// 大分類名称
        /// </summary>
        public string 大分類名称 { get; set; }

        /// <summary>
        /// 中分類名称
        /// </summary>
        public string 中分類名称 { get; set; }

        /// <summary>
        /// 請求名称
        /// </summary>
        public string 請求名称 { get; set; }

        /// <summary>
        /// 請求年月
        /// </summary>
        public string 請求年月 { get; set; }

        /// <summary>
        /// 金額
        /// </summary>
        public decimal? 金額 { get; set; }

        #endregion
    }
}
