/*
 * Represents one row of the department-setting CSV: five department names from the top level down,
 * a line name and a purpose. The constructor fills every field with an empty string, and the
 * static Join turns an item back into one comma-separated line with the seven fields in that
 * order, matching the seven-column VB format count. Join relies on the fields being non-null when
 * it trims them.
 */
namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// 部課設定ＣＳＶファイルの部課階層情報アイテム
    /// </summary>
    public class DepartmentSettingFileItem
    {
        #region プロパティ
        /// <summary>
        /// 部課設定ＣＳＶファイルの部課名１
        /// </summary>
        public string DepartmentName1 { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの部課名２
        /// </summary>
        public string DepartmentName2 { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの部課名３
        /// </summary>
        public string DepartmentName3 { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの部課名４
        /// </summary>
        public string DepartmentName4 { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの部課名５
        /// </summary>
        public string DepartmentName5 { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの回線名
        /// </summary>
        public string LineNumber { get; set; }

        /// <summary>
        /// 部課設定ＣＳＶファイルの用途
        /// </summary>
        public string Purpose { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 部課設定ＣＳＶファイルアイテムの新しいインスタンスを設定する。
        /// </summary>
        public DepartmentSettingFileItem()
            : base()
        {
            // Empty strings rather than null let Join call Trim on every field of a freshly built
            // item.
            this.DepartmentName1 = string.Empty;
            this.DepartmentName2 = string.Empty;
            this.DepartmentName3 = string.Empty;
            this.DepartmentName4 = string.Empty;
            this.DepartmentName5 = string.Empty;
            this.LineNumber = string.Empty;
            this.Purpose = string.Empty;
        }
        #endregion

        /// <summary>
        /// DepartmentSettingFileItemをインポート用CSVファイルの一行の文字列に直す
        /// </summary>
        /// <param name="item">対象オブジェクト</param>
        /// <param name="trim">空白文字を削除するかどうか</param>
        /// <returns>カンマ区切りの一行の文字列</returns>
        public static string Join(DepartmentSettingFileItem item, bool trim = true)
        {
            // A null item is treated as an all-empty row, producing six commas and nothing else.
            if (item == null)
            {
                item = new DepartmentSettingFileItem();
            }

            var lineObject = new List<string>();
            // With trim left at its default of true, leading and trailing whitespace is removed
            // from each field; false writes the values as stored.
            lineObject.Add(trim ? item.DepartmentName1.Trim() : item.DepartmentName1);
            lineObject.Add(trim ? item.DepartmentName2.Trim() : item.DepartmentName2);
            lineObject.Add(trim ? item.DepartmentName3.Trim() : item.DepartmentName3);
            lineObject.Add(trim ? item.DepartmentName4.Trim() : item.DepartmentName4);
            lineObject.Add(trim ? item.DepartmentName5.Trim() : item.DepartmentName5);
            lineObject.Add(trim ? item.LineNumber.Trim() : item.LineNumber);
            lineObject.Add(trim ? item.Purpose.Trim() : item.Purpose);
            // Fields are joined as they are, without quoting or escaping.
            return string.Join(",", lineObject);
        }
    }
}
