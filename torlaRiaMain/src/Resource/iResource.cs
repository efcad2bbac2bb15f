/*
 * Looks up named localized strings from the application's resource manager, using the current
 * thread's UI culture unless a culture is passed explicitly.
 */
using System.Globalization;
using System.Threading;
using torlaRia.Properties;

namespace torlaRia.Main.Resource
{
    public class iResource
    {
        public static string GetString(string name)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            return Resources.ResourceManager.GetString(name, culture);
        }

        public static string GetString(string name, CultureInfo culture)
        {
            return Resources.ResourceManager.GetString(name, culture);
        }

        public iResource()
        {
        }
    }
}
