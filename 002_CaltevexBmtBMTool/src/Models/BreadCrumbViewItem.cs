/*
 * Describes one breadcrumb entry: a label, a navigation value, whether it is the page now shown,
 * and an optional department code or line number for the report header. The computed Visibility
 * and Foreground properties derive the entry's look from that data, and the two constructors
 * decide which code is kept.
 */
using System.Windows;
using System.Windows.Media;
using Livet;
using Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity;


namespace Caltevex.Bmt.BMTool.Models
{
    /// <summary>
    /// パンくずリストに表示されるページ情報
    /// </summary>
    public class BreadCrumbViewItem : NotificationObject
    {
        /// <summary>
        /// パンくずリストに表示される名前
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// 階層を表す記号の表示フラグ
        /// </summary>
        public Visibility HierarchySignVisibility
        {
            // Visible for any department code other than the reserved all-line code, and Hidden
            // for that code.
            get { return DepartmentCode != Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// パンくずリストの表示するページ情報
        /// </summary>
        public string ViewUrl { get; set; }
 
        /// <summary>
        /// パンくずリストに表示するページが現在表示しているページかどうか
        /// </summary>
        public bool IsCurrentView { get; set; }

        /// <summary>
        /// 帳票に表示する部課コード
        /// </summary>
        public string DepartmentCode { get; private set; }

        /// <summary>
        /// 帳票に表示する回線番号
        /// </summary>
        public string LineNumber { get; private set; }

        /// <summary>
        /// テキストの色
        /// </summary>
        public SolidColorBrush Foreground
        {
            get
            {
                // A new brush is created on each read: blue for entries other than the current
                // page, black for the current one.
                return !IsCurrentView ? new SolidColorBrush(Colors.Blue) : new SolidColorBrush(Colors.Black);
            }
        }


        /// <summary>
        /// BreadCrumbViewItemのメソッドの初期化を行います。
        /// </summary>
        /// <param name="viewName">パンくずリストに表示する文字列</param>
        /// <param name="viewUrl">ナビゲーション時に使用する文字列</param>
        /// <param name="isCurrentView">表示しているページかのフラグ</param>

        public BreadCrumbViewItem(string viewName, string viewUrl, bool isCurrentView)
        {
            this.ViewName = viewName;
            this.ViewUrl = viewUrl;
            this.IsCurrentView = isCurrentView;
            
            // 初期は帳票上部には何も表示しないものとして設定する。
            this.DepartmentCode = string.Empty;
            this.LineNumber = string.Empty;
        }

        /// <summary>
        /// ViewUrl is set to the code itself, not to a page path.
        /// </summary>
        public BreadCrumbViewItem(string viewName, ItemType itemType, string code, bool isCurrentView)
        {
            this.ViewName = viewName;
            this.ViewUrl = code;
            this.IsCurrentView = isCurrentView;

            // For Total and OtherDepartmentOrOtherLineNumber neither branch runs, so
            // DepartmentCode and LineNumber stay null rather than empty.
            if (itemType == ItemType.Department)
            {
                this.DepartmentCode = code;
                this.LineNumber = string.Empty;
            }
            else if (itemType == ItemType.LineNumber)
            {
                this.DepartmentCode = string.Empty;
                this.LineNumber = code;
            }
        }
    }
}
