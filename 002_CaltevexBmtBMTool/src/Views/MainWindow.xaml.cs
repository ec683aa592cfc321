/*
 * Hosts the main frame and keeps static references to the current window, the quit action and the
 * splash, so that other code can reach them. The constructor registers the instance and the
 * closing handler; Loaded stores the frame's navigation service, wires quitting to Close,
 * navigates home and shows the splash. ShowProgress dismisses the splash, toggles the progress
 * overlay and sets whether the window may close. On closing, the user is asked whether to
 * overwrite the backup when the data changed. Navigation blocks Back, notifies the home page when
 * leaving it, and subscribes to mode changes that recolour the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.ViewModels.Backup;
using Caltevex.Bmt.BMTool.Views.Home;
using Caltevex.Bmt.Model.Model.Backup;
using Caltevex.Bmt.BMTCommon.Utility;

namespace Caltevex.Bmt.BMTool.Views
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 変数宣言

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed window.
        /// </summary>
        private static MainWindow _main;
        private static Action _quitApplication;
        private static SplashWindow splashWindow;

        /// <summary>
        /// False while the progress overlay is shown, which makes the closing handler cancel the
        /// close.
        /// </summary>
        private static bool canClose = true;

        /// <summary>
        /// Navigatorプロパティ
        /// Frameのナビゲーションサービス。いろんなものから参照したいのでstaticにしておく
        /// </summary>
        public static NavigationService RootNavigationService { get; private set; }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// Singleton
        /// </summary>
        public static MainWindow Current
        {
            get
            {
                // Returns null until a MainWindow has been constructed.
                return _main;
            }
        }

        /// <summary>
        /// SplashWindow を閉じる
        /// </summary>
        public static void CloseSplash()
        {
            if (splashWindow != null)
            {
                // Locks the splash object itself, then clears the field so later calls do nothing.
                lock (splashWindow)
                {
                    splashWindow.Close();
                    splashWindow = null;
                }
            }
        }

        public static void Quit()
        {
            lock (_quitApplication)
            {
                // Invokes every delegate combined into _quitApplication; Loaded adds the window's
                // Close.
                if (_quitApplication != null) { _quitApplication(); }
            }
        }

        public static void ShowProgress(bool isVisible)
        {
            // Any progress change first dismisses the splash, so the splash disappears at the
            // first progress call.
            CloseSplash();

            if (_main != null)
            {
                // Before the window exists (App's first SwitchTarget) there is nothing to keep
                // open, so the close flag is left alone.
                canClose = !isVisible;

                lock (_main)
                {
                    // Hidden keeps the overlay's layout space while removing it from view.
                    _main.ProgressSheet.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;

                    if (isVisible)
                    {
                        // Focuses the window while it is busy.
                        _main.Focus();
                    }
                    
                    else
                    {
                        // モードに応じてツールのナビゲーションを可能にする
                        CommonItemStateHolder.IsNavigateAvailable = true;

                        // Once the work ends, navigation is enabled again and the window may
                        // close.
                        canClose = true;
                    }
                }
            }
        }

        /// <summary>
        /// ビリング管理ツールの終了メソッド
        /// </summary>
        private static void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // cancel the closing of MainWindow, if cannot close
            e.Cancel = !canClose;
            // A close request while progress is shown is cancelled with no dialog.
            if (e.Cancel)
            {
                return;
            }

            lock (_main)
            {
                var isBackupUpdatedFlag = false;
                // Uses the same model as at startup, but the TRANINDB connection string and
                // database names come from CommonItemStateHolder rather than Settings.
                var saveBackupData = new SaveBackupDataModel(
                    Settings.Default.TableOwnerName,
                    Settings.Default.SAConnectionString,
                    Settings.Default.MSTDBConnectionString,
                    CommonItemStateHolder.GetTranDB1ConnectionString(),
                    Settings.Default.TRANOUTDB1ConnectionString,
                    Settings.Default.TRANDB1DBName,
                    Settings.Default.TRANDB2DBName,
                    Settings.Default.TRANDB3DBName,
                    CommonItemStateHolder.DatabaseNameTranDB1,
                    CommonItemStateHolder.DatabaseNameTranDB2,
                    CommonItemStateHolder.DatabaseNameTranDB3,
                    Settings.Default.TRANOUTDB1DBName,
                    Settings.Default.TRANOUTDB2DBName,
                    Settings.Default.TRANOUTDB3DBName,
                    BackupCommon.GetBackupTempFolderPath());

                if (saveBackupData.FillIsBackupDataUpdated())
                {
                    if (saveBackupData.IsBackupDataUpdated == true)
                    {
                        // Cancel or closing the dialog reaches default, which keeps the window
                        // open and skips InitializeSystemManagement.
                        switch (BMTMessageBox.Confirm(MessageBoxButton.YesNoCancel, "(C0015)データに変更があるため、バックアップファイルを上書きします。\r\nよろしいですか？"))
                        {
                            case MessageBoxResult.Yes:
                                isBackupUpdatedFlag = true;
                                break;
                            case MessageBoxResult.No:
                                isBackupUpdatedFlag = false;
                                break;
                            default:
                                e.Cancel = true;
                                return;
                        }
                    }

                    // 上書きバックアップ
                    if (isBackupUpdatedFlag && saveBackupData.UpdateBackup() == false)
                    {
                        BMTMessageBox.Error("(E0028)データバックアップに失敗しました。");
                    }

                    // Passes false, where the startup path passes true.
                    saveBackupData.InitializeSystemManagement("S00", false);
                }
                else
                {
                    // When the flag cannot be read, the error is shown and the window still
                    // closes.
                    BMTCommon.Utility.BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                }
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindow()
        {
            // singleton
            _main = this;
            // The Closing handler is attached before the XAML is loaded, so it is in place for any
            // close.
            Closing += MainWindow_Closing;
            InitializeComponent();
        }
        #endregion

        // モードに応じた色情報を設定する

        private void CommonStateHolder_ToolModeChanged(object sender, Caltevex.Bmt.BMTool.Models.EventArgs.ToolModeChangedEventArgs e)
        {
            // Sets the title and background for the new mode.
            switch (e.NewValue)
            {
                // Any mode other than Normal is shown as backup reference mode.
                case ToolMode.Normal:
                    _main.Title = "ビリング管理ツール";
                    _main.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
                    break;
                case ToolMode.BackupReference:
                default:
                    _main.Title = "ビリング管理ツール - バックアップ参照モード";
                    // An opaque pale green background marks backup reference mode.
                    _main.Background = new SolidColorBrush(Color.FromArgb(255, 237, 255, 235));
                    break;
            }
        }

        #region イベント
        /// <summary>
        /// MainWindow.Loadedイベント
        /// </summary>
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Published statically so code outside the window can navigate the root frame.
            RootNavigationService = RootFrame.NavigationService;

            // Uses +=, so each Loaded event adds Close to the quit delegate once more.
            _quitApplication += Close;

            // The home page is shown through the same command as every return home. The splash
            // below stays until the page has loaded and calls ShowProgress(false).
            BMTCommands.GoHome.Execute(null);

            // The splash is created after the home command has executed; ShowProgress closes it
            // later.
            splashWindow = new SplashWindow();

            splashWindow.Show();
        }

        // ツールナビゲート時にアサインする
        /// <summary>
        /// RootFrame.Navigatingイベント
        /// </summary>
        private void RootFrame_OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            // 戻る操作による画面遷移は行わない
            if (e.NavigationMode == NavigationMode.Back)
            {
                // Back navigation is cancelled, so only forward navigation changes the page.
                e.Cancel = true;
                return;
            }

            // 画面遷移が発生した場合、切替処理を行う画面に対して通知し、画面側で切替処理を行わせる
            if (RootFrame.Content != null && RootFrame.Content is HomeMain)
            {
                ((HomeMain)(RootFrame.Content)).LeavePage();
            }

            // イベントアサイン
            CommonItemStateHolder.ToolModeChanged += new EventHandler<Caltevex.Bmt.BMTool.Models.EventArgs.ToolModeChangedEventArgs>(CommonStateHolder_ToolModeChanged);

        }
        #endregion
    }
}
