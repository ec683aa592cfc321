/*
 * A page that reports data output as unavailable and whose Excel export and print methods do
 * nothing. A key handler marks Backspace, Alt+Left and Alt+Right as handled so they go no further.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Caltevex.Bmt.BMTool.Views.Home.Details
{
    /// <summary>
    /// NotAvailable.xaml の相互作用ロジック
    /// </summary>
    public partial class NotAvailable : Page, IDataOutputable
    {
        public NotAvailable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 「情報」ページ用Excel出力
        /// </summary>
        /// <param name="exportExcelFilePath"></param>
        public void ExportExcel(string exportExcelFilePath)
        {
        }

        /// <summary>
        /// 「情報」ページ用データ印刷
        /// </summary>
        public void PrintData()
        {
        }

        /// <summary>
        /// データ出力の可否を取得します。
        /// </summary>
        /// <returns></returns>
        public bool CanDataOutputAvailable()
        {
            // Always false, so callers that check this can skip the empty export and print
            // methods.
            return false;
        }

        /// <summary>
        /// 矢印キー指定のページ遷移を行わない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotAvailable_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Alt must be the only modifier held. Backspace matches with any modifiers.
            if (e.Key == Key.Back
                || (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt)
                || (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt)
            )
            {
                // Handled stops the key from routing further, where WPF can treat these keys as
                // back or forward navigation.
                e.Handled = true;
            }
        }
    }
}
