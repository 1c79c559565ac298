/*
 * Turns a LockType value into either a bool or a Visibility that tells whether it equals
 * LockType.Ready. ToNotReady inverts the test, and ReturnVisibility picks Visibility output
 * instead of bool.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Calvalin.Mbm;
using Calvalin.MBM;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.Converters
{
    public class LockTypeToIsLockTypeReady : IValueConverter
    {
        public bool ReturnVisibility
        {
            get;
            set;
        }
        public bool ToNotReady
        {
            get;
            set;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields false whatever the two flags are set to.
            if (value == null)
            {
                return false;
            }

            // Example: with both flags set, any value other than Ready gives Visible and Ready
            // gives Collapsed.
            if (ReturnVisibility)
            {
                if (ToNotReady)
                {
                    return ((LockType)value) != LockType.Ready ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    return ((LockType)value) == LockType.Ready ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            if (ToNotReady)
            {
                return !((LockType)value == LockType.Ready);
            }

            return ((LockType)value == LockType.Ready);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported, so converting back throws.
            throw new NotSupportedException();
        }

    }
}
