using System;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts a ModuleState to true if the module is inserted and communicates.
    /// The components use it too, so it keeps off the WPF types (no IValueConverter).
    /// </summary>
    public class ModuleStatusToIsModuleInserted
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)(ModuleState)value > (int)ModuleState.DEVICE_NOT_RESPONDING;
        }
    }
}
