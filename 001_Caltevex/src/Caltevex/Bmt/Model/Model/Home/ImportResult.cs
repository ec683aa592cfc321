namespace Caltevex.Bmt.Model.Model.Home
{
    /// <summary>
    /// インポート動作後の実行結果を表す列挙型
    /// </summary>
    public enum ImportResult
    {
        /// <summary>
        /// 未設定
        /// </summary>
        Undefind,

        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// コードがない
        /// </summary>
        CodeIsNothing,

        /// <summary>
        /// トランザクション失敗
        /// </summary>
        TransactionFail
    }
}
