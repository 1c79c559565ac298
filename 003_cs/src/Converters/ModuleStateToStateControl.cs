/*
 * Maps a ModuleState to a new user control to show for that state: PIN login or PIN change for the
 * locked states, the connect control when ready, and an info control for anything else.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Calvalin.Mbm;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Modem.UserControls;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.Converters
{
    public class ModuleStateToStateControl : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {            
            // The unboxing cast throws if the value is null or not a ModuleState, so such input
            // never reaches the default branch.
            var state = (ModuleState)value;
            switch (state)
            {
                case ModuleState.LockedPin:
                {
                    return new SimLoginControl { Type = SimLoginControl.ControlType.Login };
                }

                case ModuleState.ChangePinRequired:
                {
                    return new SimLoginControl { Type = SimLoginControl.ControlType.ChangePin };
                }

                case ModuleState.Ready:
                {
                    return new ConnectUserControl();
                }
                // Every state not matched above falls back to the info control.
                default:
                {
                    return new InfoControl();
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back gives null instead of a state.
            return null;
        }
    }
}
