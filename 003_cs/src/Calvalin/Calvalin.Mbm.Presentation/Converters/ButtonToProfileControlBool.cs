/*
 * Returns false for ProfileEdit and ProfileCopy and true for any other window mode. It also
 * returns true for a value that is not a ProfileWindowModeType, and is meant for one-way bindings
 * of a bool property.
 */
using System;
using System.Windows.Data;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    public class ButtonToProfileControlBool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value makes GetType throw before the type fallback applies.
            Type T = value.GetType();

            if (T != typeof(ProfileWindowModeType))
                return true;

            ProfileWindowModeType buttonType = (ProfileWindowModeType)value;

            switch (buttonType)
            {
                case ProfileWindowModeType.ProfileEdit:
                case ProfileWindowModeType.ProfileCopy:
                    return false;
                default:
                    return true;
            }
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
