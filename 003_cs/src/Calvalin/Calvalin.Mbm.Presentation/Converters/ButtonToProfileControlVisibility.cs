/*
 * Shows or hides a profile window control according to the window mode, with the converter
 * parameter naming the control. ProfileCopy shows only Copy and Close, and ProfileEdit shows only
 * Edit and Close. Any other mode shows every control except those three, and a value of another
 * type is Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    public class ButtonToProfileControlVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Type T = value.GetType();

            if (T != typeof(ProfileWindowModeType))
                return Visibility.Visible;

            ProfileWindowModeType buttonType = (ProfileWindowModeType)value;
            string controlType = "";

            // A null or non-string parameter becomes "", so that control is Hidden in copy and
            // edit modes and Visible otherwise; names compare case-sensitively.
            if (parameter != null && parameter.GetType() == typeof(string))
                controlType = (string)parameter;

            switch (buttonType)
            {
                // Copy 
                case ProfileWindowModeType.ProfileCopy:
                    // Hidden rather than Collapsed means a hidden control still takes up its
                    // layout space.
                    return ((controlType == "Copy") || (controlType == "Close")) ? Visibility.Visible : Visibility.Hidden;

                // Edit
                case ProfileWindowModeType.ProfileEdit:
                    return ((controlType == "Edit") || (controlType == "Close")) ? Visibility.Visible : Visibility.Hidden;

                // Add
                default:
                    return ((controlType == "Copy") || (controlType == "Edit") || (controlType == "Close")) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
