/*
 * Names the connection settings screens a shortcut can open; All means none chosen.
 */
using Microsoft.Phone.Tasks;

namespace Shortcuts.Common
{
    public enum Settings
    {
        WiFi,
        Bluetooth,
        Cellular,
        Airplane,
        All
    }
}
