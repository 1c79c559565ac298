/*
 * A value converter that reports whether a bound string holds a phone number, meaning anything
 * other than null, a non-string, empty or "N/A". It returns a bool, or, with ResultAsVisibility
 * set, Visible or Collapsed.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Calvalin.Mbm.Converters
{
    public class StringToIsPhoneNumberAviable : IValueConverter
    {
        public bool ResultAsVisibility
        {
            get;
            set;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string phoneNumber = value as String;
            bool isPhoneNumberAviable = false;
            // Null and non-string values leave the result false.
            if (phoneNumber != null)
            {
                // An exact match on "N/A", so other placeholder text such as "n/a" counts as a
                // number.
                isPhoneNumberAviable = !phoneNumber.Equals(String.Empty) && !phoneNumber.Equals("N/A");
            }
            if (!ResultAsVisibility)
            {
                return isPhoneNumberAviable;
            }
            return (isPhoneNumberAviable) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
