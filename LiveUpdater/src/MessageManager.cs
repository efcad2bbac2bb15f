/*
 * Looks up the resource string for a key in the current thread's UI culture, and returns an empty
 * string instead of null when no entry is found.
 */
using System.Resources;
using System.Globalization;
using System.Threading;
using LiveUpdater.Properties;

namespace LiveUpdater
{
    public class MessageManager
    {
        public static string GetMessage(string messageID)
        {
            CultureInfo curCulture = Thread.CurrentThread.CurrentUICulture;
            string message = Resources.ResourceManager.GetString(messageID, curCulture);

            if (message == null)
            {
                message = string.Empty;
            }

            return message;
        }
    }
}
