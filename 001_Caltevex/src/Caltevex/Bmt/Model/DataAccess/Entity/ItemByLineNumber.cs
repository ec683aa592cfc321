namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 回線単位集計を集計する際に使うデータのクエリのエンティティクラス
    /// </summary>
    public class ItemByLineNumber
    {
        #region プロパティ
        /// <summary>
        /// 電話番号
        /// </summary>
        public string 電話番号 { get; set; }

        /// <summary>
        /// 請求年月
        /// </summary>
        public string 請求年月 { get; set; }

        /// <summary>
        /// 内訳金額
        /// </summary>
        public decimal? 内訳金額 { get; set; }

        /// <summary>
        /// 親子区分
        /// </summary>
        public int? 親子区分 { get; set; }
        #endregion
    }
}
