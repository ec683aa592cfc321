namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// CAS情報の小分類コードおよび議事録コードを格納するエンティティクラス
    /// </summary>
    public class CasFuriwakeItem
    {
        /// <summary>
        /// 小分類コードプロパティ
        /// </summary>
        public string syouBunruiCd { get; set; }

        /// <summary>
        /// 議事録コードプロパティ
        /// </summary>
        public string gijiUtiwakeCd { get; set; }
    }
}
