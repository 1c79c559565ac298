/*
 * A value converter that compares a bound SMSGuiStatus with the configured Status. It returns the
 * result as a bool, or, when ResultAsVisibility is set, as Visible for a match and Collapsed
 * otherwise.
 */
using System;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using System.Windows;

namespace Calvalin.Mbm.Converters
{
    public class SmsGuiStatusComparer : IValueConverter
    {
        public bool ResultAsVisibility
        {
            get;
            set;
        }

        public SMSGuiStatus Status
        {
            get;
            set;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed SMSGuiStatus; a null or any other type makes the cast
            // throw.
            SMSGuiStatus status = (SMSGuiStatus)value;
            bool isStatusEqual = status == Status;
            if (!ResultAsVisibility)
            {
                return isStatusEqual;
            }
            return (isStatusEqual) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back to the source throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
