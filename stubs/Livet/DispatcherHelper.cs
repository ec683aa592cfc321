// Stand-in for Livet.DispatcherHelper (UIDispatcher and BeginInvoke(Action) as BMTool calls them).
using System;
using System.Windows.Threading;

namespace Livet
{
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; set; }

        public static DispatcherOperation BeginInvoke(Action action)
        {
            return (UIDispatcher ?? Dispatcher.CurrentDispatcher).BeginInvoke(action);
        }
    }
}
