namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// インポート回線情報アイテム
    /// </summary>
    public class ImportLineItem
    {
        #region プロパティ
        /// <summary>
        /// 回線コード
        /// </summary>
        public string LineNumber { get; set; }

        /// <summary>
        /// 部課情報コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 用途
        /// </summary>
        public string Purpose { get; set; }
        #endregion
    }
}
