using System;
using System.Windows.Data;
using System.Windows;

namespace Calvalin.Mbm.Converters
{
    public class StringToIsFormatedIpAddress : IValueConverter
    {
        public bool ResultAsVisibility
        {
            get;
            set;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and non-string values count as empty, so they yield false or Collapsed.
            string ipAddress = value as String;
            if (ipAddress == null)
            {
                ipAddress = string.Empty;
            }

            // The comparisons are exact, so any other non-empty text, including whitespace, counts
            // as available.
            bool isFormatedIPAddressAvailable = !ipAddress.Equals(String.Empty) && !ipAddress.Equals("0.0.0.0");
            if (!ResultAsVisibility)
            {
                return isFormatedIPAddressAvailable;
            }
            return (isFormatedIPAddressAvailable) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back throws.
            throw new NotImplementedException();
        }

        #endregion
    }
}
