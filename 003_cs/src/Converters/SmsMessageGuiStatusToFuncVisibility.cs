/*
 * Decides whether an SMS action button is visible, given a BtnType parameter and one or two bound
 * values. values[0] supplies the message status or, for DeleteAll, a backup flag. An optional
 * values[1] supplies a modem flag for Reply, a module state for SaveToSim, or a tab index. These
 * inputs feed a per-button rule that returns Visible or Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Converters
{
    public class SmsMessageGuiStatusToFuncVisibilty : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            Boolean myShowBtn = false;
            // The unboxing cast throws if the parameter is null or is not a BtnType.
            BtnType myBtnType = (BtnType)parameter;
            SMSGuiStatus myMessageStatus = SMSGuiStatus.None;
            SMSGuiTabs myTabs = SMSGuiTabs.None;
            Boolean myHideSimButton = MbmPresentation.Customization.Messaging.SMSHideSaveToSim;
            Boolean myIsWinSevenApi = MbmFramework.Registry.IsWinSevenApi;
            Boolean myIsModemConnected = false;
            Boolean myIsModemAllowed = false;
            Boolean myIsSimInserted = false;
            Boolean myIsBackupMessages = false;

            // values[0] must not be null. A value of any other type leaves the status at None, and
            // None alone makes Edit and Forward eligible.
            if (values[0].GetType() == typeof(SMSGuiStatus))
            {
                myMessageStatus = (SMSGuiStatus)values[0];
            }
            else if (values[0].GetType() == typeof(Boolean) && myBtnType == BtnType.DeleteAll)
            {
                myIsBackupMessages = (Boolean)values[0];
            }
            // values[1] is read only when exactly two values are bound. Any other length skips it
            // and keeps the defaults.
            if (values.Length == 2)
            {
                if (values[1].GetType() == typeof(Boolean) && myBtnType == BtnType.Reply)
                {
                    BoolToOppositeBoolConverter myConverter = new BoolToOppositeBoolConverter();
                    // The flag is inverted, so a bound true means Reply is not allowed.
                    myIsModemAllowed = (Boolean)myConverter.Convert(values[1], null, null, null);
                }
                else if (values[1].GetType() == typeof(ModuleState) && myBtnType == BtnType.SaveToSim)
                {
                    ModuleStatusToIsSimInserted mySimInserted = new ModuleStatusToIsSimInserted();
                    myIsSimInserted = (Boolean)mySimInserted.Convert(values[1], null, null, null);
                }
                else if (values[1] is Int32)
                {
                    myTabs = (SMSGuiTabs)values[1];
                    if (myTabs == SMSGuiTabs.MoveMessage)
                        myIsModemConnected = true;
                }
            }

            switch (myBtnType)
            {
                case BtnType.Delete:
                    myShowBtn = true;
                    break;
                case BtnType.DeleteAll:
                    // DeleteAll is hidden on the MoveMessage tab, or when values[0] is a true
                    // backup flag.
                    if (myIsModemConnected == false && myIsBackupMessages == false)
                        myShowBtn = true;
                    break;
                case BtnType.Edit:
                    if (myMessageStatus == SMSGuiStatus.None ||
                       myMessageStatus == SMSGuiStatus.Outbox ||
                       myMessageStatus == SMSGuiStatus.Failed)
                        myShowBtn = true;
                    break;
                case BtnType.Forward:
                    if (myMessageStatus == SMSGuiStatus.None ||
                       myMessageStatus == SMSGuiStatus.Sent)
                        myShowBtn = true;
                    break;
                case BtnType.Recover:
                    if (myMessageStatus == SMSGuiStatus.Deleted)
                        myShowBtn = true;
                    break;
                case BtnType.RecoverAll:
                    if (myMessageStatus == SMSGuiStatus.Deleted)
                        myShowBtn = true;
                    break;
                case BtnType.Reply:
                    if (myMessageStatus == SMSGuiStatus.None)
                    {
                        if (myIsModemAllowed == true)
                            myShowBtn = true;
                    }
                    break;
                case BtnType.Resend:
                    if (myMessageStatus == SMSGuiStatus.Sent)
                        myShowBtn = true;
                    break;
                case BtnType.SaveToSim:
                    // SaveToSim needs four things: no Windows 7 API, a message that is not
                    // Deleted, a SIM reported as inserted by the module state, and no
                    // customization hiding it. For example, status Sent with an inserted SIM and
                    // the hide setting false shows the button.
                    if (myIsWinSevenApi == false && myMessageStatus != SMSGuiStatus.Deleted)
                        if (myIsSimInserted == true && myHideSimButton == false)
                            myShowBtn = true;
                    break;
                case BtnType.Send:
                    if (myMessageStatus == SMSGuiStatus.Outbox ||
                       myMessageStatus == SMSGuiStatus.Failed)
                        myShowBtn = true;
                    break;
            }

            return myShowBtn == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
