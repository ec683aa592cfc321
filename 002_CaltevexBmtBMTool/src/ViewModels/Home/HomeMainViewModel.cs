/*
 * Drives the home screen's two side tabs: a department tree for the model's newest month, and a
 * search panel that checks department-name and line-number conditions and runs the query on a
 * BackgroundWorker. Initialize must run first. It loads data on a worker, and its completion
 * handler then fills CommonItemStateHolder, the year list, the tree and the month combos before
 * the main menu is enabled again. Search, CancelSearch and the search completion handler share
 * _isNowSeaching, _isRequestCancelSearch and searchWorker. While any worker runs,
 * MainMenuIsEnabled is false, and this also stops SideTabSelectedChanged from resetting the search
 * tab.
 */
using Caltevex.Bmt.BMTCommon.Extensions;
using Caltevex.Bmt.BMTCommon.Utility;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;
using Caltevex.Bmt.BMTool.Views;
using Caltevex.Bmt.BMTool.Views.Home;
using Model.DataAccess.Transactions;
using Caltevex.Bmt.Model.DataAccess.Entity;
using Caltevex.Bmt.Model.Model.Home;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Caltevex.Bmt.BMTool.Properties;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    public class HomeMainViewModel : BMTViewModel
    {
        #region private field

        /// <summary>
        /// Search sets this when it starts a worker, and the completion handler clears it on its
        /// Fault and normal paths. CanSearch and CanCancelSearch both read it.
        /// </summary>
        private bool _isNowSeaching = false;
        /// <summary>
        /// Set by CancelSearch and reset at each Search start and after a completed search. While
        /// it is true the cancel command stays disabled and the W0002 no-data warning is not shown.
        /// </summary>
        private bool _isRequestCancelSearch = false;

        private System.Collections.ObjectModel.ObservableCollection<OraganizationLineNumerItem> _departmentTreeItems;
        private object _DisplayMonthSelectedItem;
        private System.Collections.ObjectModel.ObservableCollection<int> _displayYearItems;

        private int _sideTabSelectedIndex;

        private System.Collections.ObjectModel.ObservableCollection<DateTime> _searchTermFrom;
        private System.Collections.ObjectModel.ObservableCollection<DateTime> _searchTermTo;
        private Visibility _searchResultListBoxVisibility;
        private System.Collections.ObjectModel.ObservableCollection<SearchResultItem> _searchResultItems;
        private int _searchTermFromSelectedIndex;
        private DateTime _searchTermFromSelectedItem;
        private int _searchTermToSelectedIndex;
        private DateTime _searchTermToSelectedItem;
        private string _searchConditionDepartmentName;
        private string _departmentNameErrorMessage;
        private string _searchConditionLineNumber;
        private string _lineNumberErrorMessage;
        private string _searchTermErrorMessage;
        private Livet.Commands.ViewModelCommand _searchCommand;
        private Livet.Commands.ViewModelCommand _cancelSearchCommand;
        private bool _MainMenuIsEnabled = true;
        private bool _DepartmentTabIsEnabled = true;

        /// <summary>
        /// Characters that HasBannedWord rejects in either search field. The E0011 and E0012
        /// messages list the same three characters.
        /// </summary>
        private const string forbiddenCharacter = "%'\"";

        /// <summary>
        /// Worker of the running search. The completion handler unhooks and nulls it, so a cancel
        /// pressed after completion finds null and only sets the flag.
        /// </summary>
        private BackgroundWorker searchWorker;
        /// <summary>
        /// A SelectedIndex of -1 leaves a WPF combo with nothing selected; InitializeSearchTab uses
        /// it when the model has no months.
        /// </summary>
        private const int SearchComboBoxSelectionUndefine = -1;
        private const int SearchComboBoxSelectionTop = 0;

        /// <summary>
        /// Re-entry guard for SideTabSelectedChanged, true only while that method is running.
        /// </summary>
        private bool isSearchTabInitializing = false;

        #endregion

        #region Tab Index

        /// <summary>
        /// Positions of the side tabs, compared against SideTabSelectedIndex.
        /// </summary>
        public class SideTabIndex
        {
            public const int DepartmentTree = 0;
            public const int Search = 1;
        }

        #endregion

        #region Propeties Name

        /// <summary>
        /// Keys for AddError and RemoveError. They must equal the public property names so each
        /// error attaches to its bound field; InitializeError uses the same names as string
        /// literals.
        /// </summary>
        private class Properties
        {
            public const string DepartmentName = "SearchConditionDepartmentName";
            public const string LineNumber = "SearchConditionLineNumber";
            public const string SearchTermFromSelectedItem = "SearchTermFromSelectedItem";
            public const string SearchTermToSelectedItem = "SearchTermToSelectedItem";
        }

        #endregion

        /// <summary>
        /// The model is given the result limit, and it reports OutOfSearchCountLimit when a search goes past that
        /// limit.
        /// </summary>
        private readonly HomeMainModel _model = new HomeMainModel(Settings.Default.SearchResultMaximumOnSearchTab,
            CommonItemStateHolder.GetTranDB1ConnectionString());

        #region ctor

        /// <summary>
        /// The collections are created here because Search, InitializeSearchTab and
        /// SideTabSelectedChanged call Clear and Add on them instead of replacing them.
        /// </summary>
        public HomeMainViewModel()
        {
            _isNowSeaching = false;
            _isRequestCancelSearch = false;
            SearchResultItems = new System.Collections.ObjectModel.ObservableCollection<SearchResultItem>();
            SearchTermFrom = new System.Collections.ObjectModel.ObservableCollection<DateTime>();
            SearchTermTo = new System.Collections.ObjectModel.ObservableCollection<DateTime>();
        }

        #endregion

        #region public property

        /// <summary>
        /// 検索パネルの年月コンボの項目。E が表示（yyyy年MM月）、M が値（yyyyMM）で、今月から DefaultShowMonthCount か月を新しい順に並べる。
        /// </summary>
        public static System.Collections.IEnumerable YearMonthEnumerable
        {
            get
            {
                // Example: with DefaultShowMonthCount 3 and today in May, i = 0, 1, 2 give May,
                // April and March of the same year, newest first. A count of 0 gives an empty
                // list.
                return Enumerable.Range(0, Settings.Default.DefaultShowMonthCount)
                    .Select(i => DateTime.Today.AddMonths(-i))
                    .Select(d => new { E = d.ToString("yyyy年MM月"), M = d.ToString("yyyyMM") })
                    .ToList();
            }
        }

        /// <summary>
        /// InitializeDepartmentsTab replaces it as a whole with one root item, the tree built from
        /// AllLineDepartment. That item is null when the root has no record for the newest month.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OraganizationLineNumerItem> DepartmentTreeItems
        {
            get { return _departmentTreeItems; }
            set
            {
                if (Equals(_departmentTreeItems, value))
                    return;

                _departmentTreeItems = value;
                this.RaisePropertyChanged("DepartmentTreeItems");
            }
        }

        public object DisplayMonthSelectedItem
        {
            get { return _DisplayMonthSelectedItem; }
            set
            {
                if (_DisplayMonthSelectedItem == value)
                    return;

                _DisplayMonthSelectedItem = value;
                this.RaisePropertyChanged("DisplayMonthSelectedItem");
            }
        }

        /// <summary>
        /// April-based years from BuildAvailableYearMonthList, newest first.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<int> DisplayYearItems
        {
            get { return _displayYearItems; }
            set
            {
                if (Equals(_displayYearItems, value))
                    return;

                _displayYearItems = value;
                this.RaisePropertyChanged("DisplayYearItems");
            }
        }

        /// <summary>
        /// A real change raises the notification first and then runs SideTabSelectedChanged.
        /// Setting the same index again does nothing.
        /// </summary>
        public int SideTabSelectedIndex
        {
            get { return _sideTabSelectedIndex; }
            set
            {
                if (Equals(_sideTabSelectedIndex, value))
                    return;

                _sideTabSelectedIndex = value;
                this.RaisePropertyChanged("SideTabSelectedIndex");
                this.SideTabSelectedChanged();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DateTime> SearchTermFrom
        {
            get { return _searchTermFrom; }
            set
            {
                if (Equals(_searchTermFrom, value))
                    return;

                _searchTermFrom = value;
                this.RaisePropertyChanged("SearchTermFrom");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DateTime> SearchTermTo
        {
            get { return _searchTermTo; }
            set
            {
                if (Equals(_searchTermTo, value))
                    return;

                _searchTermTo = value;
                this.RaisePropertyChanged("SearchTermTo");
            }
        }

        /// <summary>
        /// Hidden when a search starts or the search tab is reset, and made Visible only at the end
        /// of a search that was not cancelled.
        /// </summary>
        public Visibility SearchResultListBoxVisibility
        {
            get { return _searchResultListBoxVisibility; }
            set
            {
                if (_searchResultListBoxVisibility == value)
                    return;

                _searchResultListBoxVisibility = value;
                RaisePropertyChanged("SearchResultListBoxVisibility");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SearchResultItem> SearchResultItems
        {
            get { return _searchResultItems; }
            set
            {
                if (Equals(_searchResultItems, value))
                    return;

                _searchResultItems = value;
                this.RaisePropertyChanged("SearchResultItems");
            }
        }

        public int SearchTermFromSelectedIndex
        {
            get { return _searchTermFromSelectedIndex; }
            set
            {
                if (_searchTermFromSelectedIndex == value)
                    return;

                _searchTermFromSelectedIndex = value;
                RaisePropertyChanged("SearchTermFromSelectedIndex");
            }
        }

        /// <summary>
        /// Compared with SearchTermToSelectedItem in HasErrorSearchCondition and passed as the
        /// lower bound to FillSearchResult.
        /// </summary>
        public DateTime SearchTermFromSelectedItem
        {
            get { return _searchTermFromSelectedItem; }
            set
            {
                if (_searchTermFromSelectedItem == value)
                    return;

                _searchTermFromSelectedItem = value;
                RaisePropertyChanged("SearchTermFromSelectedItem");
            }
        }

        public int SearchTermToSelectedIndex
        {
            get { return _searchTermToSelectedIndex; }
            set
            {
                if (_searchTermToSelectedIndex == value)
                    return;

                _searchTermToSelectedIndex = value;
                RaisePropertyChanged("SearchTermToSelectedIndex");
            }
        }

        public DateTime SearchTermToSelectedItem
        {
            get { return _searchTermToSelectedItem; }
            set
            {
                if (_searchTermToSelectedItem == value)
                    return;

                _searchTermToSelectedItem = value;
                RaisePropertyChanged("SearchTermToSelectedItem");
            }
        }

        public string SearchConditionDepartmentName
        {
            get { return _searchConditionDepartmentName; }
            set
            {
                if (_searchConditionDepartmentName == value)
                    return;

                _searchConditionDepartmentName = value;
                RaisePropertyChanged("SearchConditionDepartmentName");
                // Re-runs CanSearch on each edit, so the search button tracks whether either
                // condition field has text.
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        public string DepartmentNameErrorMessage
        {
            get
            {
                // Example: a stored "E0009 ..." reads back as "*E0009 ...". Null, empty or
                // whitespace reads back as an empty string, so the label shows nothing.
                return !string.IsNullOrWhiteSpace(_departmentNameErrorMessage)
                    ? string.Format("*{0}", _departmentNameErrorMessage)
                    : string.Empty;
            }
            set
            {
                if (_departmentNameErrorMessage == value)
                    return;

                _departmentNameErrorMessage = value;
                RaisePropertyChanged("DepartmentNameErrorMessage");
            }
        }

        /// <summary>
        /// Second search condition. CanSearch accepts either this field or the department name as
        /// non-blank.
        /// </summary>
        public string SearchConditionLineNumber
        {
            get { return _searchConditionLineNumber; }
            set
            {
                if (_searchConditionLineNumber == value)
                    return;

                _searchConditionLineNumber = value;
                RaisePropertyChanged("SearchConditionLineNumber");
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        public string LineNumberErrorMessage
        {
            get
            {
                // Same rule as DepartmentNameErrorMessage: the getter adds a leading "*" only to a
                // non-blank message.
                return !string.IsNullOrWhiteSpace(_lineNumberErrorMessage)
                    ? string.Format("*{0}", _lineNumberErrorMessage)
                    : string.Empty;
            }
            set
            {
                if (_lineNumberErrorMessage == value)
                    return;

                _lineNumberErrorMessage = value;
                RaisePropertyChanged("LineNumberErrorMessage");
            }
        }

        public string SearchTermErrorMessage
        {
            get
            {
                // Shows the E0009 reversed-term message with a leading "*", or an empty string.
                return !string.IsNullOrWhiteSpace(_searchTermErrorMessage)
                    ? string.Format("*{0}", _searchTermErrorMessage)
                    : string.Empty;
            }
            set
            {
                if (_searchTermErrorMessage == value)
                    return;

                _searchTermErrorMessage = value;
                RaisePropertyChanged("SearchTermErrorMessage");
            }
        }

        /// <summary>
        /// False during Initialize and during a running search, and SideTabSelectedChanged does
        /// nothing while it is false. The setter raises the notification even when the value does
        /// not change.
        /// </summary>
        public bool MainMenuIsEnabled
        {
            get
            {
                return _MainMenuIsEnabled;
            }
            set
            {
                _MainMenuIsEnabled = value;
                RaisePropertyChanged("MainMenuIsEnabled");
            }
        }

        /// <summary>
        /// False only while a search worker runs, from Search until its completion handler.
        /// </summary>
        public bool DepartmentTabIsEnabled
        {
            get
            {
                return _DepartmentTabIsEnabled;
            }
            set
            {
                _DepartmentTabIsEnabled = value;
                RaisePropertyChanged("DepartmentTabIsEnabled");
            }
        }

        #region SearchCommand
        /// <summary>
        /// Created on first use. The condition setters call RaiseCanExecuteChanged on it, so a
        /// setter may be what first creates it.
        /// </summary>
        public Livet.Commands.ViewModelCommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new Livet.Commands.ViewModelCommand(Search, CanSearch);
                }
                return _searchCommand;
            }
        }

        #endregion

        #region CancelSearchCommand

        public Livet.Commands.ViewModelCommand CancelSearchCommand
        {
            get
            {
                if (_cancelSearchCommand == null)
                {
                    _cancelSearchCommand = new Livet.Commands.ViewModelCommand(CancelSearch, CanCancelSearch);
                }
                return _cancelSearchCommand;
            }
        }

        /// <summary>
        /// True only while a search runs and no cancel has been asked for yet, so the cancel button
        /// turns grey after one press.
        /// </summary>
        public bool CanCancelSearch()
        {
            return _isNowSeaching && !_isRequestCancelSearch;
        }

        public void CancelSearch()
        {
            Logger.Event(GetType());

            // The flag is set and the command refreshed before the worker is checked. CancelAsync
            // only asks the worker to stop; the result arrives in searchWorker_RunWorkerCompleted.
            _isRequestCancelSearch = true;
            CancelSearchCommand.RaiseCanExecuteChanged();

            if (searchWorker == null)
            {
                return;
            }
            searchWorker.CancelAsync();
        }

        #endregion

        #endregion

        #region Command Execute Methods

        #region Search

        /// <summary>
        /// False while a search runs or when both condition fields are blank. The full checks run
        /// later, in HasErrorSearchCondition, from Search.
        /// </summary>
        public bool CanSearch()
        {
            if (_isNowSeaching)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(SearchConditionDepartmentName) &&
                string.IsNullOrWhiteSpace(SearchConditionLineNumber))
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// The checks run in this order: E0007, E0052/E0053, E0010, E0011/E0012, E0009. Each
        /// failure adds an error keyed to its property and overwrites the visible message, so the
        /// last failing check for a field is the one shown. Example: a department name "A*B%" fails
        /// E0010 and then E0011. Both errors stay recorded, but the label shows E0011.
        /// </summary>
        private bool HasErrorSearchCondition()
        {
            var searchConditionHasError = false;
            // Messages are cleared first, so a field that passes every check ends up with no
            // message.
            DepartmentNameErrorMessage = string.Empty;
            LineNumberErrorMessage = string.Empty;
            SearchTermErrorMessage = string.Empty;

            #region check SearchCondition

            if (string.IsNullOrWhiteSpace(SearchConditionDepartmentName) &&
                string.IsNullOrWhiteSpace(SearchConditionLineNumber))
            {
                this.AddError(Properties.DepartmentName, "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");
                this.AddError(Properties.LineNumber, "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");
                DepartmentNameErrorMessage = "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。";
                LineNumberErrorMessage = "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。";

                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.DepartmentName, "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");
                this.RemoveError(Properties.LineNumber, "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");
            }

            // Fails when HasSurrogate returns true or IsShiftJisCharacters returns false for the
            // text.
            if (SearchConditionDepartmentName.HasSurrogate() || !SearchConditionDepartmentName.IsShiftJisCharacters())
            {
                this.AddError(Properties.DepartmentName, "(E0052)部課名に使用できない文字が指定されています。");
                DepartmentNameErrorMessage = "(E0052)部課名に使用できない文字が指定されています。";
                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.DepartmentName, "(E0052)部課名に使用できない文字が指定されています。");
            }
            if (SearchConditionLineNumber.HasSurrogate() || !SearchConditionLineNumber.IsShiftJisCharacters())
            {
                this.AddError(Properties.LineNumber, "(E0053)回線番号に使用できない文字が指定されています。");
                LineNumberErrorMessage = "(E0053)回線番号に使用できない文字が指定されています。";
                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.LineNumber, "(E0053)回線番号に使用できない文字が指定されています。");
            }

            if (this.HasWildcardSyntaxError(SearchConditionDepartmentName))
            {
                this.AddError(Properties.DepartmentName, "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");
                DepartmentNameErrorMessage = "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。";

                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.DepartmentName, "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");
            }
            if (this.HasWildcardSyntaxError(SearchConditionLineNumber))
            {
                this.AddError(Properties.LineNumber, "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");
                LineNumberErrorMessage = "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。";

                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.LineNumber, "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");
            }

            if (this.HasBannedWord(SearchConditionDepartmentName))
            {
                this.AddError(Properties.DepartmentName, "(E0011)部課名の検索に次の文字は使用できません。\n'\"%");
                DepartmentNameErrorMessage = "(E0011)部課名の検索に次の文字は使用できません。\n'\"%";

                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.DepartmentName, "(E0011)部課名の検索に次の文字は使用できません。\n'\"%");
            }

            if (this.HasBannedWord(SearchConditionLineNumber))
            {
                this.AddError(Properties.LineNumber, "(E0012)回線番号の検索に次の文字は使用できません。\n'\"%");
                LineNumberErrorMessage = "(E0012)回線番号の検索に次の文字は使用できません。\n'\"%";

                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.LineNumber, "(E0012)回線番号の検索に次の文字は使用できません。\n'\"%");
            }
            #endregion

            #region check Terms

            // Equal months pass; only a From later than To fails. The error is added to both combo
            // properties so both controls show it.
            if (SearchTermFromSelectedItem > SearchTermToSelectedItem)
            {
                this.AddError(Properties.SearchTermFromSelectedItem, "(E0009)期間のFROMとTOが逆に指定されています。");
                this.AddError(Properties.SearchTermToSelectedItem, "(E0009)期間のFROMとTOが逆に指定されています。");
                SearchTermErrorMessage = "(E0009)期間のFROMとTOが逆に指定されています。";
                searchConditionHasError = true;
            }
            else
            {
                this.RemoveError(Properties.SearchTermFromSelectedItem, "(E0009)期間のFROMとTOが逆に指定されています。");
                this.RemoveError(Properties.SearchTermToSelectedItem, "(E0009)期間のFROMとTOが逆に指定されています。");
            }
            
            #endregion

            // True if any check failed. Search then shows E0005 and starts no worker.
            return searchConditionHasError;
        }

        /// <summary>
        /// True when any character of the text is in forbiddenCharacter. Example: "A'B" gives true;
        /// null or empty gives false.
        /// </summary>
        private bool HasBannedWord(string searchConditionText)
        {
            if (string.IsNullOrEmpty(searchConditionText))
            {
                return false;
            }

            if (searchConditionText.ToCharArray().Any(c => forbiddenCharacter.ToCharArray().Any(f => f == c)))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Allows at most one '*', and only as the first or last character. Examples: "*AB" and
        /// "AB*" pass, "*AB*" fails on the count, and "A*B" fails on position. Null or empty
        /// passes.
        /// </summary>
        private bool HasWildcardSyntaxError(string wildcardText)
        {
            if (string.IsNullOrEmpty(wildcardText))
            {
                return false;
            }

            if (wildcardText.ToCharArray().Count(c => c == '*') > 1)
            {
                return true;
            }

            var firstIndex = wildcardText.IndexOf('*');
            // With exactly one '*', index 0 is the leading case and Length - 1 is the trailing
            // case. Any other index is in the middle, for example 1 in "A*B" where the last index
            // is 2.
            if (firstIndex > 0 && firstIndex != wildcardText.Length - 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the conditions on the UI thread. If they pass, it disables the menu and
        /// department tab, marks the search as running, and starts a new worker that calls
        /// FillSearchResult. The results are applied in searchWorker_RunWorkerCompleted.
        /// </summary>
        public void Search()
        {
            Logger.Event(GetType());
            _isRequestCancelSearch = false;
            // The old results are cleared before checking, so a rejected condition also leaves the
            // list empty and hidden.
            SearchResultItems.Clear();
            SearchResultListBoxVisibility = Visibility.Hidden;

            if (HasErrorSearchCondition())
            {
                BMTMessageBox.Error("(E0005)検索条件の指定に誤りがあります。");
            }
            else
            {
                MainMenuIsEnabled = false;
                DepartmentTabIsEnabled = false;

                this._isNowSeaching = true;
                SearchCommand.RaiseCanExecuteChanged();
                CancelSearchCommand.RaiseCanExecuteChanged();

                // A new worker is made for each search. WorkerSupportsCancellation must be true,
                // or CancelAsync throws InvalidOperationException.
                searchWorker = new BackgroundWorker();

                // DoWork runs off the UI thread and reads the four condition properties there. It
                // passes the worker itself to the model, and its return value is the
                // SearchResultStatus that the completion handler casts.
                searchWorker.DoWork += (sender, args) =>
                {
                    var worker = (BackgroundWorker)sender;
                    args.Result = _model.FillSearchResult(worker, SearchConditionDepartmentName,
                    SearchConditionLineNumber, SearchTermFromSelectedItem, SearchTermToSelectedItem);
                };
                searchWorker.WorkerSupportsCancellation = true;
                searchWorker.RunWorkerCompleted += this.searchWorker_RunWorkerCompleted;

                // RunWorkerCompleted is raised through the synchronization context in effect at
                // RunWorkerAsync. When started from the UI thread, the handler can therefore
                // update bound collections.
                searchWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Handles the end of a search. A cancelled run re-enables the tab and menu; a Fault shows
        /// E0002 and resets state. Otherwise it may warn about the limit or about no data, copies
        /// the model's rows into SearchResultItems, clears both flags and shows the list.
        /// </summary>
        private void searchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unhooking and nulling means each search's handler runs once, and later cancel
            // presses find no worker.
            this.searchWorker.RunWorkerCompleted -= this.searchWorker_RunWorkerCompleted;
            this.searchWorker = null;

            // Result is read only after this check, because RunWorkerCompletedEventArgs.Result
            // throws when Cancelled is true. This path only re-enables the tab and menu.
            if (e.Cancelled)
            {
                DepartmentTabIsEnabled = true;
                MainMenuIsEnabled = true;
                return;
            }

            var result = (HomeMainModel.SearchResultStatus)e.Result;

            // The Fault path also hides the main window's progress display before returning
            // without showing any results.
            if (result == HomeMainModel.SearchResultStatus.Fault)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                _isNowSeaching = false;
                DepartmentTabIsEnabled = true;
                MainMenuIsEnabled = true;
                SearchCommand.RaiseCanExecuteChanged();
                MainWindow.ShowProgress(false);
                return;
            }

            // After the warning with the configured maximum, the code falls through, so the rows
            // the model kept are still listed.
            if (result == HomeMainModel.SearchResultStatus.OutOfSearchCountLimit)
            {
                BMTMessageBox.Exclamentation("(W0020)検索結果が{0}件を超過しました。\n条件を変更し再検索してください。", Settings.Default.SearchResultMaximumOnSearchTab);
            }

            // W0002 is skipped when a cancel was asked for but the worker ended without Cancelled
            // set. A late cancel therefore does not report "no data".
            if (!_model.SearchResult.Any() && !_isRequestCancelSearch)
            {
                BMTMessageBox.Exclamentation("(W0002)検索条件に該当するデータはありません。");
            }

            // Rows are added one by one to the existing collection, so the list bound to
            // SearchResultItems keeps the same instance.
            _model.SearchResult.ForEach(sr =>
            {
                SearchResultItems.Add(sr);
            });


            _isNowSeaching = false;
            SearchCommand.RaiseCanExecuteChanged();

            _isRequestCancelSearch = false;
            CancelSearchCommand.RaiseCanExecuteChanged();

            SearchResultListBoxVisibility = Visibility.Visible;

            DepartmentTabIsEnabled = true;
            MainMenuIsEnabled = true;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Must run before either tab can be used. The main menu stays disabled until
        /// initializeWorker_RunWorkerCompleted finishes.
        /// </summary>
        public void Initialize()
        {
            Logger.Event(GetType());
            MainMenuIsEnabled = false;

            var bgWorker = new BackgroundWorker();
            bgWorker.DoWork += (sender, args) =>
            {
                // The result must be a bool, because the completion handler casts it; false means
                // loading failed.
                args.Result = _model.FillRecentDepartmentInfo();
            };

            bgWorker.RunWorkerCompleted += initializeWorker_RunWorkerCompleted;

            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets both the newest and current year-month in CommonItemStateHolder to the model's
        /// newest month, selects the recent display range, and builds the tree from the
        /// AllLineDepartment root.
        /// </summary>
        private void InitializeDepartmentsTab()
        {
            CommonItemStateHolder.NewestYearMonth = _model.NewestYearMonth;
            CommonItemStateHolder.CurrentYearMonth = _model.NewestYearMonth;

            CommonItemStateHolder.SetDisplayRange(DisplayRange.RecentRange);

            DepartmentTreeItems = new System.Collections.ObjectModel.ObservableCollection<OraganizationLineNumerItem>
            {
                BuildDepartmentTree(Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment)
            };
        }

        private void InitializeError()
        {
            DepartmentNameErrorMessage = string.Empty;
            LineNumberErrorMessage = string.Empty;
            SearchTermErrorMessage = string.Empty;

            this.RemoveError("SearchConditionDepartmentName", "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");
            this.RemoveError("SearchConditionLineNumber", "(E0007)部課名または回線番号いずれかの項目へ入力が必要です。");

            this.RemoveError("SearchConditionDepartmentName", "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");
            this.RemoveError("SearchConditionLineNumber", "(E0010)「*」は文字の先頭または最後に１度だけ使用可能です。");

            this.RemoveError("SearchConditionDepartmentName", "(E0011)部課名の検索に次の文字は使用できません。\n'\"%");
            this.RemoveError("SearchConditionLineNumber", "(E0012)回線番号の検索に次の文字は使用できません。\n'\"%");

            this.RemoveError("SearchTermFromSelectedItem", "(E0009)期間のFROMとTOが逆に指定されています。");
            this.RemoveError("SearchTermToSelectedItem", "(E0009)期間のFROMとTOが逆に指定されています。");
        }

        /// <summary>
        /// Fills both month combos from the model's months, sorted oldest first. With none, both
        /// are empty and unselected; with one, both hold that month at index 0. With several, From
        /// selects the oldest and To the newest. Example: months Jan, Feb, Mar give From = Jan and
        /// To = Mar.
        /// </summary>
        private void InitializeSearchTab()
        {
            SearchResultListBoxVisibility = Visibility.Hidden;
            SearchResultItems.Clear();

            if (_model.YearMonthList == null || !_model.YearMonthList.Any())
            {
                SearchTermFrom.Clear();
                SearchTermTo.Clear();
                SearchTermFromSelectedIndex = SearchComboBoxSelectionUndefine;
                SearchTermToSelectedIndex = SearchComboBoxSelectionUndefine;
            }
            else if (_model.YearMonthList.Count == 1)
            {
                SearchTermFrom.Clear();
                SearchTermTo.Clear();
                var yearMonth = _model.YearMonthList.FirstOrDefault();
                SearchTermFrom.Add(yearMonth);
                SearchTermTo.Add(yearMonth);
                SearchTermFromSelectedIndex = SearchComboBoxSelectionTop;
                SearchTermToSelectedIndex = SearchComboBoxSelectionTop;
            }
            else
            {
                SearchTermFrom.Clear();
                SearchTermTo.Clear();

                _model.YearMonthList.OrderBy(ym => ym).ToList().ForEach(ym => SearchTermFrom.Add(ym));
                _model.YearMonthList.OrderBy(ym => ym).ToList().ForEach(ym => SearchTermTo.Add(ym));

                SearchTermFromSelectedIndex = SearchComboBoxSelectionTop;
                // Count - 1 is the newest month, because both lists are sorted in ascending order.
                SearchTermToSelectedIndex = SearchTermTo.Count - 1;
            }

            // Clears validation left over from an earlier search, so a reset tab shows no error
            // marks.
            InitializeError();
        }

        /// <summary>
        /// On failure it shows E0002, switches content to NotAvailable, re-enables the menu and
        /// hides progress. On success it fills shared state, the year list, the tree and the search
        /// tab, switches content to ByDepartment, and re-enables the menu last.
        /// </summary>
        private void initializeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool) e.Result)
            {
                BMTMessageBox.Error("(E0002)データベースの処理中にエラーが発生しました。");
                CommonItemStateHolder.SetContentMode(null, ContentType.NotAvailable);
                HomeMain.SwitchContentByCurrentContentType();

                MainMenuIsEnabled = true;
                MainWindow.ShowProgress(false);
                return;
            }

            CommonItemStateHolder.CurrentYearMonth = _model.NewestYearMonth;
            CommonItemStateHolder.SetDisplayRange(DisplayRange.RecentRange);

            // MainMenuIsEnabled is still false here, so SideTabSelectedChanged returns early. The
            // search tab is reset directly by InitializeSearchTab below.
            SideTabSelectedIndex = SideTabIndex.DepartmentTree;

            BuildAvailableYearMonthList();

            this.InitializeDepartmentsTab();
            this.InitializeSearchTab();

            CommonItemStateHolder.SetContentMode(null, ContentType.ByDepartment);
            HomeMain.SwitchContentByCurrentContentType();

            MainMenuIsEnabled = true;
        }

        /// <summary>
        /// Maps each month to the year that begins in April. Months 1 to 3 belong to the previous
        /// year: March of year Y gives Y - 1, and April of Y gives Y. The years are then
        /// de-duplicated and sorted newest first.
        /// </summary>
        private void BuildAvailableYearMonthList()
        {
            var years =
                _model.YearMonthList.Select(ym => ym.Month >= 4 ? ym.Year : ym.Year - 1).Distinct();

            DisplayYearItems = new System.Collections.ObjectModel.ObservableCollection<int>(years.OrderByDescending(y => y).ToList());
        }

        /// <summary>
        /// Recursive. It builds a node for the department with this code in the newest month, then
        /// its child departments, then its line numbers as leaves. It returns null when no such
        /// department record exists.
        /// </summary>
        private OraganizationLineNumerItem BuildDepartmentTree(string departmentCode)
        {
            var department = _model.DepartmentItems.FirstOrDefault(di => di.部課コード == departmentCode && di.年月 == _model.NewestYearMonth);

            if (department == null)
            {
                return null;
            }

            var departmentNode = new OraganizationLineNumerItem()
            {
                Header = department.部課名,
                DepartmentCode = department.部課コード,
                LineNumber = string.Empty
            };

            // Child links are those whose parent code is this department in the newest month,
            // ordered by display order and then by parent level.
            var departmentLinkInfos = _model.DepartmentLinkItems.Where(dl => dl.上位部課コード == departmentCode && dl.年月 == _model.NewestYearMonth)
                .OrderBy(dl => dl.表示順).ThenBy(dl => dl.上位部課レベル);

            OraganizationLineNumerItem itemRepresentativeDepartment = null;
            foreach (部課情報リンクＦ l in departmentLinkInfos)
            {
                if (departmentNode.Children == null)
                {
                    departmentNode.Children = new System.Collections.ObjectModel.ObservableCollection<OraganizationLineNumerItem>();
                }

                // The UndefineDepartment child is kept aside and added after the loop, so it
                // follows all other department children.
                if (l.部課コード == Constants.CommonConst.ReservedDepartmentCode.UndefineDepartment)
                {

                    itemRepresentativeDepartment = BuildDepartmentTree(l.部課コード);
                }
                else
                {
                    departmentNode.Children.Add(BuildDepartmentTree(l.部課コード));
                }
            }

            if (itemRepresentativeDepartment != null)
            {
                departmentNode.Children.Add(itemRepresentativeDepartment);
            }

            // Line-number leaves come after all department children and are matched by department
            // code only. Each leaf has its number as Header and LineNumber and an empty
            // DepartmentCode, which sets it apart from department nodes.
            var numberInfos = _model.DepartmentLineLinkInfos.Where(dl => dl.部課コード == departmentCode)
                     .Select(dl => new OraganizationLineNumerItem()
                     {
                         Header = dl.電話番号,
                         LineNumber = dl.電話番号,
                         DepartmentCode = string.Empty
                     }).ToList();

            if (numberInfos.Any())
            {
                if (departmentNode.Children == null)
                {
                    // With no department children, the Children list is created straight from the
                    // leaves.
                    departmentNode.Children = new System.Collections.ObjectModel.ObservableCollection<OraganizationLineNumerItem>(numberInfos);
                }
                else
                {
                    numberInfos.ForEach(i => departmentNode.Children.Add(i));
                }
            }

            return departmentNode;
        }
        #endregion

        #endregion

        #region Side Tab Control
        /// <summary>
        /// Acts only when the main menu is enabled and the method is not already running. Only a
        /// switch to the department tree resets the search tab; a switch to the search tab changes
        /// nothing here.
        /// </summary>
        public void SideTabSelectedChanged()
        {
            if (!MainMenuIsEnabled)
            {
                return;
            }

            if (isSearchTabInitializing)
            {
                return;
            }
            
            isSearchTabInitializing = true;

            if (SideTabSelectedIndex == SideTabIndex.DepartmentTree)
            {
                InitializeSearchTab();
                SearchResultListBoxVisibility = Visibility.Hidden;
                // Clearing the condition text also raises CanExecuteChanged on SearchCommand
                // through the setters, which disables Search until the user types again.
                SearchConditionDepartmentName = string.Empty;
                SearchConditionLineNumber = string.Empty;
                SearchResultItems.Clear();
            }

            isSearchTabInitializing = false;
        }

        #endregion
    }
}
