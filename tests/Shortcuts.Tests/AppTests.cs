/*
 * Drives the app through the Device stub as the emulator does: each test launches it from the
 * package assembly, taps numbered screen items, presses Back or Start, and compares the text of
 * Device.Screen with expected lines. Tiles and the current Application and PhoneApplicationService
 * are static, so they carry over from test to test; the constructor clears the pinned tiles, and
 * every test launches the app anew. Item numbers follow Render's order: page commands in XAML
 * order, then app bar buttons and menu items.
 */
namespace Shortcuts.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using Microsoft.Phone;
    using Microsoft.Phone.Shell;
    using Shortcuts.Common;
    using Shortcuts.Exceptions;
    using Shortcuts.Globalization;
    using Xunit;

    /// <summary>
    /// The app's screens: the app is started through the device as the emulator starts it, and
    /// acted on by tapping the screen's items and pressing its keys.
    /// </summary>
    public class AppTests
    {
        private static readonly string Open = Localized.Get("open");

        private static readonly string Pin = Localized.Get("pin to start");

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before every test; Skip(1)
        /// keeps the application tile, whose Delete throws, and ActiveTiles returns a copy, so
        /// deleting inside the loop is allowed.
        /// </summary>
        public AppTests()
        {
            foreach (var tile in ShellTile.ActiveTiles.Skip(1))
            {
                tile.Delete();
            }
        }

        [Fact]
        public void StartShowsHomeWithTheFourSettings()
        {
            new Tile(Settings.Cellular).Pin();
            Device.Launch(typeof(App).Assembly, null);

            Assert.Equal(
                Screen(
                    "Shortcuts.Views.Home",
                    Localized.Get("SHORTCUTS"),
                    Localized.Get("WiFi"), "[1] " + Open, "[2] " + Pin,
                    Localized.Get("Bluetooth"), "[3] " + Open, "[4] " + Pin,
                    Localized.Get("Cellular"), "[5] " + Open, "[6] " + Pin + " (disabled)",
                    Localized.Get("Airplane"), "[7] " + Open, "[8] " + Pin,
                    "--", "[9] " + Localized.Get("unpin"), "[10] " + Localized.Get("about")),
                Device.Screen());
        }

        [Fact]
        public void OpenShowsThatSettingsScreenAndBackReturnsHome()
        {
            Device.Launch(typeof(App).Assembly, null);

            // With two items per setting, item 7 is the fourth setting's open command; Back from
            // the system screen reactivates the app and shows Home again.
            Device.Tap(7);
            Assert.Equal(Screen("ConnectionSettings: AirplaneMode"), Device.Screen());
            Device.Back();
            Assert.StartsWith("Shortcuts.Views.Home", Device.Screen());
        }

        [Fact]
        public void PinCreatesATileAndDisablesItsButton()
        {
            Device.Launch(typeof(App).Assembly, null);

            // Item 4 is Bluetooth's pin; ShellTile.Create puts Start in front, listing the
            // application tile first and then the new tile with its URI and image. Back from Start
            // returns to the app.
            Device.Tap(4);
            Assert.Equal(
                Screen("Start", "[1] Shortcuts | /", "[2] " + Localized.Get("Bluetooth") + " | /Views/NavigationPage.xaml?settings=Bluetooth | /Images/Bluetooth.png"),
                Device.Screen());
            Device.Back();
            Assert.Contains("[4] " + Pin + " (disabled)", Device.Screen());
        }

        [Fact]
        public void UnpinDeletesThePinnedTilesAndEnablesThePinButtons()
        {
            new Tile(Settings.WiFi).Pin();
            new Tile(Settings.Airplane).Pin();
            Device.Launch(typeof(App).Assembly, null);

            // Item 9 is the first app bar entry, after the eight page commands.
            Device.Tap(9);
            Assert.Equal(new[] { "/" }, ShellTile.ActiveTiles.Select(x => x.NavigationUri.OriginalString));
            Assert.DoesNotContain("(disabled)", Device.Screen());
        }

        [Fact]
        public void AboutShowsTheAboutTextAndItsAppBar()
        {
            Device.Launch(typeof(App).Assembly, null);

            Device.Tap(10);
            Assert.Equal(
                Screen(
                    "Shortcuts.Views.AboutPage",
                    Localized.Get("SHORTCUTS"), Localized.Get("about"), Localized.Get("about content"),
                    "--", "[1] back", "[2] " + Localized.Get("like"), "[3] share"),
                Device.Screen());
            // The About page has no command items, so its app bar entries are numbered from 1.
            Device.Tap(2);
            Assert.Equal(Screen("MarketplaceReview"), Device.Screen());
            Device.Back();
            Device.Tap(3);
            Assert.Equal(Screen("MarketplaceDetail"), Device.Screen());
            Device.Back();
            Device.Tap(1);
            Assert.StartsWith("Shortcuts.Views.Home", Device.Screen());
        }

        [Fact]
        public void ATileStartsTheAppIntoItsSettingsScreen()
        {
            Device.Launch(typeof(App).Assembly, null);
            // Item 6 pins Cellular and leaves Start in front with the new tile as item 2; tapping
            // that tile relaunches the app at the tile's URI.
            Device.Tap(6);

            Device.Tap(2);
            Assert.Equal(Screen("ConnectionSettings: Cellular"), Device.Screen());
            var unhandled = new List<Exception>();
            Application.Current.UnhandledException += (s, e) => unhandled.Add(e.ExceptionObject);
            // Back re-shows the navigation page, which throws; Device.Run raises
            // UnhandledException, and the Start screen afterwards shows that no handler marked it
            // handled, so the app was closed.
            Device.Back();
            Assert.IsType<ExitException>(Assert.Single(unhandled));
            Assert.StartsWith("Start", Device.Screen());

            // An empty settings value reaches the page as an empty string, and the page then shows
            // only its type name.
            Device.Launch(typeof(App).Assembly, "/Views/NavigationPage.xaml?settings=");
            Assert.Equal(Screen("Shortcuts.Views.NavigationPage"), Device.Screen());
        }

        [Fact]
        public void AppWiresItsLifecycle()
        {
            Device.Launch(typeof(App).Assembly, null);
            var app = (App)Application.Current;

            Assert.Same(app.RootFrame, app.RootVisual);
            foreach (var name in new[] { "Launching", "Activated", "Deactivated", "Closing" })
            {
                Assert.Equal(new[] { "Application_" + name }, Handlers(PhoneApplicationService.Current, name));
            }

            Assert.Equal(new[] { "Application_UnhandledException" }, Handlers(app, "UnhandledException"));
            Assert.Equal(new[] { "RootFrame_NavigationFailed" }, Handlers(app.RootFrame, "NavigationFailed"));
            // A missing .xaml makes Navigate raise NavigationFailed and return false without
            // changing Content, so Home stays in front.
            Assert.False(app.RootFrame.Navigate(new Uri("/Views/Missing.xaml", UriKind.Relative)));
            Assert.StartsWith("Shortcuts.Views.Home", Device.Screen());
        }

        private static string Screen(params string[] lines)
        {
            // Render ends every line with AppendLine, so the expected text also ends with a
            // NewLine.
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        /// <summary>
        /// The names of the methods that handle an object's event.
        /// </summary>
        private static IEnumerable<string> Handlers(object source, string name)
        {
            var type = source.GetType();
            // A field-like event keeps its delegate in a private field of the same name on the
            // class that declares it, so the loop climbs base types; for App's UnhandledException
            // it reaches Application.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }

            var handler = (Delegate)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(source);
            return handler.GetInvocationList().Select(x => x.Method.Name);
        }
    }
}
