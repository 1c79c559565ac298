/*
 * Maps a module state to the short status-window label from the message table. Several states
 * share a label. Both not-responding states read the same, and WDisabled reads like RadioOff.
 * States with no branch, for example Ready or NoSIM, return string.Empty.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Modem.Definitions;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from ModuleState to a string from message table
    /// </summary>
    public class ModuleStateToShortString : IValueConverter
    {
        /// <summary>
        /// Converts from ModuleState to a string
        /// </summary>
        /// <param name="value">MoudleState to convert</param>
        /// <param name="targetType">unused</param>
        /// <param name="parameter">unused</param>
        /// <param name="culture">unused</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed ModuleState; a null value throws on unboxing.
            ModuleState StateToCompare = (ModuleState)value;
            // Stays empty for any state without a case below.
            string ReturnedString = string.Empty;

            switch (StateToCompare)
            {
                case ModuleState.Initializing:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextInitializing;
                    break;
                case ModuleState.NotFound:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNotFound;
                    break;
                case ModuleState.NotResponding:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNotResponding;
                    break;
                // The WMCore variant is not told apart from NotResponding in this short label,
                // while ModuleStateToLongString gives it its own text.
                case ModuleState.NotResponding_WMCore:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNotResponding;
                    break;
                // WDisabled shows the same radio-off label as RadioOff.
                case ModuleState.WDisabled:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextRadioOff;
                    break;
                case ModuleState.RadioOff:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextRadioOff;
                    break;
                case ModuleState.NoService:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNoService;
                    break;
                case ModuleState.NoISP:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNoProfile;
                    break;
                case ModuleState.SimLock:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimLocked;
                    break;
                case ModuleState.Searching:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSearchingForNetwork;
                    break;
                case ModuleState.SimAvailable:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextSimFound;
                    break;
                // RadioNoRegNoData gets the no-data-connection label.
                // ModuleStateToMessageImageSource, by contrast, gives this state the radio-on
                // icon.
                case ModuleState.RadioNoRegNoData:
                    ReturnedString = MbmPresentation.MbmMessage.ModemMessage.StatusWindowInfoTextNoDataConnection;
                    break;
            }

            // Returns an empty string rather than null for unhandled states, so a bound text
            // element clears.
            return ReturnedString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
