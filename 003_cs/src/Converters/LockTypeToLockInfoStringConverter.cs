/*
 * Maps a SIM lock state to the explanatory text shown next to an unlock entry. Each text is read
 * from the message table under MbmPresentation.MbmMessage.ModemMessage at conversion time. Only
 * PIN, PUK, PIN2, PUK2, the phone, network, subset, provider and corporate locks, and
 * RUIM_NETWORK1 get a text; every other state gives an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from LockType to a information string
    /// </summary>
    public class LockTypeToLockInfoString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed LockType; a null value makes this unboxing throw.
            LockType Lock = (LockType)value;
            string returnValue = string.Empty;

            // There is no default branch. States such as READY, NO_SIM or BLOCKED leave
            // returnValue at string.Empty, so the bound text shows nothing for them.
            switch (Lock)
            {
                case LockType.PIN:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimPinLoginInfoText;
                    break;
                case LockType.PUK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimPukLoginInfoText;
                    break;
                case LockType.PIN2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextPinTwo;
                    break;
                case LockType.PUK2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextPukTwo;
                    break;
                case LockType.PHONE:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextPhone;
                    break;
                case LockType.NETWORK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextNetwork;
                    break;
                case LockType.NETWORK_SUBSET:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextNetworkSubset;
                    break;
                case LockType.SERVICE_PROVIDER:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextServiceProvider;
                    break;
                case LockType.CORPORATE:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextCorporate;
                    break;
                // RUIM_NETWORK1 uses the extended info text rather than a network text of its own.
                case LockType.RUIM_NETWORK1:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.SimLockedInfoTextExtended;
                    break;
            }
            // Returns an empty string rather than null for unhandled states, so a bound TextBlock
            // clears instead of keeping stale text.
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
