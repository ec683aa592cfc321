/*
 * Turns a page path into an absolute pack URI for a XAML view and, when executed, sends the main
 * window's root navigation service to that page. Both CanExecute and Execute read the shared
 * CommonItemStateHolder.IsNavigateAvailable flag. While any code keeps that flag false, these
 * commands report they cannot run and do nothing when called.
 */
using System;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;

namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    public class BMTNavigationCommand : ICommand
    {
        /// <summary>
        /// ナビゲートするページのURIのフォーマット
        /// </summary>
        private const string _rootUriFormat = "pack://application:,,,/Views/{0}.xaml";

        /// <summary>
        /// ナビゲートするページのURI
        /// </summary>
        private Uri _NavigationUrl;

        /// <summary>
        /// ナビゲートするページのURLを指定して、ページ遷移用のコマンドを初期化する
        /// </summary>
        /// <param name="url">ナビゲートするページのURL</param>
        public BMTNavigationCommand(string url)
        {
            // The path goes between the pack root and the .xaml extension, so "Home/Counting"
            // becomes a URI ending in /Views/Home/Counting.xaml.
            _NavigationUrlString = string.Format(_rootUriFormat, url);
            _NavigationUrl = new Uri(_NavigationUrlString, UriKind.Absolute);
        }

        /// <summary>
        /// ナビゲートするページのURIを指定して、ページ遷移用のコマンドを初期化する
        /// </summary>
        /// <param name="navigationUri">ナビゲートするページのURI</param>
        public BMTNavigationCommand(Uri navigationUri)
        {
            // Only this constructor leaves _NavigationUrlString at its empty initializer, so the
            // begin trace in Execute logs an empty string for commands built from a Uri.
            _NavigationUrl = navigationUri;
        }

        private string _NavigationUrlString = string.Empty;

        public bool CanExecute(object parameter)
        {
            return CommonItemStateHolder.IsNavigateAvailable;
        }

        public event EventHandler CanExecuteChanged;
        
        public void Execute(object parameter)
        {
            Logger.Event(GetType());
            
            Logger.TraceBeginMethod(GetType(), _NavigationUrlString);
            // Checked again here because other code calls Execute directly, without going through
            // CanExecute.
            if (!CommonItemStateHolder.IsNavigateAvailable) return;
            MainWindow.ShowProgress(true);
            MainWindow.RootNavigationService.Navigate(_NavigationUrl);
            Logger.TraceEndMethod(GetType());
        }
    }
}
