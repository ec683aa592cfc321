namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// インポートした部課情報アイテム
    /// </summary>
    public class ImportDepartmentSettingItem
    {
        /// <summary>
        /// 上位部課レベル
        /// </summary>
        public int UpDepartmentLv { get; set; }

        /// <summary>
        /// 上位部課コード
        /// </summary>
        public string UpDepartmentCode { get; set; }

        /// <summary>
        /// 部課情報コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 部課名
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// レベル１部課コード
        /// </summary>
        public string Lv1DepartmentCode { get; set; }

        /// <summary>
        /// レベル２部課コード
        /// </summary>
        public string Lv2DepartmentCode { get; set; }

        /// <summary>
        /// レベル３部課コード
        /// </summary>
        public string Lv3DepartmentCode { get; set; }

        /// <summary>
        /// レベル４部課コード
        /// </summary>
        public string Lv4DepartmentCode { get; set; }

        /// <summary>
        /// レベル５部課コード
        /// </summary>
        public string Lv5DepartmentCode { get; set; }
    }
}
