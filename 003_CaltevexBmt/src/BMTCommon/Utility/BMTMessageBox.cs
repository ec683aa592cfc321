/*
 * Shows WPF message boxes with a fixed Japanese caption and icon for errors, warnings, information
 * and confirmations. Every method first builds the text with string.Format and writes it to the
 * trace log through Logger.Message under the same caption. It then shows the box, owned by the
 * application's main window when one exists. A running WPF Application is needed, since
 * Application.Current is read without a null check. The returned MessageBoxResult reports which
 * button closed the box.
 */
using Caltevex.Bmt.BMTool.Utility;
using System.Windows;

namespace Caltevex.Bmt.BMTCommon.Utility
{
    /// <summary>
    /// 統一化された仕様のメッセージボックスを取得するクラスです。
    /// </summary>
    public class BMTMessageBox
    {
        #region エラー

        /// <summary>
        /// エラーメッセージを表示します。<br />
        /// 現在のウィンドウがnullの場合は親ダイアログを指定せずに表示します。
        /// </summary>
        /// <param name="format">メッセージボックスに表示する文字列の書式。</param>
        /// <param name="args">により区切られた文字列に含んでいる書式項目を置き換えるオブジェクトの配列。</param>
        /// <returns>MessageBoxResult 値 1 つ。</returns>
        public static MessageBoxResult Error(string format, params object[] args)
        {
            // string.Format throws FormatException when a placeholder index has no matching
            // argument, before anything is logged or shown; literal braces must be doubled.
            var message = string.Format(format, args);

            // Logging comes before showing, so the entry is written even while the modal box is
            // still open.
            Logger.Message(Caption.Error, message);

            // Passing the main window as owner keeps the box in front of that window; without a
            // main window the box is shown with no owner.
            if (Application.Current.MainWindow != null)
            {
                return MessageBox.Show(Application.Current.MainWindow, message, Caption.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return MessageBox.Show(message, Caption.Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        #endregion エラー

        #region 注意喚起

        /// <summary>
        /// 注意喚起を促すメッセージを表示します。<br />
        /// 現在のウィンドウがnullの場合は親ダイアログを指定せずに表示します。
        /// </summary>
        /// <param name="format">メッセージボックスに表示する文字列の書式。</param>
        /// <param name="args">により区切られた文字列に含んでいる書式項目を置き換えるオブジェクトの配列。</param>
        /// <returns>MessageBoxResult 値 1 つ。</returns>
        public static MessageBoxResult Exclamentation(string format, params object[] args)
        {
            var message = string.Format(format, args);

            // Shown with the warning icon and only an OK button, like Error and Information, so
            // the result offers callers no choice to read.
            Logger.Message(Caption.Exclamentation, message);

            if (Application.Current.MainWindow != null)
            {
                return MessageBox.Show(Application.Current.MainWindow, message, Caption.Exclamentation, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return MessageBox.Show(message, Caption.Exclamentation, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        #endregion 注意喚起

        #region 情報

        /// <summary>
        /// 情報メッセージを表示します。<br />
        /// 現在のウィンドウがnullの場合は親ダイアログを指定せずに表示します。
        /// </summary>
        /// <param name="format">メッセージボックスに表示する文字列の書式。</param>
        /// <param name="args">により区切られた文字列に含んでいる書式項目を置き換えるオブジェクトの配列。</param>
        /// <returns>MessageBoxResult 値 1 つ。</returns>
        public static MessageBoxResult Information(string format, params object[] args)
        {
            var message = string.Format(format, args);

            // Information boxes are logged too, so every dialog shown through this class leaves an
            // entry in the trace log.
            Logger.Message(Caption.Information, message);

            if (Application.Current.MainWindow != null)
            {
                return MessageBox.Show(Application.Current.MainWindow, message, Caption.Information, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return MessageBox.Show(message, Caption.Information, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        #endregion 情報

        #region 確認

        /// <summary>
        /// 確認メッセージを表示します。<br />
        /// 現在のウィンドウがnullの場合は親ダイアログを指定せずに表示します。<br />
        /// 表示するペインはOK およびキャンセル ボタンで設定されます。
        /// </summary>
        /// <param name="format">メッセージボックスに表示する文字列の書式。</param>
        /// <param name="args">により区切られた文字列に含んでいる書式項目を置き換えるオブジェクトの配列。</param>
        /// <returns>MessageBoxResult 値 1 つ。</returns>
        public static MessageBoxResult Confirm(string format, params object[] args)
        {
            // Defaults to OK and Cancel buttons; the caller reads OK or Cancel from the result.
            return Confirm(MessageBoxButton.OKCancel, format, args);
        }

        /// <summary>
        /// 確認メッセージを表示します。<br />
        /// 現在のウィンドウがnullの場合は親ダイアログを指定せずに表示します。<br />
        /// button は、1、2、または 3 つのボタンで、メッセージボックスに表示されます。
        /// </summary>
        /// <param name="button">1、2、または 3 つのボタンで、メッセージボックスに表示します。</param>
        /// <param name="format">メッセージボックスに表示する文字列の書式。</param>
        /// <param name="args">により区切られた文字列に含んでいる書式項目を置き換えるオブジェクトの配列。</param>
        /// <returns>MessageBoxResult 値 1 つ。</returns>
        public static MessageBoxResult Confirm(MessageBoxButton button, string format, params object[] args)
        {
            var message = string.Format(format, args);

            // Uses the same logging, owner and fallback as Error, but the caller chooses the
            // buttons and the icon is a question mark.
            Logger.Message(Caption.Confirmation, message);

            if (Application.Current.MainWindow != null)
            {
                return MessageBox.Show(Application.Current.MainWindow, message, Caption.Confirmation, button, MessageBoxImage.Question);
            }

            return MessageBox.Show(message, Caption.Confirmation, button, MessageBoxImage.Question);
        }

        #endregion 確認

        /// <summary>
        /// キャプションクラス
        /// </summary>
        private class Caption
        {
            /// <summary>
            /// エラーキャプション
            /// </summary>
            public const string Error = "エラー";

            /// <summary>
            /// 注意喚起キャプション
            /// </summary>
            public const string Exclamentation = "注意";

            /// <summary>
            /// 情報キャプション
            /// </summary>
            public const string Information = "情報";

            /// <summary>
            /// 確認キャプション
            /// </summary>
            public const string Confirmation = "確認";
        }
    }
}
