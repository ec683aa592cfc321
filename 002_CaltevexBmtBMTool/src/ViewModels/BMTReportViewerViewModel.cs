/*
 * Empty Livet view model: its constructor and Initialize do nothing, and it holds no state.
 */
using Livet;
using Caltevex.Bmt.BMTool.Models;

namespace Caltevex.Bmt.BMTool.ViewModels
{
    public class BMTReportViewerViewModel : ViewModel
    {
        public void Initialize()
        {
        }

        public BMTReportViewerViewModel()
        {
        }
    }
}
