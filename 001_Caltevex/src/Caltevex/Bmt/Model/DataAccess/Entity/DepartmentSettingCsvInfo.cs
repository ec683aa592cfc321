namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using System.Text;

    /// <summary>
    /// 部課設定ＣＳＶファイルに関する定数値
    /// </summary>
    public static class DepartmentSettingCsvInfo
    {
        #region プロパティ
        /// <summary>
        /// VBフォーマットで想定される列数
        /// （部課名１, 部課名２, 部課名３, 部課名４, 部課名５, 回線名, 用途）
        /// </summary>
        public const int VBFormatColumnsCount = 7;

        /// <summary>
        /// Accessフォーマットで想定される列数
        /// （年月, 部課名１, 部課名２, 部課名３, 部課名４, 部課名５, 回線名, 使用者名, 用途）
        /// </summary>
        public const int AccessFormatColumnsCount = 9;

        /// <summary>
        /// 部課名の最大バイト数
        /// </summary>
        public const int DepartmentNameMaxByteLength = 20;

        /// <summary>
        /// 用途の最大バイト数
        /// </summary>
        public const int PurposeMaxByteLength = 50;

        /// <summary>
        /// 回線名の最大バイト数
        /// </summary>
        public const int LineNumberMaxByteLength = 16;

        /// <summary>
        /// インポートファイルのエンコード
        /// </summary>
        public static readonly Encoding Enc = Encoding.GetEncoding("Shift_JIS");
        #endregion
    }
}
