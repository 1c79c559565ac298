/*
 * Defines the contract for composing and sending SMS messages: a new SMSObject plus recipient text
 * fields, picking phone-book posts or groups as receivers, and saving, editing, sending or
 * resending drafts, forwards and outbox items. It is also a System.Windows.Input.ICommand, raises
 * property-change notifications and is disposable.
 */
using System;
using System.ComponentModel;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    public interface ISendMessageComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        bool IsResendingOutbox { get; set; }
        string SendToContact { get; set; }
        string SendToNumbers { get; set; }
        SMSObject NewSMS { get; set; }
        void AddItemToSelectedSmsContactNumberList(string number, PhoneBookPostObject post);
        void AutoRetrySendOutbox();
        void CancelSelectedPhoneBookPosts();
        void ClearSelectedPhoneBookPosts();
        void ClearSmsText();
        void EditDraft(SMSObject p_sms);
        void EditForwardMessage(SMSObject p_sms);
        SMSObject PrepereToSaveToDraft();
        /// <summary>
        /// Returns a bool, unlike ResendSMSToReceiver, which targets one receiver of an existing
        /// message and returns nothing.
        /// </summary>
        bool ResendSMS(SMSObject p_sms);
        void ResendSMSToReceiver(SMSObject smsObj, SMSReciverObject reciver);
        bool SaveSMSToDrafts();
        bool SendDraft(SMSObject p_sms);
        bool SendSMS();
        void SendSMSToGroup(ContactGroupObject cgo);
        void SendSMSToContact(PhoneBookPostObject pbo);

        event SmsContactTextBoxUpdateDelegate SmsNumberUpdate;
    }
}
