namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// 検索情報のリストビューを表示する時点で発生する情報を表す。
    /// </summary>
    public enum SearchResultStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 検索結果 0件
        /// </summary>
        NoResultExist,

        /// <summary>
        /// データベース負荷 アドバイス
        /// </summary>
        WarningCountOver,

        /// <summary>
        /// データベース負荷 リミット
        /// </summary>
        LimitCountOver,

        /// <summary>
        /// 汎用的なエラー文言
        /// </summary>
        Error
    }
}
