using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using System.Data.Odbc;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting.Entity
{
    /// <summary>
    /// 利用用途クラス
    /// </summary>
    public class PurposeItem
    {
        /// <summary>
        /// 部課コード
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        /// 部課名称
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// 行番号
        /// </summary>
        public string LineNumber { get; set; }

        /// <summary>
        /// 利用用途
        /// </summary>
        public string Purpose { get; set; }
    }
}
