// A stand-in of the Windows Phone SDK (Microsoft.Phone.Shell), for building and running the app on
// this machine: only the members that the app calls.
namespace Microsoft.Phone.Shell
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The app's lifetime events. The last one created is the current one.
    /// </summary>
    public sealed class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            Raise(this.Launching, new LaunchingEventArgs());
        }

        internal void OnActivated()
        {
            Raise(this.Activated, new ActivatedEventArgs());
        }

        internal void OnDeactivated()
        {
            Raise(this.Deactivated, new DeactivatedEventArgs());
        }

        internal void OnClosing()
        {
            Raise(this.Closing, new ClosingEventArgs());
        }

        private void Raise<T>(EventHandler<T> handler, T e)
        {
            if (handler != null)
                handler(this, e);
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A tile on Start. The first is always the application tile, "/", which is never deleted; the
    /// tiles live as long as the process.
    /// </summary>
    public sealed class ShellTile
    {
        private static readonly List<ShellTile> tiles = new List<ShellTile> { new ShellTile(new Uri("/", UriKind.Relative), null) };

        private ShellTile(Uri navigationUri, ShellTileData data)
        {
            this.NavigationUri = navigationUri;
            this.Data = data;
        }

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return tiles.ToArray(); }
        }

        public Uri NavigationUri { get; private set; }

        internal ShellTileData Data { get; private set; }

        /// <summary>
        /// Adds a tile; a tile with the same NavigationUri must not be there already.
        /// </summary>
        public static void Create(Uri navigationUri, ShellTileData initialData)
        {
            if (tiles.Any(x => x.NavigationUri.OriginalString == navigationUri.OriginalString))
            {
                throw new InvalidOperationException("A tile with this NavigationUri already exists: " + navigationUri);
            }

            tiles.Add(new ShellTile(navigationUri, initialData));
            Device.Leave("Start");
        }

        public void Update(ShellTileData data)
        {
            // This stub replaces the whole data; on the phone, Update changes only the properties
            // that are set in the new data.
            this.Data = data;
        }

        public void Delete()
        {
            if (this == tiles[0])
            {
                throw new InvalidOperationException("The application tile can't be deleted.");
            }

            tiles.Remove(this);
        }
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }
    }

    public sealed class ApplicationBar
    {
        public ApplicationBar()
        {
            // There is no limit here; the phone's application bar takes at most four buttons and
            // throws when a fifth is added.
            this.Buttons = new List<ApplicationBarIconButton>();
            this.MenuItems = new List<ApplicationBarMenuItem>();
        }

        public IList Buttons { get; private set; }

        public IList MenuItems { get; private set; }
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }

        public event EventHandler Click;

        internal void OnClick()
        {
            var handler = this.Click;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This stub derives the button from ApplicationBarMenuItem, which Device.Render relies on; in
    /// the SDK the two are separate classes that share IApplicationBarMenuItem.
    /// </summary>
    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}
