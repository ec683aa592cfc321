/*
 * Code-behind for a year-and-month selection page that initializes its view model when loaded.
 * Choosing the first breadcrumb entry runs the GoHome command if it can execute. Backspace and
 * Alt+Left/Right are marked handled so the page cannot be navigated back or forward from the
 * keyboard.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.ViewModels;
using Caltevex.Bmt.BMTool.ViewModels.Setting;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    /// <summary>
    /// ChooseYearMonth.xaml の相互作用ロジック
    /// </summary>
    public partial class ChooseYearMonth : Page
    {
        #region CONSTANT
        private const int HomeMainPageIndex = 0;
        #endregion

        public ChooseYearMonth()
        {
            InitializeComponent();
        }

        #region EVENTS
        /// <summary>
        /// DataContext is cast directly, so it must already hold a ChooseYearMonthViewModel when
        /// Loaded fires; any other object makes the cast throw.
        /// </summary>
        private void ChooseYearMonth_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ChooseYearMonthViewModel)DataContext).Initialize();
        }

        private void PageSelecterListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PageSelecterListBox.SelectedIndex == HomeMainPageIndex)
            {
                if (BMTCommands.GoHome.CanExecute(null)) BMTCommands.GoHome.Execute(null);
            }
        }

        private void ChooseYearMonth_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back ||
               (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt) ||
               (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                e.Handled = true; //Preventing back navigation
            }
        }
        #endregion
    }
}
