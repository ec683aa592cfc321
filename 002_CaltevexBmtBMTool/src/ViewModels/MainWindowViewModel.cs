/*
 * Livet view model for the main window; its Initialize is empty.
 */
using Livet;

namespace Caltevex.Bmt.BMTool.ViewModels
{
	public class MainWindowViewModel : ViewModel
	{
		public void Initialize()
		{
		}
	}
}
