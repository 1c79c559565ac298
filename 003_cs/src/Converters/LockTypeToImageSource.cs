/*
 * Picks the status icon from the modem customization for a SIM lock state. Ready, invalid and
 * unknown each have their own icon. PIN and PUK logins, the PIN and PUK code locks, and
 * PhoneToSimLock share the SIM lock icon. PhoneSimLock and the network, subset, service provider
 * and corporate locks share the network lock icon. Every other state gets the no-SIM icon.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;
using System.Windows.Media;

namespace Calvalin.Mbm.Converters
{
    public class LockTypeToImageSource : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws on null or on a non-LockType value. No fallback image is
            // returned in that case.
            LockType lockState = (LockType)value;
            ImageSource lockImage = null;

            switch (lockState)
            {
                case LockType.SimReady:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimOk;
                    break;
                case LockType.SimInvalid:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimBlocked;
                    break;
                case LockType.Unknown:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimError;
                    break;
                case LockType.SimPinLogin:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                case LockType.SimPukLogin:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                case LockType.SimPinCodeLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                case LockType.SimPukCodeLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                case LockType.PhoneSimLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageNetworkLock;
                    break;
                case LockType.NetworkLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageNetworkLock;
                    break;
                case LockType.NetworkSubsetLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageNetworkLock;
                    break;
                case LockType.ServiceProviderLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageNetworkLock;
                    break;
                case LockType.CorporateLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageNetworkLock;
                    break;
                // PhoneToSimLock shows the SIM lock icon, not the network lock icon, even though
                // its neighbours in the list use the network icon.
                case LockType.PhoneToSimLock:
                    lockImage = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                // This default covers every state not named above, including SimNotInserted and
                // Inactivated. Those states therefore show the no-SIM icon.
                default:
                    lockImage = MbmPresentation.Customization.Modem.ImageNoSim;
                    break;
            }

            return lockImage;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
