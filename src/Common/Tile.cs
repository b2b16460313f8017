/*
 * Represents one pinned Start tile for a Settings value. Pin and Delete compare the tile's
 * navigation URI string with every active shell tile to find it. Pin updates a matching tile or
 * creates a new one, and Delete removes a match. Both reject Settings.All.
 */
namespace Shortcuts.Common
{
    using System;
    using System.Linq;
    using Globalization;
    using Microsoft.Phone.Shell;

    public class Tile
    {
        private Uri uri;

        public Settings Settings { get; private set; }

        public Tile(Settings settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Built once and then cached. For a value whose enum name is N, the URI is
        /// /Views/NavigationPage.xaml?settings=N.
        /// </summary>
        public Uri NavigationUri
        {
            get
            {
                if (this.uri == null)
                {
                    this.uri = new Uri(string.Format("/Views/NavigationPage.xaml?settings={0:G}", Settings), UriKind.Relative);
                }

                return this.uri;
            }
        }

        public void Pin()
        {
            if (this.Settings == Settings.All)
            {
                throw new NotSupportedException(string.Format("Unsupport the Settings.{0}", this.Settings));
            }

            // The title is the localized name, or the name itself when no resource exists. The
            // background image is /Images/N.png for name N.
            var sd = new StandardTileData
            {
                Title = Localized.Get(this.Settings.Named()),
                BackgroundImage = new Uri(string.Format("/Images/{0:G}.png", this.Settings), UriKind.Relative)
            };

            var tile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.OriginalString == this.NavigationUri.OriginalString);
            if (tile != null)
            {
                tile.Update(sd);
            }
            else
            {
                ShellTile.Create(this.uri, sd);
            }
        }

        public void Delete()
        {
            if (this.Settings == Settings.All)
            {
                throw new NotSupportedException(string.Format("Unsupport the Settings.{0}", this.Settings));
            }

            var tile = ShellTile.ActiveTiles.FirstOrDefault(x => x.NavigationUri.OriginalString == this.NavigationUri.OriginalString);
            if (tile != null)
            {
                tile.Delete();
            }
        }
    }
}
