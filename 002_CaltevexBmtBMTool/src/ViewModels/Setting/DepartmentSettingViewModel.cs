/*
 * Backs a screen for editing a department tree and the phone lines, with their usage purposes,
 * assigned to each department over the static term months. Initialize takes the view's C1TreeView
 * and loads departments, lines and purposes from DepartmentSettingModel on a background worker. It
 * then builds the tree under a reserved all-lines root. The tree itself is the editing surface:
 * add, rename, delete and move act on it, and ParseDepartmentTreeItems rebuilds the flat
 * _departmentSettingItems list from it before any step that reads that list. Every navigation,
 * including save and window closing, goes through IsNavigationAvailable, which may confirm,
 * validate and save before NavigateTo unlocks navigation, moves on and disposes the view model.
 */
using C1.WPF;
using Livet;
using Livet.Commands;
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Commands.Navigation;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.ViewModels.Setting.Entity;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.BMTool.Views.Setting;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Setting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Caltevex.Bmt.BMTool.ViewModels.Setting
{
    /// <summary>
    /// 部課・回線設定のビューモデルクラスです。
    /// </summary>
    public class DepartmentSettingViewModel : BMTViewModel
    {
        /// <summary>
        /// The view's tree control, set only by Initialize. Every tree operation and every parse
        /// reads it, so no command may run before Initialize has been called.
        /// </summary>
        private C1TreeView _departmentTree;
        /// <summary>
        /// Flat department list (code, name, parent code) mirrored from the tree. Each parse or
        /// move replaces it wholesale, and validation, ordering and saving all read it.
        /// </summary>
        private List<DepartmentSettingItem> _departmentSettingItems;
        /// <summary>
        /// Every loaded line with its department code and purpose. Deleting a department reassigns
        /// its lines here instead of removing them.
        /// </summary>
        private List<LineNumberSettingItem> _lineNumberItems;
        private ObservableCollection<string> _PurposeList;
        private bool _SetPurposeEnabled;
        private ObservableCollection<PurposeItem> _LinePurposeItems;
        private string _TermText;
        private string _SelectedDepartmentCode;
        private string _SelectedDepartmentName;
        private C1.WPF.C1TreeViewItem _selectedDepartmentTreeItem;
        private C1TreeViewItem _DepartmentC1TreeViewItem;
        private ViewModelCommand _AddLeafCommand;
        private ViewModelCommand _RenameLeafCommand;
        private ViewModelCommand _DeleteLeafCommand;
        private ViewModelCommand _SaveDepartmentSettingCommand;
        /// <summary>
        /// Sentinel returned by FindItemHierarchyLevel when the target is not found below the
        /// searched item.
        /// </summary>
        private const int NotFound = -1;
        private ViewModelCommand _GoImportDepartmentSettingCommand;
        private ViewModelCommand _ExportDepartmentSettingCommand;
        private ViewModelCommand _GoBackHomeCommand;
        private ViewModelCommand _GoBackChooseYearMonthPageCommand;
        /// <summary>
        /// Becomes true once loading succeeds and on edits. Together with isInitializeSuccess it
        /// enables Save and makes every navigation ask whether to save.
        /// </summary>
        private bool isUpdated = false;
        /// <summary>
        /// Stays false until the background load completes without error; it gates saving, export
        /// and the save prompt.
        /// </summary>
        private bool isInitializeSuccess = false;
        /// <summary>
        /// Scratch result for GetMaxDepartmentLevel; IsDepartmentSettingItemsValid resets it to 0
        /// before each walk.
        /// </summary>
        private int departmentMaxLevel = 0;
        /// <summary>
        /// While true, the public ParseDepartmentTreeItems returns at once, so the list computed by
        /// MoveDepartment is not replaced from the tree while that tree is cleared and rebuilt.
        /// </summary>
        private bool isMovingDepartment = false;
        /// <summary>
        /// Created with the instance from the shared transaction, work and master database names
        /// and connection strings, plus the configured purpose list size. Loading, code numbering,
        /// export and saving all go through this model.
        /// </summary>
        private DepartmentSettingModel _model = new DepartmentSettingModel(CommonItemStateHolder.DatabaseNameTranDB1,
                                                                  CommonItemStateHolder.DatabaseNameTranDB2,
                                                                  CommonItemStateHolder.DatabaseNameTranDB3,
                                                                  CommonItemStateHolder.DatabaseNameWorkDb,
                                                                  Settings.Default.MSTDBDBName,
                                                                  CommonItemStateHolder.GetTranDB1ConnectionString(),
                                                                  Settings.Default.MSTDBConnectionString,
                                                                  CommonItemStateHolder.GetWkDBConnectionString(),
                                                                  Settings.Default.PurposeListItemCount);

        /// <summary>
        /// DepartmentSettingViewModel クラスの new インスタンスを初期化します。
        /// </summary>
        public DepartmentSettingViewModel()
        {
        }


        /// <summary>
        /// 処理後遷移先画面を定義する列挙型クラスです。
        /// </summary>
        public enum AfterSaveNavigateTo
        {
            /// <summary>
            /// None does nothing in NavigateTo. Close has no case there, so navigating to Close
            /// only unlocks navigation and leaves the window to finish closing.
            /// </summary>
            None,
            Home,
            ChooseYearMonth,
            ImportDepartmentSetting,
            ExportDepartmentSetting,
            Close
        }
        /// <summary>
        /// 条件設定の開始年月を設定、または取得します。
        /// </summary>
        public static DateTime TermStartYearMonth { get; set; }

        /// <summary>
        /// 条件設定の終了年月を設定、または取得します。
        /// </summary>
        public static DateTime TermEndYearMonth { get; set; }

        /// <summary>
        /// 条件設定の基準年月を設定、または取得します。
        /// </summary>
        public static DateTime BaseYearMonth { get; set; }

        #region Model
        /// <summary>
        /// Purpose names offered for selection. SetLinePurpose appends any new non-blank purpose,
        /// and the whole list is passed to the save.
        /// </summary>
        public ObservableCollection<string> PurposeList
        {
            get
            {
                return _PurposeList;
            }
            set
            {
                // Reference comparison, so only assigning a different collection raises the
                // notification; changes inside the collection rely on the collection's own events.
                if (_PurposeList == value)
                {
                    return;
                }

                _PurposeList = value;
                RaisePropertyChanged("PurposeList");
            }
        }

        /// <summary>
        /// Enables purpose input in the view; the load and MoveSelectedItems both turn it off.
        /// </summary>
        public bool SetPurposeEnabled
        {
            get
            {
                return _SetPurposeEnabled;
            }
            set
            {
                if (_SetPurposeEnabled == value)
                {
                    return;
                }

                _SetPurposeEnabled = value;
                RaisePropertyChanged("SetPurposeEnabled");
            }
        }

        public ObservableCollection<PurposeItem> LinePurposeItems
        {
            get
            {
                return _LinePurposeItems;
            }
            set
            {
                if (_LinePurposeItems == value)
                {
                    return;
                }

                _LinePurposeItems = value;
                RaisePropertyChanged("LinePurposeItems");
            }
        }

        /// <summary>
        /// Term label, formatted once by Initialize from the static start and end months.
        /// </summary>
        public string TermText
        {
            get
            {
                return _TermText;
            }
            set
            {
                if (_TermText == value)
                {
                    return;
                }
                _TermText = value;
                RaisePropertyChanged("TermText");
            }
        }

        /// <summary>
        /// Set by FillLinePurposeItems from the tree selection, falling back to the all-lines code
        /// when nothing usable is selected.
        /// </summary>
        public string SelectedDepartmentCode
        {
            get
            {
                return _SelectedDepartmentCode;
            }
            set
            {
                if (_SelectedDepartmentCode == value)
                {
                    return;
                }
                _SelectedDepartmentCode = value;
                RaisePropertyChanged("SelectedDepartmentCode");
            }
        }

        public string SelectedDepartmentName
        {
            get
            {
                return _SelectedDepartmentName;
            }
            set
            {
                if (_SelectedDepartmentName == value)
                {
                    return;
                }
                _SelectedDepartmentName = value;
                RaisePropertyChanged("SelectedDepartmentName");
            }
        }

        /// <summary>
        /// Besides notifying, the setter re-queries whether deletion is allowed. It uses the
        /// _DeleteLeafCommand field, so the DeleteLeafCommand property must already have been read.
        /// </summary>
        public C1TreeViewItem SelectedDepartmentTreeItem
        {
            get
            {
                return _selectedDepartmentTreeItem;
            }
            set
            {
                if (_selectedDepartmentTreeItem == value)
                {
                    return;
                }

                _selectedDepartmentTreeItem = value;
                RaisePropertyChanged("SelectedDepartmentTreeItem");
                _DeleteLeafCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Root item returned by BuildDepartmentTreeView; it is replaced after the load and after
        /// every department move.
        /// </summary>
        public C1TreeViewItem DepartmentC1TreeViewItem
        {
            get
            {
                return _DepartmentC1TreeViewItem;
            }
            set
            {
                if (_DepartmentC1TreeViewItem == value)
                {
                    return;
                }

                _DepartmentC1TreeViewItem = value;
                RaisePropertyChanged("DepartmentC1TreeViewItem");
            }
        }
        #endregion
        #region AddLeafCommand
        /// <summary>
        /// The command is created on first read, so the backing field stays null until the view
        /// binds to this property.
        /// </summary>
        public ViewModelCommand AddLeafCommand
        {
            get
            {
                if (_AddLeafCommand == null)
                    _AddLeafCommand = new ViewModelCommand(AddLeaf, CanAddLeaf);
                return _AddLeafCommand;
            }
        }
        #endregion

        #region RenameLeafCommand
        public ViewModelCommand RenameLeafCommand
        {
            get
            {
                if (_RenameLeafCommand == null)
                    _RenameLeafCommand = new ViewModelCommand(RenameLeaf, CanRenameLeaf);
                return _RenameLeafCommand;
            }
        }
        #endregion

        #region DeleteLeafCommand
        public ViewModelCommand DeleteLeafCommand
        {
            get
            {
                if (_DeleteLeafCommand == null)
                    _DeleteLeafCommand = new ViewModelCommand(DeleteLeaf, CanDeleteLeaf);
                return _DeleteLeafCommand;
            }
        }

        /// <summary>
        /// Deletion is allowed only when something is selected and it is neither the all-lines root
        /// nor the unassigned department.
        /// </summary>
        public bool CanDeleteLeaf()
        {
            Logger.TraceBeginMethod(GetType());

            var selectedTreeViewItem = this._departmentTree?.SelectedItem;
            var result = selectedTreeViewItem != null
                       && selectedTreeViewItem.Tag.ToString() != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment
                       && selectedTreeViewItem.Tag.ToString()!= Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment;

            Logger.TraceEndMethod(GetType());
            return result;
        }

        public void DeleteLeaf()
        {
            Logger.TraceBeginMethod(GetType());

            // Refreshes the flat list first so GetDepartmentCodes also sees departments added or
            // renamed since the last parse.
            ParseDepartmentTreeItems();

            if (this._departmentTree.SelectedItem == null)
            {
                return;
            }
            C1TreeViewItem selectedDepartmentItem = this._departmentTree.SelectedItem;

            string targetDepartmentCode = selectedDepartmentItem.Tag as string;

            // Repeats the CanDeleteLeaf rule and also stops when the Tag is not a string.
            if (targetDepartmentCode == null || targetDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment || targetDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment)
            {
                return;
            }
            if (BMTMessageBox.Confirm("(C0004)選択されている部課以下の部課をすべて削除し、部課に所属する回線はすべて未所属配下に移動します。\nよろしいですか？") == System.Windows.MessageBoxResult.Cancel)
            {
                return;
            }
            // For a target A with child B and grandchild C this yields A, B and C. Any line in one
            // of them moves to the unassigned department, and every other line keeps its code.
            List<string> departmentCodes = GetDepartmentCodes(targetDepartmentCode);
            // Builds new line items instead of editing them in place; line numbers and purposes
            // carry over unchanged.
            _lineNumberItems = _lineNumberItems.Select(l => new LineNumberSettingItem()
            {
                DepartmentCode = departmentCodes.Any(d => d == l.DepartmentCode) ? Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment : l.DepartmentCode,
                LineNumber = l.LineNumber,
                Purpose = l.Purpose
            }).ToList();

            //ユーザコントロールの方でスコープして行っているため
            selectedDepartmentItem.IsSelected = false;

            // A top-level item is removed from the tree's own Items. Otherwise it is removed from
            // its parent, and the parent becomes the new selection.
            if (selectedDepartmentItem.ParentItem == null)
            {
                this._departmentTree.Items.Remove(selectedDepartmentItem);
            }
            else
            {
                // The parent is taken before the removal, which clears the item's ParentItem.
                C1TreeViewItem parentDepartmentItem = selectedDepartmentItem.ParentItem;
                parentDepartmentItem.Items.Remove(selectedDepartmentItem);
                parentDepartmentItem.IsSelected = true;
            }

            // Parses again so the removed subtree drops out of the list used by validation and
            // saving.
            ParseDepartmentTreeItems();
        }

        /// <summary>
        /// Depth-first recursion: returns the given code followed by every descendant found through
        /// UpperDepartmentCode links in _departmentSettingItems.
        /// </summary>
        private List<string> GetDepartmentCodes(string targetDepartmentCode)
        {
            List<string> deparmtList = new List<string>() { targetDepartmentCode };
            _departmentSettingItems.Where(d => d.UpperDepartmentCode == targetDepartmentCode).ToList().
                ForEach(d => deparmtList.AddRange(GetDepartmentCodes(d.DepartmentCode)));

            return deparmtList;
        }

        #endregion
        #region SaveDepartmentSettingCommand

        /// <summary>
        /// Saving goes through IsNavigationAvailable with Home as the target. It confirms,
        /// validates, saves and then leaves for the home screen, or just leaves when nothing is
        /// pending.
        /// </summary>
        public ViewModelCommand SaveDepartmentAndPurposeSettingCommand
        {
            get
            {
                if (_SaveDepartmentSettingCommand == null)
                    _SaveDepartmentSettingCommand = new ViewModelCommand(SaveDepartmentAndPurposeSettingForCommand, CanSaveDepartmentSetting);
                return _SaveDepartmentSettingCommand;
            }
        }

        /// <summary>
        /// Requires both a completed load and unsaved changes.
        /// </summary>
        private bool CanSaveDepartmentSetting()
        {
            return isInitializeSuccess && isUpdated;
        }

        /// <summary>
        /// 保存ボタン押下時のイベントです。
        /// </summary>
        private void SaveDepartmentAndPurposeSettingForCommand()
        {
            Logger.TraceBeginMethod(GetType());

            ParseDepartmentTreeItems();

            if (!(IsNavigationAvailable(AfterSaveNavigateTo.Home)))
            {
                return;
            }

            Logger.TraceEndMethod(GetType());
        }

        #endregion        
        #region AddLeafCommand
        /// <summary>
        /// Adding is allowed under the all-lines root but not under the unassigned department.
        /// </summary>
        public bool CanAddLeaf()
        {
            Logger.TraceBeginMethod(GetType());

            var selectedTreeViewItem = _departmentTree?.SelectedItem;
            var result = selectedTreeViewItem != null
                        && selectedTreeViewItem.Tag.ToString()!= Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment;

            Logger.TraceEndMethod(GetType());
            return result;
        }

        //左ツリーに部課を追加する
        public void AddLeaf()
        {
            Logger.TraceBeginMethod(GetType());
            ParseDepartmentTreeItems();

            if (this._departmentTree.SelectedItem == null)
            {
                return;
            }
            C1TreeViewItem parentDepartmentItem = this._departmentTree.SelectedItem;
            // Depth counts the root's children as 1. A selected depth-5 item is refused, while a
            // depth-4 item may still take a fifth-level child. Selecting the root returns NotFound
            // (-1), which passes the check.
            if(GetItemHierarchyLevel(parentDepartmentItem)>=5)
            {
                BMTMessageBox.Error("(E0039)5階層を超えてしまうので追加できません。");
                return;
            }

            // The model issues the next department code. Reaching the reserved maximum, or getting
            // a null or empty code, stops the add before anything enters the tree.
            string departmentCode = _model.GetNewDepartmentCode();
            if (departmentCode == Constants.CommonConst.ReservedDepartmentCode.DepartmentCodeMax)
            {
                BMTMessageBox.Error("(E0015)部課コードが最大値(9999999999999999)に達しました。これ以上部課を作成できません。");
                return;
            }
            else if (string.IsNullOrEmpty(departmentCode))
            {
                BMTMessageBox.Error("(E0016)部課コード採番Ｍにデータがありません。部課コードの採番に失敗しました。");
                return;
            }

            // The code goes in Tag, where every other item keeps its code and where parsing reads
            // it back.
            C1TreeViewItem newItem = new C1TreeViewItem
            {
                Header = "追加部課",
                Tag = departmentCode,
                IsSelected = true
            };

            parentDepartmentItem.Items.Add(newItem);
            parentDepartmentItem.IsExpanded = true;

            // Parses so the new department enters the list with the selected item as its parent.
            ParseDepartmentTreeItems();

            // Edit mode starts from the item's Loaded event, after the control has created the new
            // item, so the user can type the name right away.
            newItem.Loaded += new RoutedEventHandler((object sender, RoutedEventArgs args) =>
                                                    {
                                                        _departmentTree.StartEditing(args.OriginalSource as C1.WPF.C1TreeViewItem);
                                                    });
            Logger.TraceEndMethod(GetType());
        }

        /// <summary>
        /// Searches from Items[0], which must be the all-lines root.
        /// </summary>
        public int GetItemHierarchyLevel(C1TreeViewItem item)
        {
                return FindItemHierarchyLevel(_departmentTree.Items[0] as C1TreeViewItem, item, 0);
        }

        /// <summary>
        /// Depth-first search that returns level + 1 at the match. A miss in one branch returns
        /// NotFound, and the loop moves on to the next sibling.
        /// </summary>
        private int FindItemHierarchyLevel(C1TreeViewItem parentItem,C1TreeViewItem targetItem,int level)
        {
            foreach (C1TreeViewItem childItem in parentItem.Items)
            {
                if (childItem == targetItem)
                {
                    return level + 1;
                }
                else
                {
                    int result = FindItemHierarchyLevel(childItem, targetItem, level + 1);
                    if (result != NotFound)
                    {
                        return result;
                    }
                }
            }
            return NotFound;
        }

        
        #endregion
        /// <summary>
        /// 部課ツリー項目からDepartmentSettingItem（List）を作成します。
        /// </summary>
        /// <param name="upperDepartmentCode">親部課コード（起点）0000000000000000</param>
        /// <param name="treeItem">一番上に表示される部課</param>
        private void ParseDepartmentTreeItems(string upperDepartmentCode, C1TreeViewItem treeItem)
        {
            // Code and name come from Tag and Header as strings. A non-string Header gives a null
            // name, which validation reports as blank.
            DepartmentSettingItem currentDepartment = new DepartmentSettingItem()
            {
                DepartmentCode = treeItem.Tag as string,
                DepartmentName = treeItem.Header as string,
                UpperDepartmentCode = upperDepartmentCode
            };

            //全回線情報行は表示のみなので省く
            if (currentDepartment.DepartmentCode != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment)
                _departmentSettingItems.Add(currentDepartment);

            //再帰
            foreach (C1TreeViewItem childDepartment in treeItem.Items)
            {
                // Each child records the current item's code as its parent. Top-level departments
                // therefore get the all-lines code, even though the root itself is not stored.
                ParseDepartmentTreeItems(currentDepartment.DepartmentCode, childDepartment);
            }
        }
        #region RenameLeafCommand       
        /// <summary>
        /// Same selection rule as CanDeleteLeaf: an item must be selected, and it may not be the
        /// root or the unassigned department.
        /// </summary>
        public bool CanRenameLeaf()
        {
            Logger.TraceBeginMethod(GetType());

            var selectedTreeViewItem = this._departmentTree?.SelectedItem;
            var result = selectedTreeViewItem != null
                        && selectedTreeViewItem.Tag.ToString() != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment
                        && selectedTreeViewItem.Tag.ToString()!= Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment;

            Logger.TraceEndMethod(GetType());
            return result;

        }

        public void RenameLeaf()
        {
            Logger.TraceBeginMethod(GetType());

            // The name typed during editing lands in the item's Header and is read back on the
            // next parse.
            ParseDepartmentTreeItems();
            if (this._departmentTree.SelectedItem == null)
            {
                return;
            }

            // Starts editing on the tree's current selection.
            this._departmentTree.StartEditing();
            Logger.TraceEndMethod(GetType());
        }
        #endregion
        #region GoImportDepartmentSettingsCommand
        public ViewModelCommand GoImportDepartmentSettingCommand
        {
            get
            {
                if (_GoImportDepartmentSettingCommand == null)
                    _GoImportDepartmentSettingCommand = new ViewModelCommand(GoImportDepartmentSetting);
                return _GoImportDepartmentSettingCommand;
            }
        }
        #region GoImportDepartmentSettingCommandメソッド
        /// <summary>
        /// Only routes through IsNavigationAvailable; the move to the import screen happens in
        /// NavigateTo, after any save.
        /// </summary>
        private void GoImportDepartmentSetting()
        {
            Logger.Event(GetType());
            if (!(IsNavigationAvailable(AfterSaveNavigateTo.ImportDepartmentSetting)))
            {
                return;
            }

        }

        #endregion
        #endregion
        #region ExprotDepartmentSettingCommand
        public ViewModelCommand ExportDepartmentSettingCommand
        {
            get
            {
                if (_ExportDepartmentSettingCommand == null)
                    _ExportDepartmentSettingCommand = new ViewModelCommand(ExportDepartmentSetting, CanExportDepartmentSetting);
                return _ExportDepartmentSettingCommand;
            }
        }
        /// <summary>
        /// Export needs only a completed load, not pending edits.
        /// </summary>
        private bool CanExportDepartmentSetting()
        {
            return isInitializeSuccess;
        }
        /// <summary>
        /// The export itself runs from NavigateTo through AfterSaveExportDepartmentSetting. It
        /// happens after the user chooses to save first, or to export the state from before
        /// editing.
        /// </summary>
        private void ExportDepartmentSetting()
        {
            Logger.Event(this.GetType());
            if (!IsNavigationAvailable(AfterSaveNavigateTo.ExportDepartmentSetting))
            {
                return;
            }
        }
        /// <summary>
        /// Starts in the folder of the last successful export if it still exists, otherwise in the
        /// default folder.
        /// </summary>
        private void AfterSaveExportDepartmentSetting()
        {
            string selFolderPath = Settings.Default.SelectedDepartmentSettingFolderPath;
            string folderPath = Directory.Exists(selFolderPath) ? selFolderPath : DepartmentSettingCommon.GetDefaultFolderPath();

            string filePath;
            bool isInvalidExtension = false;
            // Repeats the dialog until a .txt path is chosen or the user cancels. The comparison
            // is exact, so an upper-case .TXT extension also reopens the dialog.
            do
            {
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.InitialDirectory = folderPath;
                saveFileDialog.Filter = (String.Format("部課名・利用用途エクスポートファイル|*{0}", ".txt"));
                // Suggests a file name ending in the term start month, formatted as yyyyMM.
                saveFileDialog.FileName = String.Format("部課名／回線番号登録設定_{0:yyyyMM}{1}", TermStartYearMonth, ".txt");

                //ファイルダイアログで、キャンセルが選択された
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                filePath = saveFileDialog.FileName;
                // Keeps the chosen folder so it can be stored as the next starting folder after a
                // successful export.
                folderPath = Path.GetDirectoryName(filePath);
                isInvalidExtension = Path.GetExtension(filePath) != ".txt";
                if (isInvalidExtension)
                {
                    BMTMessageBox.Exclamentation("(W0003)保存するファイルの形式が違います。「.txt」に変更してください。");
                }
            } while (isInvalidExtension);

            BackgroundWorker bgWorker = new BackgroundWorker();
            // The model writes the file for the term start month on a worker thread and returns
            // success as a bool.
            bgWorker.DoWork += new DoWorkEventHandler((object sender, DoWorkEventArgs e) =>
            {
                e.Result = _model.ExportDepartmentSetting(filePath, TermStartYearMonth);
            });
            // Runs after the worker finishes: it hides progress and reports the outcome, and saves
            // the folder to user settings only on success.
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object sender, RunWorkerCompletedEventArgs e) =>
            {
                bool success = (bool)e.Result;
                MainWindow.ShowProgress(false);
                if (success)
                {
                    BMTMessageBox.Information("(I0003)部課データの出力処理を終了しました。");
                    Settings.Default.SelectedDepartmentSettingFolderPath = folderPath;
                    Settings.Default.Save();
                }
                else
                {
                    BMTMessageBox.Error("(E0019)データ出力に失敗しました。");
                }
            });
            MainWindow.ShowProgress(true);
            // Locks navigation while the export runs.
            CommonItemStateHolder.IsNavigateAvailable = false;
            bgWorker.RunWorkerAsync();
        }
        #endregion
        #region GoBackHomeCommand

        /// <summary>
        /// GoBackHomeCommandコマンドを取得します。
        /// </summary>
        public ViewModelCommand GoBackHomeCommand
        {
            get
            {
                if (_GoBackHomeCommand == null)
                    _GoBackHomeCommand = new ViewModelCommand(GoBackHome);
                return _GoBackHomeCommand;
            }
        }

        /// <summary>
        /// ホーム画面に戻ります。
        /// </summary>
        public void GoBackHome()
        {
            Logger.TraceBeginMethod(GetType());

            // Any navigation happens inside IsNavigationAvailable; a false result means the user
            // cancelled or validation failed, so the screen stays.
            if (!(IsNavigationAvailable(AfterSaveNavigateTo.Home)))
            {
                return;
            }

            Logger.TraceEndMethod(GetType());
        }
        #endregion

        #region GoBackChooseYearMonthPageCommand

        /// <summary>
        /// GoBackChooseYearMonthPageCommandコマンドを取得します。
        /// </summary>
        public ViewModelCommand GoBackChooseYearMonthPageCommand
        {
            get
            {
                if (_GoBackChooseYearMonthPageCommand == null)
                    _GoBackChooseYearMonthPageCommand = new ViewModelCommand(GoBackChooseYearMonthPage);
                return _GoBackChooseYearMonthPageCommand;
            }
        }
        /// <summary>
        /// 年月選択画面に戻ります。
        /// </summary>
        public void GoBackChooseYearMonthPage()
        {
            // The result is not needed because staying on this screen is the only other outcome.
            IsNavigationAvailable(AfterSaveNavigateTo.ChooseYearMonth);            
        }     

        #endregion
        /// <summary>
        /// 部課情報に変化が有ったかどうです。
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                return isUpdated;
            }
            // No equality check: every assignment re-evaluates whether Save is enabled, and no
            // property change notification is raised.
            set
            {
                isUpdated = value;
                SaveDepartmentAndPurposeSettingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Cancels the close when the save prompt is cancelled or validation fails. Choosing Yes
        /// saves synchronously before the window goes away.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !IsNavigationAvailable(AfterSaveNavigateTo.Close);
        }

        /// <summary>
        /// インスタンスの初期化を行います。
        /// </summary>
        /// <param name="departmentTree">参照を外部画面から作成した部課ツリー</param>
        public void Initialize(C1.WPF.C1TreeView departmentTree)
        {
            // Must be called after the static term months are set, because both the label and the
            // load read them.
            Logger.TraceBeginMethod(GetType(), departmentTree.ToString());
            _departmentTree = departmentTree;

            // Paired with the unsubscribe in Dispose.
            MainWindow.Current.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);

            TermText = string.Format("({0:yyyy年MM月}～{1:yyyy年MM月})", TermStartYearMonth, TermEndYearMonth);
            // Disables save and export while loading. These raises use the command fields
            // directly, so the view must already have read the command properties.
            IsUpdated = false;
            isInitializeSuccess = false;
            _ExportDepartmentSettingCommand.RaiseCanExecuteChanged();
            _SaveDepartmentSettingCommand.RaiseCanExecuteChanged();

            BackgroundWorker initiazeWorker = new BackgroundWorker();
            // Loads departments, lines and purposes on a worker thread.
            initiazeWorker.DoWork += new DoWorkEventHandler((object sender, DoWorkEventArgs args) =>
            {
                args.Result = _model.FillDepartmentAndLineNumberInfo(TermStartYearMonth, TermEndYearMonth, BaseYearMonth);
            });
            initiazeWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(initiazeWorker_RunWorkerCompleted);
            initiazeWorker.RunWorkerAsync();

            Logger.TraceEndMethod(GetType());
        }

        private void initiazeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success is taken from this call's own return value. On failure, save and export stay
            // disabled and no tree is built.
            if (!_model.FillDepartmentAndLineNumberInfo(TermStartYearMonth, TermEndYearMonth, BaseYearMonth))
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                MainWindow.ShowProgress(false);
                _ExportDepartmentSettingCommand.RaiseCanExecuteChanged();
                _SaveDepartmentSettingCommand.RaiseCanExecuteChanged();
                return;
            }
            // Copies the lists so that tree edits do not change the model's own lists.
            _departmentSettingItems = new List<DepartmentSettingItem>(_model.DepartmentItems);
            _lineNumberItems = new List<LineNumberSettingItem>(_model.LineNumberItems);

            //部課ツリー構築
            this.DepartmentC1TreeViewItem = this.BuildDepartmentTreeView(Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment);
            // The tree is built from the all-lines root, which is both the start code and the
            // selected code, so it is selected and expanded. It becomes the tree's only item,
            // which every use of Items[0] relies on.
            _departmentTree.Items.Add(this.DepartmentC1TreeViewItem);
                        
            LinePurposeItems = new ObservableCollection<PurposeItem>();
            // Only the 利用用途 value of each model purpose entry is kept as a name.
            PurposeList = new ObservableCollection<string>(_model.PurposeList.Select(p => p.利用用途).ToList());
            FillLinePurposeItems();
            SetPurposeEnabled = false;
            // Marks the screen as updated right after loading, so leaving it later asks whether to
            // save.
            IsUpdated = true;

            isInitializeSuccess = true;
            _ExportDepartmentSettingCommand.RaiseCanExecuteChanged();
            _SaveDepartmentSettingCommand.RaiseCanExecuteChanged();
            MainWindow.ShowProgress(false);

        }

        /// <summary>
        /// 画面の部課・回線仕様情報設定テーブルを再表示します。
        /// </summary>
        public void FillLinePurposeItems()
        {
            Logger.TraceBeginMethod(GetType());

            // Rebuilds the table from the selection: child departments first, then lines assigned
            // directly to that department.
            LinePurposeItems.Clear();

            string selectedDepartmentCode;
            string selectedDepartmentName;

            //現在選択されている部課
            if ((this._departmentTree.SelectedItem == null) || (this._departmentTree.SelectedItem == null))
            {
                // With nothing selected, the table shows the all-lines root.
                selectedDepartmentCode = Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment;
                selectedDepartmentName = "全回線情報";
                SelectedDepartmentCode = selectedDepartmentCode;
                SelectedDepartmentName = selectedDepartmentName;
            }
            else
            {
                C1TreeViewItem selectedDepartmentItem = this._departmentTree.SelectedItem;
                selectedDepartmentCode = selectedDepartmentItem.Tag as string;

                // A non-string Tag is treated like the root.
                if (selectedDepartmentCode == null || selectedDepartmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment)
                {
                    selectedDepartmentCode = Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment;
                    selectedDepartmentName = "全回線情報";
                    SelectedDepartmentCode = selectedDepartmentCode;
                    SelectedDepartmentName = selectedDepartmentName;
                }
                else
                {
                    SelectedDepartmentCode = selectedDepartmentCode;
                    SelectedDepartmentName = selectedDepartmentItem.Header.ToString();
                }
            }

            // Department rows have an empty line number and purpose and are sorted by name. For
            // the root, this lists the top-level departments.
            List<PurposeItem> departmentSettingItems = (from d in _departmentSettingItems
                                                        where d.UpperDepartmentCode == selectedDepartmentCode
                                                        orderby d.DepartmentName
                                                        select new PurposeItem
                                                        {
                                                            DepartmentCode = d.DepartmentCode,
                                                            DepartmentName = d.DepartmentName,
                                                            LineNumber = string.Empty,
                                                            Purpose = string.Empty
                                                        }).ToList();

            // Line rows match the department code exactly and sort by LineNumber as text, so "10"
            // comes before "9".
            List<PurposeItem> lineNumberSettingItems = (from l in _lineNumberItems
                                                        where l.DepartmentCode == selectedDepartmentCode
                                                        orderby l.LineNumber
                                                        select new PurposeItem
                                                        {
                                                            DepartmentCode = string.Empty,
                                                            DepartmentName = string.Empty,
                                                            LineNumber = l.LineNumber,
                                                            Purpose = l.Purpose
                                                        }).ToList();

            // Rows are appended in two passes, so line rows always follow the department rows.
            departmentSettingItems.ForEach(d => LinePurposeItems.Add(d));
            lineNumberSettingItems.ForEach(l => LinePurposeItems.Add(l));
        }

        /// <summary>
        /// 部課ツリー構造を作成します。
        /// </summary>
        /// <param name="departmentCode">親部課コード(0000000000000000）</param>
        /// <param name="selectedDepartmentCode">選択中の部課コード</param>
        /// <returns>部課ツリー構造</returns>
        private C1.WPF.C1TreeViewItem BuildDepartmentTreeView(string departmentCode, string selectedDepartmentCode = Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment)
        {
            Logger.TraceBeginMethod(GetType(), departmentCode);

            // Non-root names are looked up in _departmentSettingItems; a code missing there gets a
            // null header. Only the root is expanded by default.
            C1TreeViewItem treeItem = new C1TreeViewItem()
            {
                Header = departmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment ? "全回線情報" : _departmentSettingItems.Where(d => d.DepartmentCode == departmentCode).Select(d => d.DepartmentName).FirstOrDefault(),
                Tag = departmentCode,
                IsExpanded = departmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment
            };


            // The item for the selected code is also expanded, so the destination of a move shows
            // its children.
            if (departmentCode == selectedDepartmentCode)
            {
                treeItem.IsSelected = true;
                treeItem.IsExpanded = true;
            }

            //親部課が同じなら、表示順に並び変えて格納しています。
            var items = _departmentSettingItems.Where(d => d.UpperDepartmentCode == departmentCode)
                       .OrderBy(d => d.Level).ThenBy(d => d.DepartmentName).ThenBy(d => d.DepartmentCode)
                       .Select(d => d.DepartmentCode).ToList();

            //未所属部課は最後に表示するので、未所属以外の部課から表示していく
            items.Where(dc => dc != Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment).ToList().
                ForEach(c => treeItem.Items.Add(this.BuildDepartmentTreeView(c, selectedDepartmentCode)));
            // Siblings are ordered by Level, then name, then code, except that the unassigned
            // department is always added last. For example, same-level siblings named b and a plus
            // the unassigned department come out as a, b, unassigned.
            items.Where(dc => dc == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment).ToList().
                ForEach(c => treeItem.Items.Add(this.BuildDepartmentTreeView(c, selectedDepartmentCode)));

            Logger.TraceEndMethod(GetType());

            return treeItem;
        }

        /// <summary>
        /// 画面に設定した利用用途を設定し直します。
        /// </summary>
        /// <param name="targetLineList">設定対象回線番号リスト</param>
        /// <param name="purpose">利用用途番号</param>
        public void SetLinePurpose(List<string> targetLineList, string purpose)
        {
            // Each target number must exist in _lineNumberItems, otherwise First throws
            // InvalidOperationException. The purpose is written onto the stored line item itself.
            IsUpdated = true;

            //listboxで表示していない回線番号の利用用途情報も更新するためにModelデータに対して上書きする
            targetLineList.ForEach(target => _lineNumberItems.First(l => l.LineNumber == target).Purpose = purpose);

            //利用用途リストに、入力した利用用途が無ければ追加
            if (!(string.IsNullOrWhiteSpace(purpose))
                && !(PurposeList.Any(p => p == purpose)))
            {
                // A blank purpose is still applied to the lines but never added to the list. The
                // check is an exact string match, so a variant in case or spacing counts as new.
                PurposeList.Add(purpose);
            }

            //リストボックスの利用用途情報更新
            FillLinePurposeItems();
        }

        /// <summary>
        /// 部課ツリーの現在の情報を、DepartmentSettingItemにパースします。
        /// </summary>
        public void ParseDepartmentTreeItems()
        {
            // Skipped during a move so the list MoveDepartment has just computed is not replaced.
            if (isMovingDepartment)
            {
                return;
            }
            //一旦部課設定情報をリセット
            _departmentSettingItems = new List<DepartmentSettingItem>();

            // Assumes the root is Items[0]. The list is rebuilt from scratch, so anything not in
            // the tree disappears from it.
            C1TreeViewItem parseStart = this._departmentTree.Items[0] as C1TreeViewItem;

            this.ParseDepartmentTreeItems(Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, parseStart);
        }

        public bool IsNavigationAvailable(AfterSaveNavigateTo target)
        {
            // Without pending changes or without a completed load, navigation happens right away
            // with no prompt.
            if (IsUpdated && isInitializeSuccess)
            {
                string message = target == AfterSaveNavigateTo.ExportDepartmentSetting
                                       ? "(C0020)設定した部課・回線情報を登録します。\nよろしいですか？\n[はい：登録してエクスポート]" + "\n"
                                       + "[いいえ：編集中の状態は保存せず、編集前の状態でエクスポート]" + "\n"
                                       + "[キャンセル：エクスポートしない]"
                                       : "(C0006)設定した部課・回線情報を登録します。\nよろしいですか？\n[はい：登録して終了]" + "\n"
                                       + "[いいえ：登録せず終了]" + "\n"
                                       + "[キャンセル：終了しない]";

                // Yes saves and then navigates, No navigates and discards the edits, and Cancel
                // keeps the user on the screen.
                MessageBoxResult result = BMTMessageBox.Confirm(MessageBoxButton.YesNoCancel,
                                                                              message);
                if (result == MessageBoxResult.Yes)
                {
                    //保存処理中は画面遷移をロックする
                    CommonItemStateHolder.IsNavigateAvailable = false;
                    // Validation reads a fresh parse of the tree.
                    ParseDepartmentTreeItems();
                    if(!IsDepartmentTreeItemsValid())
                    {
                        // Unlocks navigation again here, because NavigateTo, which normally
                        // unlocks it, is not reached.
                        CommonItemStateHolder.IsNavigateAvailable = true;
                        return false;
                    }

                    // ViewModel廃棄後も呼び出すので、非同期.Close()は使わない
                    if (target == AfterSaveNavigateTo.Close)
                    {
                        // Close saves on the calling thread and then returns true, letting the
                        // window close; NavigateTo is not called for it.
                        SaveDepartmentAndPurposeSetting();
                    }
                    else
                    {
                        // Returns true at once while the save continues; the worker's completion
                        // handler performs the navigation.
                        SaveDepartmentAndPurposeSettingAsync(target);
                    }
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else
                {
                    NavigateTo(target);
                }
            }
            else
            {
                NavigateTo(target);
            }            
            // True means navigation went ahead or a save was started; false means the user stays
            // on the screen.
            return true;
        }

        private bool IsDepartmentTreeItemsValid()
        {
            // Checks run in a fixed order and stop at the first failing department, so only that
            // one is reported.
            foreach(DepartmentSettingItem item in _departmentSettingItems)
            {

                if(string.IsNullOrWhiteSpace(item.DepartmentName))
                {
                    BMTMessageBox.Error("(E0035)部課名に空欄は使用できません。");
                    return false;
                }
                if (item.DepartmentName.HasWrongCharacter())
                {
                    BMTMessageBox.Error("(E0037)部課名称に次の文字は使用できません。\n%*'\"\n" + "対象部課名" + "「{0}」", item.DepartmentName);
                    return false;
                }
                if (item.DepartmentName.HasSurrogate() || !item.DepartmentName.IsShiftJisCharacters())
                {
                    BMTMessageBox.Error("(E0051)使用できない文字が指定されています。\n" + "対象部課名" + "「{0}」", item.DepartmentName);
                    return false;
                }
                // Shift_JIS counts 2 bytes per full-width character and 1 per half-width
                // character. So 11 full-width characters (22 bytes) fail, while 20 half-width
                // characters pass. Leading and trailing spaces are trimmed before counting.
                if (Encoding.GetEncoding("Shift_JIS").GetByteCount(item.DepartmentName.Trim()) > 20)
                {
                    BMTMessageBox.Error("(E0036)部課名称は全角10文字以内（半角20文字以内）で設定してください。\n" + "対象部課名" + "「{0}」", item.DepartmentName.Trim());
                    return false;
                }
                // Rejects a name that a sibling under the same parent already uses.
                if (HasSameDepartmentNameInChildrenDepartment(item.UpperDepartmentCode, item.DepartmentCode, item.DepartmentName))
                {
                    BMTMessageBox.Error("(E0038)親部課配下に同一名称の部課が存在します。\n" + "対象部課名" + "「{0}」", item.DepartmentName);
                    return false;

                }
            }

            return true;
        }

        private bool HasSameDepartmentNameInChildrenDepartment(string upperDepartmentCode, string departmentCode, string departmentName)
        {
            // Siblings are the items that share the parent code. The item itself is excluded by
            // its own code, and names compare exactly, without trimming.
            if (_departmentSettingItems.Where(item => item.UpperDepartmentCode == upperDepartmentCode)
                .ToList().Any(item => item.DepartmentName == departmentName && item.DepartmentCode != departmentCode))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Depth-first walk from the all-lines code at level 0 that raises departmentMaxLevel to
        /// the deepest level reached. Departments not reachable from that root are not counted.
        /// </summary>
        private void GetMaxDepartmentLevel(List<DepartmentSettingItem> departmentItems, string departmentCode = Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, int level = 0)
        {
            if (departmentMaxLevel < level)
            {
                departmentMaxLevel = level;
            }
            List<DepartmentSettingItem> childrenDepartment = departmentItems.Where(d => d.UpperDepartmentCode == departmentCode).ToList();
            if (!childrenDepartment.Any())
            {
                return;
            }
            childrenDepartment.ForEach(item => GetMaxDepartmentLevel(departmentItems, item.DepartmentCode, level + 1));
        }

        private bool IsDepartmentSettingItemsValid(List<DepartmentSettingItem> departmentItems)
        {
            departmentMaxLevel = 0;
            GetMaxDepartmentLevel(departmentItems);

            // Top-level departments are level 1, so up to five levels below the root are accepted.
            return departmentMaxLevel <= 5;
        }

        public bool MoveDepartment(string sourceDepartmentCode,string destinationDepartmentCode)
        {
            // Parses before raising the flag, so the move starts from the tree as it currently
            // stands.
            ParseDepartmentTreeItems();
            isMovingDepartment = true;
            // The screen is marked updated even when the move is then refused.
            IsUpdated = true;
            // Moving a department under one of its own descendants would form a cycle that no
            // longer connects to the root.
            if (IsDestinationDepartmentSubordinateSourceDepartment(sourceDepartmentCode,destinationDepartmentCode))
            {
                BMTMessageBox.Error("(E0056)配下の部課には移動できません。");
                isMovingDepartment = false;
                return false;
            }
            // Works on a copy in which only the source's parent changes to the destination, so the
            // current list stays untouched if the depth check fails.
            List<DepartmentSettingItem> sourceDepartmentItems = new List<DepartmentSettingItem>(_departmentSettingItems.Select(d=>new DepartmentSettingItem() { DepartmentCode=d.DepartmentCode,DepartmentName=d.DepartmentName,
            UpperDepartmentCode= d.DepartmentCode==sourceDepartmentCode?destinationDepartmentCode:d.UpperDepartmentCode}));
            // Example: a department with a child and a grandchild, moved onto a level-4
            // department, puts the grandchild at level 7, so the move is refused.
            if(!IsDepartmentSettingItemsValid(sourceDepartmentItems))
            {
                BMTMessageBox.Error("(E0040)5階層を超えてしまうので移動できません。");
                isMovingDepartment = false;
                return false;
            }
            _departmentSettingItems = sourceDepartmentItems;
            //画面に表示している部課ツリー情報は、パースした物を再設計して作りなおす
            this.DepartmentC1TreeViewItem = this.BuildDepartmentTreeView(Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment, destinationDepartmentCode);
            // Rebuilds the whole tree from the new list with the destination selected and
            // expanded, then swaps it in as the single root item.
            this._departmentTree.Items.Clear();
            this._departmentTree.Items.Add(this.DepartmentC1TreeViewItem);
            // Parsing is allowed again only after the new tree is in place.
            isMovingDepartment = false;
            return true;
        }


        /// <summary>
        /// 移動先が移動元の配下かどうか
        /// </summary>
        /// <param name="sourceDepartmentCode"></param>
        /// <param name="destinationDepartmentCode"></param>
        /// <returns></returns>
        public bool IsDestinationDepartmentSubordinateSourceDepartment(string sourceDepartmentCode,string destinationDepartmentCode)
        {
            // Recursive descent through the source's children. Example: with A→B→C, moving A onto
            // C finds C among B's children and returns true.
            List<DepartmentSettingItem> subordinateDepartments = _departmentSettingItems.Where(d=>d.UpperDepartmentCode==sourceDepartmentCode).ToList();
            if (subordinateDepartments.Any(d=>d.DepartmentCode==destinationDepartmentCode))
            {
                return true;
            }
            else
            {
                foreach(DepartmentSettingItem item in subordinateDepartments)
                {
                    if(IsDestinationDepartmentSubordinateSourceDepartment(item.DepartmentCode,destinationDepartmentCode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public void MoveSelectedItems(string targetDepartmentCode,List<string> selectedDepartmentCodes, List<string>selectedLineNumbers)
        {
            //移動出来る部課が存在しないのでロールバックなどは必要なし
            foreach (string sourceDepartmentCode in selectedDepartmentCodes)
            {
                // Departments are moved one at a time, and the loop stops at the first refusal.
                // Departments moved before that stay moved, and no line is moved.
                if(!MoveDepartment(sourceDepartmentCode,targetDepartmentCode))
                {
                    return;
                }
            }
            // Lines whose numbers were selected take the target code; all other lines keep their
            // current department.
            _lineNumberItems = _lineNumberItems.Select(l => new LineNumberSettingItem()
            {
                DepartmentCode = selectedLineNumbers.Any(sln => sln == l.LineNumber) ? targetDepartmentCode : l.DepartmentCode,
                LineNumber = l.LineNumber,
                Purpose = l.Purpose
            }).ToList();

            // Refreshes the table for the current selection, which is the target after any
            // department move.
            FillLinePurposeItems();
            SetPurposeEnabled = false;
            IsUpdated = true;
        }

        /// <summary>
        /// 部課・回線設定保存
        /// </summary>
        public void SaveDepartmentAndPurposeSetting()
        {
            // Synchronous save, used when the window is closing; progress is shown around the
            // blocking call.
            MainWindow.ShowProgress(true);

            // Saves both lists and the full purpose list for the static term range.
            if (_model.SaveDepartmentAndPurposeSetting(TermStartYearMonth, TermEndYearMonth, _departmentSettingItems, _lineNumberItems, PurposeList.ToList()))
            {
                BMTMessageBox.Information("(I0002)部課・利用用途設定を保存しました。");
            }
            else
            {
                BMTMessageBox.Error("(E0017)部課・利用用途設定の保存に失敗しました。");
            }

            MainWindow.ShowProgress(false);
        }

        private void SaveDepartmentAndPurposeSettingAsync(AfterSaveNavigateTo target)
        {
            // Cleared before the save starts, so the screen counts as saved even if the save then
            // fails.
            IsUpdated = false;
            MainWindow.ShowProgress(true);

            BackgroundWorker bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler((object sender, DoWorkEventArgs args) =>
            {
                args.Result = _model.SaveDepartmentAndPurposeSetting(TermStartYearMonth, TermEndYearMonth, _departmentSettingItems, _lineNumberItems, PurposeList.ToList());
             });
            // Reports the outcome, then navigates to the target whether or not the save succeeded.
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object sender, RunWorkerCompletedEventArgs args) =>
            {
                if ((bool)args.Result)
                {
                    BMTMessageBox.Information("(I0002)部課・利用用途設定を保存しました。");
                }

                else
                {
                    BMTMessageBox.Error("(E0017)部課・利用用途設定の保存に失敗しました。");
                }
                MainWindow.ShowProgress(false);
                NavigateTo(target);
            });
            bgWorker.RunWorkerAsync(target);
        }

        private void NavigateTo(AfterSaveNavigateTo navigateTarget)
        {
            // 遷移直前でロック解除
            CommonItemStateHolder.IsNavigateAvailable = true;

            // Navigation is unlocked first. Home, year-month and import dispose this view model
            // and then run the shared navigation command, while export keeps the screen and opens
            // the save dialog.
            switch (navigateTarget)
            {
                case AfterSaveNavigateTo.None:
                    break;
                case AfterSaveNavigateTo.Home:
                    this.Dispose();
                    BMTCommands.GoHome.Execute(null);
                    break;
                case AfterSaveNavigateTo.ChooseYearMonth:
                    this.Dispose();
                    SettingTabNavigationCommands.ChooseYearMonthSetting.Execute(null);
                    break;
                case AfterSaveNavigateTo.ImportDepartmentSetting:
                    this.Dispose();
                    SettingTabNavigationCommands.ImportDepartmentSettingFromDepartmentSetting.Execute();
                    break;
                case AfterSaveNavigateTo.ExportDepartmentSetting:
                    AfterSaveExportDepartmentSetting();
                    break;                
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the model, tree and lists, and unsubscribes from window closing, so a later
            // close no longer prompts on behalf of this screen.
            this._model = null;
            this._departmentTree = null;
            this._lineNumberItems = null;
            this._departmentSettingItems = null;
            MainWindow.Current.Closing -= this.MainWindow_Closing;
            base.Dispose(disposing);
        }
    }
}
