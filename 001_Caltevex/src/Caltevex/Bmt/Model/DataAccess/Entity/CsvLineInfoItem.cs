using System.Collections.Generic;
using System.Linq;

namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// CSVで出力する部課回線情報アイテム
    /// </summary>
    public class CsvLineInfoItem
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CsvLineInfoItem()
        {
            // あらかじめHierarchalDepartmentListには空文字を1行目から5行目まで設定しておく
            // Five empty strings let indexes 0 to 4 (rows 1 to 5) be assigned directly without
            // Add.
            this.HierarchalDepartmentList = new List<string>(Enumerable.Range(0, 5).Select(idx => string.Empty));
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 部課コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 部課レベル
        /// </summary>
        public decimal DepartmentLevel { get; set; }

        /// <summary>
        /// 階層が深部分にある各部課の部課コードを設定したリスト
        /// インデックスは1～5行目に対応している
        /// </summary>
        public List<string> HierarchalDepartmentList { get; set; }
        #endregion
    }
}
