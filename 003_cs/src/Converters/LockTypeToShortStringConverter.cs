/*
 * Reduces a SIM lock state to the short status-window label from the message table. Many states
 * share a label. PIN, PIN2 and RUIM_NETWORK1 show the SIM-locked text, and PUK, PUK2 and BLOCKED
 * show SIM-blocked. The phone, network, subset, provider and corporate locks all show
 * module-locked. Anything unlisted gets the SIM error label, so every path replaces the empty
 * initial value.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from LockType to the string given in the messagetable
    /// </summary>
    public class LockTypeToShortString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed LockType; a null value throws on unboxing.
            LockType Lock = (LockType)value;
            string returnValue = string.Empty;
            
            switch (Lock)
            {
                case LockType.NO_SIM:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNoSim;
                    break;
                case LockType.READY:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSuccess;
                    break;
                case LockType.BLOCKED:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimBlocked;
                    break;
                case LockType.SIM_NOT_RESPONDING:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimNotResponding;
                    break;
                // PIN maps to locked while PUK maps to blocked, so a PUK state reads the same as a
                // fully BLOCKED SIM in this label.
                case LockType.PIN:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimLocked;
                    break;
                case LockType.PUK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimBlocked;
                    break;
                case LockType.PIN2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimLocked;
                    break;
                case LockType.PUK2:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimBlocked;
                    break;
                // PHONE and NETWORK share one branch, but the next three states assign the same
                // label separately. Changing this label means editing all four assignments.
                case LockType.PHONE:
                case LockType.NETWORK:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextModuleLocked;
                    break;
                case LockType.NETWORK_SUBSET:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextModuleLocked;
                    break;
                case LockType.SERVICE_PROVIDER:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextModuleLocked;
                    break;
                case LockType.CORPORATE:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextModuleLocked;
                    break;
                // Unlike the other network-style locks, RUIM_NETWORK1 is shown as a SIM lock
                // rather than a module lock.
                case LockType.RUIM_NETWORK1:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimLocked;
                    break;
                // Reached by INVALID_SIM and by any other value not listed above.
                default:
                    returnValue = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimError;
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
