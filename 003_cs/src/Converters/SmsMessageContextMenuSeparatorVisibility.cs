/*
 * Decides whether a separator in the SMS message or search context menu is visible. The
 * ContextMenuSeparator parameter picks the rule. The first separators expect six bound values: tab
 * index, message status, module state and three space flags. The second separators expect two: tab
 * index and status. The message and search variants apply identical rules. Mistyped values return
 * null, a wrong value count throws NotSupportedException, and otherwise the result is Visible or
 * Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    public class SmsMessageContextMenuSeparatorVisibility : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // GetType is called directly, so a missing ConverterParameter throws
            // NullReferenceException. The check needs an exact type match.
            if (parameter.GetType() != typeof(ContextMenuSeparator))
                return null;

            ContextMenuSeparator myContextMenuSeparator = (ContextMenuSeparator)parameter;

            Boolean myVisibility = false;
            Boolean myHideSaveToSim = MbmPresentation.Customization.Messaging.SMSHideSaveToSim;
            // An existing converter is reused to turn the bound module state into the flag that
            // says saving to SIM is possible.
            ModuleStatusToIsModuleInserted myDevices = new ModuleStatusToIsModuleInserted();
            SMSGuiStatus myMessageStatus = SMSGuiStatus.None;
            Boolean mySaveToSim = false;
            Boolean myIsMessageminSpaceLeft = false;
            Boolean myIsPhoneBookminSpaceLeft = false;
            Boolean myIsSimMemoryminSpaceLeft = false;

            // A separator value not handled below leaves myVisibility false, so it is returned as
            // Collapsed.
            switch (myContextMenuSeparator)
            {
                case ContextMenuSeparator.MessageFirstSeparator:
                    if (values.Length == 6)
                    {
                        // These are exact type checks on each element. A null element throws
                        // NullReferenceException here instead of returning null.
                        if (values[0].GetType() != typeof(Int32) ||
                            values[1].GetType() != typeof(SMSGuiStatus) ||
                            values[2].GetType() != typeof(ModuleState) ||
                            values[3].GetType() != typeof(Boolean) ||
                            values[4].GetType() != typeof(Boolean) ||
                            values[5].GetType() != typeof(Boolean))
                            return null;

                        // Only tab index 1 can show this separator. Index 0, a negative index or
                        // any index above 1 leaves myVisibility false.
                        if ((Int32)values[0] == 1)  //Selected tabcontrol index
                        {
                            myMessageStatus = (SMSGuiStatus)values[1];
                            mySaveToSim = (Boolean)myDevices.Convert(values[2], null, null, null);
                            myIsMessageminSpaceLeft = (Boolean)values[3];
                            myIsPhoneBookminSpaceLeft = (Boolean)values[4];
                            myIsSimMemoryminSpaceLeft = (Boolean)values[5];

                            // The separator shows if any one of three conditions holds. First, the
                            // message space flag is set. Second, both the SIM memory and phone
                            // book flags are set. Third, SIM saving is possible, is not hidden by
                            // customization, the Windows 7 API is not in use, and the message is
                            // not Deleted. For example, {1, Deleted, state, false, true, true}
                            // meets the second condition and shows the separator.
                            if (myIsMessageminSpaceLeft == true ||
                               (myIsSimMemoryminSpaceLeft == true && myIsPhoneBookminSpaceLeft == true) ||
                               (mySaveToSim == true && myHideSaveToSim == false && MbmFramework.Registry.IsWinSevenApi == false && myMessageStatus != SMSGuiStatus.Deleted))
                                myVisibility = true;
                        }
                        else if ((Int32)values[0] > 1)  //Selected tabcontrol index
                        {
                            myVisibility = false;
                        }
                    }
                    else
                        throw new NotSupportedException();
                    break;
                case ContextMenuSeparator.MessageSecondSeparator:
                    if (values.Length == 2)
                    {
                        if (values[0].GetType() != typeof(Int32) ||
                            values[1].GetType() != typeof(SMSGuiStatus))
                            return null;

                        // The separator shows for any Deleted message or on tab index 1 whatever
                        // the status. For example, {2, Deleted} is Visible and {2, Sent} is
                        // Collapsed.
                        if ((SMSGuiStatus)values[1] == SMSGuiStatus.Deleted || (Int32)values[0] == 1)
                        {
                            myVisibility = true;
                        }
                        else if ((SMSGuiStatus)values[1] != SMSGuiStatus.Deleted)
                        {
                            myVisibility = false;
                        }
                    }
                    else
                        throw new NotSupportedException();
                    break;
                // This case repeats the MessageFirstSeparator rule exactly, so a change to one
                // usually needs the same change in the other.
                case ContextMenuSeparator.SearchFirstSeparator:
                    if (values.Length == 6)
                    {
                        if (values[0].GetType() != typeof(Int32) ||
                            values[1].GetType() != typeof(SMSGuiStatus) ||
                            values[2].GetType() != typeof(ModuleState) ||
                            values[3].GetType() != typeof(Boolean) ||
                            values[4].GetType() != typeof(Boolean) ||
                            values[5].GetType() != typeof(Boolean))
                            return null;

                        if ((Int32)values[0] == 1)  //Selected tabcontrol index
                        {
                            myMessageStatus = (SMSGuiStatus)values[1];
                            mySaveToSim = (Boolean)myDevices.Convert(values[2], null, null, null);
                            myIsMessageminSpaceLeft = (Boolean)values[3];
                            myIsPhoneBookminSpaceLeft = (Boolean)values[4];
                            myIsSimMemoryminSpaceLeft = (Boolean)values[5];

                            if (myIsMessageminSpaceLeft == true ||
                               (myIsSimMemoryminSpaceLeft == true && myIsPhoneBookminSpaceLeft == true) ||
                               (mySaveToSim == true && myHideSaveToSim == false && MbmFramework.Registry.IsWinSevenApi == false && myMessageStatus != SMSGuiStatus.Deleted))
                                myVisibility = true;
                        }
                        else if ((Int32)values[0] > 1)  //Selected tabcontrol index
                        {
                            myVisibility = false;
                        }
                    }
                    else
                        throw new NotSupportedException();
                    break;
                // This case repeats the MessageSecondSeparator rule: Deleted status or tab index 1
                // shows the separator.
                case ContextMenuSeparator.SearchSecondSeparator:
                    if (values.Length == 2)
                    {
                        if (values[0].GetType() != typeof(Int32) ||
                            values[1].GetType() != typeof(SMSGuiStatus))
                            return null;

                        if ((SMSGuiStatus)values[1] == SMSGuiStatus.Deleted || (Int32)values[0] == 1)
                        {
                            myVisibility = true;
                        }
                        else if ((SMSGuiStatus)values[1] != SMSGuiStatus.Deleted)
                        {
                            myVisibility = false;
                        }
                    }
                    else
                        throw new NotSupportedException();
                    break;
            }

            return myVisibility == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
