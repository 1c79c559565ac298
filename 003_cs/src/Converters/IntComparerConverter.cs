/*
 * Compares a bound integer against a fixed threshold and reports the result to WPF bindings as a
 * bool or a Visibility. Value and CompareType are set on the converter instance, usually in XAML
 * resources, and each Convert call reads them. ResultAsVisibility chooses which of the two result
 * types comes back.
 */
using System;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using System.Windows;
using Calvalin.Mbm.Modem.Definitions;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts a integerare into a bool or visibility if the compared values is true.
    /// </summary>
    public class IntComparer : IValueConverter
    {
        /// <summary>
        /// Gets or sets the result as visibility.
        /// </summary>
        public bool ResultAsVisibility { get; set; }
        /// <summary>
        /// Right-hand side of every comparison, with the bound value always on the left. With
        /// Greater and Value 3, a bound 5 passes and a bound 2 fails.
        /// </summary>
        public int Value { get; set; }
        public CompareType CompareType { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed int. A null or any other boxed type makes this
            // unboxing throw before any comparison runs.
            int ValueToCompare = (int)value;
            bool isValueOK = false;

            //Depending on compare type set
            switch (CompareType)
            {
                case CompareType.Equal:
                    if (ValueToCompare == Value)
                        isValueOK = true;
                    break;
                case CompareType.GreaterEqual:
                    if (ValueToCompare >= Value)
                        isValueOK = true;
                    break;
                case CompareType.LessEqual:
                    if (ValueToCompare <= Value)
                        isValueOK = true;
                    break;
                case CompareType.Greater:
                    if (ValueToCompare > Value)
                        isValueOK = true;
                    break;
                case CompareType.Less:
                    if (ValueToCompare < Value)
                        isValueOK = true;
                    break;
                // A CompareType not handled above leaves the result false.
                default:
                    break;
            }

            // A failed comparison maps to Collapsed, so the element also gives up its layout space
            // instead of only being hidden.
            if (ResultAsVisibility)
                return isValueOK ? Visibility.Visible : Visibility.Collapsed;
            else
                return isValueOK;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
