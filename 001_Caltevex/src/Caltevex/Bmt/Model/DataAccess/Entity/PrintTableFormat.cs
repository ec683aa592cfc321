namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    using C1.WPF.Document;

    /// <summary>
    /// 印刷ビューを組み立てるにあたって、印刷ビューの基本情報を保持するクラス
    /// </summary>
    public class PrintTableFormat
    {
        /// <summary>
        /// ヘッダーを取得または設定します
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// 幅を取得または設定します
        /// </summary>
        public uint Width { get; set; }
    }
}
