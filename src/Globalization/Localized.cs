/*
 * Looks up a resource string by key in Lang, using the current thread's culture unless a culture
 * is passed. A null or empty result returns the key itself.
 */
namespace Shortcuts.Globalization
{
    using System.Globalization;
    using System.Threading;

    public sealed class Localized
    {
        public static string Get(string text)
        {
            return Get(text, Thread.CurrentThread.CurrentCulture);
        }

        public static string Get(string text, CultureInfo culture)
        {
            string target = Lang.ResourceManager.GetString(text, culture);
            if (!string.IsNullOrEmpty(target))
            {
                return target;
            }

            return text;
        }
    }
}
