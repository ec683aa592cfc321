/*
 * Static logging front end over two TraceSources, one for the trace log and one for the error log,
 * whose listeners come from the application configuration under the names in CommonConst.
 * InitializeLogger must run first: it records the tool type and points each source's first
 * FileLogTraceListener at the given path. Error, Warning and Information write tab-separated lines
 * to the error source. TraceBeginMethod, TraceEndMethod, Event and Message write to the trace
 * source under a lock on it. The writing methods return silently before initialization, while
 * SetLogSwitch and FlushAllLogFiles throw NullReferenceException then.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.VisualBasic.Logging;
using Caltevex.Bmt.BMTool.Constants;

namespace Caltevex.Bmt.BMTool.Utility
{
    public class Logger
    {
        private static TraceSource traceLogSource;

        private static TraceSource errorLogSource;

        private static BMToolType currentToolType;

        /// <summary>
        /// This tool label goes into every line except Message lines; a tool type outside the four
        /// listed values throws ArgumentOutOfRangeException.
        /// </summary>
        private static string ToolName
        {
            get
            {
                switch (currentToolType)
                {
                    case BMToolType.BMTool:
                        return "BMTool";
                    case BMToolType.BMTHelp:
                        return "BMTHelp";
                    case BMToolType.BMTRestore:
                        return "BMTRestore";
                    case BMToolType.UndefinedType:
                        return "未定義";
                    default:
                        throw new ArgumentOutOfRangeException("BMToolTypeの指定が不正です。");
                }
            }
        }

        /// <summary>
        /// ロガークラスの初期化処理。
        /// 最初に必ず呼ぶ。
        /// </summary>
        public static void InitializeLogger(BMToolType logToolType, string traceLogPath, string errorLogPath)
        {
            currentToolType = logToolType;

            // TraceSourceの作成。
            traceLogSource = new TraceSource(CommonConst.TraceSourceTraceLogName);
            errorLogSource = new TraceSource(CommonConst.TraceSourceErrorLogName);

            // エラーログのパスをアプリケーションごとに動的に変更する。
            foreach (object listener in errorLogSource.Listeners)
            {
                if (listener is FileLogTraceListener)
                {
                    ((FileLogTraceListener)listener).CustomLocation = errorLogPath;
                    break;
                }
            }

            // トレースログのパスをアプリケーションごとに動的に変更する。
            foreach (object listener in traceLogSource.Listeners)
            {
                if (listener is FileLogTraceListener)
                {
                    ((FileLogTraceListener)listener).CustomLocation = traceLogPath;
                    break;
                }
            }
        }

        /// <summary>
        /// ログ出力レベルを設定する。
        /// </summary>
        public static void SetLogSwitch(bool isLogging)
        {
            if (isLogging)
            {
                // At Information level, Start, Stop and Verbose events are filtered out, so
                // TraceBeginMethod, TraceEndMethod and Event lines appear only when logging is on,
                // while Message lines always pass. The error source's level is left as configured.
                traceLogSource.Switch.Level = SourceLevels.All;
            }
            else
            {
                traceLogSource.Switch.Level = SourceLevels.Information;
            }
        }

        /// <summary>
        /// エラーログを出力する。
        /// </summary>
        public static void Error(string format, params object[] args)
        {
            if (errorLogSource is null)
            {
                return;
            }

            // Formatting first and passing the result as an argument stops TraceEvent from reading
            // braces in the message as placeholders. Each line is tool name, timestamp and
            // message, separated by tabs.
            string message = string.Format(format, args);
            errorLogSource.TraceEvent(TraceEventType.Error, CommonConst.LogId.ERROR, "{0}\t{1}\t{2}", ToolName, DateTime.Now, message);
        }

        /// <summary>
        /// ワーニングログを出力する。
        /// </summary>
        public static void Warning(string format, params object[] args)
        {
            if (errorLogSource is null)
            {
                return;
            }

            string message = string.Format(format, args);
            errorLogSource.TraceEvent(TraceEventType.Warning, CommonConst.LogId.WARNING, "{0}\t{1}\t{2}", ToolName, DateTime.Now, message);
        }

        /// <summary>
        /// インフォメーションログを出力する。
        /// </summary>
        public static void Information(string format, params object[] args)
        {
            if (errorLogSource is null)
            {
                return;
            }

            string message = string.Format(format, args);
            // Information lines go to the error log, not the trace log, and are echoed to the
            // console.
            errorLogSource.TraceEvent(TraceEventType.Information, CommonConst.LogId.INFORMATION, "{0}\t{1}\t{2}", ToolName, DateTime.Now, message);
            // console.outにも送る。
            Console.WriteLine("{0}\t{1}\t{2}", ToolName, DateTime.Now, message);
        }

        /// <summary>
        /// パブリックメソッドの開始情報をトレースログに出力する。
        /// </summary>
        public static void TraceBeginMethod(Type className, params object[] args)
        {
            if (traceLogSource is null)
            {
                return;
            }

            // Serializes writes to the trace source across threads.
            lock (traceLogSource)
            {
                // Skipping one frame makes frame 0 the caller, so the logged name is the method
                // that called TraceBeginMethod.
                var currentMethodName = new StackTrace(1, false).GetFrame(0).GetMethod();

                var message = new StringBuilder();
                message.AppendFormat("{0}\t", DateTime.Now);
                message.AppendFormat("{0}\t", ToolName);
                message.AppendFormat("{0}\t", className);
                message.AppendFormat("{0}\t", currentMethodName.Name);
                message.Append("メソッド開始しました。\t");
                // Each argument is logged by ToString, with null shown as (null) and an empty
                // result as (Empty), so the position of every argument stays visible.
                foreach (var argValue in args)
                {
                    var arg = argValue == null ? "(null)" : argValue.ToString();
                    message.AppendFormat("{0}\t", string.IsNullOrEmpty(arg) ? "(Empty)" : arg);
                }

                traceLogSource.TraceEvent(TraceEventType.Start, CommonConst.LogId.PUBLIC_METHOD_ENTER, message.ToString());
            }
        }

        /// <summary>
        /// パブリックメソッドの終了情報をトレースログに出力する。
        /// </summary>
        public static void TraceEndMethod(Type className)
        {
            if (traceLogSource is null)
            {
                return;
            }

            lock (traceLogSource)
            {
                // Uses the same caller lookup as TraceBeginMethod; the Stop event with ID 1 pairs
                // with the Start entry written on method entry.
                var currentMethodName = new StackTrace(1, false).GetFrame(0).GetMethod();

                var message = new StringBuilder();
                message.AppendFormat("{0}\t", DateTime.Now);
                message.AppendFormat("{0}\t", ToolName);
                message.AppendFormat("{0}\t", className);
                message.AppendFormat("{0}\t", currentMethodName.Name);
                message.Append("メソッド終了しました。");
                traceLogSource.TraceEvent(TraceEventType.Stop, CommonConst.LogId.PUBLIC_METHOD_EXIT, message.ToString());
            }
        }

        /// <summary>
        /// イベント情報をトレースログを出力する。
        /// </summary>
        public static void Event(Type className)
        {
            if (traceLogSource is null)
            {
                return;
            }

            lock (traceLogSource)
            {
                var currentMethodName = new StackTrace(1, false).GetFrame(0).GetMethod();

                var message = new StringBuilder();
                message.AppendFormat("{0}\t", DateTime.Now);
                message.AppendFormat("{0}\t", ToolName);
                message.AppendFormat("{0}\t", className);
                message.AppendFormat("{0}", currentMethodName.Name);
                // Logged at Verbose, so it appears only while the switch level includes Verbose,
                // as after SetLogSwitch(true).
                traceLogSource.TraceEvent(TraceEventType.Verbose, CommonConst.LogId.EVENT, message.ToString());
            }
        }

        /// <summary>
        /// メッセージをトレースログを出力する。
        /// </summary>
        public static void Message(string messageType, string messsage)
        {
            if (traceLogSource is null)
            {
                return;
            }

            lock (traceLogSource)
            {
                var message = new StringBuilder();
                message.AppendFormat("{0}\t", DateTime.Now);
                // The line carries the caller-supplied type, such as a BMTMessageBox caption,
                // instead of the tool name.
                message.AppendFormat("{0}\t", messageType);
                message.AppendFormat("{0}\t", messsage);
                traceLogSource.TraceEvent(TraceEventType.Information, CommonConst.LogId.MESSAGE, message.ToString());
            }
        }

        /// <summary>
        /// ログをすべてフラッシュする。
        /// </summary>
        public static void FlushAllLogFiles()
        {
            // Trace log first, then error log; neither flush checks for null, so InitializeLogger
            // must have run.
            FlushTraceLog();
            FlushErrorLog();
        }

        /// <summary>
        /// ログをフラッシュする。
        /// </summary>
        private static void FlushTraceLog()
        {
            traceLogSource.Flush();
        }

        /// <summary>
        /// ログをフラッシュする。
        /// </summary>
        private static void FlushErrorLog()
        {
            errorLogSource.Flush();
        }
    }

}
