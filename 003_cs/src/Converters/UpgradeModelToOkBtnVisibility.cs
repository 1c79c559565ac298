using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Calvalin.MBM;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Sets the OK button visibility in the module upgrade dialog, using the same inputs as the
    /// Cancel converter. OK is visible for an optional upgrade waiting to start and for a mandatory
    /// upgrade in progress. It is also visible for each of the three named completion results.
    /// Everything else is Collapsed, and mistyped inputs return null. Both buttons show together
    /// for a pending optional upgrade and after a failure.
    /// </summary>
    public class UpgradeModelToOkBtnVisibility : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // Null inputs fail the is checks and return null. Fewer than two elements throws
            // IndexOutOfRangeException.
            if (!(values[0] is ModuleUpgradeType) || !(values[1] is ModuleUpgradeState))
                return null;

            ModuleUpgradeType myMUpgradeType = (ModuleUpgradeType)values[0];
            ModuleUpgradeState myMUpgradeState = (ModuleUpgradeState)values[1];

            switch (myMUpgradeState)
            {
                case ModuleUpgradeState.UpgradeNeeded:
                    switch (myMUpgradeType)
                    {
                        case ModuleUpgradeType.OptionalUpgrade:
                            return Visibility.Visible;
                        case ModuleUpgradeType.MandatoryUpgrade:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }
                case ModuleUpgradeState.Upgrading:
                    // During an upgrade, only a mandatory upgrade shows OK. This differs from
                    // Cancel, which is hidden in both cases.
                    switch (myMUpgradeType)
                    {
                        case ModuleUpgradeType.OptionalUpgrade:
                            return Visibility.Collapsed;
                        case ModuleUpgradeType.MandatoryUpgrade:
                            return Visibility.Visible;
                        default:
                            return Visibility.Collapsed;
                    }
                case ModuleUpgradeState.Completed:
                    // values[2] is needed only when the state is Completed. A two-value binding
                    // throws IndexOutOfRangeException here.
                    if (!(values[2] is ModuleUpgradeResultType))
                        return null;

                    ModuleUpgradeResultType myMUResultType = (ModuleUpgradeResultType)values[2];

                    // Success, Failure and reboot-needed all show OK. Only result values outside
                    // these three hide it.
                    switch (myMUResultType)
                    {
                        case ModuleUpgradeResultType.Success:
                            return Visibility.Visible;
                        case ModuleUpgradeResultType.Failure:
                            return Visibility.Visible;
                        case ModuleUpgradeResultType.UpgradeSucceededNeedingReboot:
                            return Visibility.Visible;
                        default:
                            return Visibility.Collapsed;
                    }
                default:
                    return Visibility.Collapsed;
            }
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
