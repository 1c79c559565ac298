/*
 * WPF binding converters that turn modem, module and profile state from view-model bindings into
 * button text, tooltips, status strings, visibility, booleans and font weights. Single-value
 * converters cast or type-check the bound value and switch on it. Multi-value converters first
 * check the count and types of the values array and fall back to a neutral result (empty string,
 * false, Collapsed, Normal or null) when the shape does not match. The texts come from
 * MbmPresentation.MbmMessage, and some carry placeholders such as <<model>> that are filled in
 * here. Every ConvertBack throws except the one in SMSStatusToSmsStatus, which maps both ways.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Picks the label of a single connect/disconnect toggle button by sorting connection states
    /// into three groups: connected, still in progress, and everything else.
    /// </summary>
    public class ConnectionStateToToggleText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed without a type check, so a null binding value throws here
            // instead of reaching the default branch.
            ConnectionState connectionState = (ConnectionState)value;

            switch (connectionState)
            {
                case ConnectionState.Connected:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionButtonTextDisconnect;

                // These three states mean a connection attempt is under way, so pressing the
                // button aborts it instead of starting a new one.
                case ConnectionState.AquiringIP:
                case ConnectionState.Connecting:
                case ConnectionState.Activating:
                    return MbmPresentation.MbmMessage.ModemMessage.Cancel; //<<<To show, that connection will be canceled if this is pressed.

                case ConnectionState.Disconnected:
                case ConnectionState.ActivationNeeded:
                case ConnectionState.Disconnecting:
                case ConnectionState.Failure:
                case ConnectionState.InvalidConfiguration:
                case ConnectionState.ROAMinReached:
                // The listed states and default share one branch, so any state not matched above,
                // including one added to the enum later, shows the connect text.
                default:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionButtonTextConnect;
            }
        }

        /// <summary>
        /// The converter is meant for one-way bindings; a two-way binding that pushes a value back
        /// will hit this exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Tooltip counterpart of ConnectionStateToToggleText with the same three groups; the two are
    /// bound side by side, so a change to the grouping in one should be made in the other or the
    /// text and tooltip will disagree.
    /// </summary>
    public class ConnectionStateToToggleToolTip : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ConnectionState connectionState = (ConnectionState)value;

            switch (connectionState)
            {
                case ConnectionState.Connected:
                    return MbmPresentation.MbmMessage.ModemMessage.ToolTipWMWindowDisconnectButton;

                case ConnectionState.AquiringIP:
                case ConnectionState.Connecting:
                case ConnectionState.Activating:
                    return MbmPresentation.MbmMessage.ModemMessage.ToolTipWMWindowCancelButton;

                case ConnectionState.Disconnected:
                case ConnectionState.ActivationNeeded:
                case ConnectionState.Disconnecting:
                case ConnectionState.Failure:
                case ConnectionState.InvalidConfiguration:
                case ConnectionState.ROAMinReached:
                default:
                    return MbmPresentation.MbmMessage.ModemMessage.ToolTipWMWindowConnectButton;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Unlike the toggle converters, each in-progress state gets its own status text.
    /// ActivationNeeded, Failure, InvalidConfiguration and ROAMinReached have no case and fall to
    /// default, so they display as Disconnected.
    /// </summary>
    public class ConnectionStatusToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ConnectionState connectionState = (ConnectionState)value;

            switch (connectionState)
            {
                case ConnectionState.Connected:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusConnected;

                case ConnectionState.Connecting:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusConnecting;

                case ConnectionState.AquiringIP:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusAquiringIP;

                case ConnectionState.Disconnecting:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusDisconnecting;

                case ConnectionState.Activating:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusActivating;

                case ConnectionState.Disconnected:
                default:
                    return MbmPresentation.MbmMessage.ModemMessage.ConnectionStatusDisconnected;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Splits a space-separated product version string into a product number (the first three
    /// tokens), an optional R-state and an optional version number, then returns the part chosen by
    /// a ProductVersionFormat parameter. Any input it cannot parse yields an empty string.
    /// </summary>
    public class ProductVersionStringParser : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be an exact string; null, any other type and the empty string all
            // return string.Empty before any splitting.
            if (value == null)
            {
                // No value provided, return empty string.
                return string.Empty;
            }
            else if (value.GetType() != typeof(string))
            {
                // Value is not a string, return empty string.
                return string.Empty;
            }
            else if (value.ToString().Equals(string.Empty))
            {
                // Value is empty string, return empty string.
                return string.Empty;
            }
            else
            {
                // The split is on single spaces, so repeated spaces produce empty tokens that
                // count toward the length; "A  B C" gives four tokens, the second one empty.
                string[] versions = value.ToString().Split(' ');
                // Only three to five tokens are accepted; two tokens or six and more return an
                // empty string.
                if (versions.Length < 3)
                {
                    // Not enough contents, return empty string.
                    return string.Empty;
                }
                else if (versions.Length > 5)
                {
                    // Unexpected contents, return empty string.
                    return string.Empty;
                }
                else
                {
                    // Stays empty if the format does not match any case in the switch below.
                    string versionString = string.Empty;

                    // 1st, 2nd and 3rd values are product number
                    string productNumber = versions[0] + " " + versions[1] + " " + versions[2];

                    // Check if a value exists at position 3
                    string rState = string.Empty;
                    // With four tokens the last one is an R-state if it starts with r or R, else
                    // the version number. With five tokens the last is always taken as the version
                    // number and overwrites token 3 when that was not an R-state. Example: "ABC
                    // 123 456 R2A 10" gives R-state "R2A" and version "10"; "ABC 123 456 7 8"
                    // gives no R-state and version "8".
                    string versionNumber = string.Empty;
                    // StartsWith with ignoreCase true and the binding culture makes "R1A" and
                    // "r1a" both count as R-states.
                    if (versions.Length > 3)
                    {
                        // Check for RState...
                        if (versions[3].StartsWith("r", true, culture))
                        {
                            rState = versions[3];
                        }
                        else
                        {
                            // no rState, assume version
                            versionNumber = versions[3];
                        }
                    }
                    // There could also be a value at position 4
                    if (versions.Length > 4)
                    {
                        // assume it is a version number
                        versionNumber = versions[4];
                    }

                    // Check format that is wanted...
                    // By default we want format to be RState
                    ProductVersionFormat format = ProductVersionFormat.ProductVersionRState;
                    // A missing parameter, or one that is not exactly a boxed ProductVersionFormat
                    // (a plain string from XAML, for instance), falls back to the combined
                    // ProductVersionRState format.
                    if (parameter == null)
                    {
                        // We expected format as parameter
                        format = ProductVersionFormat.ProductVersionRState;
                    }
                    else if (parameter.GetType() != typeof(ProductVersionFormat))
                    {
                        // We wanted a valid format from ProductVersionFormat type...
                        format = ProductVersionFormat.ProductVersionRState;
                    }
                    else
                    {
                        format = (ProductVersionFormat)parameter;
                    }

                    // Build the string with the requested format...
                    switch (format)
                    {
                        // The product number is always three tokens joined by single spaces, e.g.
                        // "ABC 123 456".
                        case ProductVersionFormat.ProductNumber:
                            versionString = productNumber; break;
                        case ProductVersionFormat.RState:
                            // Empty when token 3 did not start with r or when there are only three
                            // tokens.
                            versionString = rState; break;
                        case ProductVersionFormat.VersionNumber:
                            // Empty when there are only three tokens or token 3 was an R-state and
                            // there is no token 4.
                            versionString = versionNumber; break;
                        case ProductVersionFormat.ProductVersionRState:
                            // The version number wins over the R-state when both exist. When
                            // neither exists the result still ends in the separator: "ABC 123 456"
                            // gives "ABC 123 456 - ".
                            if (versionNumber == string.Empty)
                            {
                                versionString = productNumber + " - " + rState;
                            }
                            else
                            {
                                versionString = productNumber + " - " + versionNumber;
                            }
                            break;
                    }

                    // A format value outside the four handled cases leaves versionString empty.
                    return versionString;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Decides whether a custom APN editor is shown from the first three digits of an IMSI, which
    /// form the mobile country code; codes 440 and 441 hide it. Returns a Visibility or a bool
    /// depending on ResultAsBool.
    /// </summary>
    public class IMSIToVisibility : IValueConverter
    {
        /// <summary>
        /// Set on the converter instance, usually in XAML. False returns Visibility.Visible or
        /// Collapsed; true returns a bool for bindings such as IsEnabled.
        /// </summary>
        public bool ResultAsBool { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every input value is written to the debug log, including invalid ones, before any
            // checks.
            MbmFramework.Debug.Log(Severity.Debug, "Converter IMSIToVisibility inparam is:" + value);

            // Starts hidden; only a value that passes every check below can make it true.
            bool isVisible = false;

            // Both branches run the same checks: an exact string of at least three characters that
            // are all decimal digits. They differ only in whether failure returns Collapsed or
            // false.
            if (ResultAsBool == false)
            {
                // Convert for Visibility type
                if (value == null)
                {
                    // No value provided, do not show text box container.
                    return Visibility.Collapsed;
                }
                else if (value.GetType() != typeof(string))
                {
                    // Value is not a string, do not show text box container.
                    return Visibility.Collapsed;
                }
                else if (value.ToString().Length < 3)
                {
                    // Value is not a real IMSI, do not show text box container.
                    return Visibility.Collapsed;
                }
                else if (!Regex.IsMatch(value.ToString(), @"^[\d]+$"))
                {
                    // Value contains none numeric characters, do not show text box container.
                    return Visibility.Collapsed;
                }
            }
            else
            {
                // Convert for bool type
                if (value == null)
                {
                    // No value provided, do not show text box container.
                    return false;
                }
                else if (value.GetType() != typeof(string))
                {
                    // Value is not a string, do not show text box container.
                    return false;
                }
                else if (value.ToString().Length < 3)
                {
                    // Value is not a real IMSI, do not show text box container.
                    return false;
                }
                else if (!Regex.IsMatch(value.ToString(), @"^[\d]+$"))
                {
                    // Value contains none numeric characters, do not show text box container.
                    return false;
                }
            }

            // IMSI given
            string inparam = (string)value;

            // Get country code
            string country = inparam.Substring(0, 3);
            // The length guard above makes Substring(0, 3) safe. Example: "440101234567890" starts
            // with 440 and is hidden; "240011234567890" starts with 240 and is shown.
            if (country == "440" || country == "441")
            {
                // Japan, so hide custom apn edit
                isVisible = false;
            }
            else
            {
                // Not Japan, so show custom apn edit
                isVisible = true;
            }

            // Correct output
            if (ResultAsBool)
            {
                // Boxed bool for bool-typed targets.
                return isVisible;
            }
            else
            {
                // Collapsed rather than Hidden, so a hidden editor takes no layout space.
                if (isVisible) return Visibility.Visible;
                else return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Maps between two enums with matching member names, SMSStatus and SmsStatus, in both
    /// directions.
    /// </summary>
    public class SMSStatusToSmsStatus : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert from Modem Defintions type to Enum type
            SMSStatus status = (SMSStatus)value;

            // Each member is mapped by name, not by numeric value, so the two enums may number
            // their members differently.
            switch (status)
            {
                case SMSStatus.OK:
                    {
                        return SmsStatus.OK;
                    }
                case SMSStatus.Warning:
                    {
                        return SmsStatus.Warning;
                    }
                case SMSStatus.Error:
                    {
                        return SmsStatus.Error;
                    }
                case SMSStatus.Fail:
                    {
                        return SmsStatus.Fail;
                    }
                case SMSStatus.Debug:
                    {
                        return SmsStatus.Debug;
                    }
                default:
                    {
                        // Any SMSStatus outside the five mapped members becomes null.
                        return null;
                    }
            }
        }

        /// <summary>
        /// ConvertBack mirrors Convert one member at a time, so a round trip keeps the member for
        /// the five mapped values; any other value becomes null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert from Enum type to Modem Defintons type
            SmsStatus status = (SmsStatus)value;

            switch (status)
            {
                case SmsStatus.OK:
                    {
                        return SMSStatus.OK;
                    }
                case SmsStatus.Warning:
                    {
                        return SMSStatus.Warning;
                    }
                case SmsStatus.Error:
                    {
                        return SMSStatus.Error;
                    }
                case SmsStatus.Fail:
                    {
                        return SMSStatus.Fail;
                    }
                case SmsStatus.Debug:
                    {
                        return SMSStatus.Debug;
                    }
                default:
                    {
                        return null;
                    }
            }
        }
    }

    /// <summary>
    /// Chooses whether one GPS notification box is visible. values[0] is a bool for GPS support and
    /// values[1] a ModuleState, while the parameter names the box. Initializing outranks
    /// not-communicating, which outranks not-supported, so at most one of those three boxes shows;
    /// the general ShowNotification box shows if any of them applies.
    /// </summary>
    public class GpsStartupErrorToNotificationBoxVisibility : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly two values of these types are required; anything else, such as an unresolved
            // binding, hides the box. The Notification parameter is then cast without a check, so
            // a binding with matching values but no parameter throws.
            if (values.Count() == 2 && values[0] is bool && values[1] is ModuleState)
            {
                // Convert from Modem Gps state
                var whatToShow = (Notification)parameter;
                // Stays false for notifications that have no rule below.
                bool doShow = false;

                // Is GPS option missing
                bool gpsNotSupported = !((bool) values[0]);

                // Module is not communicating
                var conv = new ModuleStateComparer();
                // The result of Convert is cast to bool below, so this mode has to make the
                // comparer return a bool rather than a Visibility.
                conv.ResultAsVisibility = false;
                conv.State = ModuleState.ModuleStarted;
                conv.CompareType = CompareType.IsLess;
                // Compares the module state with ModuleStarted using IsLess.
                bool displayNoComError = (bool)conv.Convert(values[1], null, null, null);

                // Module does not communicate yet
                conv.State = ModuleState.Started;
                // The same comparer is reused, so State and CompareType must be reset before each
                // call; each Convert uses whatever was set just before it.
                conv.CompareType = CompareType.IsEqual;
                bool displayInitializing = (bool)conv.Convert(values[1], null, null, null);

                // Each case reads the flags in priority order so that lower-priority boxes give
                // way to higher ones.
                switch (whatToShow)
                {
                    case Notification.ShowNotification:
                        {
                            // The general box shows when any of the three conditions holds.
                            if (gpsNotSupported || displayNoComError || displayInitializing)
                            {
                                doShow = true;
                            }
                            break;
                        }

                    case Notification.ShowGpsNotSupported:
                        {
                            // Not-supported is shown only when the module is neither initializing
                            // nor failing to communicate. For example, GPS unsupported while the
                            // state equals Started leaves this box hidden.
                            if (displayInitializing || displayNoComError)
                            {
                                doShow = false;
                            }
                            else
                            {
                                doShow = gpsNotSupported;
                            }
                            break;
                        }

                    case Notification.ShowModuleNotCommunicating:
                        {
                            // Initializing takes precedence, so the not-communicating box stays
                            // hidden while the module is in the Started state.
                            if (displayInitializing)
                            {
                                doShow = false;
                            }
                            else
                            {
                                doShow = displayNoComError;
                            }
                            break;
                        }

                    case Notification.ShowModuleInitializing:
                        {
                            // This flag is not masked by anything, as it has the highest priority.
                            doShow = displayInitializing;
                            break;
                        }

                    // These notifications and any unknown value are always collapsed.
                    case Notification.ShowModuleRestart:
                    case Notification.ShowModuleNotRestarting:
                    default:
                        {
                            break;
                        }
                }

                if (doShow)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }
            // Reached only when the values array has the wrong shape.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Builds the profile window title from the window mode (values[0]) and a profile name
    /// (values[1]). Only install and upgrade modes show the name itself; the other modes use a
    /// fixed header text and ignore the name.
    /// </summary>
    public class ButtonToManageProfileWindowTitle : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //first value indicates what mode the window is in, other value is extra info
            if (values.Length < 2 || values[0].GetType() != typeof(ProfileWindowModeType) || !(values[1] is string))
                return "";
            // Requires at least two values, with the first exactly a ProfileWindowModeType and the
            // second a string; otherwise the title is the empty string.
            var DialogMode = (ProfileWindowModeType)values[0];
            string ProfileName = values[1] as string;

            switch (DialogMode)
            {
                case ProfileWindowModeType.InstallProfile:
                case ProfileWindowModeType.UpgradeProfile:
                    {
                        return ProfileName;
                    }
                case ProfileWindowModeType.EditProfile:
                    {
                        return MbmPresentation.MbmMessage.ModemMessage.ProfileEditProfileHeader;
                    }
                case ProfileWindowModeType.CopyProfile:
                    {
                        return MbmPresentation.MbmMessage.ModemMessage.ProfileCopyProfileHeader;
                    }
                case ProfileWindowModeType.NewProfile:
                // NewProfile and any unmapped mode share the default new-profile name as the
                // title.
                default:
                    {
                        return MbmPresentation.MbmMessage.ModemMessage.ProfileNewProfileDefaultName;
                    }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Logical AND of any number of bound values: true only when every value is a bool and all are
    /// true. Any non-bool, such as DependencyProperty.UnsetValue from an unresolved binding, makes
    /// it false. With zero values both All checks succeed, so the result is true.
    /// </summary>
    public class LogicalANDToBool : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type check runs over the whole array first, so the cast in the second All never
            // sees a non-bool.
            if (values.All(p => p.GetType() == typeof(bool)))
            {
                if (values.All(t => (bool)t))
                {
                    return true;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Starts the searching animation only while the module state is Started or SetupInProgress.
    /// </summary>
    public class ModuleStateToSearchingAnimation : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a value that is not a ModuleState is handed back unchanged instead of being
            // turned into a bool.
            if (value == null || value.GetType() != typeof(ModuleState))
                return value;
            ModuleState InState = (ModuleState)value;
            switch (InState)
            {
                case ModuleState.Started:
                case ModuleState.SetupInProgress:
                    {
                        return true;
                    }

                case ModuleState.Terminating:
                case ModuleState.ModuleStarted:
                case ModuleState.ModuleStopped:
                case ModuleState.ReadyForSetup:
                case ModuleState.FailedPackDetection:
                case ModuleState.FailedStart:
                // The listed states and default share the false branch, so any new state leaves
                // the animation off.
                default:
                    {
                        return false;
                    }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Tells whether switching to another profile should be treated as losing edits. It expects
    /// four bools in order: APN edited, selected profile equals the active one, SN edited and PIN
    /// lock edited.
    /// </summary>
    public class ProfileSelectionChangedToBool : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other count or a non-bool value makes the result false.
            if (values.Length != 4 ||
                    values[0].GetType() != typeof(bool) ||
                    values[1].GetType() != typeof(bool) ||
                    values[2].GetType() != typeof(bool) ||
                    values[3].GetType() != typeof(bool))
            {
                return false;
            }

            bool ApnSettingsEdited = (bool)values[0];
            bool SelectedSameAsActiveProfile = (bool)values[1];
            bool SnSettingsEdited = (bool)values[2];
            bool PinLockSettingsEdited = (bool)values[3];

            // On the active profile any of the three edit flags counts; otherwise only APN edits
            // do. Example: (false, true, true, false) gives true from the SN edit, while (false,
            // false, true, true) gives false.
            return (SelectedSameAsActiveProfile) ? (SnSettingsEdited || ApnSettingsEdited || PinLockSettingsEdited) : ApnSettingsEdited;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Shows a profile list item in bold when it is the active profile. The four strings are the
    /// active SSId and name followed by the item's SSId and name.
    /// </summary>
    public class SelectedProfileToFontWeight : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any wrong count, null or non-string value falls back to Normal; the null test comes
            // first, so GetType is never called on null.
            if (values.Length != 4 ||
                    values.Any(p => p == null || !(p.GetType() == typeof(string))))
            {
                return FontWeights.Normal;
            }

            string activeSSId = (string)values[0];
            string activeName = (string)values[1];
            string itemSSId = (string)values[2];
            string itemName = (string)values[3];

            // String == is an ordinal, case-sensitive comparison, and both SSId and name must
            // match for bold.
            return (activeSSId == itemSSId && activeName == itemName) ? FontWeights.Bold : FontWeights.Normal;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Chooses the updater status text from an upgrade type (values[0]) and upgrade state
    /// (values[1]). values[2] carries the model name and values[3] the upgrade result used once the
    /// update is ready. Profile and firmware upgrades currently produce the same texts.
    /// </summary>
    public class UpgradeTypeToStatusAboutText : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or mistyped type or state gives null, so the bound text shows nothing.
            if (!(values[0] is ModuleUpgradeType) || !(values[1] is ModuleUpgradeState))
            {
                return null;
            }

            ModuleUpgradeType type = (ModuleUpgradeType)values[0];
            ModuleUpgradeState upgradeState = (ModuleUpgradeState)values[1];
            string model = string.Empty;

            // The model is read only when exactly four values arrive; with three, <<model>> is
            // replaced by an empty string.
            if (values.Length == 4)
            {
                model = (string)values[2];
            }

            // Unknown upgrade types and states outside the three handled ones return null.
            switch (type)
            {
                case ModuleUpgradeType.Profile:
                    switch (upgradeState)
                    {
                        case ModuleUpgradeState.AvailableUpdates:        // Profile upgrade is available
                            return MbmPresentation.MbmMessage.UpdaterMessage.StatusAvailableUpdates.Replace("<<model>>", model);

                        case ModuleUpgradeState.UpdateInProgress:       // Profile installation in progress
                            return MbmPresentation.MbmMessage.UpdaterMessage.StatusDownloadingUpdates.Replace("<<model>>", model);

                        case ModuleUpgradeState.UpdateReady:              // Profile installation complete
                            // The ready state needs the fourth value to tell whether activation is
                            // required, so it is handed off with the whole array.
                            return ActivationMessage(values);

                        default:
                            return null;
                    }

                case ModuleUpgradeType.FirmWare:
                    switch (upgradeState)
                    {
                        case ModuleUpgradeState.AvailableUpdates:
                            return MbmPresentation.MbmMessage.UpdaterMessage.StatusAvailableUpdates.Replace("<<model>>", model);

                        case ModuleUpgradeState.UpdateInProgress:
                            return MbmPresentation.MbmMessage.UpdaterMessage.StatusDownloadingUpdates.Replace("<<model>>", model);

                        case ModuleUpgradeState.UpdateReady:
                            return ActivationMessage(values);

                        default:
                            return null;
                    }

                default:
                    return null;
            }
        }

        /*Determines Activation message based on UpgradeActivationRequired*/
        private object ActivationMessage(object[] values)
        {
            // Returns null unless there are at least four values and values[3] is a
            // ModuleUpgradeResultType. It reads the model straight from values[2] with as, so with
            // five values the model still appears here even though Convert left it empty.
            if (values.Length < 4 || !(values[3] is ModuleUpgradeResultType))
            {
                return null;
            }
            switch ((ModuleUpgradeResultType)values[3])
            {
                case ModuleUpgradeResultType.NoActivationNeeded:
                    {
                        // The completion text has no placeholder to fill.
                        return MbmPresentation.MbmMessage.UpdaterMessage.UpdateComplete;
                    }

                case ModuleUpgradeResultType.ActivationNeeded:
                    {
                        // If values[2] is not a string, as gives null and Replace then removes the
                        // <<model>> placeholder instead of failing.
                        return MbmPresentation.MbmMessage.UpdaterMessage.StatusActivationNeeded.Replace("<<model>>", values[2] as string);
                    }

                case ModuleUpgradeResultType.ActivationInitiated:
                    {
                        return MbmPresentation.MbmMessage.UpdaterMessage.StatusActivationStarted.Replace("<<model>>", values[2] as string);
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Fills one placeholder in a template string: values[0] is the template, values[1] the
    /// replacement text, and the WordToReplace parameter picks which placeholder is filled.
    /// </summary>
    public class ReplaceGenericWord : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Both values must be exact strings and the parameter an exact WordToReplace, else the
            // result is null.
            if (values[0] == null ||
                values[1] == null ||
                parameter == null ||
                typeof(string) != values[0].GetType() ||
                typeof(string) != values[1].GetType() ||
                typeof(WordToReplace) != parameter.GetType())
            {
                return null;
            }

            string returnValue = (string)values[0];
            string searchString = (string)values[1];

            // The three checks test one parameter, so only one placeholder kind is filled per
            // call; the others stay in the text as written.
            if ((WordToReplace)parameter == WordToReplace.Model)
            {
                returnValue = returnValue.Replace("<<model>>", searchString);
            }
            // Do we want to replace Previous?
            if ((WordToReplace)parameter == WordToReplace.InstalledFWVersion)
            {
                // Version placeholders get a leading tab. Example: template
                // "Installed:<<RStateInstalled>>" with "R1A" gives "Installed:\tR1A".
                returnValue = returnValue.Replace("<<RStateInstalled>>", "\t" + searchString);
            }

            // Do we want to replace New?
            if ((WordToReplace)parameter == WordToReplace.NewFWVersion)
            {
                returnValue = returnValue.Replace("<<RStateNew>>", "\t" + searchString);
            }

            // Replace handles every occurrence, and a WordToReplace outside the three handled
            // members returns the template unchanged.
            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
