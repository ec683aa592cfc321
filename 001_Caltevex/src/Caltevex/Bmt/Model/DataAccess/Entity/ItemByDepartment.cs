namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 部課単位集計を集計する際に使うデータのクエリのエンティティクラス
    /// </summary>
    public class ItemByDepartment
    {
        #region プロパティ
        /// <summary>
        /// 部課電話区分
        /// </summary>
        public string 部課電話区分 { get; set; }

        /// <summary>
        /// 年月
        /// </summary>
        public string 年月 { get; set; }

        /// <summary>
        /// コード
        /// </summary>
        public string コード { get; set; }

        /// <summary>
        /// 部課名
        /// </summary>
        public string 部課名 { get; set; }

        /// <summary>
        /// 上位部課
        /// </summary>
        public string 上位部課 { get; set; }

        /// <summary>
        /// 金額
        /// </summary>
        public decimal? 金額 { get; set; }

        /// <summary>
        /// 親子区分
        /// </summary>
        public int? 親子区分 { get; set; }
        #endregion
    }
}
