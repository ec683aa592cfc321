/*
 * Turns an exception and each inner exception into one multi-line text, outermost first. Each
 * level starts with the full type name and message. It then lists the other public properties,
 * read by reflection. A "--->" marker joins the levels.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace Caltevex.Bmt.BMTCommon.Extensions
{
    /// <summary>
    /// System.Exceptionの拡張メソッド
    /// </summary>
    public static class ExceptionExtension
    {
        /// <summary>
        /// System.Exceptionの内容をフォーマットして文字列にする
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string ToFormattedMessage(this Exception e)
        {
            StringBuilder errorMessage = new StringBuilder();
            while (true)
            {
                errorMessage.AppendFormat("{0}: {1}", e.GetType().FullName, e.Message);
                foreach (PropertyInfo property in e.GetType().GetProperties())
                {
                    string propName = property.Name;
                    // Message is already on the header line and InnerException is walked by the
                    // loop below; TargetSite is left out as well.
                    if (propName != "InnerException" && propName != "Message" && propName != "TargetSite")
                    {
                        object propValue = property.GetValue(e, null);
                        if (propValue != null)
                        {
                            // Dictionary values such as Data are expanded into one line per entry,
                            // for example "\nId: 5"; entries whose key is not a string are
                            // skipped.
                            if (propValue is IDictionary)
                            {
                                var propCollection = (IDictionary)propValue;
                                foreach (object key in propCollection.Keys)
                                {
                                    var propKey = key as string;
                                    if (propKey != null)
                                    {
                                        errorMessage.AppendFormat("\n{0}: {1}", propKey, propCollection[key]);
                                    }
                                }
                            }
                            else if (propName == "StackTrace")
                            {
                                // The stack trace goes on the line after its label because it
                                // spans several lines.
                                errorMessage.AppendFormat("\n{0}:\n{1}", propName, propValue);
                            }
                            else
                            {
                                errorMessage.AppendFormat("\n{0}: {1}", propName, propValue);
                            }
                        }
                    }
                }
                // Only InnerException is followed, one level at a time, until it is null;
                // reassigning the parameter makes the next pass describe the inner exception.
                if (e.InnerException != null)
                {
                    errorMessage.AppendLine("\n--->");
                    e = e.InnerException;
                }
                else
                {
                    return errorMessage.ToString();
                }
            }
        }
    }
}
