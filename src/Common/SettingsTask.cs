/*
 * Opens the system connection settings screen for one Settings value; All throws before the screen
 * is shown.
 */
namespace Shortcuts.Common
{
    using Microsoft.Phone.Tasks;

    public static class SettingsTask
    {
        public static void Show(Settings settings)
        {
            var st = new ConnectionSettingsTask { ConnectionSettingsType = settings.ToConnection() };
            st.Show();
        }
    }
}
