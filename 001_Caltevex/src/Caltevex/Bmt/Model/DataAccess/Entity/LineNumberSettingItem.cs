namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 回線設定情報
    /// </summary>
    public class LineNumberSettingItem
    {
        #region プロパティ
        /// <summary>
        /// 電話番号
        /// </summary>
        public string LineNumber { get; set; }

        /// <summary>
        /// 部課コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 用途
        /// </summary>
        public string Purpose { get; set; }
        #endregion
    }
}
