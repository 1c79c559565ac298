/*
 * Maps a GPS mode to its short mode name. Unlike the description converter, Combined gets its own
 * name rather than sharing one with Assisted. A null value, a value of another type, Unknown or
 * any unlisted mode all give an empty string. ConvertBack throws.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    public class GpsModeToModeString : IValueConverter
    {

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String modeAsString = String.Empty;

            // This guard is needed because unboxing null to an enum throws rather than reaching
            // the catch below.
            if (value == null)
                return modeAsString;

            try
            {
                GPSMode mode = (GPSMode)value;
                // Only these four modes set a name. Any other mode value keeps the empty string
                // set above.
                if(mode == GPSMode.Standalone)
                {
                    modeAsString = MbmPresentation.MbmMessage.PositioningMessage.Standalone; 
                }
                else if(mode == GPSMode.Assisted)
                {
                    modeAsString = MbmPresentation.MbmMessage.PositioningMessage.LTO;   
                }
                else if (mode == GPSMode.MsBased) 
                {
                    modeAsString = MbmPresentation.MbmMessage.PositioningMessage.SUPL;
                }
                else if (mode == GPSMode.Combined)
                {
                    modeAsString = MbmPresentation.MbmMessage.PositioningMessage.PGPS;
                }

                return modeAsString;
            }
            catch(InvalidCastException)
            {
                // A boxed value that cannot be unboxed to GPSMode lands here and shows as an empty
                // string.
                return modeAsString;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
