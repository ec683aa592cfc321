/*
 * Base for grid page view models: an event reporting whether initialization succeeded, its
 * argument type, and shared header, cell and null-cell brushes. Derived view models call
 * RaiseViewModelInitialized, which passes a new InitializedViewModelEventArgs to any attached
 * handlers. The brushes are static, so every grid shares the same instances.
 */
using Livet;
using System;
using System.Windows.Media;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details
{
    public class InitializedViewModelEventArgs : EventArgs
    {
        /// <summary>
        /// Fixed at construction and exposed read-only through Initializingresult.
        /// </summary>
        private bool _initializingResult;
        public bool Initializingresult
        {
            get { return _initializingResult; }
        }

        public InitializedViewModelEventArgs(bool result)
        {
            this._initializingResult = result;
        }
    }

    /// <summary>
    /// グリッドを表示するコントロールビューモデルの基本クラス
    /// </summary>
    public class GridPageViewModelBase : ViewModel
    {
        /// <summary>
        /// Subscribers learn whether the grid's view model finished initializing; the outcome
        /// arrives through Initializingresult.
        /// </summary>
        public event EventHandler<InitializedViewModelEventArgs> ViewModelInitialized;

        public void RaiseViewModelInitialized(bool result)
        {
            // With no subscribers, the call does nothing instead of throwing a
            // NullReferenceException.
            if (ViewModelInitialized != null)
            {
                ViewModelInitialized(this, new InitializedViewModelEventArgs(result));
            }
        }

        /// <summary>
        /// グリッドの見出し部分の文字色
        /// </summary>
        public static readonly SolidColorBrush GridHeaderForegroundBrush = new SolidColorBrush(System.Windows.Media.Colors.White);

        /// <summary>
        /// グリッドの見出し部分の背景色
        /// </summary>
        public static readonly SolidColorBrush GridHeaderBackgroundBrush = new SolidColorBrush(System.Windows.Media.Colors.MediumBlue);

        /// <summary>
        /// グリッドの列部分の背景色
        /// </summary>
        public static readonly SolidColorBrush GridNormalColumnBackgroundBrush = new SolidColorBrush(System.Windows.Media.Colors.White);

        /// <summary>
        /// グリッドのヌルの列部分の背景色
        /// </summary>
        public static readonly SolidColorBrush GridNullColumnBackgroundBrush = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
    }
}
