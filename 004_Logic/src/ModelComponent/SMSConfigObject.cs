/*
 * Holds the SMS settings for the config, send, receive and number tabs, and keeps three views of
 * each setting. The properties hold the current, possibly unsaved, values; m_savedConfigValues
 * holds the last accepted snapshot; m_dafaultConfigValues holds the defaults. InitializeComponent
 * and every SIM change run LoadConfigValues, which builds the defaults from the device and fixed
 * values, reads the XML file into the properties and snapshots what was read. Commands from the
 * view arrive in HandleCommandExecute: Apply methods send a merged SMSConfig to the device, copy
 * the tab into the snapshot and rewrite the file, and Reject methods copy the snapshot back. The
 * HasChanged and SettingsAreDefault flags are computed on each read from the two dictionaries, so
 * setters raise those names as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using System.Runtime.CompilerServices;

using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.ModelComponent
{

    /// <summary>
    /// SMSConfigObject represents a central container that stores
    /// all SMS related configuration settings.
    /// It is the Interface between View and Model for the "SMS" system.
    /// It is also a Proxy object between the user and the IDeviceComponent
    /// (the hardware).
    /// </summary>
    internal class SMSConfigObject : ModelComponentBase, ISmsConfigComponent
    {
        #region Private variables

        /// <summary>
        /// Static, so the count is shared by the singleton and by every throwaway object ToObj
        /// creates, and the static NbrOfMessagesAllowed can read it. The field does no range
        /// checking of its own; GetSavedConfigTabSettings keeps loaded values between 1 and 10.
        /// </summary>
        private static int m_maxConcatenated;
        // SMS xml data source used to persist "SMS/MMS/Configure Account" dialog All tabs.
        private Calvalin.Mbm.Settings.SmsConfigurationXmlDataSource m_dataSource;
        /// <summary>
        /// Snapshot of the last accepted values, keyed by setting name. Accept methods write
        /// current values into it and persist it, Reject methods copy it back into the properties,
        /// and the HasChanged flags compare against it. LoadConfigValues adds the keys, so the
        /// indexers throw KeyNotFoundException if they run before that.
        /// </summary>
        private Dictionary<string, object> m_savedConfigValues = new Dictionary<string, object>();
        /// <summary>
        /// Default value for each key, added or overwritten on every LoadConfigValues. The
        /// SetDefault methods, the SettingsAreDefault flags and SIMServiceCenter read from it.
        /// </summary>
        private Dictionary<string, object> m_dafaultConfigValues = new Dictionary<string, object>();

        /// <summary>
        /// Access to the IDeviceComponent
        /// </summary>
        private IDeviceComponent Device
        {
            get
            {
                // Looked up from ModelComponentFactory on every access rather than cached, so each
                // call reaches whatever instance the factory returns at that moment.
                return ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }

        private ISimComponent SIM
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISimComponent>();
            }
        }

        /// <summary>
        /// Access to the SMSCustomization
        /// </summary>
        private Calvalin.Mbm.Customization.SMSCustomization Customization
        {
            get
            {
                return MbmPresentation.Customization.Messaging;
            }
        }

        /// <summary>
        /// Raised with a concatenation count by ApplyConfigTabSettings and ApplyMaxConcatenated.
        /// The MaxConcatenated setter also raises it, with the saved count, when it refuses a
        /// smaller value.
        /// </summary>
        public event SmsMaxConcatDelegate SmsMaxConcatUpdate;

        #endregion

        #region Public properties

        /// <summary>
        /// Access to the Message object
        /// </summary>
        public Calvalin.Mbm.Message.SmsMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.MessagingMessage;
            }
        }

        public static int NbrOfMessagesAllowed
        {
            get
            {
                // A zero or negative count is lifted to 1 and written back into the shared field.
                // For example, 0 becomes 1 here, and MaxConcatenated also reads 1 afterwards.
                if (m_maxConcatenated < 1)
                {
                    m_maxConcatenated = 1;
                }

                return m_maxConcatenated;
            }
        }


        /// <summary>
        /// The phone number
        /// </summary>
        private string m_phoneNumber;
        public string PhoneNumber
        {
            get { return m_phoneNumber; }
            set
            {
                m_phoneNumber = value;
                // IsPhoneNumberAviable is derived from this field, so both names are raised and
                // bound views refresh both.
                FirePropertyChanged("PhoneNumber");
                FirePropertyChanged("IsPhoneNumberAviable");
            }
        }

        public bool IsPhoneNumberAviable
        {
            get
            {
                // Returns false for null, an empty string or the literal "N/A", and true for
                // anything else. For example, "N/A" gives false and "123" gives true.
                if (m_phoneNumber == null)
                {
                    return false;
                }
                if (m_phoneNumber.Equals(string.Empty) || m_phoneNumber.Equals("N/A"))
                {
                    return false;
                }
                return true;
            }
            set
            {

            }
        }

        private string m_smsMemoryLeft;
        public string SMSMemoryLeft
        {
            get { return m_smsMemoryLeft; }
            set
            {
                m_smsMemoryLeft = value;
                FirePropertyChanged("SMSMemoryLeft");
            }
        }

        private string phoneBookMemoryLeft;
        public string PhoneBookMemoryLeft
        {
            get { return phoneBookMemoryLeft; }
            set
            {
                phoneBookMemoryLeft = value;
                FirePropertyChanged("PhoneBookMemoryLeft");
            }
        }

        public Dictionary<string, Calvalin.MBM.SMSValidityPeriod> m_cashedSMSValidityPeriods;
        public Dictionary<string, Calvalin.MBM.SMSValidityPeriod> SMSValidityPeriods
        {

            get
            {
                // Built on first read and kept until Message_LanguageChanged clears it, so the
                // keys follow the current UI language.
                if (m_cashedSMSValidityPeriods == null)
                {
                    m_cashedSMSValidityPeriods = new Dictionary<string, Calvalin.MBM.SMSValidityPeriod>();
                    // Keys are the localized combo-box texts and values are the enum members.
                    // Dictionary.Add throws on a duplicate key, so each of these five localized
                    // labels must be distinct.
                    m_cashedSMSValidityPeriods.Add(this.Message.ComboBoxValPerOneHour, Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_HOUR);
                    m_cashedSMSValidityPeriods.Add(this.Message.ComboBoxValPerTwelveHours, Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_12_HOURS);
                    m_cashedSMSValidityPeriods.Add(this.Message.ComboBoxValPerOneDay, Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_DAY);
                    m_cashedSMSValidityPeriods.Add(this.Message.ComboBoxValPerOneWeek, Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_WEEK);
                    m_cashedSMSValidityPeriods.Add(this.Message.ComboBoxValPerNetworkMax, Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_NETWORK_MAX);
                }
                return m_cashedSMSValidityPeriods;
            }
        }

        public Dictionary<string, Calvalin.MBM.SMSConnectionType> m_cashedSMSConnectionTypes;
        public Dictionary<string, Calvalin.MBM.SMSConnectionType> SMSConnectionTypes
        {

            get
            {
                // Uses the same lazy cache, reset on language change, as SMSValidityPeriods. It
                // maps the four localized connection-type labels to SMSConnectionType members.
                if (m_cashedSMSConnectionTypes == null)
                {
                    m_cashedSMSConnectionTypes = new Dictionary<string, Calvalin.MBM.SMSConnectionType>();
                    m_cashedSMSConnectionTypes.Add(this.Message.CotopaxiComboBoxConnectionTypeCSAuto, Calvalin.MBM.SMSConnectionType.SMS_CON_AUTOMATIC);
                    m_cashedSMSConnectionTypes.Add(this.Message.ComboBoxConnectionTypeCS, Calvalin.MBM.SMSConnectionType.SMS_CON_CS);
                    m_cashedSMSConnectionTypes.Add(this.Message.CotopaxiComboBoxConnectionTypePSAuto, Calvalin.MBM.SMSConnectionType.SMS_CON_PS_AUTOMATIC);
                    m_cashedSMSConnectionTypes.Add(this.Message.ComboBoxConnectionTypePS, Calvalin.MBM.SMSConnectionType.SMS_CON_PS);
                }
                return m_cashedSMSConnectionTypes;
            }
        }

        /// <summary>
        /// initDictionaries fills this with "1" to "10". GetSavedConfigTabSettings clamps the
        /// loaded MaxConcatenated to the same range.
        /// </summary>
        public Dictionary<string, int> ConcatenatedRange { get; set; }

        private string m_serviceCenter;
        public string ServiceCenter
        {
            get { return m_serviceCenter; }
            set
            {
                m_serviceCenter = value;
                // The tab flags are recomputed from current values on every read, so each
                // number-tab setter also raises that tab's HasChanged and SettingsAreDefault
                // names.
                FirePropertyChanged("ServiceCenter");
                FirePropertyChanged("NumberTabHasChanged");
                FirePropertyChanged("NumberTabSettingsAreDefault");
            }
        }

        private bool m_useSIMServiceCenterNumber;
        public bool UseSIMServiceCenterNumber
        {
            get { return m_useSIMServiceCenterNumber; }
            set
            {
                m_useSIMServiceCenterNumber = value;
                FirePropertyChanged("UseSIMServiceCenterNumber");
                FirePropertyChanged("NumberTabHasChanged");
                FirePropertyChanged("NumberTabSettingsAreDefault");
            }
        }

        private bool m_FactoryDefaultSettings;
        public bool FactoryDefaultSettings
        {
            get { return m_FactoryDefaultSettings; }
            set
            {
                m_FactoryDefaultSettings = value;
                FirePropertyChanged("FactoryDefaultSettings");
            }
        }
        public string SIMServiceCenter
        {
            // Reads the default service center that LoadConfigValues took from the device. Before
            // that method has run the key is absent and the indexer throws KeyNotFoundException.
            get { return (string)m_dafaultConfigValues["ServiceCenter"]; }
        }

        private Calvalin.MBM.SMSValidityPeriod m_ValidityPeriod;
        public Calvalin.MBM.SMSValidityPeriod ValidityPeriod
        {
            get { return m_ValidityPeriod; }
            set
            {
                // Validity period belongs to the config tab, so the config-tab flags are raised
                // here.
                m_ValidityPeriod = value;
                FirePropertyChanged("ValidityPeriod");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }

        private bool wm5SmsPhoneBookSync;
        public bool Wm5SmsPhoneBookSync
        {
            get { return wm5SmsPhoneBookSync; }
            set
            {
                // Unlike the tab properties, this setter raises no change notification.
                // UpdateWm5SmsPhoneBookSync sets the backing field directly and persists it.
                wm5SmsPhoneBookSync = value;
            }
        }

        private bool wm5MessageListSync;

        public bool Wm5MessageListSync
        {
            get { return wm5MessageListSync; }
            set
            {
                wm5MessageListSync = value;
            }
        }

        private bool m_DeliveryReport;
        public bool DeliveryReport
        {
            get { return m_DeliveryReport; }
            set
            {
                m_DeliveryReport = value;
                FirePropertyChanged("DeliveryReport");
                FirePropertyChanged("SendTabHasChanged");
                FirePropertyChanged("SendTabSettingsAreDefault");
            }
        }

        private bool m_RequestReply;
        public bool RequestReply
        {
            get { return m_RequestReply; }
            set
            {
                m_RequestReply = value;
                FirePropertyChanged("RequestReply");
                FirePropertyChanged("SendTabHasChanged");
                FirePropertyChanged("SendTabSettingsAreDefault");
            }
        }

        private Calvalin.MBM.SMSConnectionType m_ConnectionType;
        public Calvalin.MBM.SMSConnectionType ConnectionType
        {
            get { return m_ConnectionType; }
            set
            {
                m_ConnectionType = value;
                FirePropertyChanged("ConnectionType");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }

        public int MaxConcatenated
        {
            get { return m_maxConcatenated; }
            set
            {
                // The refusal applies only while a new SMS with non-empty text is being composed
                // and the requested count is lower than the saved one. Any other value, including
                // a larger one, falls through and is stored. Example: saved 5 with the draft "Hi"
                // open, setting 3 is refused and 5 stays, while setting 7 is accepted.
                if (MessagingModel.Instance.SendMessage.NewSMS != null)
                    if (MessagingModel.Instance.SendMessage.NewSMS.Text != null)
                        if (MessagingModel.Instance.SendMessage.NewSMS.Text.Length > 0)
                            if (value < (int)m_savedConfigValues["MaxConcatenated"])
                            {
                                if (SmsMaxConcatUpdate != null)
                                {
                                    // The message and restore run only when SmsMaxConcatUpdate has
                                    // subscribers. With none, the method still returns without
                                    // storing the requested value.
                                    MbmPresentation.UserMessage.Show(
                                            MbmPresentation.MbmMessage.ModemMessage.NotPossibleToChangeMaxSmsLength,
                                            MbmPresentation.MbmMessage.MessagingMessage.MessageBoxMessageEditingNewMessageHeader,
                                            MbmMessageBoxButton.OK, MbmMessageBoxImage.Asterisk);
                                    // Puts the saved count back into the shared field and sends
                                    // that count to subscribers, so a view that already showed the
                                    // lower selection is moved back.
                                    m_maxConcatenated = (int)m_savedConfigValues["MaxConcatenated"];

                                    if (SmsMaxConcatUpdate != null)
                                    {
                                        SmsMaxConcatUpdate((int)m_savedConfigValues["MaxConcatenated"]);
                                    }
                                }
                                return;
                            }

                // An accepted value also raises NbrOfMessagesAllowed, since that static getter
                // reads this same field.
                m_maxConcatenated = value;
                FirePropertyChanged("MaxConcatenated");
                FirePropertyChanged("NbrOfMessagesAllowed");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }

        private bool m_AutoRetrySending;
        public bool AutoRetrySending
        {
            get { return m_AutoRetrySending; }
            set
            {
                m_AutoRetrySending = value;
                FirePropertyChanged("AutoRetrySending");
                FirePropertyChanged("SendTabHasChanged");
                FirePropertyChanged("SendTabSettingsAreDefault");
            }
        }

        private bool m_ShowClassZeroSMS;
        public bool ShowClassZeroSMS
        {
            get { return m_ShowClassZeroSMS; }
            set
            {
                m_ShowClassZeroSMS = value;
                FirePropertyChanged("ShowClassZeroSMS");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }

        private bool m_IncludeSMSBodyInReply;
        public bool IncludeSMSBodyInReply
        {
            get { return m_IncludeSMSBodyInReply; }
            set
            {
                m_IncludeSMSBodyInReply = value;
                FirePropertyChanged("IncludeSMSBodyInReply");
                FirePropertyChanged("SendTabHasChanged");
                FirePropertyChanged("SendTabSettingsAreDefault");
            }
        }

        private bool m_PlaySoundOnNewSMS;
        public bool PlaySoundOnNewSMS
        {
            get { return m_PlaySoundOnNewSMS; }
            set
            {
                m_PlaySoundOnNewSMS = value;
                FirePropertyChanged("PlaySoundOnNewSMS");
                FirePropertyChanged("ReceiveTabHasChanged");
                FirePropertyChanged("ReceiveTabSettingsAreDefault");
            }
        }

        private bool m_ShowAnimationOnNewSMS;
        public bool ShowAnimationOnNewSMS
        {
            get { return m_ShowAnimationOnNewSMS; }
            set
            {
                m_ShowAnimationOnNewSMS = value;
                FirePropertyChanged("ShowAnimationOnNewSMS");
                FirePropertyChanged("ReceiveTabHasChanged");
                FirePropertyChanged("ReceiveTabSettingsAreDefault");
            }
        }

        /// <summary>
        /// Static, so UseDefaultSmsXmlFile can read it without an instance. Setting it through any
        /// instance changes it for all of them.
        /// </summary>
        private static bool m_UseCustomDataPath;
        public bool UseCustomDataPath
        {
            get { return m_UseCustomDataPath; }
            set
            {
                m_UseCustomDataPath = value;
                FirePropertyChanged("UseCustomDataPath");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }
        /// <summary>
        /// Inverse of the custom-data-path flag: true until a custom path is switched on.
        /// </summary>
        public static bool UseDefaultSmsXmlFile
        {
            get { return !m_UseCustomDataPath; }
        }

        /// <summary>
        /// Pending path shown in the dialog. ApplyConfigTabSettings copies it into the applied path
        /// m_SmsDataPath, and HasSmsDataPathChanged compares the two.
        /// </summary>
        private static string m_SmsDataPathGui;
        public string SmsDataPath
        {
            get { return m_SmsDataPathGui; }
            set
            {
                m_SmsDataPathGui = value;
                FirePropertyChanged("SmsDataPath");
                FirePropertyChanged("ConfigTabHasChanged");
                FirePropertyChanged("ConfigTabSettingsAreDefault");
            }
        }
        /// <summary>
        /// Applied path, exposed statically through CustomSmsXmlFile. It starts as an empty string
        /// and is set from the file in GetSavedConfigTabSettings.
        /// </summary>
        private static string m_SmsDataPath = String.Empty;
        public static string CustomSmsXmlFile
        {
            get { return m_SmsDataPath; }
        }
        public bool HasSmsDataPathChanged
        {
            // True whenever the applied path differs from the pending one. For example, applied
            // "C:\a\" and pending "C:\b\" give true. Before GetSavedConfigTabSettings sets both,
            // the pending path is null, the empty applied path does not equal it, and the flag
            // reads true.
            get { return !m_SmsDataPath.Equals(m_SmsDataPathGui); }
            set { }
        }

        private bool m_UseCustomSound;
        public bool UseCustomSound
        {
            get { return m_UseCustomSound; }
            set
            {
                m_UseCustomSound = value;
                FirePropertyChanged("UseCustomSound");
                FirePropertyChanged("ReceiveTabHasChanged");
                FirePropertyChanged("ReceiveTabSettingsAreDefault");
            }
        }

        private string m_NewSMSSoundPath;
        public string NewSMSSoundPath
        {
            get { return m_NewSMSSoundPath; }
            set
            {
                m_NewSMSSoundPath = value;
                FirePropertyChanged("NewSMSSoundPath");
                FirePropertyChanged("ReceiveTabHasChanged");
                FirePropertyChanged("ReceiveTabSettingsAreDefault");
            }
        }

        public bool ConfigTabHasChanged
        {
            get
            {
                // This null guard protects only this flag; the other HasChanged flags index the
                // snapshot directly.
                if (m_savedConfigValues == null)
                {
                    return false;
                }

                // Checks run in order and return at the first difference. The data path is checked
                // last through HasSmsDataPathChanged, not through the snapshot's "SmsDataPath"
                // entry.
                if ((int)m_savedConfigValues["MaxConcatenated"] != MaxConcatenated)
                {
                    return true;
                }
                if ((Calvalin.MBM.SMSValidityPeriod)m_savedConfigValues["ValidityPeriod"] != ValidityPeriod)
                {
                    return true;
                }
                if ((Calvalin.MBM.SMSConnectionType)m_savedConfigValues["ConnectionType"] != ConnectionType)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["ShowClassZeroSMS"] != ShowClassZeroSMS)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["UseCustomDataPath"] != UseCustomDataPath)
                {
                    return true;
                }
                if (HasSmsDataPathChanged)
                {
                    return true;
                }

                return false;
            }
            set { }
        }

        public bool SendTabHasChanged
        {
            get
            {
                // Compares each send-tab value with its snapshot entry. Reading this before
                // LoadConfigValues has filled the snapshot throws on the missing key.
                if ((bool)m_savedConfigValues["DeliveryReport"] != DeliveryReport)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["RequestReply"] != RequestReply)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["AutoRetrySending"] != AutoRetrySending)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["IncludeSMSBodyInReply"] != IncludeSMSBodyInReply)
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public bool ReceiveTabHasChanged
        {
            get
            {
                if ((bool)m_savedConfigValues["ShowAnimationOnNewSMS"] != ShowAnimationOnNewSMS)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["PlaySoundOnNewSMS"] != PlaySoundOnNewSMS)
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["UseCustomSound"] != UseCustomSound)
                {
                    return true;
                }
                // string.Equals is ordinal and case-sensitive, so a path that differs only in
                // letter case counts as a change.
                if (!((string)m_savedConfigValues["NewSMSSoundPath"]).Equals(NewSMSSoundPath))
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public bool NumberTabHasChanged
        {
            get
            {
                // Ordinal comparison of the saved and current service center, so any textual
                // difference, such as a leading plus sign, marks the tab as changed.
                if (!((string)m_savedConfigValues["ServiceCenter"]).Equals(ServiceCenter))
                {
                    return true;
                }
                if ((bool)m_savedConfigValues["UseSIMServiceCenterNumber"] != UseSIMServiceCenterNumber)
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public bool ConfigTabSettingsAreDefault
        {
            get
            {
                if (m_savedConfigValues == null)
                {
                    return false;
                }
                // All five config-tab values must equal their defaults and no path change may be
                // pending. A pending data path alone makes the tab non-default.
                return (int)m_dafaultConfigValues["MaxConcatenated"] == MaxConcatenated &&
                    (Calvalin.MBM.SMSValidityPeriod)m_dafaultConfigValues["ValidityPeriod"] == ValidityPeriod &&
                    (Calvalin.MBM.SMSConnectionType)m_dafaultConfigValues["ConnectionType"] == ConnectionType &&
                    (bool)m_dafaultConfigValues["ShowClassZeroSMS"] == ShowClassZeroSMS &&
                    (bool)m_dafaultConfigValues["UseCustomDataPath"] == UseCustomDataPath &&
                    !HasSmsDataPathChanged;
            }
            set { }
        }

        public bool SendTabSettingsAreDefault
        {
            get
            {
                // The send tab is at defaults only when all four flags match. The delivery-report
                // default comes from the registry; the other three defaults are fixed at false.
                return DeliveryReport == (bool)m_dafaultConfigValues["DeliveryReport"] &&
                    RequestReply == (bool)m_dafaultConfigValues["RequestReply"] &&
                    AutoRetrySending == (bool)m_dafaultConfigValues["AutoRetrySending"] &&
                    IncludeSMSBodyInReply == (bool)m_dafaultConfigValues["IncludeSMSBodyInReply"];
            }
            set { }
        }

        public bool ReceiveTabSettingsAreDefault
        {
            get
            {
                return ShowAnimationOnNewSMS == (bool)m_dafaultConfigValues["ShowAnimationOnNewSMS"] &&
                    PlaySoundOnNewSMS == (bool)m_dafaultConfigValues["PlaySoundOnNewSMS"] &&
                    UseCustomSound == (bool)m_dafaultConfigValues["UseCustomSound"] &&
                    ((string)m_dafaultConfigValues["NewSMSSoundPath"]).Equals(NewSMSSoundPath);
            }
            set { }
        }

        public bool NumberTabSettingsAreDefault
        {
            get
            {
                // The default service center is the one the device reported at the last load, so
                // after a SIM change the tab can stop being default without any user edit.
                return ((string)m_dafaultConfigValues["ServiceCenter"]).Equals(ServiceCenter) &&
                    UseSIMServiceCenterNumber == (bool)m_dafaultConfigValues["UseSIMServiceCenterNumber"];
            }
            set { }
        }

        #endregion
        static SMSConfigObject mInstance;

        public static SMSConfigObject Instance
        {
            get
            {
                // Created on first access and reused afterwards. The private constructor stops
                // outside code from making another instance, but ToObj here creates separate
                // throwaway objects.
                if (mInstance == null)
                    mInstance = new SMSConfigObject();

                return mInstance;
            }
        }

        #region Constructors
        /// <summary>
        /// Does nothing itself. Setup happens in InitializeComponent, which must run before the
        /// dictionaries or tab flags are used.
        /// </summary>
        private SMSConfigObject() { }

        /// <summary>
        /// Initialize all objects that is needed for this class
        /// to work properly.
        /// </summary>
        public override void InitializeComponent()
        {
            SIM.SIMComponentChanged += new SIMComponentChangedEventHandler(LoadConfigValues);

            initDictionaries();

            LoadConfigValues();

            MbmPresentation.MbmMessage.MessagingMessage.LanguageChanged += Message_LanguageChanged;

            //Syncronize if connected from initialize.
            if (Device.ModuleState > Calvalin.Mbm.Enums.ModuleState.wmsm_state_initializing)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }
        #endregion

        #region Private

        /// <summary>
        /// Runs at initialization and on every SIM change. It refreshes the defaults, replaces the
        /// XML data source, loads the file into the properties, and then adds snapshot entries only
        /// for keys still missing. On a reload the properties therefore take the file's values
        /// while existing snapshot entries stay as they were.
        /// </summary>
        private void LoadConfigValues()
        {
            int error = 0;


            // Get any default settings possible from device before connected.
            Calvalin.MBM.SMSConfig iniSmsConfig = Device.Interface.SetSMSDefaultConfig(
                ref error);

            //Set Default Values
            if (m_dafaultConfigValues.ContainsKey("ServiceCenter"))
            {
                // The default service center is whatever the config returned by
                // Device.Interface.SetSMSDefaultConfig carries.
                m_dafaultConfigValues["ServiceCenter"] = iniSmsConfig.serviceCenter;
            }
            else
            {
                m_dafaultConfigValues.Add("ServiceCenter", iniSmsConfig.serviceCenter);
            }
            if (m_dafaultConfigValues.ContainsKey("ValidityPeriod"))
            {
                m_dafaultConfigValues["ValidityPeriod"] = Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_WEEK;
            }
            else
            {
                m_dafaultConfigValues.Add("ValidityPeriod", Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_WEEK);
            }
            if (m_dafaultConfigValues.ContainsKey("DeliveryReport"))
            {
                m_dafaultConfigValues["DeliveryReport"] = MbmFramework.Registry.DefaultIsSMSDeliveryReportEnabled;
            }
            else
            {
                m_dafaultConfigValues.Add("DeliveryReport", MbmFramework.Registry.DefaultIsSMSDeliveryReportEnabled);
            }
            if (m_dafaultConfigValues.ContainsKey("RequestReply"))
            {
                m_dafaultConfigValues["RequestReply"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("RequestReply", false);
            }
            if (m_dafaultConfigValues.ContainsKey("ConnectionType"))
            {
                m_dafaultConfigValues["ConnectionType"] = Calvalin.MBM.SMSConnectionType.SMS_CON_AUTOMATIC;
            }
            else
            {
                m_dafaultConfigValues.Add("ConnectionType", Calvalin.MBM.SMSConnectionType.SMS_CON_AUTOMATIC);
            }
            if (m_dafaultConfigValues.ContainsKey("MaxConcatenated"))
            {
                // The default concatenation count comes from the messaging customization rather
                // than from a fixed number.
                m_dafaultConfigValues["MaxConcatenated"] = Customization.SmsDefaultConcatNumber;
            }
            else
            {
                m_dafaultConfigValues.Add("MaxConcatenated", Customization.SmsDefaultConcatNumber);
            }
            if (m_dafaultConfigValues.ContainsKey("AutoRetrySending"))
            {
                m_dafaultConfigValues["AutoRetrySending"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("AutoRetrySending", false);
            }
            if (m_dafaultConfigValues.ContainsKey("ShowClassZeroSMS"))
            {
                m_dafaultConfigValues["ShowClassZeroSMS"] = true;
            }
            else
            {
                m_dafaultConfigValues.Add("ShowClassZeroSMS", true);
            }
            if (m_dafaultConfigValues.ContainsKey("IncludeSMSBodyInReply"))
            {
                m_dafaultConfigValues["IncludeSMSBodyInReply"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("IncludeSMSBodyInReply", false);
            }
            if (m_dafaultConfigValues.ContainsKey("PlaySoundOnNewSMS"))
            {
                m_dafaultConfigValues["PlaySoundOnNewSMS"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("PlaySoundOnNewSMS", false);
            }
            if (m_dafaultConfigValues.ContainsKey("ShowAnimationOnNewSMS"))
            {
                m_dafaultConfigValues["ShowAnimationOnNewSMS"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("ShowAnimationOnNewSMS", false);
            }
            if (m_dafaultConfigValues.ContainsKey("UseSIMServiceCenterNumber"))
            {
                m_dafaultConfigValues["UseSIMServiceCenterNumber"] = true;
            }
            else
            {
                m_dafaultConfigValues.Add("UseSIMServiceCenterNumber", true);
            }
            if (m_dafaultConfigValues.ContainsKey("UseCustomDataPath"))
            {
                m_dafaultConfigValues["UseCustomDataPath"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("UseCustomDataPath", false);
            }
            if (m_dafaultConfigValues.ContainsKey("SmsDataPath"))
            {
                // The default data path is the path currently applied, not a fixed location.
                m_dafaultConfigValues["SmsDataPath"] = m_SmsDataPath;
            }
            else
            {
                m_dafaultConfigValues.Add("SmsDataPath", m_SmsDataPath);
            }

            if (m_dafaultConfigValues.ContainsKey("UseCustomSound"))
            {
                m_dafaultConfigValues["UseCustomSound"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("UseCustomSound", false);
            }
            if (m_dafaultConfigValues.ContainsKey("NewSMSSoundPath"))
            {
                m_dafaultConfigValues["NewSMSSoundPath"] = String.Empty;
            }
            else
            {
                m_dafaultConfigValues.Add("NewSMSSoundPath", String.Empty);
            }

            // The defaults also carry the long-SMS flag as false; none of the SetDefault methods
            // read it.
            if (m_dafaultConfigValues.ContainsKey("LongSmsSupportInitialized"))
            {
                m_dafaultConfigValues["LongSmsSupportInitialized"] = false;
            }
            else
            {
                m_dafaultConfigValues.Add("LongSmsSupportInitialized", false);
            }

            // SMS xml data source used to persist "SMS/MMS/Configure Account" dialog All tabs.
            m_dataSource = new Calvalin.Mbm.Settings.SmsConfigurationXmlDataSource();
            // Must follow the creation of m_dataSource, because every GetSaved method reads
            // through it. Afterwards the properties hold the file's values, which the block below
            // copies into the snapshot.
            GetAllSavedValues();

            //Register default values to dictionary if not existing. 
            if (!m_savedConfigValues.ContainsKey("ServiceCenter"))
            {
                // Each key is added only when absent. The first load snapshots the values just
                // read from the file, and later loads leave existing entries unchanged.
                m_savedConfigValues.Add("ServiceCenter", ServiceCenter);
            }
            if (!m_savedConfigValues.ContainsKey("ValidityPeriod"))
            {
                m_savedConfigValues.Add("ValidityPeriod", ValidityPeriod);
            }
            if (!m_savedConfigValues.ContainsKey("DeliveryReport"))
            {
                m_savedConfigValues.Add("DeliveryReport", DeliveryReport);
            }
            if (!m_savedConfigValues.ContainsKey("RequestReply"))
            {
                m_savedConfigValues.Add("RequestReply", RequestReply);
            }
            if (!m_savedConfigValues.ContainsKey("ConnectionType"))
            {
                m_savedConfigValues.Add("ConnectionType", ConnectionType);
            }
            if (!m_savedConfigValues.ContainsKey("MaxConcatenated"))
            {
                m_savedConfigValues.Add("MaxConcatenated", MaxConcatenated);
            }
            if (!m_savedConfigValues.ContainsKey("AutoRetrySending"))
            {
                m_savedConfigValues.Add("AutoRetrySending", AutoRetrySending);
            }
            if (!m_savedConfigValues.ContainsKey("ShowClassZeroSMS"))
            {
                m_savedConfigValues.Add("ShowClassZeroSMS", ShowClassZeroSMS);
            }
            if (!m_savedConfigValues.ContainsKey("IncludeSMSBodyInReply"))
            {
                m_savedConfigValues.Add("IncludeSMSBodyInReply", IncludeSMSBodyInReply);
            }
            if (!m_savedConfigValues.ContainsKey("PlaySoundOnNewSMS"))
            {
                m_savedConfigValues.Add("PlaySoundOnNewSMS", PlaySoundOnNewSMS);
            }
            if (!m_savedConfigValues.ContainsKey("ShowAnimationOnNewSMS"))
            {
                m_savedConfigValues.Add("ShowAnimationOnNewSMS", ShowAnimationOnNewSMS);
            }
            if (!m_savedConfigValues.ContainsKey("UseSIMServiceCenterNumber"))
            {
                m_savedConfigValues.Add("UseSIMServiceCenterNumber", UseSIMServiceCenterNumber);
            }
            if (!m_savedConfigValues.ContainsKey("UseCustomDataPath"))
            {
                m_savedConfigValues.Add("UseCustomDataPath", UseCustomDataPath);
            }
            if (!m_savedConfigValues.ContainsKey("SmsDataPath"))
            {
                m_savedConfigValues.Add("SmsDataPath", m_SmsDataPath);
            }
            if (!m_savedConfigValues.ContainsKey("UseCustomSound"))
            {
                m_savedConfigValues.Add("UseCustomSound", UseCustomSound);
            }
            if (!m_savedConfigValues.ContainsKey("NewSMSSoundPath"))
            {
                m_savedConfigValues.Add("NewSMSSoundPath", NewSMSSoundPath);
            }
            if (!m_savedConfigValues.ContainsKey("LongSmsSupportInitialized"))
            {
                // WriteConfiguration indexes the LongSmsSupportInitialized and Wm5SmsPhoneBookSync
                // entries, so they must exist before the first write.
                m_savedConfigValues.Add("LongSmsSupportInitialized", LongSmsSupportInitialized);
            }
            if (!m_savedConfigValues.ContainsKey("Wm5SmsPhoneBookSync"))
            {
                m_savedConfigValues.Add("Wm5SmsPhoneBookSync", wm5SmsPhoneBookSync);
            }
            if (!m_savedConfigValues.ContainsKey("FactoryDefaultSettings"))
            {
                m_savedConfigValues.Add("FactoryDefaultSettings", FactoryDefaultSettings);
            }

            // A persisted FactoryDefaultSettings of true resets every tab to defaults on load.
            // Each SetDefault method then applies its tab, which sends values to the device where
            // the tab has device settings and rewrites the file.
            if (FactoryDefaultSettings)
            {
                SetAllDefaultValues();
            }
        }

        /// <summary>
        /// Builds a throwaway object from a ReadConfiguration dictionary so the GetSaved methods
        /// can read typed properties. Every indexed key must exist or the indexer throws.
        /// MaxConcatenated, UseCustomDataPath and the data path are not set here; they are backed
        /// by static fields shared with the singleton, so setting them would change it.
        /// </summary>
        private SMSConfigObject ToObj(Dictionary<string, object> dictionary)
        {
            SMSConfigObject configObject = new SMSConfigObject()
            {
                ServiceCenter = (string)dictionary["ServiceCenter"],
                ValidityPeriod = (Calvalin.MBM.SMSValidityPeriod)dictionary["ValidityPeriod"],
                DeliveryReport = (bool)dictionary["DeliveryReport"],
                RequestReply = (bool)dictionary["RequestReply"],
                ConnectionType = (Calvalin.MBM.SMSConnectionType)dictionary["ConnectionType"],
                AutoRetrySending = (bool)dictionary["AutoRetrySending"],
                ShowClassZeroSMS = (bool)dictionary["ShowClassZeroSMS"],
                IncludeSMSBodyInReply = (bool)dictionary["IncludeSMSBodyInReply"],
                PlaySoundOnNewSMS = (bool)dictionary["PlaySoundOnNewSMS"],
                ShowAnimationOnNewSMS = (bool)dictionary["ShowAnimationOnNewSMS"],
                UseSIMServiceCenterNumber = (bool)dictionary["UseSIMServiceCenterNumber"],
                UseCustomSound = (bool)dictionary["UseCustomSound"],
                NewSMSSoundPath = (string)dictionary["NewSMSSoundPath"],
                Wm5SmsPhoneBookSync = (bool)dictionary["Wm5SmsPhoneBookSync"],
                FactoryDefaultSettings = (bool)dictionary["FactoryDefaultSettings"],
                Wm5MessageListSync = (bool)dictionary["Wm5SmsPhoneBookSync"],
                LongSmsSupportInitialized = (bool)dictionary["LongSmsSupportInitialized"]
            };

            return configObject;
        }

        #region Event handling

        /// <summary>
        /// Initialize both public and private events.
        /// </summary>
        private void InitEvents()
        {
            // Subscribed last in InitializeComponent, after the first load, so only later
            // module-state changes reach this handler.
            Device.ModuleStateUpdated +=
                new Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler(
                HandleDeviceModuleStateUpdated);
        }

        /// <summary>
        /// Method that is triggered when the Module State has been
        /// updated on the Device.
        /// </summary>
        private void HandleDeviceModuleStateUpdated(
            object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            // Only the change from locked to unlocked triggers a resync; other state changes are
            // ignored.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        private void SyncronizeComponent()
        {
            // Reloads from the file and applies every tab. LongSmsSupport runs afterwards and may
            // change MaxConcatenated and persist it.
            SyncNoteBookWithModule();
            LongSmsSupport();
        }

        #endregion

        /// <summary>
        /// Dispose of all attached resources
        /// </summary>
        public override void Dispose()
        {

        }


        //UiLanguage have changed, update valitity period dictionary so correct strings appears.
        private void Message_LanguageChanged()
        {
            // Reset dictionaries.
            m_cashedSMSValidityPeriods = null;
            // With both caches cleared, the next read of each property rebuilds it using the texts
            // of the new language.
            m_cashedSMSConnectionTypes = null;

            // Notify GUI to show new dictionaries (new strings).
            FirePropertyChanged("SMSValidityPeriods");
            // Raising these names makes bound combo boxes read the properties again, which
            // triggers the rebuild.
            FirePropertyChanged("SMSConnectionTypes");
        }

        // Init dictionaries that is used in ComboBoxes/ListBoxes(listdialogs)
        private void initDictionaries()
        {
            // A new dictionary replaces any earlier one. Keys are the displayed texts "1" to "10"
            // and values are the matching counts.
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

        /// <summary>
        /// Notifies the main program that Wm5SmsPhoneBookSync 
        /// is finnished initializing.
        /// </summary>
        /// <param name="hasInit">Has execution finnished.</param>
        public void UpdateWm5SmsPhoneBookSync(bool hasInit)
        {
            // Does nothing before LoadConfigValues has added the key. Otherwise it updates the
            // snapshot and the field together and rewrites the whole file from the snapshot.
            if (m_savedConfigValues.ContainsKey("Wm5SmsPhoneBookSync"))
            {
                m_savedConfigValues["Wm5SmsPhoneBookSync"] = hasInit;
                wm5SmsPhoneBookSync = hasInit;
                WriteConfiguration(m_savedConfigValues);
            }
        }

        /// <summary>
        /// Write Configuration values to file.
        /// </summary>
        /// <param name="configValues"></param>
        private void WriteConfiguration(Dictionary<string, object> configValues)
        {
            // Converts the typed snapshot into strings for the XML data source. Every key read
            // below must exist in configValues or the indexer throws.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // A null service center is stored as an empty string.
            dict.Add("ServiceCenter", (string)configValues["ServiceCenter"] == null ? string.Empty : (string)configValues["ServiceCenter"]);
            // Enum values are unboxed to their integer value and written as digits, which matches
            // the int.Parse and cast in ReadConfiguration. Booleans are written by bool.ToString
            // as "True" or "False", which Boolean.Parse reads back.
            dict.Add("ValidityPeriod", ((int)configValues["ValidityPeriod"]).ToString());
            dict.Add("DeliveryReport", ((bool)configValues["DeliveryReport"]).ToString());
            dict.Add("RequestReply", ((bool)configValues["RequestReply"]).ToString());
            dict.Add("ConnectionType", ((int)configValues["ConnectionType"]).ToString());
            dict.Add("MaxConcatenated", ((int)configValues["MaxConcatenated"]).ToString());
            dict.Add("AutoRetrySending", ((bool)configValues["AutoRetrySending"]).ToString());
            dict.Add("ShowClassZeroSMS", ((bool)configValues["ShowClassZeroSMS"]).ToString());
            dict.Add("IncludeSMSBodyInReply", ((bool)configValues["IncludeSMSBodyInReply"]).ToString());
            dict.Add("PlaySoundOnNewSMS", ((bool)configValues["PlaySoundOnNewSMS"]).ToString());
            dict.Add("ShowAnimationOnNewSMS", ((bool)configValues["ShowAnimationOnNewSMS"]).ToString());
            dict.Add("UseSIMServiceCenterNumber", ((bool)configValues["UseSIMServiceCenterNumber"]).ToString());
            dict.Add("UseCustomDataPath", ((bool)configValues["UseCustomDataPath"]).ToString());
            dict.Add("SmsDataPath", ((string)configValues["SmsDataPath"]).ToString());
            dict.Add("UseCustomSound", ((bool)configValues["UseCustomSound"]).ToString());
            dict.Add("NewSMSSoundPath", ((string)configValues["NewSMSSoundPath"]).ToString());
            dict.Add("Wm5SmsPhoneBookSync", ((bool)configValues["Wm5SmsPhoneBookSync"]).ToString());
            // FactoryDefaultSettings comes from the property, not from configValues, so the value
            // set by HandleCommandExecute is the one persisted.
            dict.Add("FactoryDefaultSettings", FactoryDefaultSettings.ToString());
            dict.Add("LongSmsSupportInitialized", ((bool)configValues["LongSmsSupportInitialized"]).ToString());

            // The data source receives the full set on every write, so saving one tab also
            // rewrites the other tabs' saved values.
            m_dataSource.WriteConfiguration(dict);
        }
        /// <summary>
        /// Notifies the main program that Wm5 Message List is finnished
        /// initializing.
        /// </summary>
        /// <param name="hasInit">Has execution finnished.</param>
        public void UpdateWm5MessageListSync(bool hasInit)
        {
            if (m_savedConfigValues.ContainsKey("Wm5SmsPhoneBookSync"))
            {
                m_savedConfigValues["Wm5SmsPhoneBookSync"] = hasInit;
                wm5SmsPhoneBookSync = hasInit;
                WriteConfiguration(m_savedConfigValues);
            }
        }


        /// <summary>
        /// Syncronize all three tabs with internal saved parameters. 
        /// No settings are compared agains internal settings.
        /// </summary>
        public void SyncNoteBookWithModule()
        {
            // Loads the file into the properties first. Applying afterwards sends those values to
            // the device and rewrites the snapshot and the file.
            GetAllSavedValues();
            ApplyAllValues();
        }

        /// <summary>
        /// Get all saved tab Values.
        /// </summary>
        public void GetAllSavedValues()
        {
            //Gets initital values from storage.
            GetSavedNoTabSettings();
            // Each GetSaved method parses the file again. The config, number and memory reads also
            // query the device.
            GetSavedConfigTabSettings();
            GetSavedSendTabSettings();
            GetSavedReceiveTabSettings();
            GetSavedNumberTabSettings();
            GetSavedMemoryTabSettings();
        }

        /// <summary>
        /// Apply all Tab values to GUI, not writing configuration and run events.
        /// </summary>
        public void ApplyAllValues()
        {
            // Each Apply call accepts its tab into the snapshot and rewrites the file. The config,
            // send and number calls also send an SMSConfig to the device; the receive call does
            // not.
            ApplyConfigTabSettings();
            ApplySendTabSettings();
            ApplyReceiveTabSettings();
            ApplyNumberTabSettings();
        }

        private void SetAllDefaultValues()
        {
            // Each SetDefault method assigns defaults and then applies its tab. This writes the
            // file four times and sends to the device three times (config, number and send).
            SetDefaultConfigTabSettings();
            SetDefaultNumberTabSettings();
            SetDefaultReceiveTabSettings();
            SetDefaultSendTabSettings();
        }

        /// <summary>
        /// Rejects the unsaved tab Values from a popup window.
        /// </summary>
        public void RejectPopUpChanges()
        {
            // Nothing is restored when there is no snapshot. This covers the send, receive and
            // number tabs; the config tab is handled by RejectTabChanges.
            if (m_savedConfigValues == null)
            {
                return;
            }
            RejectSendTabSettings();
            RejectReceiveTabSettings();
            RejectNumberTabSettings();
        }

        /// <summary>
        /// Rejects the unsaved tab Values.
        /// </summary>
        public void RejectTabChanges()
        {
            if (m_savedConfigValues == null)
            {
                return;
            }
            RejectConfigTabSettings();
        }

        /// <summary>
        /// Rejects all unsaved tab Values, and resets group edit.
        /// </summary>
        public void RejectAllChanges()
        {
            if (m_savedConfigValues == null)
            {
                return;
            }
            // Restores all four tabs from the snapshot, then cancels any contact group still being
            // edited.
            RejectPopUpChanges();
            RejectTabChanges();
            RejectUnsavedGroups();
        }

        /// <summary>
        /// Set Tab values to default settings.
        /// </summary>
        private void SetDefaultConfigTabSettings()
        {
            //use default values
            MaxConcatenated = (int)m_dafaultConfigValues["MaxConcatenated"];
            ValidityPeriod = (Calvalin.MBM.SMSValidityPeriod)m_dafaultConfigValues["ValidityPeriod"];
            ConnectionType = (Calvalin.MBM.SMSConnectionType)m_dafaultConfigValues["ConnectionType"];
            ShowClassZeroSMS = (bool)m_dafaultConfigValues["ShowClassZeroSMS"];
            // Only the flag is reset. The pending data path keeps its value, so a custom path
            // chosen earlier is still compared by HasSmsDataPathChanged.
            UseCustomDataPath = (bool)m_dafaultConfigValues["UseCustomDataPath"];
            MbmFramework.Debug.Log(Severity.Info,string.Concat("Using Default settings i ConfigTab"));
            // Applying at once means a reset to defaults is sent to the device and saved without a
            // separate Apply command.
            ApplyConfigTabSettings();
        }

        /// <summary>
        /// Set Tab values to default settings.
        /// </summary>
        private void SetDefaultSendTabSettings()
        {
            //use default values
            DeliveryReport = (bool)m_dafaultConfigValues["DeliveryReport"];
            RequestReply = (bool)m_dafaultConfigValues["RequestReply"];
            AutoRetrySending = (bool)m_dafaultConfigValues["AutoRetrySending"];
            IncludeSMSBodyInReply = (bool)m_dafaultConfigValues["IncludeSMSBodyInReply"];
            MbmFramework.Debug.Log(Severity.Info, string.Concat("Using Default settings i Send Tab"));
            ApplySendTabSettings();
        }

        /// <summary>
        /// Set Tab values to default settings.
        /// </summary>
        private void SetDefaultReceiveTabSettings()
        {
            //use default values
            ShowAnimationOnNewSMS = (bool)m_dafaultConfigValues["ShowAnimationOnNewSMS"];
            PlaySoundOnNewSMS = (bool)m_dafaultConfigValues["PlaySoundOnNewSMS"];
            UseCustomSound = (bool)m_dafaultConfigValues["UseCustomSound"];
            // The default sound path is an empty string.
            NewSMSSoundPath = (string)m_dafaultConfigValues["NewSMSSoundPath"];
            MbmFramework.Debug.Log(Severity.Info, string.Concat("Using Default settings i Receive Tab"));
            ApplyReceiveTabSettings();
        }

        /// <summary>
        /// Set Tab values to default settings.
        /// </summary>
        private void SetDefaultNumberTabSettings()
        {
            //use default values
            ServiceCenter = (string)m_dafaultConfigValues["ServiceCenter"];
            // UseSIMServiceCenterNumber defaults to true, so the following ApplyNumberTabSettings
            // replaces the service center with the device's default again.
            UseSIMServiceCenterNumber = (bool)m_dafaultConfigValues["UseSIMServiceCenterNumber"];
            MbmFramework.Debug.Log(Severity.Info, string.Concat("Using Default settings i Number Tab"));
            ApplyNumberTabSettings();
        }

        // Apply ConfigTab tab settings.
        private void ApplyConfigTabSettings()
        {
            // A pending data path is committed first. The applied path takes the pending value,
            // and UpdateSmsDataBasePath is called on the messaging model's SMS list before
            // anything goes to the device.
            if (HasSmsDataPathChanged)
            {
                m_SmsDataPath = SmsDataPath;
                MessagingModel messagingModel = MessagingModel.Instance;
                messagingModel.SMSList.UpdateSmsDataBasePath();
            }

            // Only validity period and connection type come from the current properties. Service
            // center, delivery report and request reply come from the snapshot, so unapplied edits
            // on other tabs are not sent to the device.
            Calvalin.MBM.SMSConfig modSms = new Calvalin.MBM.SMSConfig
            {
                serviceCenter = (string)m_savedConfigValues["ServiceCenter"],
                validityPeriod = ValidityPeriod,
                deliveryReport = (bool)m_savedConfigValues["DeliveryReport"],
                requestReply = (bool)m_savedConfigValues["RequestReply"],
                connectionType = ConnectionType
            };

            // Apply settings.
            Device.Interface.SetSMSConfig(modSms);

            //Apply max multipart
            SmsMaxConcatUpdate.Invoke(MaxConcatenated);

            //ALWAYS make sure to accept the changes this tab.
            AcceptConfigTabSettings();

            //Fire that tab still has unsaved changes.
            FirePropertyChanged("ConfigTabHasChanged");
        }

        /// <summary>
        /// Apply max multipart settings.
        /// </summary>
        public void ApplyMaxConcatenated()
        {
            //Apply max multipart
            SmsMaxConcatUpdate.Invoke(MaxConcatenated);

            //ALWAYS make sure to accept the changes this tab.
            AcceptMaxConcatenated();

            //Fire that tab still has unsaved changes.
            FirePropertyChanged("ConfigTabHasChanged");
        }

        // Apply SendTab tab settings.
        private void ApplySendTabSettings()
        {
            //Create a copy of the old values to easier maintain code.
            Calvalin.MBM.SMSConfig modSms = new Calvalin.MBM.SMSConfig
            {
                serviceCenter = (string)m_savedConfigValues["ServiceCenter"],
                validityPeriod = (Calvalin.MBM.SMSValidityPeriod)m_savedConfigValues["ValidityPeriod"],
                deliveryReport = DeliveryReport,
                requestReply = RequestReply,
                connectionType = (Calvalin.MBM.SMSConnectionType)m_savedConfigValues["ConnectionType"]
            };

            // Apply settings.
            Device.Interface.SetSMSConfig(modSms);

            //ALWAYS make sure to accept the changes this tab.
            AcceptSendTabSettings();

            //Fire that tab still has unsaved changes.
            FirePropertyChanged("SendTabHasChanged");
            FirePropertyChanged("SendTabSettingsAreDefault");
        }

        // Apply ReceiveTab tab settings.
        private void ApplyReceiveTabSettings()
        {
            //ALWAYS make sure to accept the changes this tab.
            AcceptReceiveTabSettings();

            //Fire that tab still has unsaved changes.
            FirePropertyChanged("ReceiveTabHasChanged");
            // The receive tab has no device settings, so applying it only accepts and persists.
            FirePropertyChanged("ReceiveTabSettingsAreDefault");
        }

        // Apply Number tab settings.
        private void ApplyNumberTabSettings()
        {
            // When the SIM number is chosen, the service center is first refreshed from the
            // device's default config. The value sent and saved is then the device's rather than
            // any typed value.
            if (UseSIMServiceCenterNumber)
            {
                int error = 0;
                Calvalin.MBM.SMSConfig smsConfManager = Device.Interface.SetSMSDefaultConfig(
                         ref error);
                ServiceCenter = smsConfManager.serviceCenter;
                FirePropertyChanged("ServiceCenter");
            }
            //Create a copy of the old values to easier maintain code.
            Calvalin.MBM.SMSConfig modSms = new Calvalin.MBM.SMSConfig
            {
                serviceCenter = ServiceCenter,
                validityPeriod = (Calvalin.MBM.SMSValidityPeriod)m_savedConfigValues["ValidityPeriod"],
                deliveryReport = (bool)m_savedConfigValues["DeliveryReport"],
                requestReply = (bool)m_savedConfigValues["RequestReply"],
                connectionType = (Calvalin.MBM.SMSConnectionType)m_savedConfigValues["ConnectionType"]
            };

            // Apply settings.
            Device.Interface.SetSMSConfig(modSms);

            //ALWAYS make sure to accept the changes this tab.
            AcceptNumberTabSettings();

            //Fire that tab still has unsaved changes.
            FirePropertyChanged("NumberTabHasChanged");
            FirePropertyChanged("NumberTabSettingsAreDefault");
        }

        #region Accept settings

        /// <summary>
        /// Accepts the tab changes and saves them.
        /// </summary>
        private void AcceptConfigTabSettings()
        {
            // Copies the current config-tab values, including the pending data path, into the
            // snapshot, then persists the whole snapshot.
            m_savedConfigValues["MaxConcatenated"] = MaxConcatenated;
            m_savedConfigValues["ValidityPeriod"] = ValidityPeriod;
            m_savedConfigValues["ConnectionType"] = ConnectionType;
            m_savedConfigValues["ShowClassZeroSMS"] = ShowClassZeroSMS;
            m_savedConfigValues["UseCustomDataPath"] = UseCustomDataPath;
            m_savedConfigValues["SmsDataPath"] = SmsDataPath;

            WriteConfiguration(m_savedConfigValues);
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Saved: MaxConcatenated= ", MaxConcatenated, ", ValidityPeriod= ", ValidityPeriod, ", ConnectionType= ", ConnectionType, ", ShowClassZeroSMS= ", ShowClassZeroSMS, ", UseCustomDataPath= ", UseCustomDataPath, ", SmsDataPath= ", SmsDataPath));
            FirePropertyChanged("ConfigTabHasChanged");
            FirePropertyChanged("ConfigTabSettingsAreDefault");

        }

        /// <summary>
        /// Accepts the max multipart change and saves it.
        /// </summary>
        private void AcceptMaxConcatenated()
        {
            // Only the count is copied into the snapshot before the whole file is rewritten;
            // ApplyMaxConcatenated sends nothing to the device.
            m_savedConfigValues["MaxConcatenated"] = MaxConcatenated;
            WriteConfiguration(m_savedConfigValues);
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Saved: MaxConcatenated= ", MaxConcatenated));
            FirePropertyChanged("ConfigTabHasChanged");
            FirePropertyChanged("ConfigTabSettingsAreDefault");
        }

        /// <summary>
        /// Accepts the tab changes and saves them.
        /// </summary>
        private void AcceptSendTabSettings()
        {
            // Copies the four send-tab values into the snapshot; the whole snapshot is then
            // written.
            m_savedConfigValues["DeliveryReport"] = DeliveryReport;
            m_savedConfigValues["RequestReply"] = RequestReply;
            m_savedConfigValues["AutoRetrySending"] = AutoRetrySending;
            m_savedConfigValues["IncludeSMSBodyInReply"] = IncludeSMSBodyInReply;

            WriteConfiguration(m_savedConfigValues);
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Saved: DeliveryReport= ", DeliveryReport, ", RequestReply= ", RequestReply, ", AutoRetrySending= ", AutoRetrySending, ", IncludeSMSBodyInReply= ", IncludeSMSBodyInReply));
            FirePropertyChanged("SendTabHasChanged");
            FirePropertyChanged("SendTabSettingsAreDefault");
        }

        /// <summary>
        /// Accepts the tab changes and saves them.
        /// </summary>
        private void AcceptReceiveTabSettings()
        {
            // Copies the four receive-tab values into the snapshot before persisting.
            m_savedConfigValues["ShowAnimationOnNewSMS"] = ShowAnimationOnNewSMS;
            m_savedConfigValues["PlaySoundOnNewSMS"] = PlaySoundOnNewSMS;
            m_savedConfigValues["UseCustomSound"] = UseCustomSound;
            m_savedConfigValues["NewSMSSoundPath"] = NewSMSSoundPath;

            WriteConfiguration(m_savedConfigValues);
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Saved: ShowAnimationOnNewSMS= ", ShowAnimationOnNewSMS, ", PlaySoundOnNewSMS= ", PlaySoundOnNewSMS, ", UseCustomSound= ", UseCustomSound, ", NewSMSSoundPath= ", NewSMSSoundPath));
            FirePropertyChanged("ReceiveTabHasChanged");
            FirePropertyChanged("ReceiveTabSettingsAreDefault");
        }

        /// <summary>
        /// Accepts the tab changes and saves them.
        /// </summary>
        private void AcceptNumberTabSettings()
        {
            // The service center saved here may already have been replaced by the device default
            // in ApplyNumberTabSettings.
            m_savedConfigValues["ServiceCenter"] = ServiceCenter;
            m_savedConfigValues["UseSIMServiceCenterNumber"] = UseSIMServiceCenterNumber;

            WriteConfiguration(m_savedConfigValues);
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Saved: ServiceCenter= ", ServiceCenter, ", UseSIMServiceCenterNumber= ", UseSIMServiceCenterNumber));
            FirePropertyChanged("NumberTabHasChanged");
            FirePropertyChanged("NumberTabSettingsAreDefault");
        }

        #endregion

        #region Reject all settings

        /// <summary>
        /// Reject unsaved group changes when tab group changed.
        /// </summary>
        private void RejectUnsavedGroups()
        {
            // Returns early when the group collection is null.
            ObservableCollection<ContactGroupObject> cgos = ContactGroups.Instance.Groups;
            if (cgos == null)
            {
                return;
            }
            // Groups in edit mode are first collected into a separate list, so the cancel calls do
            // not run while the live observable collection is being enumerated.
            List<ContactGroupObject> changedGroups = new List<ContactGroupObject>();
            foreach (var cgo in cgos)
            {
                if (cgo.IsEditing)
                {
                    changedGroups.Add(cgo);
                }
            }
            // Cancels from the last collected group to the first; an empty list skips the loop.
            for (int i = changedGroups.Count; i > 0; i--)
            {
                changedGroups[i - 1].CancelEdit();
            }
        }

        /// <summary>
        /// Rejects the changes made at Config tab.
        /// </summary>
        private void RejectConfigTabSettings()
        {
            // Returns on a null or empty snapshot. Otherwise each property is reset from its saved
            // entry, and its setter raises the usual notifications.
            if (m_savedConfigValues == null || m_savedConfigValues.Count == 0)
            {
                return;
            }
            //recieved values are already saved data.

            //use saved values
            MaxConcatenated = (int)m_savedConfigValues["MaxConcatenated"];
            // The MaxConcatenated assignment just before this line goes through its setter, which
            // refuses only values lower than the saved one, so restoring the saved count itself is
            // never refused.
            ValidityPeriod = (Calvalin.MBM.SMSValidityPeriod)m_savedConfigValues["ValidityPeriod"];
            ConnectionType = (Calvalin.MBM.SMSConnectionType)m_savedConfigValues["ConnectionType"];
            ShowClassZeroSMS = (bool)m_savedConfigValues["ShowClassZeroSMS"];
            UseCustomDataPath = (bool)m_savedConfigValues["UseCustomDataPath"];
            // Putting the pending path back to the saved one clears HasSmsDataPathChanged whenever
            // the applied path equals the saved path.
            SmsDataPath = (string)m_savedConfigValues["SmsDataPath"];
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Reject unsaved. Current: MaxConcatenated= ", MaxConcatenated, ", ValidityPeriod= ", ValidityPeriod, ", ConnectionType= ", ConnectionType, ", ShowClassZeroSMS= ", ShowClassZeroSMS, ", UseCustomDataPath= ", UseCustomDataPath, ", SmsDataPath= ", SmsDataPath));
            FirePropertyChanged("ConfigTabHasChanged");
            FirePropertyChanged("ConfigTabSettingsAreDefault");
        }

        /// <summary>
        /// Rejects the changes made at Send tab.
        /// </summary>
        private void RejectSendTabSettings()
        {
            // Same guard as the config tab; the send-tab values are then reset from the snapshot.
            if (m_savedConfigValues == null || m_savedConfigValues.Count == 0)
            {
                return;
            }
            //recieved values are already saved data.

            //use saved values
            DeliveryReport = (bool)m_savedConfigValues["DeliveryReport"];
            RequestReply = (bool)m_savedConfigValues["RequestReply"];
            AutoRetrySending = (bool)m_savedConfigValues["AutoRetrySending"];
            IncludeSMSBodyInReply = (bool)m_savedConfigValues["IncludeSMSBodyInReply"];
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Reject unsaved. Current: DeliveryReport= ", DeliveryReport, ", RequestReply= ", RequestReply, ", AutoRetrySending= ", AutoRetrySending, ", IncludeSMSBodyInReply= ", IncludeSMSBodyInReply));
            FirePropertyChanged("SendTabHasChanged");
            FirePropertyChanged("SendTabSettingsAreDefault");
        }

        /// <summary>
        /// Rejects the changes made at Receive tab.
        /// </summary>
        private void RejectReceiveTabSettings()
        {
            // Same guard; the sound settings, including the sound path, return to the saved
            // values.
            if (m_savedConfigValues == null || m_savedConfigValues.Count == 0)
            {
                return;
            }
            //recieved values are already saved data.

            //use saved values
            ShowAnimationOnNewSMS = (bool)m_savedConfigValues["ShowAnimationOnNewSMS"];
            PlaySoundOnNewSMS = (bool)m_savedConfigValues["PlaySoundOnNewSMS"];
            UseCustomSound = (bool)m_savedConfigValues["UseCustomSound"];
            NewSMSSoundPath = (string)m_savedConfigValues["NewSMSSoundPath"];
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Reject unsaved. Current: ShowAnimationOnNewSMS= ", ShowAnimationOnNewSMS, ", PlaySoundOnNewSMS= ", PlaySoundOnNewSMS, ", UseCustomSound= ", UseCustomSound, ", NewSMSSoundPath= ", NewSMSSoundPath));
            FirePropertyChanged("ReceiveTabHasChanged");
            FirePropertyChanged("ReceiveTabSettingsAreDefault");
        }

        /// <summary>
        /// Rejects the changes made at Number tab.
        /// </summary>
        private void RejectNumberTabSettings()
        {
            // Restoring UseSIMServiceCenterNumber only resets the flag. The service center is
            // refreshed from the device only when the number tab is applied again.
            if (m_savedConfigValues == null || m_savedConfigValues.Count == 0)
            {
                return;
            }
            //recieved values are already saved data.

            //use saved values
            ServiceCenter = (string)m_savedConfigValues["ServiceCenter"];
            UseSIMServiceCenterNumber = (bool)m_savedConfigValues["UseSIMServiceCenterNumber"];
            MbmFramework.Debug.Log(Severity.Info, String.Concat("Reject unsaved. Current: ServiceCenter= ", ServiceCenter, ", UseSIMServiceCenterNumber= ", UseSIMServiceCenterNumber));
            FirePropertyChanged("NumberTabHasChanged");
            FirePropertyChanged("NumberTabSettingsAreDefault");
        }

        #endregion

        #region Read Settings

        // Reads saved properties.
        private void GetSavedNoTabSettings()
        {
            // Parses the whole file to read two values from the throwaway object.
            SMSConfigObject configObject = ToObj(ReadConfiguration());

            Wm5SmsPhoneBookSync = configObject.wm5SmsPhoneBookSync;
            FactoryDefaultSettings = configObject.FactoryDefaultSettings;
        }

        // Reads saved properties.
        private void GetSavedConfigTabSettings()
        {
            Dictionary<string, object> savedValues = ReadConfiguration();
            SMSConfigObject configObject = ToObj(savedValues);
            // The raw count is read from the dictionary because ToObj does not set
            // MaxConcatenated.
            int savedMaxConcatenated = (int)savedValues["MaxConcatenated"];
            ValidityPeriod = configObject.ValidityPeriod;
            ConnectionType = configObject.ConnectionType;
            ShowClassZeroSMS = configObject.ShowClassZeroSMS;
            // Clamps to the 1 to 10 range that ConcatenatedRange offers: a stored 12 becomes 10, 0
            // becomes 1 and 4 stays 4. The assignment goes through the setter, so its
            // draft-message refusal can apply here too.
            if (savedMaxConcatenated > 10)
            {
                MaxConcatenated = 10;
            }
            else if (savedMaxConcatenated < 1)
            {
                MaxConcatenated = 1;
            }
            else
            {
                MaxConcatenated = savedMaxConcatenated;
            }
            UseCustomDataPath = (bool)savedValues["UseCustomDataPath"];
            // The applied and pending paths are set to the same stored value, so
            // HasSmsDataPathChanged reads false right after loading.
            m_SmsDataPath = (string)savedValues["SmsDataPath"];
            SmsDataPath = m_SmsDataPath;

            int error = 0;
            // The device's SMS config is read as a fallback and is used only when the call reports
            // error 0.
            Calvalin.MBM.SMSConfig modSms = Device.Interface.GetSMSConfig(ref error);
            if (error == 0)
            {
                // A stored validity period equal to the enum's zero value counts as unset. In that
                // case both validity period and connection type are taken from the device.
                if ((configObject.ValidityPeriod == ((Calvalin.MBM.SMSValidityPeriod)0))
                    || (configObject.ValidityPeriod).Equals("new") || (configObject.ValidityPeriod).Equals(String.Empty))
                {
                    ValidityPeriod = modSms.validityPeriod;
                    ConnectionType = modSms.connectionType;
                }
            }

        }

        // Reads saved properties.
        private void GetSavedSendTabSettings()
        {
            // Values read from the file overwrite the current send-tab properties.
            SMSConfigObject configObject = ToObj(ReadConfiguration());
            DeliveryReport = configObject.DeliveryReport;
            RequestReply = configObject.RequestReply;
            AutoRetrySending = configObject.AutoRetrySending;
            IncludeSMSBodyInReply = configObject.IncludeSMSBodyInReply;

            int error = 0;
            Calvalin.MBM.SMSConfig modSms = Device.Interface.GetSMSConfig(ref error);
            if (error == 0)
            {
                if (configObject.DeliveryReport.Equals("new") || configObject.DeliveryReport.Equals(String.Empty))
                {
                    DeliveryReport = modSms.deliveryReport;
                    RequestReply = modSms.requestReply;
                }
            }
        }

        private Dictionary<string, object> ReadConfiguration()
        {
            // The data source returns strings keyed by setting name.
            Dictionary<string, string> SettingsDictionary = m_dataSource.ReadConfiguration();

            // The first eleven keys, ServiceCenter through ShowAnimationOnNewSMS, must be present
            // and well formed. A missing one throws KeyNotFoundException, and a bad value makes
            // int.Parse or Boolean.Parse throw FormatException. The cast to an enum does not check
            // the range, so any integer is accepted. The later keys are optional: for example,
            // UseSIMServiceCenterNumber falls back to true and SmsDataPath to an empty string.
            Dictionary<string, object> configDictionary = new Dictionary<string, object>
                {
                    { "ServiceCenter", SettingsDictionary["ServiceCenter"] },
                    { "ValidityPeriod", (Calvalin.MBM.SMSValidityPeriod)int.Parse(SettingsDictionary["ValidityPeriod"]) },
                    { "DeliveryReport", Boolean.Parse(SettingsDictionary["DeliveryReport"]) },
                    { "RequestReply", Boolean.Parse(SettingsDictionary["RequestReply"])},
                    { "ConnectionType",(Calvalin.MBM.SMSConnectionType)int.Parse(SettingsDictionary["ConnectionType"]) },
                    { "MaxConcatenated", int.Parse(SettingsDictionary["MaxConcatenated"]) },
                    { "AutoRetrySending", Boolean.Parse(SettingsDictionary["AutoRetrySending"]) },
                    { "ShowClassZeroSMS", Boolean.Parse(SettingsDictionary["ShowClassZeroSMS"]) },
                    { "IncludeSMSBodyInReply", Boolean.Parse(SettingsDictionary["IncludeSMSBodyInReply"]) },
                    { "PlaySoundOnNewSMS", Boolean.Parse(SettingsDictionary["PlaySoundOnNewSMS"]) },
                    { "ShowAnimationOnNewSMS", Boolean.Parse(SettingsDictionary["ShowAnimationOnNewSMS"]) },
                    { "UseSIMServiceCenterNumber", SettingsDictionary.Keys.Contains("UseSIMServiceCenterNumber")?
                        Boolean.Parse(SettingsDictionary["UseSIMServiceCenterNumber"]) : true },
                    { "UseCustomDataPath", SettingsDictionary.Keys.Contains("UseCustomDataPath")?
                        Boolean.Parse(SettingsDictionary["UseCustomDataPath"]) : false},
                    { "SmsDataPath", SettingsDictionary.Keys.Contains("SmsDataPath")?
                        SettingsDictionary["SmsDataPath"] : String.Empty },
                    { "UseCustomSound", SettingsDictionary.Keys.Contains("UseCustomSound")? 
                        Boolean.Parse(SettingsDictionary["UseCustomSound"]) : false},
                    { "NewSMSSoundPath", SettingsDictionary.Keys.Contains("NewSMSSoundPath")?
                        SettingsDictionary["NewSMSSoundPath"] : String.Empty},
                    { "Wm5SmsPhoneBookSync", SettingsDictionary.Keys.Contains("Wm5SmsPhoneBookSync")?
                        Boolean.Parse(SettingsDictionary["Wm5SmsPhoneBookSync"]) : false},
                    { "FactoryDefaultSettings", SettingsDictionary.Keys.Contains("FactoryDefaultSettings")?
                        Boolean.Parse(SettingsDictionary["FactoryDefaultSettings"]) : false},
                    { "LongSmsSupportInitialized", SettingsDictionary.Keys.Contains("LongSmsSupportInitialized")?
                        Boolean.Parse(SettingsDictionary["LongSmsSupportInitialized"]) : false}
                };

            return configDictionary;
        }

        // Reads saved properties.
        private void GetSavedReceiveTabSettings()
        {
            // Replaces the current receive-tab values with the file's values.
            SMSConfigObject configObject = ToObj(ReadConfiguration());
            PlaySoundOnNewSMS = configObject.PlaySoundOnNewSMS;
            ShowAnimationOnNewSMS = configObject.ShowAnimationOnNewSMS;
            UseCustomSound = configObject.UseCustomSound;
            NewSMSSoundPath = configObject.NewSMSSoundPath;
        }

        // Reads saved properties.
        private void GetSavedNumberTabSettings()
        {
            SMSConfigObject configObject = ToObj(ReadConfiguration());
            ServiceCenter = configObject.ServiceCenter;
            UseSIMServiceCenterNumber = configObject.UseSIMServiceCenterNumber;

            int error = 0;
            Calvalin.MBM.SMSConfig modSms = Device.Interface.GetSMSConfig(ref error);
            // The MSISDN read from the device becomes PhoneNumber, which also updates
            // IsPhoneNumberAviable.
            PhoneNumber = Device.Interface.GetMSISDN(ref error);
            if (error == 0)
            {
                // A stored service center that is null, empty or the text "new" is replaced by the
                // one the device reports.
                if (configObject.ServiceCenter == null ||
                    configObject.ServiceCenter.Equals("new") ||
                    configObject.ServiceCenter.Equals(String.Empty))
                {
                    ServiceCenter = modSms.serviceCenter;
                }
                // With the SIM option on, the default from LoadConfigValues wins over both the
                // file and the device value. If that default is missing, the catch leaves
                // ServiceCenter unchanged.
                if (UseSIMServiceCenterNumber)
                {
                    try
                    {
                        ServiceCenter = (string)m_dafaultConfigValues["ServiceCenter"];
                    }
                    catch { }
                }
            }
            FirePropertyChanged("PhoneNumber");
        }

        private void GetSavedMemoryTabSettings()
        {
            // Reads available memory of the SIM card.
            int error = 0;
            Calvalin.MBM.SMSConfig modSms = Device.Interface.GetSMSConfig(ref error);
            SMSMemoryLeft = "";
            PhoneBookMemoryLeft = "";

            Calvalin.MBM.SMSStorageStatus modStorage = Device.Interface.GetSMSStorageStatus(ref error);
            // Shows the messages on the SIM over the SIM's capacity; 12 stored with space for 50
            // gives "12/50". PhoneBookMemoryLeft stays empty.
            SMSMemoryLeft = modStorage.nbrOfSMSOnSIM + "/" + modStorage.spaceOnSIM;

            FirePropertyChanged("SMSMemoryLeft");
            FirePropertyChanged("PhoneBookMemoryLeft");
        }
        #endregion

        /// <summary>
        /// Handles commands from the User Interface.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            // Computed from all four tabs before the command runs, and persisted by the next
            // WriteConfiguration. It therefore reflects the state before this command, and on a
            // later load a true value resets every tab to defaults.
            FactoryDefaultSettings = ConfigTabSettingsAreDefault && SendTabSettingsAreDefault && ReceiveTabSettingsAreDefault && NumberTabSettingsAreDefault;
            // Messages not listed here fall through the switch with no effect.
            switch (message)
            {
                case "ApplyConfig":
                    ApplyConfigTabSettings();
                    break;

                case "SetDefaultConfig":
                    SetDefaultConfigTabSettings();
                    break;

                case "ApplySend":
                    ApplySendTabSettings();
                    break;

                case "SetDefaultSend":
                    SetDefaultSendTabSettings();
                    break;

                case "ApplyReceive":
                    ApplyReceiveTabSettings();
                    break;

                case "SetDefaultReceive":
                    SetDefaultReceiveTabSettings();
                    break;

                case "ApplyNumber":
                    ApplyNumberTabSettings();
                    break;

                case "SetDefaultNumber":
                    SetDefaultNumberTabSettings();
                    break;

                case "UpdateDataPath":
                    CommandUpdateDataPath();
                    break;

                case "UpdateSoundPath":
                    CommandUpdateSoundPath();
                    break;
            }
        }

        /// <summary>
        /// Commands are accepted in every state.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        public void CommandUpdateSoundPath()
        {
            // Only WAV files are offered. The chosen path becomes the pending sound path and is
            // saved only when the receive tab is applied.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = "wav";
            dialog.Filter = "Wave files (*.wav)|*.wav";
            dialog.ShowDialog();

            // A cancelled dialog leaves FileName empty, so the current value is kept.
            if (dialog.FileName != null && !dialog.FileName.Equals(String.Empty))
            {
                //Sets new value to gui control. If changes are aborted
                //old value will be displayed.
                NewSMSSoundPath = dialog.FileName;
            }
        }

        public void CommandUpdateDataPath()
        {
            // The selected folder gets a trailing directory separator before validation, so
            // "C:\sms" becomes "C:\sms\".
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.ShowDialog();

            if (dialog.SelectedPath != null)
            {
                //Open a folderdialog to choose a new default sms xml path
                string path = dialog.SelectedPath + System.IO.Path.DirectorySeparatorChar;
                // Only paths accepted by FileSystem.IsPathValid become the pending data path. Any
                // other path shows an error box and leaves the pending path unchanged.
                bool isDirectory = Calvalin.Mbm.MbmFramework.FileSystem.IsPathValid(path);
                if (isDirectory)
                {
                    //Sets new value to gui control. If changes are aborted
                    //old value will be displayed.
                    SmsDataPath = path;
                }
                else
                {
                    MessageBox.Show(null, Message.ErrorMessageNotValidDirectory,
                                         Message.MessageBoxErrorMessageNotValidDirectoryHeader,
                                         MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        #region Long Sms support

        /// <summary>
        /// Kept in memory on this object. SetLongSmsSupport and ResetLongSmsSupport also copy it
        /// into the snapshot and the file.
        /// </summary>
        public bool LongSmsSupportInitialized
        {
            get
            {
                return longSmsSupportInitialized;
            }
            set
            {
                longSmsSupportInitialized = value;
            }
        }
        private bool longSmsSupportInitialized;

        /// <summary>
        /// Checks the SIM's IMSI against the comma-separated operator prefixes from customization.
        /// Before initialization, the first matching prefix applies the customized concatenation
        /// count. After initialization, a matching SIM leaves things alone, while a SIM that
        /// matches no prefix clears the flag.
        /// </summary>
        void LongSmsSupport()
        {
            MbmFramework.Debug.Log(Severity.Info, "LongSmsSupportInitialized: {0}, SmsLongSmsSupportMaxConcatenated: {1}, SmsLongSmsSupportOperator: {2}",
                LongSmsSupportInitialized, Customization.SmsLongSmsSupportMaxConcatenated, Customization.SmsLongSmsSupportOperator);
            int error = 0;
            String simIMSI = Device.Interface.GetIMSI(ref error);
            if (error != 0)
            {
                return;
            }
            // Continues only when the IMSI is known, the customized count is zero or more, and the
            // operator list is not empty.
            if ((simIMSI != null) && (Customization.SmsLongSmsSupportMaxConcatenated >= 0) && (Customization.SmsLongSmsSupportOperator != ""))
            {
                MbmFramework.Debug.Log(Severity.Info, "IMSI: {0}", simIMSI);

                // Example: with list "111, 222" and IMSI "2225551234", "111" fails and the trimmed
                // "222" matches. With the flag false, SetLongSmsSupport is called and the loop
                // stops.
                string[] opNames = Customization.SmsLongSmsSupportOperator.Split(',');
                foreach (var opName in opNames)
                {
                    var checkOpName = opName.Trim();
                    if (LongSmsSupportInitialized == false)
                    {
                        if (simIMSI.StartsWith(checkOpName))
                        {
                            MbmFramework.Debug.Log(Severity.Info, "Updating MaxConcatenated.");
                            SetLongSmsSupport(Customization.SmsLongSmsSupportMaxConcatenated);
                            break;
                        }
                    }
                    else
                    {
                        if (simIMSI.StartsWith(checkOpName))
                        {
                            break;
                        }
                        else if (!opNames.Any(name => simIMSI.StartsWith(name.Trim())))
                        {
                            // Example: with the flag set and an IMSI starting "333", no prefix in
                            // the list matches, so this reset path runs.
                            MbmFramework.Debug.Log(Severity.Info, "Reset MaxConcatenated, no customized SIM.");
                            ResetLongSmsSupport();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing before LoadConfigValues has created the key. The snapshot count is updated
        /// before the property, so the MaxConcatenated setter's lower-than-saved check compares
        /// against the new value and cannot refuse it.
        /// </summary>
        public void SetLongSmsSupport(int maxConcatenatedNewDefault)
        {
            if (m_savedConfigValues.ContainsKey("LongSmsSupportInitialized"))
            {
                m_savedConfigValues["LongSmsSupportInitialized"] = true;
                longSmsSupportInitialized = true;
                m_savedConfigValues["MaxConcatenated"] = maxConcatenatedNewDefault;
                MaxConcatenated = maxConcatenatedNewDefault;

                WriteConfiguration(m_savedConfigValues);
            }
        }

        /// <summary>
        /// Clears only the flag and rewrites the file; MaxConcatenated keeps whatever count was set
        /// earlier.
        /// </summary>
        public void ResetLongSmsSupport()
        {
            if (m_savedConfigValues.ContainsKey("LongSmsSupportInitialized"))
            {
                m_savedConfigValues["LongSmsSupportInitialized"] = false;
                longSmsSupportInitialized = false;

                WriteConfiguration(m_savedConfigValues);
            }
        }

        #endregion
    }
}
