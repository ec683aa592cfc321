namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// CSVで出力する部課情報アイテム
    /// </summary>
    public class CsvDepartmentInfoItem
    {
        #region プロパティ
        /// <summary>
        /// 部課コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 部課名
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// 上位部課レベル
        /// </summary>
        public decimal UpperDepartmentLevel { get; set; }

        /// <summary>
        /// 上位部課コード
        /// </summary>
        public string UpperDepartmentCode { get; set; }
        #endregion
    }
}
