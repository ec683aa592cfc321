/*
 * Code-behind for a page that runs its view model's Initialize once the page has loaded. It sends
 * the user to the home screen when the first breadcrumb is chosen, and it swallows the keys WPF
 * uses for back and forward navigation. DataContext must already hold a
 * QuitBackupReferenceModeViewModel by the time Loaded fires.
 */
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Backup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Caltevex.Bmt.BMTool.Views.Backup
{
    /// <summary>
    /// QuitBackupReferenceMode.xaml の相互作用ロジック
    /// </summary>
    public partial class QuitBackupReferenceMode : Page
    {
        /// <summary>
        /// Position of the home entry in the breadcrumb list; selecting this index runs GoHome.
        /// </summary>
        private const int HomeMainPageIndex = 0;

        public QuitBackupReferenceMode()
        {
            InitializeComponent();
        }

        #region イベント

        /// <summary>
        /// The direct cast throws if DataContext is null or of another type, so the view model has
        /// to be assigned before the page loads.
        /// </summary>
        private void QuitBackupReferenceMode_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((QuitBackupReferenceModeViewModel)DataContext).Initialize();
        }

        /// <summary>
        /// パンくずリスト選択変更イベント
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント データ</param>
        private void BreadCrumbList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            // 先頭が選択された場合は、ホーム画面へ移行する
            if (BreadCrumbList.SelectedIndex == HomeMainPageIndex && BMTCommands.GoHome.CanExecute(null))
            {
                // Runs only when GoHome reports it can execute.
                BMTCommands.GoHome.Execute(null);
            }
        }

        /// <summary>
        /// キーダウンイベント
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント データ</param>
        private void QuitBackupReferenceMode_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace, Alt+Left and Alt+Right are the WPF navigation shortcuts for back and
            // forward. Because the check uses ==, Alt must be the only modifier held.
            if (e.Key == Key.Back ||
                (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt) ||
                (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                e.Handled = true;
            }
        }

        #endregion イベント

    }
}
