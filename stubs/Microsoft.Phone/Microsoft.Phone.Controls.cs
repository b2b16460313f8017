// A stand-in of the Windows Phone SDK (Microsoft.Phone.Controls), for building and running the
// app on this machine: only the members that the app calls.
namespace Microsoft.Phone.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// The frame that shows the app's pages.
    /// </summary>
    public class PhoneApplicationFrame : UIElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            return false;
        }

        public void GoBack()
        {
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public ApplicationBar ApplicationBar { get; set; }

        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        /// <summary>
        /// Loads the page's XAML.
        /// </summary>
        protected void InitializeComponent()
        {
        }
    }
}
