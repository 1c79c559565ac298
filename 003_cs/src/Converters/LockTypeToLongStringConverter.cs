/*
 * Turns a SIM lock state into the long status sentence from the message table. It covers SIM
 * presence and readiness as well as each PIN, PUK and lock variant. Unlike
 * LockTypeToLockInfoString, every branch assigns a text. States not listed fall to a generic SIM
 * error message, so the empty initial value is always replaced.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
   /// <summary>
    /// Converts from LockType to the string 
    /// </summary>
    public class LockTypeToLongString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing requires a boxed LockType; a null value throws here.
            LockType Lock = (LockType)value;
            string returnValue = string.Empty;
            
            switch (Lock)
            {
                case LockType.SIM_NOT_RESPONDING:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimNotRespondingInfoText;
                    break;
                case LockType.NO_SIM:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextNoSim;
                    break;
                case LockType.INVALID_SIM:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextOther;
                    break;
                case LockType.BLOCKED:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextBlocked;
                    break;
                case LockType.READY:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimSuccessText;
                    break;
                // PIN and PUK use the LoginText entries. PIN2, PUK2 and the lock states below use
                // the separate InfoText entries.
                case LockType.PIN:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimPinLoginText;
                    break;
                case LockType.PUK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimPukLoginText;
                    break;
                case LockType.PIN2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPinTwo;
                    break;
                case LockType.PUK2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPukTwo;
                    break;
                case LockType.PHONE:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPhone;
                    break;
                case LockType.NETWORK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextNetwork;
                    break;
                case LockType.NETWORK_SUBSET:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextNetworkSubset;
                    break;
                case LockType.SERVICE_PROVIDER:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextServiceProvider;
                    break;
                case LockType.CORPORATE:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextCorporate;
                    break;
                // RUIM_NETWORK1 maps to the extended text, the same choice
                // LockTypeToLockInfoString makes for its info text.
                case LockType.RUIM_NETWORK1:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextExtended;
                    break;
                // Any other LockType value lands here and shows the generic SIM error text,
                // including a number cast to LockType that matches no member.
                default:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimErrorInfoText;
                    break;
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
