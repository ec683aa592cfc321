namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// マスタファイルのインポート動作後の検査結果を表現する列挙型
    /// </summary>
    public enum CodeFileValidationResult
    {
        /// <summary>
        /// 取り込み成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 取り込むファイルのフォーマットが不正
        /// </summary>
        InvalidFormat = 1,

        /// <summary>
        /// 取り込むファイルが存在しない
        /// </summary>
        FileNotExist = 2,

        /// <summary>
        /// 取り込むファイルが既に取り込み済み
        /// </summary>
        ImportedFile = 3
    }
}
