/*
 * Declares messaging GUI state: selected tab indexes, show flags for dialogs, and the SMS being
 * shown. Ordinary and class zero messages have separate SMSObject slots, show flags and Show/Close
 * methods, so one of each can be held at the same time.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    public interface IMessagingUserState : IModelComponent
    {
        SMSObject ClassZeroSMSToShow { get; set; }
        SMSObject SMSToShow { get; set; }

        int SelectedContactTab { get; set; }
        int SelectedMessageTab { get; set; }
        int SelectedSettingsTab { get; set; }
        int SelectedTab { get; set; }

        bool ShowAddNbrFromPhoneBook { get; set; }
        bool ShowClassZeroSms { get; set; }
        bool ShowInit { get; set; }
        bool ShowNewSms { get; set; }        
        bool ShowSingleSms { get; set; }
        int NbrOfSelectedItems { get; set; }

        /// <summary>
        /// Keyed by display string, so each name maps to exactly one SmsSortOrder.
        /// </summary>
        Dictionary<string, SmsSortOrder> SmsSortOrders { get; }

        void CloseClassZeroSMS();
        void CloseNewSMSDialog();        
        void CloseReplySMS();        
        void CloseSMS();        
        void UpdateSMSStatus();

        void CommandCloseClassZeroSms();
               
        void CommandOpenAdvancedSettings();                
        
        void ShowNewSMSDialog();

        void ShowSMS(SMSObject sms);
        void ShowClassZeroSMS(SMSObject sms);
        void ReplyToSms(SMSObject sms);
    }
}
