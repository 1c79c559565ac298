using System;
using System.Windows.Data;
using Calvalin.Mbm.Modem.Definitions;
using MbmPresentation.MbmMessage;

namespace Calvalin.Mbm.Converters
{
    public class GpsModeToModeInfoString : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            GPSMode mode = (GPSMode)value;
            switch (mode)
            {
                case GPSMode.Standalone:
                    return PositioningMessage.StandaloneText;

                case GPSMode.Assisted:
                case GPSMode.Combined:
                    return PositioningMessage.LtoText;

                case GPSMode.MsBased:
                    return PositioningMessage.SuplText;

                case GPSMode.Unknown:
                default:
                    return String.Empty;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
