/*
 * Picks the status image for a module state from the images in
 * MbmPresentation.Customization.Modem. The ConverterParameter matters only for Initializing: the
 * init image appears only when the parameter is ModuleStateInUserControl.Disconnect. This lets the
 * same converter show or suppress that image depending on which control binds it. States with no
 * branch, and Initializing with any other parameter, give null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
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
            // value must be a boxed ModuleState; a null value throws on unboxing.
            ModuleState StateToCompare = (ModuleState)value;
            ImageSource ReturnedImageSource = null;

            switch (StateToCompare)
            {
                // Without the Disconnect parameter this case breaks with ReturnedImageSource still
                // null.
                case ModuleState.Initializing:
                    // parameter has to be the enum value itself. A ConverterParameter written as
                    // plain text in XAML arrives as a string, fails the type test, and leaves the
                    // image null.
                    if (parameter != null && parameter is ModuleStateInUserControl && (ModuleStateInUserControl)parameter == ModuleStateInUserControl.Disconnect)
                        ReturnedImageSource = MbmPresentation.Customization.Modem.ImageInit;
                    break;
                case ModuleState.NotFound:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageModuleNotFound;
                    break;
                case ModuleState.NotResponding:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageModuleNotResponding;
                    break;
                // NotResponding_WMCore gets the general warning image rather than the
                // module-not-responding image.
                case ModuleState.NotResponding_WMCore:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageWarning;
                    break;
                case ModuleState.WDisabled:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageWDisabled;
                    break;
                case ModuleState.RadioOff:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageNoRadio;
                    break;
                // NoService and RadioNoRegNoData share the no-service image.
                case ModuleState.NoService:
                case ModuleState.RadioNoRegNoData:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageNoService;
                    break;
                case ModuleState.NoISP:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageNoProfile;
                    break;
                // Searching takes its image from the WMSearchingService member of the same
                // customization object.
                case ModuleState.Searching:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.WMSearchingService;
                    break;
                case ModuleState.SimLock:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageSimLock;
                    break;
                case ModuleState.SimAvailable:
                    ReturnedImageSource = MbmPresentation.Customization.Modem.ImageSimFound;
                    break;
            }

            // Returns null for unlisted states such as Ready or NoSIM, so an Image bound through
            // this converter shows nothing for them.
            return ReturnedImageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
