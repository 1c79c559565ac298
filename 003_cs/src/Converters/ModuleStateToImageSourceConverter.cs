using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using MbmPresentation;
using System.Windows.Media;
using Calvalin.Mbm.Modem.Definitions;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from ModuleState to a ImageSource
    /// </summary>
    public class ModuleStateToImageSource : IValueConverter
    {
        /// <summary>
        /// Converts the ModuleState into a ImageSource
        /// </summary>
        /// <param name="value">ModuleState</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">If ModuleState = inintialization and parameter = DisconnectUserControl then return initialization imageSource</param>
        /// <param name="culture">Unused</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ModuleState StateToCompare = (ModuleState)value;
            ImageSource ReturnedImageSource = null;

            switch (StateToCompare)
            {
                case ModuleState.Initializing:
                    if (parameter != null && parameter is ModuleStateInUserControl && (ModuleStateInUserControl)parameter == ModuleStateInUserControl.Disconnect)
                        ReturnedImageSource = Customization.Modem.ImageInit;
                    break;
                case ModuleState.NotFound:
                    ReturnedImageSource = Customization.Modem.ImageModuleNotFound;
                    break;
                case ModuleState.NotResponding:
                    ReturnedImageSource = Customization.Modem.ImageModuleNotResponding;
                    break;
                case ModuleState.NotResponding_WMCore:
                    ReturnedImageSource = Customization.Modem.ImageWarning;
                    break;
                case ModuleState.WDisabled:
                    ReturnedImageSource = Customization.Modem.ImageWDisabled;
                    break;
                case ModuleState.RadioOff:
                    ReturnedImageSource = Customization.Modem.ImageNoRadio;
                    break;
                case ModuleState.NoService:
                case ModuleState.RadioNoRegNoData:
                    ReturnedImageSource = Customization.Modem.ImageNoService;
                    break;
                case ModuleState.NoISP:
                    ReturnedImageSource = Customization.Modem.ImageNoProfile;
                    break;
                case ModuleState.Searching:
                    ReturnedImageSource = Customization.Modem.WMSearchingService;
                    break;
                case ModuleState.SimLock:
                    ReturnedImageSource = Customization.Modem.ImageSimLock;
                    break;
                case ModuleState.SimAvailable:
                    ReturnedImageSource = Customization.Modem.ImageSimFound;
                    break;
            }

            return ReturnedImageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
