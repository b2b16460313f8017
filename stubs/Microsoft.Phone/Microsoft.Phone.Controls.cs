// A stand-in of the Windows Phone SDK (Microsoft.Phone.Controls), for building and running the
// app on this machine: only the members that the app calls.
namespace Microsoft.Phone.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Navigation;
    using System.Xml.Linq;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// The frame that shows the app's pages; the phone shows the last one created.
    /// </summary>
    public class PhoneApplicationFrame : UIElement
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Device.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// The page in front, or null before the first navigation.
        /// </summary>
        internal PhoneApplicationPage Content { get; private set; }

        internal bool CanGoBack
        {
            get { return this.backStack.Count > 0; }
        }

        /// <summary>
        /// Creates the page of the .xaml at the URI's path, with the URI's query, and shows it. A
        /// URI with no page raises NavigationFailed.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var parts = source.OriginalString.Split('?');
            var package = Application.Current.GetType().Assembly;
            var xaml = XamlLoader.Find(package, parts[0]);
            if (xaml == null)
            {
                var failed = this.NavigationFailed;
                if (failed != null)
                    failed(this, new NavigationFailedEventArgs());

                return false;
            }

            var page = (PhoneApplicationPage)Activator.CreateInstance(XamlLoader.ClassOf(package, xaml));
            var query = parts.Length < 2 ? new string[0] : parts[1].Split('&');
            page.NavigationContext = new NavigationContext(query.Select(x => x.Split('=')).ToDictionary(
                x => Uri.UnescapeDataString(x[0]),
                x => x.Length < 2 ? string.Empty : Uri.UnescapeDataString(x[1])));
            page.NavigationService = new NavigationService(this);
            if (this.Content != null)
                this.backStack.Push(this.Content);

            this.Show(page, NavigationMode.New);
            return true;
        }

        public void GoBack()
        {
            this.Show(this.backStack.Pop(), NavigationMode.Back);
        }

        /// <summary>
        /// Puts a page in front: Navigated, the page's OnNavigatedTo, then its Loaded.
        /// </summary>
        internal void Show(PhoneApplicationPage page, NavigationMode mode)
        {
            this.Content = page;
            var e = new NavigationEventArgs(mode);
            var navigated = this.Navigated;
            if (navigated != null)
                navigated(this, e);

            page.OnNavigatedTo(e);
            page.OnLoaded();
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public ApplicationBar ApplicationBar { get; set; }

        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        /// <summary>
        /// The page's XAML, as the screen shows it.
        /// </summary>
        internal XElement Xaml { get; private set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        /// <summary>
        /// Loads the page's XAML.
        /// </summary>
        protected void InitializeComponent()
        {
            this.Xaml = XamlLoader.Load(this);
        }
    }
}
