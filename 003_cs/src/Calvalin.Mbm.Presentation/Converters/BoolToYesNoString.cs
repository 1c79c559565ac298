/*
 * Turns a bool into the modem message set's No text for false and its Yes text for true, for
 * display in one-way bindings.
 */
using System;
using System.Windows.Data;

namespace Calvalin.Mbm.Converters
{
    public class BoolToYesNoString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool, because a null or any other type makes this cast
            // throw.
            bool b = (bool)value;
            
            if (!b)
            {
                return MbmPresentation.MbmMessage.ModemMessage.No;
            }
            
            return MbmPresentation.MbmMessage.ModemMessage.Yes;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
