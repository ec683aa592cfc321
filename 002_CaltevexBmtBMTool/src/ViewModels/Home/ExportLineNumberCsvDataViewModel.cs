/*
 * Exports every line record for a chosen year-month to a text file. Initialize loads the available
 * months on a BackgroundWorker; once that succeeds it sets isInitialized and fills the list.
 * ExportCsv asks for a file path, repeating the save dialog until a .txt name is given, and then
 * writes the file on a second worker. The export command is enabled only after a successful load
 * and while SelectedYearMonth holds a DateTime. Every completed export, successful or not, ends by
 * navigating to the home screen.
 */
using Livet;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Constants;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.Model.Model.Home;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    /// <summary>
    /// 回線番号CSV出力用のViewModelです。
    /// </summary>
    public class ExportLineNumberCsvDataViewModel : Livet.ViewModel
    {
        #region フィールド

        /// <summary> モデル </summary>
        private ExportLineNumberCsvDataModel _model;

        /// <summary>
        /// 出力対象年月選択インデックス
        /// </summary>
        private int _ExportTargetYearMonthSelectedIndex;

        /// <summary>
        /// 出力対象年月リスト
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<DateTime> _ExportTargetYearMonthList;

        /// <summary>
        /// 年月リスト選択値
        /// </summary>
        private object _SelectedYearMonth;

        /// <summary>
        /// CSV出力実行コマンド
        /// </summary>
        private ViewModelCommand _ExportCsvCommand;

        /// <summary>
        /// 初期化を行ったかどうか
        /// </summary>
        private bool isInitialized = false;

        #endregion

        #region プロパティ

        /// <summary>
        /// 出力対象年月選択インデックス
        /// </summary>
        public int ExportTargetYearMonthSelectedIndex
        {
            get { return _ExportTargetYearMonthSelectedIndex; }
            set
            {
                if (_ExportTargetYearMonthSelectedIndex == value)
                {
                    return;
                }
                _ExportTargetYearMonthSelectedIndex = value;
                this.RaisePropertyChanged("ExportTargetYearMonthSelectedIndex");
            }
        }

        /// <summary>
        /// 出力対象年月リスト
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DateTime> ExportTargetYearMonthList
        {
            get { return _ExportTargetYearMonthList; }
            set
            {
                if (Object.ReferenceEquals(_ExportTargetYearMonthList, value))
                {
                    return;
                }
                _ExportTargetYearMonthList = value;
                this.RaisePropertyChanged("ExportTargetYearMonthList");
            }
        }

        /// <summary>
        /// 年月リスト選択値
        /// </summary>
        public object SelectedYearMonth
        {
            get { return _SelectedYearMonth; }
            set
            {
                // SelectedYearMonth is typed as object, so == compares references; a newly boxed
                // DateTime with an equal value still counts as a change.
                if (_SelectedYearMonth == value)
                {
                    return;
                }
                _SelectedYearMonth = value;
                this.RaisePropertyChanged("SelectedYearMonth");

                // Re-queries CanExportCsv, whose result depends on the type of this value.
                ExportCsvCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region コマンド

        /// <summary>
        /// CSV出力実行コマンド
        /// </summary>
        public ViewModelCommand ExportCsvCommand
        {
            get
            {
                if (_ExportCsvCommand == null)
                {
                    _ExportCsvCommand = new ViewModelCommand(ExportCsv, CanExportCsv);
                }
                return _ExportCsvCommand;
            }
        }

        /// <summary>
        /// CSV出力実行処理クリック時の制御
        /// </summary>
        public Boolean CanExportCsv()
        {
            // Example: before the load finishes, isInitialized is false and the result is false
            // whatever is selected. After the load, a null or non-DateTime selection still gives
            // false.
            return isInitialized && (SelectedYearMonth is DateTime);
        }
        

        /// <summary>
        /// CSV出力実行処理
        /// </summary>
        public void ExportCsv()
        {
            //ログ出力
            Caltevex.Bmt.BMTool.Utility.Logger.Event(this.GetType());

            // Guard for a null selection, which the cast below could not handle.
            if (SelectedYearMonth == null)
            {
                return;
            }

            var targetDateTime = (DateTime)SelectedYearMonth;

            bool isInvalidSaveFile;     //保存ファイルの形式が不正な場合True
            string exportPath = string.Empty;
            do
            {
                // Each pass creates a new dialog. The loop ends either on Cancel, which leaves the
                // method, or on a name whose extension is .txt.
                var dialog = new SaveFileDialog();

                // ファイルの種類を設定
                dialog.Filter = "全回線情報CSVファイル|*.txt";

                // デフォルトのファイル名
                dialog.FileName = string.Format("全回線情報_{0:yyyyMM}.txt", targetDateTime);

                // 指定したパスにファイルが存在しない場合に警告を表示する
                dialog.CheckPathExists = true;

                // 「ファイルを保存する」ダイアログで"*.txt"を表示する
                dialog.DefaultExt = "txt";

                // ダイアログに拡張子を表示する
                dialog.AddExtension = true;

                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    exportPath = dialog.FileName;
                    // The extension check ignores case: "list.TXT" passes, while "list.csv"
                    // becomes ".CSV", shows E0033 and reopens the dialog. A name typed without an
                    // extension gets .txt added through AddExtension and DefaultExt.
                    isInvalidSaveFile = Path.GetExtension(exportPath).ToUpper() != ".TXT";

                    // 保存ファイルの形式が「.txt」でない場合は、異常ダイアログを表示し、最初からやり直し
                    if (isInvalidSaveFile) BMTMessageBox.Error(BMTMessages.Error.E0033);
                }
            } while (isInvalidSaveFile);

            // No export is started for an empty path.
            if (string.IsNullOrEmpty(exportPath)) { return; }

            // BackgroundWorker初期化
            var worker = new System.ComponentModel.BackgroundWorker();
            // targetDateTime and exportPath are captured as locals, so changing the selection
            // afterwards does not affect the running export.
            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.ExportLineInfoCsv(targetDateTime, exportPath);
            };
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // プログレス表示
            MainWindow.ShowProgress(true);

            // 非同期処理起動
            worker.RunWorkerAsync();
        }

        void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Both outcomes then hide the progress display and navigate home, so the screen is
            // left after any finished export.
            if ((bool)e.Result)
            {
                BMTMessageBox.Information(BMTMessages.Information.I0013);
            }
            else
            {
                BMTMessageBox.Error(BMTMessages.Error.E0034);
            }

            MainWindow.ShowProgress(false);
            BMTCommands.GoHome.Execute(null);      // Home画面に遷移
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <returns></returns>
        public ExportLineNumberCsvDataViewModel()
        {
            // The model is built once, with the TranDB1 connection string from
            // CommonItemStateHolder, when the view model is created.
            _model = new ExportLineNumberCsvDataModel(CommonItemStateHolder.GetTranDB1ConnectionString());
        }

        /// <summary>
        /// 初期化を行います。
        /// 年月リストを取得する処理を非同期で開始します。
        /// </summary>
        /// <returns></returns>
        public void Initialize()
        {
            //  初期化
            // BackgroundWorker初期化
            var worker = new System.ComponentModel.BackgroundWorker();
            // Only the fetch runs on the pool thread; its bool result goes to the completion
            // handler.
            worker.DoWork += (sender, args) =>
            {
                args.Result = _model.FillExportTargetYearMonthList();    // 出力対象年月リスト取得
            };
            worker.RunWorkerCompleted += initializeWorker_RunWorkerCompleted;

            // 非同期処理起動
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 初期化処理が完了したときの処理を記載します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void initializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // データベースのレスポンス応答処理
            if (!(bool)e.Result)
            {
                // On failure isInitialized stays false and the list is not assigned, so this
                // refresh leaves the command disabled.
                BMTMessageBox.Error(BMTMessages.Error.E0002);
                _ExportCsvCommand.RaiseCanExecuteChanged();
                return;
            }

            // 初期化成功フラグ
            isInitialized = true;

            // 出力対象年月リスト設定
            this.ExportTargetYearMonthList = new System.Collections.ObjectModel.ObservableCollection<DateTime>(_model.YearMonthList);

            // 年月リストが存在する場合、ViewModelのコンボボックス初期選択値設定
            if (this.ExportTargetYearMonthList.Any())
            {
                // The first month is selected only when the list is not empty; an empty list
                // leaves the index unchanged.
                this.ExportTargetYearMonthSelectedIndex = 0;
            }

            // 画面下部の作成ボタンのActive/Deactive切り替え
            _ExportCsvCommand.RaiseCanExecuteChanged();

            MainWindow.ShowProgress(false);
        }
    }
}
