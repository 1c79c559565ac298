/*
 * Chooses the messaging-area icon for a module state from MbmPresentation.Customization.Messaging.
 * Unlike ModuleStateToImageSource, every state gets an image. The default branch falls back to the
 * radio-off icon, so unlisted states are covered too.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using System.Windows.Media;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from ModuleState to a messageimage
    /// </summary>
    public class ModuleStateToMessageImageSource : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed ModuleState; a null value throws on unboxing.
            ModuleState StateToCompare = (ModuleState)value;
            ImageSource ReturnedImageSource = null;

            switch (StateToCompare)
            {
                // SimAvailable shows the updating icon, the same as Initializing.
                case ModuleState.Initializing:
                case ModuleState.SimAvailable:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSUpdating;
                    break;
                case ModuleState.NoSIM:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSNoSIMAvailable;
                    break;
                case ModuleState.SimLock:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSLockedSIM;
                    break;
                case ModuleState.WDisabled:
                case ModuleState.RadioOff:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSRadioOffIcon;
                    break;
                // The default label sits in the middle of the switch, which C# allows; case order
                // has no effect. States not named anywhere, such as NotFound, NoService or
                // Searching, also land here.
                case ModuleState.NotResponding_WMCore:
                default:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSRadioOffIcon;
                    break;
                // Only these three states show the radio-on icon.
                case ModuleState.NoISP:
                case ModuleState.Ready:
                case ModuleState.RadioNoRegNoData:
                    ReturnedImageSource = MbmPresentation.Customization.Messaging.SMSRadioOnIcon;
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
