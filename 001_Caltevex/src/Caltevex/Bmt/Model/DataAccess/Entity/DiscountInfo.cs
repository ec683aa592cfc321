namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 割引内訳情報を提供する
    /// </summary>
    public class DiscountInfo
    {
        /// <summary>
        /// 基本料金
        /// </summary>
        public decimal 基本料金 { get; set; }

        /// <summary>
        /// 県内通話＿通信料
        /// </summary>
        public decimal 県内通話＿通信料 { get; set; }

        /// <summary>
        /// 県内割引額
        /// </summary>
        public decimal 県内割引額 { get; set; }

        /// <summary>
        /// 携帯通話＿通信料
        /// </summary>
        public decimal 携帯通話＿通信料 { get; set; }

        /// <summary>
        /// 携帯割引額
        /// </summary>
        public decimal 携帯割引額 { get; set; }

        /// <summary>
        /// 携帯料金
        /// </summary>
        public decimal 携帯料金 { get; set; }

        /// <summary>
        /// PHS等料金
        /// </summary>
        public decimal PHS等料金 { get; set; }

        /// <summary>
        /// 専用線料金
        /// </summary>
        public decimal 専用線料金 { get; set; }

        /// <summary>
        /// その他料金
        /// </summary>
        public decimal その他料金 { get; set; }

        /// <summary>
        /// 消費税料金
        /// </summary>
        public decimal 消費税料金 { get; set; }

        /// <summary>
        /// 小計
        /// </summary>
        public decimal 小計 { get; set; }

        /// <summary>
        /// 親子
        /// </summary>
        public decimal 親子 { get; set; }

        /// <summary>
        /// 電話番号
        /// </summary>
        public string 電話番号 { get; set; }

        /// <summary>
        /// 利用用途
        /// </summary>
        public string 利用用途 { get; set; }
    }
}
