/*
 * One-way binding converter. Convert casts the bound value to Settings and returns its name
 * localized in the binding culture, or the plain name when no resource exists. ConvertBack returns
 * UnsetValue, so nothing is written back.
 */
namespace Shortcuts.Convertors
{
    using System.Windows.Data;
    using Common;

    public class SettingsConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var settings = (Common.Settings)value;
            return Globalization.Localized.Get(settings.Named(), culture);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
