/*
 * Backs a home page that lists four connection settings, each with a localized label, a command
 * that opens the system connection settings screen for it, and a command that pins a tile for it.
 * The constructor loads the labels, then walks TileHelper.Tiles and disables the pin command of
 * each setting that already has a tile, so its CanExecute reports false. Commands are built lazily
 * on first read and cached in their fields. A pin command disables itself before it creates and
 * pins the Tile, and each string property raises PropertyChanged only when its value changes.
 */
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Phone.Tasks;
using Shortcuts.Commands;
using Shortcuts.Common;

namespace Shortcuts.ViewModels
{
    public class HomePageContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Each command field stays null until its property is first read, then holds the one
        /// instance that is reused.
        /// </summary>
        private Command tileCommand;
        private Command wifiPinCommand;
        private Command airplanePinCommand;
        private Command bluetoothPinCommand;
        private Command cellularPinCommand;

        private string wifi;
        private string airplane;
        private string bluetooth;
        private string cellular;
        private string title;
        private string pin;
        private string open;

        public HomePageContext()
        {
            // Labels use each Settings member's Named() result as the localization key, so a label
            // and the commands for it refer to the same setting.
            this.WiFi = Globalization.Localized.Get(Settings.WiFi.Named());
            this.Airplane = Globalization.Localized.Get(Settings.Airplane.Named());
            this.Cellular = Globalization.Localized.Get(Settings.Cellular.Named());
            this.Bluetooth = Globalization.Localized.Get(Settings.Bluetooth.Named());
            this.Title = Globalization.Localized.Get("SHORTCUTS");
            this.Pin = Globalization.Localized.Get("pin to start");
            this.Open = Globalization.Localized.Get("open");
            
            // Reading a pin command property here creates that command, and Command's constructor
            // starts it enabled. A setting with no entry in TileHelper.Tiles therefore keeps its
            // command enabled, and a tile whose Settings value has no case below is skipped.
            foreach (var tile in TileHelper.Tiles)
            {
                switch (tile.Settings)
                {
                    case Settings.Airplane:
                        this.AirplanePinCommand.IsEnabled = false;
                        break;

                    case Settings.Cellular:
                        this.CellularPinCommand.IsEnabled = false;
                        break;

                    case Settings.Bluetooth:
                        this.BluetoothPinCommand.IsEnabled = false;
                        break;

                    case Settings.WiFi:
                        this.WiFiPinCommand.IsEnabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// One command serves all four settings, with the parameter naming the setting. For
        /// example, a parameter of "wifi" parses case-insensitively to Settings.WiFi, and the
        /// ToConnection() result for that value picks the screen that ConnectionSettingsTask shows.
        /// </summary>
        public ICommand TileCommand
        {
            get
            {
                if (this.tileCommand == null)
                {
                    this.tileCommand = new Command(parameter =>
                    {
                        // Enum.Parse throws ArgumentException when the text matches no Settings
                        // name, and a null parameter fails at ToString. The bound parameter must
                        // therefore be a Settings member name.
                        var setting = (Settings)System.Enum.Parse(typeof(Settings), parameter.ToString(), true);

                        var connectionSettingsTask = new ConnectionSettingsTask();
                        connectionSettingsTask.ConnectionSettingsType = setting.ToConnection();
                        connectionSettingsTask.Show();
                    });
                }

                return tileCommand;
            }
        }

        /// <summary>
        /// Typed as Command rather than ICommand so the constructor and the execute handler can set
        /// IsEnabled.
        /// </summary>
        public Command WiFiPinCommand
        {
            get
            {
                if (this.wifiPinCommand == null)
                {
                    this.wifiPinCommand = new Command(parameter=> 
                    {
                        // Disabling before pinning sets CanExecute to false and raises
                        // CanExecuteChanged, so bound controls stop offering the command before
                        // the tile is pinned. The property returns the cached instance here, so no
                        // new command is created.
                        this.WiFiPinCommand.IsEnabled = false;

                        var tile = new Tile(Settings.WiFi);
                        tile.Pin();
                    });
                }

                return wifiPinCommand;
            }
        }

        public Command AirplanePinCommand
        {
            get
            {
                if (this.airplanePinCommand == null)
                {
                    this.airplanePinCommand = new Command(parameter =>
                    {
                        // Same order as WiFiPinCommand: disable first, then pin the airplane tile.
                        this.AirplanePinCommand.IsEnabled = false;

                        var tile = new Tile(Settings.Airplane);
                        tile.Pin();
                    });
                }

                return airplanePinCommand;
            }
        }

        public Command BluetoothPinCommand
        {
            get
            {
                if (this.bluetoothPinCommand == null)
                {
                    this.bluetoothPinCommand = new Command(parameter =>
                    {
                        // Same order as WiFiPinCommand: disable first, then pin the Bluetooth
                        // tile.
                        this.BluetoothPinCommand.IsEnabled = false;

                        var tile = new Tile(Settings.Bluetooth);
                        tile.Pin();
                    });
                }

                return bluetoothPinCommand;
            }
        }

        public Command CellularPinCommand
        {
            get
            {
                if (this.cellularPinCommand == null)
                {
                    this.cellularPinCommand = new Command(parameter =>
                    {
                        // Same order as WiFiPinCommand: disable first, then pin the cellular tile.
                        this.CellularPinCommand.IsEnabled = false;

                        var tile = new Tile(Settings.Cellular);
                        tile.Pin();
                    });
                }

                return cellularPinCommand;
            }
        }

        public string WiFi
        {
            get { return this.wifi; }
            set
            {
                // The equality guard stops PropertyChanged from firing when the value is
                // unchanged, and the same guard appears in every string setter below.
                if (this.wifi != value)
                {
                    this.wifi = value;
                    this.NotifyPropertyChanged("WiFi");
                }
            }
        }

        public string Airplane
        {
            get { return this.airplane; }
            set
            {
                if (this.airplane != value)
                {
                    this.airplane = value;
                    this.NotifyPropertyChanged("Airplane");
                }
            }
        }

        public string Bluetooth
        {
            get { return this.bluetooth; }
            set
            {
                if (this.bluetooth != value)
                {
                    this.bluetooth = value;
                    this.NotifyPropertyChanged("Bluetooth");
                }
            }
        }

        public string Cellular
        {
            get { return this.cellular; }
            set
            {
                if (this.cellular != value)
                {
                    this.cellular = value;
                    this.NotifyPropertyChanged("Cellular");
                }
            }
        }

        public string Title
        {
            get { return this.title; }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    this.NotifyPropertyChanged("Title");
                }
            }
        }

        public string Pin
        {
            get { return this.pin; }
            set
            {
                if (this.pin != value)
                {
                    this.pin = value;
                    this.NotifyPropertyChanged("Pin");
                }
            }
        }

        public string Open
        {
            get { return this.open; }
            set
            {
                if (this.open != value)
                {
                    this.open = value;
                    this.NotifyPropertyChanged("Open");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string property)
        {
            // Taking a local copy means an unsubscription after the null test cannot turn the
            // invoke into a null call.
            var changed = this.PropertyChanged;
            if (changed != null)
                changed(this, new PropertyChangedEventArgs(property));
        }
    }
}
