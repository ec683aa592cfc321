/*
 * Starts a help program that sits next to the running executable, passing an optional string
 * argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Caltevex.Bmt.BMTool.Properties;
using Caltevex.Bmt.BMTool.Utility;

namespace Caltevex.Bmt.BMTool.Commands.Navigation
{
    public class HelpCommand : ICommand
    {
        private readonly string _helpExecutionFile;

        public HelpCommand()
        {
            var exeFileName = Environment.GetCommandLineArgs().FirstOrDefault();
            // The first command-line argument is the path of the running program, so the help
            // executable is looked up in the same folder.
            _helpExecutionFile = Path.Combine(Path.GetDirectoryName(exeFileName), "BMTHelp.exe");
        }

        public bool CanExecute(object parameter)
        {
            // The file is checked on every query, so the result follows whether the file is
            // present at that moment.
            return File.Exists(_helpExecutionFile);
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            Logger.Event(GetType());
            
            Logger.TraceBeginMethod(GetType(), parameter);
            
            var paramText = string.Empty;
            // Any non-string parameter, including null, starts the help program with no arguments.
            if (parameter is string)
            {
                paramText = parameter.ToString();
            }

            Process.Start(_helpExecutionFile, paramText);

            Logger.TraceEndMethod(GetType());
        }
    }
}
