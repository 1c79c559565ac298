/*
 * Holds the SMS settings: sending options such as validity period, delivery report and
 * concatenation limit, receiving options such as sounds, animation and class-zero display, data
 * paths and service-center numbers. Each of four tabs, Send, Receive, Number and Config, has a
 * changed flag and an are-default flag. Edits can be rejected for one tab, for a pop-up or all
 * together, applied all at once through ApplyAllValues, or reloaded with GetAllSavedValues.
 */
using System;
using System.ComponentModel;
using Calvalin.Mbm.Message;
using Calvalin.MBM;
using System.Collections.Generic;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface ISmsConfigComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        bool Wm5MessageListSync { get; set; }
        bool Wm5SmsPhoneBookSync { get; set; }
        bool UseCustomDataPath { get; set; }
        bool UseCustomSound { get; set; }
        bool UseSIMServiceCenterNumber { get; set; }
        SMSValidityPeriod ValidityPeriod { get; set; }
        string SMSMemoryLeft { get; set; }
        string SmsDataPath { get; set; }
        string ServiceCenter { get; set; }
        bool ShowAnimationOnNewSMS { get; set; }
        bool ShowClassZeroSMS { get; set; }
        bool RequestReply { get; set; }
        string PhoneBookMemoryLeft { get; set; }
        string PhoneNumber { get; set; }
        bool PlaySoundOnNewSMS { get; set; }
        string NewSMSSoundPath { get; set; }
        int MaxConcatenated { get; set; }
        bool IncludeSMSBodyInReply { get; set; }
        bool DeliveryReport { get; set; }
        SMSConnectionType ConnectionType { get; set; }
        /// <summary>
        /// String-keyed int values, kept apart from the single MaxConcatenated setting that
        /// ApplyMaxConcatenated applies.
        /// </summary>
        Dictionary<string, int> ConcatenatedRange { get; set; }
        bool AutoRetrySending { get; set; }
        bool SendTabHasChanged { get; set; }
        bool SendTabSettingsAreDefault { get; set; }
        bool ReceiveTabHasChanged { get; set; }
        bool ReceiveTabSettingsAreDefault { get; set; }
        bool NumberTabHasChanged { get; set; }
        bool NumberTabSettingsAreDefault { get; set; }
        bool ConfigTabHasChanged { get; set; }
        bool ConfigTabSettingsAreDefault { get; set; }
        bool HasSmsDataPathChanged { get; set; }
        bool IsPhoneNumberAviable { get; set; }
        /// <summary>
        /// Read-only string-keyed tables of the allowed validity periods and connection types; the
        /// chosen values are set through ValidityPeriod and ConnectionType.
        /// </summary>
        Dictionary<string, SMSValidityPeriod> SMSValidityPeriods { get; }
        /// <summary>
        /// Read-only, unlike the settable ServiceCenter property above.
        /// </summary>
        string SIMServiceCenter { get; }
        Dictionary<string, SMSConnectionType> SMSConnectionTypes { get; }
        SmsMessage Message { get; }

        event SmsMaxConcatDelegate SmsMaxConcatUpdate;

        void CommandUpdateDataPath();
        void CommandUpdateSoundPath();
        void GetAllSavedValues();
        void RejectAllChanges();
        void RejectPopUpChanges();
        void RejectTabChanges();
        void SyncNoteBookWithModule();
        void UpdateWm5MessageListSync(bool hasInit);
        void UpdateWm5SmsPhoneBookSync(bool hasInit);
        void ApplyAllValues();
        void ApplyMaxConcatenated();
    }
}
