/*
 * User control that DepartmentsDragDropMover places on the drag canvas to mark where a dragged
 * department will drop.
 */
using System.Windows.Controls;

namespace Caltevex.Bmt.BMTool.Views.Setting
{
    /// <summary>
    /// DropMark.xaml の相互作用ロジック
    /// </summary>
    public partial class DropMark : UserControl
    {
        public DropMark()
        {
            InitializeComponent();
        }
    }
}
