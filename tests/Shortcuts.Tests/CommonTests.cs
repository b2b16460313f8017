/*
 * Tests the helpers behind the screens: localized lookup and the settings converter, the mapping
 * from Settings values to the phone's connection screens, pinning and reading live tiles, the
 * Command's enabled flag, string extensions, and dispatch onto the UI thread. The tests share
 * process-wide state: the live tile list and the Device screen and pump. The attribute therefore
 * turns off parallel runs, so one test never sees another's tiles or screen output. Each test
 * starts from the constructor's cleanup of pinned tiles.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Shortcuts.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using Microsoft.Phone;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.Tasks;
    using Shortcuts.Commands;
    using Shortcuts.Common;
    using Shortcuts.Convertors;
    using Shortcuts.Globalization;
    using Xunit;

    /// <summary>
    /// The rules and error paths that the screens rest on.
    /// </summary>
    public class CommonTests
    {
        public CommonTests()
        {
            // Runs before every test. It keeps the first active tile, which the tile test later
            // reads back as Settings.All, and deletes the rest so the tile count starts at one.
            foreach (var tile in ShellTile.ActiveTiles.Skip(1))
            {
                tile.Delete();
            }
        }

        [Fact]
        public void LocalizedGivesLangsStringElseTheKey()
        {
            Assert.Equal("الشبكة اللاسلكية", Localized.Get("WiFi"));
            // Keys with no entry in the language come back unchanged, as "back" and "share" show.
            Assert.Equal("back", Localized.Get("back"));
            Assert.Equal("share", Localized.Get("share"));

            var converter = new SettingsConverter();
            Assert.Equal("وضع الطيران", converter.Convert(Settings.Airplane, typeof(string), null, CultureInfo.InvariantCulture));
            // ConvertBack is one-way: it returns UnsetValue rather than parsing the text back into
            // a Settings value.
            Assert.Same(DependencyProperty.UnsetValue, converter.ConvertBack("وضع الطيران", typeof(Settings), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SettingsMapToThePhonesScreensAndAllIsRefused()
        {
            Assert.Equal(ConnectionSettingsType.WiFi, Settings.WiFi.ToConnection());
            Assert.Equal(ConnectionSettingsType.Bluetooth, Settings.Bluetooth.ToConnection());
            Assert.Equal(ConnectionSettingsType.Cellular, Settings.Cellular.ToConnection());
            Assert.Equal(ConnectionSettingsType.AirplaneMode, Settings.Airplane.ToConnection());
            Assert.Equal("Airplane", Settings.Airplane.Named());
            // All has no single connection screen, so both the mapping and the task throw for it.
            Assert.Throws<Exception>(() => Settings.All.ToConnection());
            Assert.Throws<Exception>(() => SettingsTask.Show(Settings.All));

            SettingsTask.Show(Settings.Bluetooth);
            // Device.Screen records what the task opened, as the settings type and name followed
            // by a newline.
            Assert.Equal("ConnectionSettings: Bluetooth" + Environment.NewLine, Device.Screen());
        }

        [Fact]
        public void TilesAreReadFromTheLiveTilesAndAllIsRefused()
        {
            Assert.False(TileHelper.Existed(Settings.WiFi));

            new Tile(Settings.WiFi).Pin();
            // Pinning the same setting twice must not add a second tile: the count below is two,
            // the kept first tile plus one WiFi tile.
            new Tile(Settings.WiFi).Pin();

            Assert.Equal(2, ShellTile.ActiveTiles.Count());
            Assert.True(TileHelper.Existed(Settings.WiFi));
            Assert.Equal("/Views/NavigationPage.xaml?settings=WiFi", TileHelper.Get(Settings.WiFi).NavigationUri.OriginalString);
            Assert.Null(TileHelper.Get(Settings.Cellular));
            // Tiles lists the kept first tile as Settings.All, ahead of the pinned WiFi tile.
            Assert.Equal(new[] { Settings.All, Settings.WiFi }, TileHelper.Tiles.Select(x => x.Settings));

            new Tile(Settings.WiFi).Delete();
            Assert.False(TileHelper.Existed(Settings.WiFi));
            // All has no tile of its own, so both pinning and deleting it are refused.
            Assert.Throws<NotSupportedException>(() => new Tile(Settings.All).Pin());
            Assert.Throws<NotSupportedException>(() => new Tile(Settings.All).Delete());
        }

        [Fact]
        public void CommandRaisesCanExecuteChangedOnlyOnAChange()
        {
            object executed = null;
            var changes = 0;
            var command = new Command(x => executed = x);
            command.CanExecuteChanged += (s, e) => changes++;

            // Writing the value the flag already holds raises nothing. Only the switch to false
            // counts, so two writes of false give one change.
            command.IsEnabled = true;
            Assert.Equal(0, changes);
            command.IsEnabled = false;
            command.IsEnabled = false;
            Assert.Equal(1, changes);
            Assert.False(command.CanExecute(null));

            command.Execute("WiFi");
            Assert.Equal("WiFi", executed);
            // A command made with no action does nothing on Execute and must not throw.
            new Command(null).Execute(null);
        }

        [Fact]
        public void StringExtensionsKeepTheirRules()
        {
            // IsNullOrEmpty is an extension method, so it can be called on a null reference.
            Assert.True(((string)null).IsNullOrEmpty());
            Assert.True(string.Empty.IsNullOrEmpty());
            Assert.False("a".IsNullOrEmpty());
            Assert.True("WiFi".IgnoreCaseEquals("wifi"));
            Assert.False("WiFi".IgnoreCaseEquals("Wi-Fi"));
            // ToASCII gives one byte per character; é lies outside ASCII and becomes 0x3F, the
            // question mark.
            Assert.Equal(new byte[] { 0x61, 0x3F }, "aé".ToASCII());
        }

        [Fact]
        public void UIThreadInvokeRunsAtOnceOnTheUIThreadElseWhenPumped()
        {
            // Here the test thread serves as the UI thread, as the first assert below shows.
            new Application();
            var ran = new List<object>();
            Action action = () => ran.Add(Thread.CurrentThread);
            Action<int> withArgument = x => ran.Add(x);

            // On the UI thread the action runs at once, inline.
            action.UIThreadInvoke();
            Assert.Equal(new object[] { Thread.CurrentThread }, ran);

            var other = new Thread(() =>
            {
                action.UIThreadInvoke();
                withArgument.UIThreadInvoke(2);
            });
            other.Start();
            other.Join();
            // Calls from another thread are queued, not run, so after Join only the first entry
            // exists.
            Assert.Single(ran);

            // Pumping runs the queued calls on the test thread in the order they were posted,
            // passing the stored argument 2.
            Device.Pump();
            Assert.Equal(new object[] { Thread.CurrentThread, Thread.CurrentThread, 2 }, ran);
        }
    }
}
