/*
 * Rebuilds a map from Settings to Tile out of the active shell tiles on every call to Get, Existed
 * or Tiles, so the results reflect the tiles pinned at that moment. Each tile's URI is reduced to
 * its settings query value and parsed as a Settings name. A tile without that query maps to
 * Settings.All.
 */
namespace Shortcuts.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Microsoft.Phone.Shell;

    public class TileHelper
    {
        private TileHelper()
        {
        }

        public static Tile Get(Settings settings)
        {
            var tiles = new TileHelper().GetTiles();
            if (tiles.ContainsKey(settings))
            {
                return tiles[settings];
            }

            return null;
        }

        public static bool Existed(Settings settings)
        {
            return new TileHelper().GetTiles().ContainsKey(settings);
        }

        public static IEnumerable<Tile> Tiles
        {
            get
            {
                return new TileHelper().GetTiles().Select(x => x.Value);
            }
        }

        private Settings ConvertSettings(Uri navigationUri)
        {
            var match = SettingsQueryRegex.Match(navigationUri.OriginalString);
            // For ?settings=Name&x=1 the match is settings=Name, because the pattern stops at the
            // first ampersand. Parsing ignores case and throws for an unknown name.
            if (match != null && !match.Value.IsNullOrEmpty())
            {
                var text = match.Value.Replace("settings=", string.Empty);
                return (Settings)System.Enum.Parse(typeof(Settings), text, true);
            }

            return Settings.All;
        }

        private IDictionary<Settings, Tile> GetTiles()
        {
            var tiles = new Dictionary<Settings, Tile>();
            foreach (var tile in ShellTile.ActiveTiles)
            {
                var setting = this.ConvertSettings(tile.NavigationUri);
                // Add throws if two active tiles map to the same Settings value.
                tiles.Add(setting, new Tile(setting));
            }

            return tiles;
        }

        private static Regex SettingsQueryRegex = new Regex("settings=[^\\&]+");
    }
}
