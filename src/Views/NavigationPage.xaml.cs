/*
 * Handles arrival at this page: on a new navigation carrying a "settings" query value, it parses
 * that value into Settings and shows the matching phone connection settings screen, while back
 * navigation raises ExitException.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Shortcuts.Common;
using Shortcuts.Exceptions;

namespace Shortcuts.Views
{
    public partial class NavigationPage : PhoneApplicationPage
    {
        private const String SettingsKey = "settings";

        public NavigationPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            switch (e.NavigationMode)
            {
                case NavigationMode.Back:
                    // Back navigation throws here, so it never reaches the base call below.
                    throw new ExitException();
                case NavigationMode.New:
                    if (NavigationContext.QueryString.ContainsKey(SettingsKey))
                    {
                        // All stays the result when parsing throws, so bad input opens nothing.
                        Settings page = Settings.All;
                        
                        try
                        {
                            // Parsing ignores case: "?settings=wifi" gives WiFi, while
                            // "?settings=foo" throws and leaves All.
                            page = (Settings)Enum.Parse(typeof (Settings), NavigationContext.QueryString[SettingsKey], true);
                        }
                        catch
                        {}
                        
                        // Only a specific kind opens a settings screen; All, parsed or left from
                        // the fallback, shows nothing.
                        if (page != Settings.All)
                        {
                            var settingsTask = new ConnectionSettingsTask {ConnectionSettingsType = page.ToConnection()};
                            settingsTask.Show();
                        }
                    }
                    break;
            }
            
            base.OnNavigatedTo(e);
        }
    }
}
