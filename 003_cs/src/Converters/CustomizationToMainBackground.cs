/*
 * Picks the main window background for a WPF multi-binding. If the modem customization asks for an
 * image, it returns an image brush. Otherwise it returns the background colour of the area that
 * matches the running process, and the Master process picks the area from the converter parameter.
 * The bound values are never read, so the result depends only on global customization and process
 * state at the time of conversion. ConvertBack throws, so the binding must be one-way.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Calvalin.Mbm.Converters
{
    public class CustomizationToMainBackground : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The image setting is checked before the process, so an image background wins
                // over every per-process colour.
                if (MbmPresentation.Customization.Modem.UseImageAsMainBackground)
                {
                    return new ImageBrush() { ImageSource = MbmPresentation.Customization.Modem.GenericMainBgImage };
                }
                else
                {
                    switch (MbmFramework.Process.CurrentProcess)
                    {
                        case MbmSystem.MbmProcesses.SMS:
                            return MbmPresentation.Customization.Messaging.GenericMainWindowBgColor;
                        
                        case MbmSystem.MbmProcesses.GPS:
                            return MbmPresentation.Customization.Positioning.GenericMainWindowBgColor;

                        // The Master process picks the area by the parameter: "wm", "sms" or
                        // "gps". A missing or non-string parameter returns null, so the binding
                        // gets no background. Any other string falls back to the modem colour.
                        case MbmSystem.MbmProcesses.Master:
                            String paramstr = parameter as String;
                            if (paramstr == null)
                                return null;

                            switch (paramstr)
                            {
                                case "wm":
                                    return MbmPresentation.Customization.Modem.GenericMainWindowBgColor;

                                case "sms":
                                    return MbmPresentation.Customization.Messaging.GenericMainWindowBgColor;

                                case "gps":
                                    return MbmPresentation.Customization.Positioning.GenericMainWindowBgColor;
                                    
                                default:
                                    return MbmPresentation.Customization.Modem.GenericMainWindowBgColor;
                            }
                        
                        default:
                            return MbmPresentation.Customization.Modem.GenericMainWindowBgColor;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception raised while reading the customization or the process state ends
                // up here, and the window falls back to a white brush.
                return Brushes.White;
            }
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
