using System;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.Enums;
using System.Windows;
using Calvalin.Mbm.Modem.Definitions;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Converts from ModuleState to boolean or visibility depending on ResultAsVisibility
    /// </summary>
    public class ModuleStateComparer : IValueConverter
    {
        /// <summary>
        /// Gets or sets the result as visibility, defines if the returned value is a boolean or a visibility
        /// </summary>
        public bool ResultAsVisibility { get; set; }
        
        /// <summary>
        /// Gets or sets the state of the ModuleState
        /// </summary>
        public ModuleState State { get; set; }
        
        /// <summary>
        /// Gets or sets the type of comparison to use
        /// </summary>
        public CompareType CompareType { get; set; }

        /// <summary>
        /// Returns boolean or visibilitly of the compare of ModuleState
        /// </summary>
        /// <param name="value">ModuleState value to compare</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed ModuleState; null or any other type throws.
            ModuleState StateToCompare = (ModuleState)value;
            bool isStateOK = false;
            
            //Depending on compare type set
            switch (CompareType)
            {
                case CompareType.Equal:
                    if (StateToCompare == State)
                        isStateOK = true;
                    break;
                // Ordered comparisons use the enum's underlying values, so reordering or
                // renumbering ModuleState members changes which states pass. Example: State
                // SimAvailable with GreaterEqual is true for every member whose value is at or
                // above SimAvailable.
                case CompareType.GreaterEqual:
                    if (StateToCompare >= State)
                        isStateOK = true;
                    break;
                case CompareType.LessEqual:
                    if (StateToCompare <= State)
                        isStateOK = true;
                    break;
                case CompareType.Greater:
                    if (StateToCompare > State)
                        isStateOK = true;
                    break; 
                case CompareType.Less:
                    if (StateToCompare < State)
                        isStateOK = true;
                    break;
                // An unknown CompareType gives false, which shows as Collapsed.
                default:
                    break;
            }

            if (ResultAsVisibility)
                return isStateOK ? Visibility.Visible : Visibility.Collapsed;
            else
                return isStateOK;
        }

        /// <summary>
        /// One-way only; a two-way binding throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
