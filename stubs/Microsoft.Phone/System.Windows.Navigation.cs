// A stand-in of the Windows Phone SDK (System.Windows.Navigation), for building and running the
// app on this machine: only the members that the app calls.
namespace System.Windows.Navigation
{
    using System.Collections.Generic;
    using Microsoft.Phone.Controls;

    public enum NavigationMode
    {
        New,
        Back
    }

    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode navigationMode)
        {
            this.NavigationMode = navigationMode;
        }

        public NavigationMode NavigationMode { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A page's way to its frame.
    /// </summary>
    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return this.frame.Navigate(source);
        }

        public void GoBack()
        {
            this.frame.GoBack();
        }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            this.QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }
}
