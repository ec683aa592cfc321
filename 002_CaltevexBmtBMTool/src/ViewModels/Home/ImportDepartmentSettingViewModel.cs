/*
 * Walks the user through every billing month in the shared import model's
 * CopiedBillingYearMonthList, one at a time, choosing a source month from YearMonthList whose
 * department settings are copied into it. Initialize takes the model from DataImportViewModel and
 * shows the first month. CopySection runs the copy on a BackgroundWorker and the completion
 * handler moves currentItemIdx forward. When the last month is done, navigation returns to the
 * data import screen. From Initialize until that point, the main window's Closing event is vetoed.
 */
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Commands;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model;
using Caltevex.Bmt.Model.Model.Home;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    public class ImportDepartmentSettingViewModel : BMTViewModel
    {
        #region Models
        private DataImportModel dataImportModel;
        #endregion Models

        #region Properties
        /// <summary>
        /// Index into CopiedBillingYearMonthList of the month being set up; it starts at zero and
        /// moves forward only after a copy succeeds.
        /// </summary>
        private int currentItemIdx = 0;

        /// <summary>
        /// Source month picked by the user; CopySection passes it as the copy source for the
        /// current target month.
        /// </summary>
        private string _selectedYearMonth;
        public string SelectedYearMonth
        {
            get { return _selectedYearMonth; }
            set
            {
                if (_selectedYearMonth != value)
                {
                    _selectedYearMonth = value;
                    RaisePropertyChanged("SelectedYearMonth");
                }
            }
        }
        private string _YearMonth;
        public string YearMonth
        {
            get { return _YearMonth; }
            set
            {
                if (_YearMonth != value)
                {
                    _YearMonth = value;
                    RaisePropertyChanged("YearMonth");
                }
            }
        }
        #endregion

        #region public void Initialize()
        /// <summary>
        /// Initializeメソッド
        /// </summary>
        public void Initialize()
        {
            Logger.Event(this.GetType());

            //ウインドウクローズのイベントを設定
            Application.Current.MainWindow.Closing += new CancelEventHandler(CancelClosing);

            //モデルの生成
            dataImportModel = DataImportViewModel.Model;
            // Refresh reads dataImportModel, so the model must be assigned before this call.
            Refresh();
            MainWindow.ShowProgress(false);
            Logger.TraceEndMethod(this.GetType());
        }
        #endregion

        private void Refresh()
        {
            // Throws if the list is empty or the index is past its end.
            var targetYearMonth = dataImportModel.CopiedBillingYearMonthList[currentItemIdx];
            // Needs at least six characters: the first four go before 年 and the next two before 月,
            // so "abcdef" becomes "abcd年ef月".
            YearMonth = targetYearMonth.Substring(0, 4) + "年" + targetYearMonth.Substring(4, 2) + "月";
            YearMonthList = new System.Collections.ObjectModel.ObservableCollection<string>(dataImportModel.GetCopiedYearMonthList());
        }

        #region 組織情報コピーコマンド
        private ViewModelCommand _CopySectionCommand;
        public ViewModelCommand CopySectionCommand
        {
            get
            {
                if (_CopySectionCommand == null)
                    _CopySectionCommand = new ViewModelCommand(CopySection);
                return _CopySectionCommand;
            }
        }

        public void CopySection()
        {
            Logger.Event(this.GetType());
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                // SelectedYearMonth is read on the worker thread when the work starts, not when
                // the command is invoked.
                dataImportModel.CopySelectedSectionInfo(dataImportModel.CopiedBillingYearMonthList[currentItemIdx], SelectedYearMonth);
                args.Result = true;
            };
            worker.RunWorkerCompleted += CopySectionr_RunWorkerCompleted;
            MainWindow.ShowProgress(true);
            worker.RunWorkerAsync();

        }

        /// <summary>
        /// Runs on the UI thread after the background copy ends, whether it succeeded or failed.
        /// </summary>
        private void CopySectionr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MainWindow.ShowProgress(false);
            // On failure the index is not advanced, so the same month stays shown and can be
            // retried, and closing stays blocked.
            if (e.Error != null)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                return;
            }
            currentItemIdx++;
            // Reaching Count means the month just copied was the last one. Removing the handler
            // with a new delegate works because delegates for the same method on the same instance
            // compare equal.
            if (currentItemIdx == dataImportModel.CopiedBillingYearMonthList.Count)
            {
                //ウインドウクローズのイベントを解除
                Application.Current.MainWindow.Closing -= new CancelEventHandler(CancelClosing);
                HomeTabNavigationCommands.DataImport.Execute(null);
            }
            else
            {
                Refresh();
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<string> _YearMonthList;
        public System.Collections.ObjectModel.ObservableCollection<string> YearMonthList
        {
            get
            {
                return _YearMonthList;
            }
            set
            {
                if (_YearMonthList == value)
                    return;
                _YearMonthList = value;
                RaisePropertyChanged("YearMonthList");
            }
        } 
        #endregion

        /// <summary>
        /// ウインドウクローズイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelClosing(object sender, CancelEventArgs e)
        {
            // Cancels every close request while attached, keeping the window open until all months
            // are copied.
            e.Cancel = true;
        }
    }
}
