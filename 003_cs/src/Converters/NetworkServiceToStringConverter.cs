/*
 * Turns the current radio service type into the technology label shown to the user. The
 * customization flag WMDisplayHSPAnot3G picks between two schemes. One uses detailed
 * per-technology texts from the message table; the other is a coarse 2G/3G split written as string
 * literals. A second flag, WMDisplay3GWithUMTS, affects only W_CDMA in the detailed scheme. Both
 * switches have a default branch, so every value ends in an assignment.
 */
using System;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts a net servive to a string given in message table
    /// </summary>
    public class NetworkServiceToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed ServiceType; a null value throws on unboxing.
            ServiceType Service = (ServiceType)value;
            string returnValue = MbmPresentation.MbmMessage.ModemMessage.Unknown;

            // The flag is read on every call, so a change takes effect the next time the binding
            // converts.
            if (MbmPresentation.Customization.Modem.WMDisplayHSPAnot3G)
            {
                switch (Service)
                {
                    case ServiceType.EDGE:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceEdgeText;
                        break;
                    case ServiceType.GPRS:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceGprsText;
                        break;
                    // HSDPA alone shows the HSPA text, while HSDPA_HSUPA below shows the 3G text.
                    case ServiceType.HSDPA:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceHspaText;
                        break;
                    case ServiceType.NONE:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceNoneText;
                        break;
                    case ServiceType.HSDPA_HSUPA:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceThreeGText;
                        break;
                    case ServiceType.W_CDMA:
                        // With this flag set, W_CDMA shows the combined 3G/UMTS text; otherwise it
                        // shows plain UMTS.
                        if (MbmPresentation.Customization.Modem.WMDisplay3GWithUMTS)
                        {
                            returnValue = MbmPresentation.MbmMessage.ModemMessage.Service3GUmtsText;
                        }
                        else
                        {
                            returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceUmtsText;
                        }
                        break;
                    case ServiceType.HSDPA_HSUPA_HSPA_PLUS:
                        returnValue = MbmPresentation.MbmMessage.ModemMessage.ServiceHspaPlusText;
                        break;
                    case ServiceType.HSDPA_HSUPA_HSPA_PLUS_OLD:
                        // The older HSPA+ value gets an empty label in this scheme, the same as
                        // unlisted values.
                        returnValue = "";
                        break;
                    default:
                        returnValue = "";
                        break;
                }
            }
            else
            {
                // Coarse scheme: EDGE and GPRS read 2G, and HSDPA, HSDPA_HSUPA, W_CDMA and HSPA+
                // read 3G. NONE, the older HSPA+ value and anything else read empty. These labels
                // are literals and do not come from the message table.
                switch (Service)
                {
                    case ServiceType.EDGE:
                        returnValue = "2G";
                        break;
                    case ServiceType.GPRS:
                        returnValue = "2G";
                        break;
                    case ServiceType.HSDPA:
                        returnValue = "3G";
                        break;
                    // No service shows nothing here, whereas the detailed scheme shows
                    // ServiceNoneText.
                    case ServiceType.NONE:
                        returnValue = "";
                        break;
                    case ServiceType.HSDPA_HSUPA:
                        returnValue = "3G";
                        break;
                    case ServiceType.W_CDMA:
                        returnValue = "3G";
                        break;
                    case ServiceType.HSDPA_HSUPA_HSPA_PLUS:
                        returnValue = "3G";
                        break;
                    case ServiceType.HSDPA_HSUPA_HSPA_PLUS_OLD:
                        returnValue = "";
                        break;
                    default:
                        returnValue = "";
                        break;
                }
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
