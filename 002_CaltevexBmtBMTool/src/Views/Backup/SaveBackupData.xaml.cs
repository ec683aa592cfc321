/*
 * Code-behind for the backup save page. On Loaded it starts the view model's Initialize. Selecting
 * the first breadcrumb entry goes home, and Backspace and Alt+Left/Right key presses are
 * swallowed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.ViewModels.Backup;

namespace Caltevex.Bmt.BMTool.Views.Backup
{
    /// <summary>
    /// SaveBackupData.xaml の相互作用ロジック
    /// </summary>
    public partial class SaveBackupData : Page
    {
        private const int HomeMainPageIndex = 0;
        public SaveBackupData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts DataContext to SaveBackupDataViewModel; a missing or different data context throws
        /// here.
        /// </summary>
        private void SaveBackupData_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((SaveBackupDataViewModel)DataContext).Initialize();
        }

        private void BreadCrumbList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Utility.Logger.Event(GetType());
            // Index 0 is the home entry, and navigation happens only when GoHome can execute.
            if (BreadCrumbList.SelectedIndex == HomeMainPageIndex && BMTCommands.GoHome.CanExecute(null))
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        private void SaveBackupData_OnKeyDown(object sender, KeyEventArgs e)
        {
            // alt + 方向キーは表示を固定にするため、キーイベントをハンドルする。
            if (e.Key == Key.Back
                || (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt)
                || (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                // Backspace is marked handled as well, so none of these three keys is processed
                // further along the event route.
                e.Handled = true;
            }
        }
    }
}
