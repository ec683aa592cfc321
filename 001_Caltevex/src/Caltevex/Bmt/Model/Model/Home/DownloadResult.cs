namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// ダウンロード動作後の検査結果を表現する列挙型
    /// </summary>
    public enum DownloadResult
    {
        /// <summary>
        /// 未設定
        /// </summary>
        Undefind,

        /// <summary>
        /// ダウンロード成功
        /// </summary>
        Success,

        /// <summary>
        /// 取り込むファイルのフォーマットが不正
        /// </summary>
        InvalidFormat,

        /// <summary>
        /// アクセスに失敗
        /// </summary>
        CanNotAccess,

        /// <summary>
        /// ダウンロードに失敗
        /// </summary>
        CanNotDownLoad,

        /// <summary>
        /// 更新無し
        /// </summary>
        NothingUpdate
    }
}
