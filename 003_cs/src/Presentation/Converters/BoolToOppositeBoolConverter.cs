/*
 * Negates a bool in both directions, so a two-way binding inverts the value on the way in and on
 * the way out. A non-bool value makes the unboxing cast throw InvalidCastException.
 */
using System;
using System.Windows.Data;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts a bool to its opposite.
    /// </summary>
    public class BoolToOppositeBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
