/*
 * Maps a SIM or device lock state to the text telling the user what to enter or unlock. Only ten
 * login and lock states have text. Every other state, such as ready or not inserted, returns an
 * empty string. ConvertBack throws, so it suits one-way bindings only.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    public class LockTypeToActionString : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or on a value that is not a LockType. This
            // converter has no guard for either.
            LockType lockState = (LockType)value;
            String lockAction = String.Empty;

            // There is no default case. Any state not listed leaves lockAction as String.Empty, so
            // the bound text goes blank rather than showing stale text.
            switch (lockState)
            {
                case LockType.SimPinLogin:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimPinLoginText;
                    break;
                case LockType.SimPukLogin:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimPukLoginText;
                    break;
                // The code-lock states use the "Two" info texts, which are separate from the PIN
                // and PUK login texts above.
                case LockType.SimPinCodeLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPinTwo;
                    break;
                case LockType.SimPukCodeLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPukTwo;
                    break;
                case LockType.PhoneSimLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextPhone;
                    break;
                case LockType.NetworkLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextNetwork;
                    break;
                case LockType.NetworkSubsetLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextNetworkSubset;
                    break;
                case LockType.ServiceProviderLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextServiceProvider;
                    break;
                case LockType.CorporateLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextCorporate;
                    break;
                // PhoneToSimLock uses the extended info text, not the network texts used for the
                // personalization locks above it.
                case LockType.PhoneToSimLock:
                    lockAction = MbmPresentation.MbmMessage.ModemMessage.SimInfoTextExtended;
                    break;
            }

            return lockAction;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
