namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using global::Model.DataAccess.Transactions;

    /// <summary>
    /// 部課情報画面の部課アイテム
    /// </summary>
    public class DepartmentItem
    {
        #region プロパティ
        /// <summary>
        /// 部課を表す部課情報
        /// </summary>
        public 部課情報Ｆ 部課情報ｆ { get; set; }

        /// <summary>
        /// 部課が使用する（または所属する）回線情報
        /// </summary>
        public 部課情報リンクＦ 部課情報リンクｆ { get; set; }
        #endregion
    }
}
