using System;
using System.Windows.Data;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts a ModuleState to true if the module communicates with a SIM inserted.
    /// </summary>
    public class ModuleStatusToIsSimInserted : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)(ModuleState)value > (int)ModuleState.SIM_REMOVED;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
