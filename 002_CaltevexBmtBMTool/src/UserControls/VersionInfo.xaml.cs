/*
 * Code-behind for the version information panel; the close button hides the panel by collapsing
 * it, and the control stays in the visual tree.
 */
using System.Windows;

namespace Caltevex.Bmt.BMTool.UserControls
{
    /// <summary>
    /// バージョン情報（VersionInfoViewModel）を表示する。HomeMain のバージョン情報ボタンで表示される。
    /// </summary>
    public partial class VersionInfo
    {
        public VersionInfo()
        {
            InitializeComponent();
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }
    }
}
