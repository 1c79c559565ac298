/*
 * An in-memory ISmsConfigComponent for the SMS settings. Each property keeps its value in a
 * private field and reports every assignment through FirePropertyChanged. The command methods
 * return without doing anything, so values are never loaded, applied or rolled back. Two lookup
 * dictionaries are built on first read from the current messaging texts, and are cleared and
 * announced again whenever the language changes. The constructor fills ConcatenatedRange, so the
 * component has data as soon as it exists.
 */
using System;
using System.Collections.Generic;
using Calvalin.Mbm.ModelComponent;
using Calvalin.MBM;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent.Mock
{
	internal class SmsConfigComponentMock : ModelComponentBase, ISmsConfigComponent
    {
        #region Constructor
        /// <summary>
        /// The handler is attached before InitializeComponent runs, so a language change from then
        /// on resets the cached lookups.
        /// </summary>
        public SmsConfigComponentMock()
        {
            Message.LanguageChanged += Message_LanguageChanged;
            InitializeComponent();
        }
        #endregion
        #region Fields
        /// <summary>
        /// The fields keep their C# defaults (false, null, 0 or the enum's zero value) until a
        /// setter runs. Only mConcatenatedRange gets a value during construction.
        /// </summary>
        private bool mWm5MessageListSync;
        private bool mWm5SmsPhoneBookSync;
        private bool mUseCustomDataPath;
        private bool mUseCustomSound;
        private bool mUseSIMServiceCenterNumber;
        private SMSValidityPeriod mValidityPeriod;
        private string mSMSMemoryLeft;
        private string mSmsDataPath;
        private string mServiceCenter;
        private bool mShowAnimationOnNewSMS;
        private bool mShowClassZeroSMS;
        private bool mRequestReply;
        private string mPhoneBookMemoryLeft;
        private string mPhoneNumber;
        private bool mPlaySoundOnNewSMS;
        private string mNewSMSSoundPath;
        private int mMaxConcatenated;
        private bool mIncludeSMSBodyInReply;
        private bool mDeliveryReport;
        private SMSConnectionType mConnectionType;
        private Dictionary<string, int> mConcatenatedRange;
        private bool mAutoRetrySending;
        private bool mSendTabHasChanged;
        private bool mSendTabSettingsAreDefault;
        private bool mReceiveTabHasChanged;
        private bool mReceiveTabSettingsAreDefault;
        private bool mNumberTabHasChanged;
        private bool mNumberTabSettingsAreDefault;
        private bool mConfigTabHasChanged;
        private bool mConfigTabSettingsAreDefault;
        private bool mHasSmsDataPathChanged;
        private bool mIsPhoneNumberAviable;
        #endregion

        #region Properties
        /// <summary>
        /// Every setter here stores the value and then raises the change notification
        /// unconditionally. Assigning the same value again still notifies listeners, and no input
        /// is validated.
        /// </summary>
        public bool Wm5MessageListSync
        {
            get { return mWm5MessageListSync; }
            set
            {
                mWm5MessageListSync = value;
                FirePropertyChanged("Wm5MessageListSync");
            }
        }

        public bool Wm5SmsPhoneBookSync
        {
            get { return mWm5SmsPhoneBookSync; }
            set
            {
                mWm5SmsPhoneBookSync = value;
                FirePropertyChanged("Wm5SmsPhoneBookSync");
            }
        }

        public bool UseCustomDataPath
        {
            get { return mUseCustomDataPath; }
            set 
            { 
                mUseCustomDataPath = value;
                FirePropertyChanged("UseCustomDataPath");
            }
        }

        public bool UseCustomSound
        {
            get { return mUseCustomSound; }
            set 
            { 
                mUseCustomSound = value;
                FirePropertyChanged("UseCustomSound");
            }
        }

        public bool UseSIMServiceCenterNumber
        {
            get { return mUseSIMServiceCenterNumber; }
            set 
            { 
                mUseSIMServiceCenterNumber = value;
                FirePropertyChanged("UseSIMServiceCenterNumber");
            }
        }

        /// <summary>
        /// The value is stored as given. It does not have to be one of the values listed in
        /// SMSValidityPeriods.
        /// </summary>
        public SMSValidityPeriod ValidityPeriod
        {
            get { return mValidityPeriod; }
            set 
            {
                mValidityPeriod = value;
                FirePropertyChanged("ValidityPeriod");
            }
        }
        
        public string SMSMemoryLeft
        {
            get { return mSMSMemoryLeft; }
            set 
            { 
                mSMSMemoryLeft = value;
                FirePropertyChanged("SMSMemoryLeft");
            }
        }

        public string SmsDataPath
        {
            get { return mSmsDataPath; }
            set 
            { 
                mSmsDataPath = value;
                FirePropertyChanged("SmsDataPath");
            }
        }

        public string ServiceCenter
        {
            get { return mServiceCenter; }
            set 
            { 
                mServiceCenter = value;
                FirePropertyChanged("ServiceCenter");
            }
        }

        public bool ShowAnimationOnNewSMS
        {
            get { return mShowAnimationOnNewSMS; }
            set 
            { 
                mShowAnimationOnNewSMS = value;
                FirePropertyChanged("ShowAnimationOnNewSMS");
            }
        }

        public bool ShowClassZeroSMS
        {
            get { return mShowClassZeroSMS; }
            set 
            {
                mShowClassZeroSMS = value;
                FirePropertyChanged("ShowClassZeroSMS");
            }
        }

        public bool RequestReply
        {
            get { return mRequestReply; }
            set 
            { 
                mRequestReply = value;
                FirePropertyChanged("RequestReply");
            }
        }

        public string PhoneBookMemoryLeft
        {
            get { return mPhoneBookMemoryLeft; }
            set 
            {
                mPhoneBookMemoryLeft = value;
                FirePropertyChanged("PhoneBookMemoryLeft");
            }
        }

        public string PhoneNumber
        {
            get { return mPhoneNumber; }
            set
            {
                mPhoneNumber = value;
                FirePropertyChanged("PhoneNumber");
            }
        }


        public bool PlaySoundOnNewSMS
        {
            get { return mPlaySoundOnNewSMS; }
            set 
            { 
                mPlaySoundOnNewSMS = value;
                FirePropertyChanged("PlaySoundOnNewSMS");
            }
        }

        public string NewSMSSoundPath
        {
            get { return mNewSMSSoundPath; }
            set 
            { 
                mNewSMSSoundPath = value;
                FirePropertyChanged("NewSMSSoundPath");
            }
        }

        /// <summary>
        /// The value is not checked against ConcatenatedRange. Setting it does not raise
        /// SmsMaxConcatUpdate or call ApplyMaxConcatenated.
        /// </summary>
        public int MaxConcatenated
        {
            get { return mMaxConcatenated; }
            set 
            {
                mMaxConcatenated = value;
                FirePropertyChanged("MaxConcatenated");
            }
        }

        public bool IncludeSMSBodyInReply
        {
            get { return mIncludeSMSBodyInReply; }
            set 
            {
                mIncludeSMSBodyInReply = value;
                FirePropertyChanged("IncludeSMSBodyInReply");
            }
        }

        public bool DeliveryReport
        {
            get { return mDeliveryReport; }
            set 
            { 
                mDeliveryReport = value;
                FirePropertyChanged("DeliveryReport");
            }
        }

        public SMSConnectionType ConnectionType
        {
            get { return mConnectionType; }
            set 
            {
                mConnectionType = value;
                FirePropertyChanged("ConnectionType");
            }
        }

        /// <summary>
        /// Assigning a new dictionary notifies listeners. Adding entries to the existing one does
        /// not, which is why InitializeComponent raises the notification again itself.
        /// </summary>
        public Dictionary<string, int> ConcatenatedRange
        {
            get { return mConcatenatedRange; }
            set 
            { 
                mConcatenatedRange = value;
                FirePropertyChanged("ConcatenatedRange");
            }
        }

        public bool AutoRetrySending
        {
            get { return mAutoRetrySending; }
            set 
            {
                mAutoRetrySending = value;
                FirePropertyChanged("AutoRetrySending");
            }
        }

        /// <summary>
        /// The HasChanged and SettingsAreDefault flags for the tabs are plain stored values.
        /// Nothing in this class sets or derives them.
        /// </summary>
        public bool SendTabHasChanged
        {
            get { return mSendTabHasChanged; }
            set 
            { 
                mSendTabHasChanged = value;
                FirePropertyChanged("SendTabHasChanged");
            }
        }

        public bool SendTabSettingsAreDefault
        {
            get { return mSendTabSettingsAreDefault; }
            set 
            { 
                mSendTabSettingsAreDefault = value;
                FirePropertyChanged("SendTabSettingsAreDefault");
            }
        }

        public bool ReceiveTabHasChanged
        {
            get { return mReceiveTabHasChanged; }
            set 
            { 
                mReceiveTabHasChanged = value;
                FirePropertyChanged("ReceiveTabHasChanged");
            }
        }

        public bool ReceiveTabSettingsAreDefault
        {
            get { return mReceiveTabSettingsAreDefault; }
            set 
            { 
                mReceiveTabSettingsAreDefault = value;
                FirePropertyChanged("ReceiveTabSettingsAreDefault");
            }
        }

        public bool NumberTabHasChanged
        {
            get { return mNumberTabHasChanged; }
            set 
            { 
                mNumberTabHasChanged = value;
                FirePropertyChanged("NumberTabHasChanged");
            }
        }

        public bool NumberTabSettingsAreDefault
        {
            get { return mNumberTabSettingsAreDefault; }
            set 
            { 
                mNumberTabSettingsAreDefault = value;
                FirePropertyChanged("NumberTabSettingsAreDefault");
            }
        }

        public bool ConfigTabHasChanged
        {
            get { return mConfigTabHasChanged; }
            set 
            { 
                mConfigTabHasChanged = value;
                FirePropertyChanged("ConfigTabHasChanged");
            }
        }

        public bool ConfigTabSettingsAreDefault
        {
            get { return mConfigTabSettingsAreDefault; }
            set 
            { 
                mConfigTabSettingsAreDefault = value;
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }

        public bool HasSmsDataPathChanged
        {
            get { return mHasSmsDataPathChanged; }
            set 
            { 
                mHasSmsDataPathChanged = value;
                FirePropertyChanged("HasSmsDataPathChanged");
            }
        }

        /// <summary>
        /// The name is used as it stands, and the same name is passed to FirePropertyChanged, so
        /// listeners must match that exact spelling.
        /// </summary>
        public bool IsPhoneNumberAviable
        {
            get { return mIsPhoneNumberAviable; }
            set 
            { 
                mIsPhoneNumberAviable = value;
                FirePropertyChanged("IsPhoneNumberAviable");
            }
        }

        /// <summary>
        /// Returns a fixed empty string no matter what UseSIMServiceCenterNumber or ServiceCenter
        /// hold.
        /// </summary>
        public string SIMServiceCenter
        {
            get { return ""; }
        }

        /// <summary>
        /// This is the cache behind SMSValidityPeriods. A null value means it must be rebuilt on
        /// the next read, and Message_LanguageChanged relies on that.
        /// </summary>
        public Dictionary<string, SMSValidityPeriod> m_cashedSMSValidityPeriods;
        public Dictionary<string, SMSValidityPeriod> SMSValidityPeriods
        {
            // The map is built once and then returned as the same instance until the language
            // changes. Its keys are the localized display texts read from Message at build time.
            // Dictionary.Add throws if two of those texts are equal.
            get
            {
                if (m_cashedSMSValidityPeriods == null)
                {
                    m_cashedSMSValidityPeriods = new Dictionary<string, SMSValidityPeriod>();
                    // Each display text maps to one enum member. For example, looking up the text
                    // from Message.ComboBoxValPerOneDay gives SMSValidityPeriod.Hours_24.
                    m_cashedSMSValidityPeriods.Add(Message.ComboBoxValPerOneHour, SMSValidityPeriod.Hour_1);
                    m_cashedSMSValidityPeriods.Add(Message.ComboBoxValPerTwelveHours, SMSValidityPeriod.Hours_12);
                    m_cashedSMSValidityPeriods.Add(Message.ComboBoxValPerOneDay, SMSValidityPeriod.Hours_24);
                    m_cashedSMSValidityPeriods.Add(Message.ComboBoxValPerOneWeek, SMSValidityPeriod.Hours_168);
                    m_cashedSMSValidityPeriods.Add(Message.ComboBoxValPerNetworkMax, SMSValidityPeriod.Hours_635);
                }

                return m_cashedSMSValidityPeriods;
            }
        }

        /// <summary>
        /// This is the cache behind SMSConnectionTypes. It follows the same null-means-rebuild rule
        /// as the validity-period cache.
        /// </summary>
        public Dictionary<string, SMSConnectionType> m_cashedSMSConnectionTypes;
        public Dictionary<string, SMSConnectionType> SMSConnectionTypes
        {
            // The map is built lazily from four localized texts, each paired with one
            // SMSConnectionType. Because Dictionary.Add is used, matching texts in a language
            // would throw on rebuild.
            get
            {
                if (m_cashedSMSConnectionTypes == null)
                {
                    m_cashedSMSConnectionTypes = new Dictionary<string, SMSConnectionType>();
                    m_cashedSMSConnectionTypes.Add(Message.CotopaxiComboBoxConnectionTypePSAuto, SMSConnectionType.PacketAuto);
                    m_cashedSMSConnectionTypes.Add(Message.CotopaxiComboBoxConnectionTypeCSAuto, SMSConnectionType.CircuitAuto);
                    m_cashedSMSConnectionTypes.Add(Message.ComboBoxConnectionTypePS, SMSConnectionType.Packet);
                    m_cashedSMSConnectionTypes.Add(Message.ComboBoxConnectionTypeCS, SMSConnectionType.Circuit);
                }
                return m_cashedSMSConnectionTypes;
            }
        }

        /// <summary>
        /// The message set is looked up again on every access rather than stored, so each use goes
        /// through MbmPresentation.MbmMessage.
        /// </summary>
        public Calvalin.Mbm.Message.SmsMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.MessagingMessage;
            }
        }

        #endregion
        #region Events
        public event SmsMaxConcatDelegate SmsMaxConcatUpdate;
        /// <summary>
        /// The event is raised only when a handler is attached. Without the null check, calling the
        /// delegate with no subscribers would throw.
        /// </summary>
        private void FireSmsMaxConcatUpdate(int index)
        {
            if (SmsMaxConcatUpdate != null)
                SmsMaxConcatUpdate(index);
        }
        #endregion

        #region Public method
        /// <summary>
        /// This and the following commands return straight away. Property values stay exactly as
        /// the setters left them: nothing is read from or written to storage, and nothing is
        /// restored.
        /// </summary>
        public void CommandUpdateDataPath()
        {
            return;
        }

        public void CommandUpdateSoundPath()
        {
            return;
        }

        public void GetAllSavedValues()
        {
            return;
        }

        /// <summary>
        /// Rejecting changes does not reset any field or tab flag here. Whatever was last assigned
        /// stays visible.
        /// </summary>
        public void RejectAllChanges()
        {
            return;
        }

        public void RejectPopUpChanges()
        {
            return;
        }

        public void RejectTabChanges()
        {
            return;
        }

        public void SyncNoteBookWithModule()
        {
            return;
        }

        /// <summary>
        /// The hasInit argument is ignored. Wm5MessageListSync changes only through its setter.
        /// </summary>
        public void UpdateWm5MessageListSync(bool hasInit)
        {
            return;
        }

        public void UpdateWm5SmsPhoneBookSync(bool hasInit)
        {
            return;
        }

        public void ApplyAllValues()
        {
            return;
        }

        /// <summary>
        /// MaxConcatenated is not applied anywhere, and SmsMaxConcatUpdate is not raised.
        /// </summary>
        public void ApplyMaxConcatenated()
        {
            return;
        }
        #endregion
        #region Messaging handling

        /// <summary>
        /// Reports that commands can always run, whatever the component's state.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Every command message is accepted and ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            return;
        }
        #endregion

        #region ISmsConfigComponent Members

        /// <summary>
        /// This replaces ConcatenatedRange with a new dictionary that maps the texts "1" to "10" to
        /// the integers 1 to 10. For example, the key "3" gives 3. The setter notifies listeners
        /// while the dictionary is still empty. The final explicit notification tells them again
        /// once the ten entries exist, so a bound list sees the filled range. Calling this again
        /// builds a fresh dictionary in place of the old one.
        /// </summary>
        public override void InitializeComponent()
        {
            ConcatenatedRange = new Dictionary<string, int>();
            ConcatenatedRange.Add("1", 1);
            ConcatenatedRange.Add("2", 2);
            ConcatenatedRange.Add("3", 3);
            ConcatenatedRange.Add("4", 4);
            ConcatenatedRange.Add("5", 5);
            ConcatenatedRange.Add("6", 6);
            ConcatenatedRange.Add("7", 7);
            ConcatenatedRange.Add("8", 8);
            ConcatenatedRange.Add("9", 9);
            ConcatenatedRange.Add("10", 10);
            FirePropertyChanged("ConcatenatedRange");
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// There are no resources to release. The LanguageChanged handler attached in the
        /// constructor is not detached here.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// Clearing both caches makes the next read of each property rebuild its keys from the
        /// texts of the new language. The two notifications that follow prompt bound listeners to
        /// read again, which triggers that rebuild. GetName takes the property names from the
        /// lambdas, so the notified names follow the property names.
        /// </summary>
        void Message_LanguageChanged()
        {
            m_cashedSMSConnectionTypes = null;
            m_cashedSMSValidityPeriods = null;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSConnectionTypes));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => SMSValidityPeriods));
        }
        #endregion
    }
}
