using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from LockType to a integer setting the maxlength of the textbox next to
    /// converterd string from the LockType
    /// </summary>
    public class LockTypeToMaxStringLength : IValueConverter
    {
        /// <summary>
        /// The five network-style locks allow 16 characters and all others allow 8. Keep this case
        /// list identical to LockTypeToMaxStringWidth so the box width matches its length.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LockType Lock = (LockType)value;

            switch (Lock)
            {
                case LockType.NETWORK:
                case LockType.NETWORK_SUBSET:
                case LockType.SERVICE_PROVIDER:
                case LockType.CORPORATE:
                case LockType.RUIM_NETWORK1:
                    return 16;
                default:
                    return 8;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
