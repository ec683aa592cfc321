namespace Caltevex.Bmt.Model.DataAccess.Entity
{
    /// <summary>
    /// グリッドをExcelに出力をする際の基本情報を保持するクラス
    /// </summary>
    public class ExcelGridFormat
    {
        /// <summary>
        /// Gets or sets ヘッダーを取得または設定します
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets 幅を取得または設定します
        /// </summary>
        public int Width { get; set; }
    }
}
