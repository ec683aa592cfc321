// Stand-in for Livet.Commands.Command and Livet.Commands.ViewModelCommand (members BMTool calls).
using System;
using System.Windows.Input;

namespace Livet.Commands
{
    public abstract class Command
    {
    }

    public sealed class ViewModelCommand : Command, ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public ViewModelCommand(Action execute) : this(execute, null)
        {
        }

        public ViewModelCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute => _canExecute == null || _canExecute();

        public void Execute()
        {
            if (CanExecute) _execute();
        }

        bool ICommand.CanExecute(object parameter) => CanExecute;

        void ICommand.Execute(object parameter) => Execute();

        public void RaiseCanExecuteChanged()
        {
            // DataImportViewModel raises it from its worker thread; the buttons listen on the UI thread.
            var dispatcher = DispatcherHelper.UIDispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action(RaiseCanExecuteChanged));
                return;
            }
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
