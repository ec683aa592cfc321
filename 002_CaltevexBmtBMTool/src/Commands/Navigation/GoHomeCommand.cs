/*
 * Resets the shared display state to the newest month, the department view of the reserved
 * all-line department and the recent range, then hands off to a shared navigation command for the
 * home page.
 */
using System;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Models;
using Caltevex.Bmt.BMTool.Utility;


namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    public class GoHomeCommand : ICommand
    {
        private static readonly BMTNavigationCommand _GoHomeCommand =
            new BMTNavigationCommand(Constants.NavigationUrls.Home.HomeMain);

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            Logger.Event(GetType());

            Logger.TraceBeginMethod(GetType());

            // Runs before the delegated Execute, so the state is reset even when that command's
            // IsNavigateAvailable check skips the navigation.
            CommonItemStateHolder.SwitchTarget(
                CommonItemStateHolder.NewestYearMonth,
                ContentType.ByDepartment,
                Constants.CommonConst.ReservedDepartmentCode.AllLineDepartment,
                DisplayRange.RecentRange);

            _GoHomeCommand.Execute(parameter);

            Logger.TraceEndMethod(GetType());
        }
    }
}
