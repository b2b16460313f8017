// A stand-in of the phone itself, for running the app on this machine: it launches the app, holds
// the screen in front (an app page, a system screen or Start) as text, taps its numbered items,
// has the Back and Start keys, and pumps the dispatcher.
namespace Microsoft.Phone
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Navigation;
    using System.Xml.Linq;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    public static class Device
    {
        private static Assembly package;

        private static XElement manifest;

        /// <summary>
        /// The running app, in front or behind a system screen; null when it is closed.
        /// </summary>
        private static Application app;

        /// <summary>
        /// The system screen in front, or null when the app is in front.
        /// </summary>
        private static string system = "Start";

        /// <summary>
        /// The running app's frame.
        /// </summary>
        internal static PhoneApplicationFrame Frame { get; set; }

        /// <summary>
        /// Starts the app of a package anew at a URI, or at its manifest's start page when the URI
        /// is null or the application tile's "/".
        /// </summary>
        public static void Launch(Assembly package, string uri)
        {
            Device.package = package;
            manifest = XamlLoader.Find(package, "Properties/WMAppManifest.xml");
            system = null;
            app = (Application)Activator.CreateInstance(XamlLoader.ClassOf(package, XamlLoader.Find(package, "App.xaml")));
            Run(() =>
            {
                PhoneApplicationService.Current.OnLaunching();
                if (uri == null || uri == "/")
                {
                    uri = "/" + (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
                }

                Frame.Navigate(new Uri(uri, UriKind.Relative));
            });
        }

        /// <summary>
        /// The screen in front, as text, its items numbered from 1.
        /// </summary>
        public static string Screen()
        {
            return Render(new List<Action>());
        }

        /// <summary>
        /// Taps the screen's item of that number; false when the screen has none.
        /// </summary>
        public static bool Tap(int number)
        {
            var items = new List<Action>();
            Render(items);
            if (number < 1 || number > items.Count)
            {
                return false;
            }

            Run(items[number - 1]);
            return true;
        }

        /// <summary>
        /// The Back key: from a system screen back to the app, else back a page, else the app closes.
        /// </summary>
        public static void Back()
        {
            Run(() =>
            {
                if (system == null && Frame.CanGoBack)
                {
                    Frame.GoBack();
                }
                else if (system == null)
                {
                    PhoneApplicationService.Current.OnClosing();
                    Exit();
                }
                else if (app != null)
                {
                    system = null;
                    PhoneApplicationService.Current.OnActivated();
                    Frame.Show(Frame.Content, NavigationMode.Back);
                }
            });
        }

        /// <summary>
        /// The Start key.
        /// </summary>
        public static void Start()
        {
            Leave("Start");
        }

        /// <summary>
        /// Runs the work queued on the dispatcher.
        /// </summary>
        public static void Pump()
        {
            Run(Deployment.Current.Dispatcher.Pump);
        }

        /// <summary>
        /// Puts a system screen in front; the app, if it was in front, is deactivated.
        /// </summary>
        internal static void Leave(string screen)
        {
            if (app != null && system == null)
            {
                PhoneApplicationService.Current.OnDeactivated();
            }

            system = screen;
        }

        /// <summary>
        /// Runs the app's code; what it throws is raised as UnhandledException, and closes the app
        /// unless a handler handles it.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e) when (app != null)
            {
                if (!app.OnUnhandledException(e))
                {
                    Exit();
                }
            }
        }

        private static void Exit()
        {
            app = null;
            system = "Start";
        }

        private static string Render(List<Action> items)
        {
            var text = new StringBuilder();
            if (system == "Start")
            {
                text.AppendLine("Start");
                foreach (var tile in ShellTile.ActiveTiles)
                {
                    var data = tile.Data as StandardTileData;
                    var uri = tile.NavigationUri.OriginalString;
                    items.Add(() => Launch(package, uri));
                    text.AppendFormat("[{0}] {1} | {2}", items.Count, data == null ? (string)manifest.Element("App").Attribute("Title") : data.Title, uri);
                    text.AppendLine(data == null ? string.Empty : " | " + data.BackgroundImage);
                }
            }
            else if (system != null)
            {
                text.AppendLine(system);
            }
            else if (Frame.Content != null)
            {
                var page = Frame.Content;
                text.AppendLine(page.GetType().FullName);
                foreach (var element in page.Xaml.Descendants())
                {
                    var label = Bind(element, "Text", page) ?? Bind(element, "Content", page);
                    var command = Bind(element, "Command", page) as ICommand;
                    if (command != null)
                    {
                        var parameter = Bind(element, "CommandParameter", page);
                        items.Add(() =>
                        {
                            if (command.CanExecute(parameter))
                                command.Execute(parameter);
                        });
                        text.AppendFormat("[{0}] {1}", items.Count, label);
                        text.AppendLine(command.CanExecute(parameter) ? string.Empty : " (disabled)");
                    }
                    else if (label != null)
                    {
                        text.AppendLine(label.ToString());
                    }
                }

                if (page.ApplicationBar != null)
                {
                    text.AppendLine("--");
                    foreach (ApplicationBarMenuItem item in page.ApplicationBar.Buttons.Cast<object>().Concat(page.ApplicationBar.MenuItems.Cast<object>()))
                    {
                        items.Add(item.OnClick);
                        text.AppendFormat("[{0}] {1}", items.Count, item.Text).AppendLine();
                    }
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// An attribute's value: a plain string as it stands, a {Binding Path} read from the page's
        /// DataContext.
        /// </summary>
        private static object Bind(XElement element, string name, FrameworkElement page)
        {
            var value = (string)element.Attribute(name);
            if (value == null || !value.StartsWith("{Binding "))
            {
                return value;
            }

            var source = page.DataContext;
            return source == null ? null : source.GetType().GetProperty(value.Substring(9).TrimEnd('}')).GetValue(source);
        }
    }
}
