/*
 * Turns a network registration state into its message-table label, looked up on each call. Each of
 * the six listed states has its own text, and any other value returns string.Empty.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from network registration to a string specified in message table
    /// </summary>
    public class NetworkRegistrationToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed RegistrationType; a null value throws on unboxing.
            RegistrationType Registration = (RegistrationType)value;
            string returnValue = string.Empty;

            // No default branch, so an unlisted value keeps the empty initial string.
            switch (Registration)
            {
                case RegistrationType.NOT_REGISTERED:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeNone;
                    break;
                case RegistrationType.HOME:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeHome;
                    break;
                case RegistrationType.SEARCHING:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeSearching;
                    break;
                case RegistrationType.DENIED:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeDenied;
                    break;
                // UNKNOWN has an explicit text, so only values outside the six listed cases reach
                // the empty result.
                case RegistrationType.UNKNOWN:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeUnknown;
                    break;
                case RegistrationType.ROAMING:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.RegistrationTypeRoaming;
                    break;
            }
            // Returns an empty string rather than null when no case matched.
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
