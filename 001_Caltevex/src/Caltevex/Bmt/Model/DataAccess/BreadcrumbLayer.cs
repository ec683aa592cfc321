namespace Caltevex.Bmt.Model.DataAccess
{
    /// <summary>
    /// パンくずリストのどの層が押されたのかを表現するのに使う
    /// </summary>
    public enum BreadcrumbLayer
    {
        /// <summary>
        /// 本社
        /// </summary>
        Top,

        /// <summary>
        /// 大分類
        /// </summary>
        Level1,

        /// <summary>
        /// 中分類
        /// </summary>
        Level2,

        /// <summary>
        /// 小分類（ユーザー部課）
        /// </summary>
        Level3,

        /// <summary>
        /// レベル４
        /// </summary>
        Level4,

        /// <summary>
        /// レベル５
        /// </summary>
        Level5,

        /// <summary>
        /// 回線
        /// </summary>
        LineNumber = 10
    }
}
