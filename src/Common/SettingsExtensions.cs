/*
 * Converts a Settings value to ConnectionSettingsType by a numeric cast, so every member other
 * than All must share its underlying value with the target type. All throws. Named returns the
 * enum name using format G.
 */
namespace Shortcuts.Common
{
    using System;
    using Microsoft.Phone.Tasks;

    public static class SettingsExtensions
    {
        public static ConnectionSettingsType ToConnection(this Settings settings)
        {
            if (settings == Settings.All)
            {
                throw new Exception(string.Format("Settings.{0} to connection error.", settings.Named()));
            }

            return (ConnectionSettingsType)settings;
        }

        public static string Named(this Settings settings)
        {
            return settings.ToString("G");
        }
    }
}
