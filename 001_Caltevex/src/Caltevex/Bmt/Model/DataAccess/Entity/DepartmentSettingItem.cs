namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// 部課設定情報アイテム
    /// </summary>
    public class DepartmentSettingItem
    {
        #region プロパティ

        /// <summary>
        /// 階層レベル
        /// </summary>
        public decimal Level { get; set; }

        /// <summary>
        /// 上位部課コード
        /// </summary>
        public string UpperDepartmentCode { get; set; }

        /// <summary>
        /// 部課コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 部課名
        /// </summary>
        public string DepartmentName { get; set; }

        #endregion
    }
}
