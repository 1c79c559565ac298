/*
 * Maps a GPS mode to the longer positioning description text shown to the user. Assisted and
 * Combined share the same text. Unknown and any unlisted mode give an empty string.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    public class GpsModeToModeInfoString : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no null or type guard here. The unboxing cast throws on a null value or a
            // value of another type.
            GPSMode mode = (GPSMode)value;
            switch (mode)
            {
                case GPSMode.Standalone:
                    return MbmPresentation.MbmMessage.PositioningMessage.StandaloneText;

                case GPSMode.Assisted:
                case GPSMode.Combined:
                    return MbmPresentation.MbmMessage.PositioningMessage.LtoText;

                case GPSMode.MsBased:
                    return MbmPresentation.MbmMessage.PositioningMessage.SuplText;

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
