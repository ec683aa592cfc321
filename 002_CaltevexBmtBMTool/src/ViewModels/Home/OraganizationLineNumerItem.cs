/*
 * Node of a bindable tree of organization lines, each with a header, line number, department code
 * and child nodes. A node whose department code is the reserved all-lines code starts out
 * expanded.
 */
using System.Collections.ObjectModel;

namespace Caltevex.Bmt.BMTool.ViewModels.Home
{
    public class OraganizationLineNumerItem : Livet.ViewModel
    {
        private string _Header;
        public string Header
        {
            get { return _Header; }
            set
            {
                if (_Header == value) { return; }
                _Header = value;
                RaisePropertyChanged("Header");
            }
        }
        private string _LineNumber;
        public string LineNumber
        {
            get { return _LineNumber; }
            set
            {
                if (_LineNumber == value) { return; }
                _LineNumber = value;
                RaisePropertyChanged("LineNumber");
            }
        }
        private string _DepartmentCode = string.Empty;
        public string DepartmentCode
        {
            get { return _DepartmentCode; }
            set
            {
                if (_DepartmentCode == value) { return; }
                _DepartmentCode = value;
                // Writes the backing field directly, so no IsExpanded change notification is
                // raised here. Any other code sets it to false. Because the initial value is
                // empty, assigning an empty code is skipped and leaves the flag untouched.
                _IsExpanded = _DepartmentCode == Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment;
                RaisePropertyChanged("DepartmentCode");
            }
        }
        /// <summary>
        /// Null until assigned; nodes with no children can keep it null.
        /// </summary>
        private ObservableCollection<OraganizationLineNumerItem> _children;

        public ObservableCollection<OraganizationLineNumerItem> Children
        {
            get { return _children; }
            set
            {
                if (_children == value)
                    return;
                _children = value;
                RaisePropertyChanged("Children");
            }
        }

        private bool _IsExpanded;

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (_IsExpanded == value) { return; }
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
    }
}
