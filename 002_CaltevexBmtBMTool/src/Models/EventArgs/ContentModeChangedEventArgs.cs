/*
 * Carries a content type that is set at construction and is read-only afterwards.
 */
namespace Caltevex.Bmt.BMTool.Models.EventArgs
{
    public class ContentModeChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 変更後のモード
        /// </summary>
        public ContentType Type { get; private set; }

        public ContentModeChangedEventArgs(ContentType type)
        {
            Type = type;
        }
    }
}
