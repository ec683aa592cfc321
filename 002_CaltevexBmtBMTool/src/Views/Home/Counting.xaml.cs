/*
 * Code-behind for a page that initializes its view model when loaded, runs the GoHome command when
 * the first breadcrumb entry is selected, and swallows the browser-style back and forward keys.
 * The page's DataContext must already hold a CountingViewModel before Loaded fires.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Caltevex.Bmt.BMTool.ViewModels.Home;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;

namespace Caltevex.Bmt.BMTool.Views.Home
{
    /// <summary>
    /// Counting.xaml の相互作用ロジック
    /// </summary>
    public partial class Counting : System.Windows.Controls.Page
    {
        #region Constructors

        public Counting()
		{
            this.InitializeComponent();
		}

        #endregion

        /// <summary>
        /// The cast throws InvalidCastException if the DataContext is another type, and a null
        /// DataContext throws NullReferenceException.
        /// </summary>
        private void Counting_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((CountingViewModel)this.DataContext).Initialize();
        }

        /// <summary>
        ///     パンくずリストイベント
        /// </summary>
        /// <param name="sender">Event Sender object</param>
        /// <param name="e">Event Args</param>
        private void CrumbbreadingListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Logger.Event(this.GetType());

            if (this.CrumbbreadingListBox.SelectedIndex == 0)
            {
                BMTCommands.GoHome.Execute(null);
            }
        }

        private void Counting_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace matches with any modifiers, but Left and Right match only when Alt is the
            // sole modifier, so Alt+Shift+Left passes through.
            if ((e.Key == Key.Back) ||
                ((e.Key == Key.Left) && (Keyboard.Modifiers == ModifierKeys.Alt)) ||
                ((e.Key == Key.Right) && (Keyboard.Modifiers == ModifierKeys.Alt)))
            {
                e.Handled = true;
            }
        }
    }
}
