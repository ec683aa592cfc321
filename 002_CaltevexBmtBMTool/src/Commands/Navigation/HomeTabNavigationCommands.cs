/*
 * Shares navigation commands for the home tab's pages, and most of them navigate at once. The
 * line-number CSV export first loads the list of exportable months on a background thread and
 * decides from the result whether to go on. Before that work starts, it clears IsNavigateAvailable
 * and shows the progress display. When the work ends, a database failure or an empty list produces
 * a message box instead of the navigation call.
 */
using System.ComponentModel;
using System.Linq;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Home;

namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    /// <summary>
    /// ホームタブで利用できるナビゲーションコマンドを登録する静的クラス
    /// </summary>
    public static class HomeTabNavigationCommands
    {
        /// <summary>
        /// データ取り込みページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _DataImportCommand = new BMTNavigationCommand(Constants.NavigationUrls.Home.DataImport);

        public static BMTNavigationCommand DataImport { get { return _DataImportCommand; } }

        /// <summary>
        /// 回線別・月別CSV出力対象選択ページに移動する
        /// </summary>
        private static readonly Command _ExportLineNumberCsvDataCommand = new ViewModelCommand(ExportLineNumberCsvDataCommand);

        public static Command ExportLineNumberCsvData { get { return _ExportLineNumberCsvDataCommand; } }
        private static void ExportLineNumberCsvDataCommand()
        {
            // The connection string is chosen when the command runs, so backup reference mode at
            // that moment picks the TranIn database.
            var model = new ExportLineNumberCsvDataModel(CommonItemStateHolder.GetTranDB1ConnectionString());

            CommonItemStateHolder.IsNavigateAvailable = false;
            MainWindow.ShowProgress(true);
            // DoWork runs off the UI thread. RunWorkerCompleted is raised on the thread that
            // called RunWorkerAsync when that thread has a synchronization context, so the message
            // boxes and navigation run on the UI thread. The model captured by both handlers
            // carries the loaded months from one to the other.
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) => args.Result = model.FillExportTargetYearMonthList();
            worker.RunWorkerCompleted += (sender, args) =>
            {
                MainWindow.ShowProgress(false);

                // The success flag is checked before YearMonthList, so a failed query shows the
                // database error rather than the no-data warning.
                if (!(bool) args.Result)
                {
                    BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                    return;
                }

                if (!model.YearMonthList.Any())
                {
                    BMTMessageBox.Exclamentation("(W0028)出力するデータがありません。");
                    return;
                }
                var navigationCommand = new BMTNavigationCommand(Constants.NavigationUrls.Home.ExportLineNumberCsvData);
                navigationCommand.Execute(null);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 取込データ削除ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _DeleteMonthlyDataCommand = new BMTNavigationCommand(Constants.NavigationUrls.Home.DeleteMonthlyData);

        public static BMTNavigationCommand DeleteMonthlyData { get { return _DeleteMonthlyDataCommand; } }

        /// <summary>
        /// 集計処理ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _CountingCommand = new BMTNavigationCommand(Constants.NavigationUrls.Home.Counting);

        public static BMTNavigationCommand Counting { get { return _CountingCommand; } }

        /// <summary>
        /// 部課階層データ取込ページに移動する
        /// </summary>
        private static readonly BMTNavigationCommand _ImportDepartmentSetting = new BMTNavigationCommand("Home/ImportDepartmentSetting");

        public static BMTNavigationCommand ImportDepartmentSetting { get { return _ImportDepartmentSetting; } }
    }
}
