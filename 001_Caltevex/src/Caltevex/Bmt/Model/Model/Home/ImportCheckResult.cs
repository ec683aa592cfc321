namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// インポート事前検査の結果を判定するための列挙型
    /// </summary>
    public enum ImportCheckResult
    {
        /// <summary>
        /// 未設定
        /// </summary>
        Undefind,

        /// <summary>
        /// 検査成功
        /// </summary>
        Success,

        /// <summary>
        /// 無効なファイル名
        /// </summary>
        InvalidFileName,

        /// <summary>
        /// 無効なフォーマット
        /// </summary>
        InvalidFormat,

        /// <summary>
        /// データ無し
        /// </summary>
        CodeNothing,

        /// <summary>
        /// 未使用の回線
        /// </summary>
        DataNothing,

        /// <summary>
        /// 結合フォルダのクリーン失敗
        /// </summary>
        CouldNotCleanMargeFolder,

        /// <summary>
        /// 分割ファイル不足
        /// </summary>
        SeparatedFileIsNotEnough,

        /// <summary>
        /// 重複
        /// </summary>
        Duplicate,

        /// <summary>
        /// データベースサイズ過多
        /// </summary>
        DatabaseSizeOver,

        /// <summary>
        /// 検査対象のセクションが見つからない
        /// </summary>
        SectionNotFound,

        /// <summary>
        /// データベースのエラー
        /// </summary>
        DatabaseError,

        /// <summary>
        /// 同じマスタファイルであった
        /// </summary>
        ImportedCodeTableFile
    }
}
