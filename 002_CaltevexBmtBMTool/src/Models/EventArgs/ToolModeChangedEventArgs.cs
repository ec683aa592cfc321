/*
 * Carries the old and new values of a tool mode change.
 */
namespace Caltevex.Bmt.BMTool.Models.EventArgs
{
    public class ToolModeChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 変更前のモード
        /// </summary>
        public ToolMode OldValue { get; private set; }

        /// <summary>
        /// 変更後のモード
        /// </summary>
        public ToolMode NewValue { get; private set; }

        public ToolModeChangedEventArgs(ToolMode newValue)
        {
            NewValue = newValue;

            // OldValue is inferred as the other of the two modes, so a new BackupReference gives
            // an old Normal. This holds because SetToolMode never raises the event for an
            // unchanged mode.
            OldValue = newValue == ToolMode.BackupReference ? ToolMode.Normal : ToolMode.BackupReference;
        }
    }
}
