/*
 * Holds the SUPL positioning settings as named string values in a settings store and keeps them in
 * step with the modem. Typed properties convert to and from those strings through Get and Set, and
 * DefaultValues supplies the starting values when the store is built. Device data comes in through
 * SetGpsSuplConfigStruct, which is called from SyncronizeComponent at start-up or when the module
 * starts communicating, and from the config-updated callback. InitializeSettings must run before
 * those callbacks are registered. Apply checks the edited values, builds a GpsSuplConfig with
 * GetGpsSuplConfigStruct and sends it to the device; it closes the settings window only when the
 * device accepts it.
 */
using System;
using System.Windows.Forms;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Settings;

using Calvalin.MBM;

using Calvalin.Mbm.Customization;
using System.Collections.Generic;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// One shared instance, reached through Instance; the private constructor leaves no other way
    /// to create it.
    /// </summary>
    class SuplConfig : SettingsComponentBase, ISuplConfig
    {
        /// <summary>
        /// Authentication protocol codes as stored in the settings and exchanged with the device;
        /// SetGpsSuplConfigStruct accepts device values only when they have this same length of
        /// five characters.
        /// </summary>
        const string AUTH_PROTOCOL_STRING_NONE = "00001";
        const string AUTH_PROTOCOL_STRING_PAP = "00010";
        const string AUTH_PROTOCOL_STRING_CHAP = "00100";
        const string AUTH_PROTOCOL_STRING_MSCHAPV2 = "10000";
        /// <summary>
        /// Used both as the stored default and as the fallback when the device sends a code of the
        /// wrong length.
        /// </summary>
        const string AUTH_PROTOCOL_STRING_DEFAULT = AUTH_PROTOCOL_STRING_CHAP;

        private Dictionary<bool, string> m_cashedYesNoList;

        /// <summary>
        /// Maps each boolean to its display text. The dictionary is built on the first read, so the
        /// texts from Message are taken at that moment and every later read returns the same
        /// object.
        /// </summary>
        public Dictionary<bool, string> YesNoList
        {
            get
            {
                if (m_cashedYesNoList == null)
                {
                    m_cashedYesNoList = new Dictionary<bool, string>();
                    m_cashedYesNoList.Add(true, Message.Yes);
                    m_cashedYesNoList.Add(false, Message.No);
                }

                return m_cashedYesNoList;
            }
        }

        /// <summary>
        /// Key of the authentication setting in the store. Unlike the other keys it is a writable
        /// instance field, but DefaultValues and EditableProperties copy its value into their
        /// dictionaries when they are first built, so the key they hold is fixed from then on.
        /// </summary>
        public string AuthenticationProtocolsPropertyName = "AuthenticationProtocols";

        private Dictionary<string, string> m_cashedAuthenticationProtocolList;

        /// <summary>
        /// Maps each of the four protocol codes above to its display text, built once on the first
        /// read like YesNoList.
        /// </summary>
        public Dictionary<string, string> AuthenticationProtocolList
        {
            get
            {
                if (m_cashedAuthenticationProtocolList == null)
                {
                    m_cashedAuthenticationProtocolList = new Dictionary<string, string>();
                    m_cashedAuthenticationProtocolList.Add(AUTH_PROTOCOL_STRING_NONE, Message.AuthNone);
                    m_cashedAuthenticationProtocolList.Add(AUTH_PROTOCOL_STRING_PAP, Message.AuthPap);
                    m_cashedAuthenticationProtocolList.Add(AUTH_PROTOCOL_STRING_CHAP, Message.AuthChap);
                    m_cashedAuthenticationProtocolList.Add(AUTH_PROTOCOL_STRING_MSCHAPV2, Message.AuthMsChapv2);
                }

                return m_cashedAuthenticationProtocolList;
            }
        }

        /// <summary>
        /// Stored as the raw code string; nothing here checks it against
        /// AuthenticationProtocolList.
        /// </summary>
        public string AuthenticationProtocols
        {
            get { return this.Get(AuthenticationProtocolsPropertyName); }
            set { this.Set(AuthenticationProtocolsPropertyName, value); }
        }

        private Dictionary<IpType, string> m_cashedIpv4OrIpv6;
        /// <summary>
        /// Display texts for the two IpType values offered, built once on the first read.
        /// </summary>
        public Dictionary<IpType, string> Ipv4OrIpv6List
        {
            get
            {
                if (m_cashedIpv4OrIpv6 == null)
                {
                    m_cashedIpv4OrIpv6 = new Dictionary<IpType, string>();
                    m_cashedIpv4OrIpv6.Add(IpType.IPv4, Message.IPv4);
                    m_cashedIpv4OrIpv6.Add(IpType.IPv6, Message.IPv6);
                }

                return m_cashedIpv4OrIpv6;
            }
        }

        public const string EnableSuplPropertyName = "EnableSupl";
        /// <summary>
        /// Boolean settings are written with bool.ToString and read back with Boolean.Parse, which
        /// throws a FormatException if the stored text is not true or false.
        /// </summary>
        public bool EnableSupl
        {
            get { return Boolean.Parse(this.Get(EnableSuplPropertyName)); }
            set { this.Set(EnableSuplPropertyName, value.ToString()); }
        }

        public const string SelectedIpTypePropertyName = "SelectedIpType";
        public IpType SelectedIpType
        {
            // Stored as the integer value of the enum in decimal. Int32.Parse throws on text that
            // is not a number, and a number with no matching IpType member is cast without error.
            get { return (IpType)Int32.Parse(this.Get(SelectedIpTypePropertyName)); }
            set { this.Set(SelectedIpTypePropertyName, ((int)value).ToString()); }
        }

        public const string AllowNetworkInitiatedSuplPropertyName = "AllowNetworkInitiatedSupl";
        public bool AllowNetworkInitiatedSupl
        {
            get { return Boolean.Parse(this.Get(AllowNetworkInitiatedSuplPropertyName)); }
            set { this.Set(AllowNetworkInitiatedSuplPropertyName, value.ToString()); }
        }

        public const string IsAutoConfigPropertyName = "IsAutoConfig";
        public bool IsAutoConfig
        {
            get { return Boolean.Parse(this.Get(IsAutoConfigPropertyName)); }
            set { this.Set(IsAutoConfigPropertyName, value.ToString()); }
        }

        public const string SLPAddressPropertyName = "SLPAddress";
        public string SLPAddress
        {
            get { return this.Get(SLPAddressPropertyName); }
            set { this.Set(SLPAddressPropertyName, value); }
        }

        public const string UserNamePropertyName = "UserName";
        public string UserName
        {
            get { return this.Get(UserNamePropertyName); }
            set { this.Set(UserNamePropertyName, value); }
        }

        public const string PasswordPropertyName = "Password";
        public string Password
        {
            get { return this.Get(PasswordPropertyName); }
            set { this.Set(PasswordPropertyName, value); }
        }

        public const string APNPropertyName = "APN";
        public string APN
        {
            get { return this.Get(APNPropertyName); }
            set { this.Set(APNPropertyName, value); }
        }

        public const string IsSlpAddressAutoConfigPropertyName = "IsSlpAddressAutoConfig";
        /// <summary>
        /// Whether the SLP server address is chosen automatically. SetGpsSuplConfigStruct derives
        /// it from an empty device address, and Apply clears SLPAddress when it is true. The device
        /// therefore learns this setting only from the address being empty.
        /// </summary>
        public bool IsSlpAddressAutoConfig
        {
            get { return Boolean.Parse(this.Get(IsSlpAddressAutoConfigPropertyName)); }
            set { this.Set(IsSlpAddressAutoConfigPropertyName, value.ToString()); }
        }

        private static SuplConfig mInstance;

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static SuplConfig Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SuplConfig();
                }

                return mInstance;
            }
        }

        /// <summary>
        /// Resolved from the factory on each access rather than held in a field.
        /// </summary>
        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// Source of the localized texts for the display lists and the error messages.
        /// </summary>
        private GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        private IPositioningModeSettings Mode
        {
            get { return ModelComponentFactory.GetInstance<IPositioningModeSettings>(); }
        }

        private SettingsStorage mStorage;
        /// <summary>
        /// Built on first access. Reading DefaultValues here also builds the defaults at this
        /// point. The store gets its own lock object plus the positioning file path and root tag.
        /// </summary>
        protected override ISettingsStorage Storage
        {
            get
            {
                if (mStorage == null)
                {
                    mStorage = new SettingsStorage();
                    mStorage.DefaultValues = DefaultValues;
                    mStorage.LockSettingsObject = new object();
                    mStorage.SettingsFileName = SettingsStorage.PositioningFilePath;
                    mStorage.SettingsRootTagName = SettingsStorage.PositioningRoot;
                }

                return mStorage;
            }
        }

        private Dictionary<string, bool> mEditableProperties;
        /// <summary>
        /// Lists each of the ten setting keys, all marked false; the keys match those in
        /// DefaultValues.
        /// </summary>
        protected override Dictionary<string, bool> EditableProperties
        {
            get
            {
                if (mEditableProperties == null)
                {
                    mEditableProperties = new Dictionary<string, bool>();
                    mEditableProperties.Add(EnableSuplPropertyName, false);
                    mEditableProperties.Add(IsAutoConfigPropertyName, false);
                    mEditableProperties.Add(IsSlpAddressAutoConfigPropertyName, false);
                    mEditableProperties.Add(UserNamePropertyName, false);
                    mEditableProperties.Add(PasswordPropertyName, false);
                    mEditableProperties.Add(SLPAddressPropertyName, false);
                    mEditableProperties.Add(AllowNetworkInitiatedSuplPropertyName, false);
                    mEditableProperties.Add(APNPropertyName, false);
                    mEditableProperties.Add(AuthenticationProtocolsPropertyName, false);
                    mEditableProperties.Add(SelectedIpTypePropertyName, false);
                }

                return mEditableProperties;
            }
        }

        private Dictionary<string, string> mDefaultValues;
        /// <summary>
        /// Starting values for each key, in string form: SUPL enabled, automatic configuration and
        /// automatic server on, and network-initiated SUPL off. Credentials, address and APN start
        /// empty, with the default protocol code and IPv4 written as its integer. Each of these
        /// strings must parse with the matching getter above.
        /// </summary>
        protected override Dictionary<string, string> DefaultValues
        {
            get
            {
                if (mDefaultValues == null)
                {
                    mDefaultValues = new Dictionary<string, string>();
                    mDefaultValues.Add(EnableSuplPropertyName, Boolean.TrueString);
                    mDefaultValues.Add(IsAutoConfigPropertyName, Boolean.TrueString);
                    mDefaultValues.Add(IsSlpAddressAutoConfigPropertyName, Boolean.TrueString);
                    mDefaultValues.Add(UserNamePropertyName, String.Empty);
                    mDefaultValues.Add(PasswordPropertyName, String.Empty);
                    mDefaultValues.Add(SLPAddressPropertyName, String.Empty);
                    mDefaultValues.Add(AllowNetworkInitiatedSuplPropertyName, Boolean.FalseString);
                    mDefaultValues.Add(APNPropertyName, String.Empty);
                    mDefaultValues.Add(AuthenticationProtocolsPropertyName, AUTH_PROTOCOL_STRING_DEFAULT);
                    mDefaultValues.Add(SelectedIpTypePropertyName, ((int)IpType.IPv4).ToString());
                }
                return mDefaultValues;
            }
        }

        #region Constructor
        /// <summary>
        /// Writes the default protocol code through Set when the single instance is created.
        /// </summary>
        private SuplConfig()
        {
            AuthenticationProtocols = AUTH_PROTOCOL_STRING_DEFAULT;
        }
        #endregion // Constructor

        /// <summary>
        /// Subscribes to module state changes, then registers and starts the device callback for
        /// SUPL configuration updates. Each call adds its handlers again with +=.
        /// </summary>
        private void InitEvents()
        {
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            Device.Interface.RegisterCallback(EventType.GPS_SUPL_CONFIG_UPDATED, OnGpsSuplConfigUpdatedEvent);
            Device.Interface.StartNotify(EventType.GPS_SUPL_CONFIG_UPDATED);
        }

        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            // Resynchronises only on the change from not communicating to communicating; other
            // state changes leave the settings untouched.
            if (Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        /// <summary>
        /// Reads the current SUPL configuration from the device and copies it into the settings. If
        /// the device reports SUPL disabled while the positioning mode is StandAloneOnly, the mode
        /// is changed to StandAloneFirst and applied at once.
        /// </summary>
        private void SyncronizeComponent()
        {
            // Passed by reference to GetGpsSuplConfig; its value afterwards is not used here.
            int handle = 0;
            GpsSuplConfig data = Device.Interface.GetGpsSuplConfig(ref handle);
            MbmFramework.Debug.Log(Severity.DEBUG, "data recived", "");
            SetGpsSuplConfigStruct(data);

            if ((!data.enableSupl) && Mode.SelectedGpsMode == GPSMode.StandAloneOnly)
            {
                Mode.SelectedGpsMode = GPSMode.StandAloneFirst;
                Mode.ApplyChanges();
            }
        }

        public override void Dispose()
        {
            //Do nothing.
        }

        /// <summary>
        /// Builds the device structure from the current settings. The automatic-server flag comes
        /// from SLPAddress being null or exactly empty, not from IsSlpAddressAutoConfig, so an
        /// address of " " counts as a set address here.
        /// </summary>
        public GpsSuplConfig GetGpsSuplConfigStruct()
        {
            GpsSuplConfig ThisGpsSuplConfig = new GpsSuplConfig();

            ThisGpsSuplConfig.allowNetworkInitiatedSupl = AllowNetworkInitiatedSupl;
            ThisGpsSuplConfig.apn = APN;
            ThisGpsSuplConfig.enableSupl = EnableSupl;
            ThisGpsSuplConfig.isAutomaticSuplConfigUsed = IsAutoConfig;
            ThisGpsSuplConfig.password = Password;
            ThisGpsSuplConfig.slpAddress = SLPAddress;
            ThisGpsSuplConfig.userName = UserName;
            ThisGpsSuplConfig.authenticationProtocols = AuthenticationProtocols;
            ThisGpsSuplConfig.isAutomaticSuplServerUsed = ThisGpsSuplConfig.slpAddress == null || ThisGpsSuplConfig.slpAddress.Equals("");
            ThisGpsSuplConfig.selectedIpType = SelectedIpType;

            return ThisGpsSuplConfig;
        }

        /// <summary>
        /// Copies a device structure into the settings, one Set per field. IsSlpAddressAutoConfig
        /// becomes true when the address is null or empty. The protocol code stays unchanged when
        /// the device sends null. A code whose length is not 5, such as "0010", is replaced by the
        /// default, and any other code is taken as sent.
        /// </summary>
        public void SetGpsSuplConfigStruct(GpsSuplConfig config)
        {
            AllowNetworkInitiatedSupl = config.allowNetworkInitiatedSupl;
            APN = config.apn;
            EnableSupl = config.enableSupl;
            IsAutoConfig = config.isAutomaticSuplConfigUsed;
            Password = config.password;
            SLPAddress = config.slpAddress;
            UserName = config.userName;
            IsSlpAddressAutoConfig = config.slpAddress == null || config.slpAddress.Equals("");
            SelectedIpType = config.selectedIpType;
            if (config.authenticationProtocols != null)
            {
                if (config.authenticationProtocols.Length != 5)
                {
                    AuthenticationProtocols = AUTH_PROTOCOL_STRING_DEFAULT;
                }
                else
                {
                    AuthenticationProtocols = config.authenticationProtocols;
                }
            }
        }

        /// <summary>
        /// Device callback for configuration changes. It applies the sent structure directly,
        /// without the positioning-mode change made in SyncronizeComponent.
        /// </summary>
        internal void OnGpsSuplConfigUpdatedEvent(object sender, GpsSuplConfigUpdatedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "OnGpsSuplConfigUpdatedEvent recived, ProfileStatus = {0}", e.ProfileStatus);
            SetGpsSuplConfigStruct(e.SuplConfig);
        }

        #region SettingsComponentBase overrides

        /// <summary>
        /// Saves the edited settings to the device. Each failure shows a message and returns false
        /// before anything is sent, or, for a device error, after the device has rejected it.
        /// </summary>
        protected override bool Apply()
        {

            MbmFramework.Debug.Log(Severity.DEBUG, "Save Supl Config");

            // Set on every save attempt, so the structure sent to the device always has SUPL
            // enabled.
            EnableSupl = true;

            // The address and APN checks apply only when automatic configuration is off; with it
            // on, the stored values are sent as they are.
            if (!IsAutoConfig)
            {
                // Clearing the address here is what carries the automatic-server choice, because
                // GetGpsSuplConfigStruct derives that flag from an empty address.
                if (IsSlpAddressAutoConfig)
                {
                   SLPAddress = string.Empty;
                }

                // This can be reached with a blank address only when the automatic-server flag is
                // off. An address made only of spaces counts as missing.
                if ((SLPAddress.Trim() == string.Empty) && (!IsSlpAddressAutoConfig))
                {
                    MbmPresentation.UserMessage.Show(
                        MbmPresentation.MbmMessage.PositioningMessage.MessageBoxServerAddressMissingText,
                        MbmPresentation.MbmMessage.ModemMessage.MessageBoxMissingInformationHeader,
                        MbmMessageBoxButton.OK,
                        MbmMessageBoxImage.Information);

                    return false;
                }

                // With manual configuration an APN is required; for example "  " trims to empty
                // and stops the save.
                if (APN.Trim() == string.Empty)
                {
                    MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.PositioningMessage.MessageBoxAPNMissingText,
                        MbmPresentation.MbmMessage.ModemMessage.MessageBoxMissingInformationHeader,
                        MbmMessageBoxButton.OK,
                        MbmMessageBoxImage.Information);
                    return false;
                }
            }

            // Any code other than Errors.OK is shown by its Errors name after the save-error text.
            int returnError = Device.Interface.SetGpsSuplConfig(GetGpsSuplConfigStruct());
            if (returnError != (int)Errors.OK)
            {
                MbmPresentation.UserMessage.Show(
                    Message.ErrorSavingGpsSuplConfig + " " + ((Errors)returnError).ToString(),
                    Message.MessageBoxErrorWhenSavingHeader,
                    MbmMessageBoxButton.OK,
                    MbmMessageBoxImage.Error);
                return false;
            }
            else
            {
                // On success the main values are logged, without user name or password, and the
                // model event then closes the settings window.
                MbmFramework.Debug.Log(Severity.DEBUG,
                            "Current SUPL settings: "
                            + ("AllowNetworkInitiatedSupl= ") + AllowNetworkInitiatedSupl
                            + (", IsAutoConfig= ") + IsAutoConfig
                            + (", SelectedIpType= ") + SelectedIpType
                            + (", IsSlpAddressAutoConfig= ") + IsSlpAddressAutoConfig
                            + (", SLPAddress= ") + SLPAddress
                            + (", APN= ") + APN
                            + (", AuthenticationProtocols= ") + AuthenticationProtocols);

                // Close window
                FireModelEvent("CloseAdvancedSettings");
                return true;
            }
        }

        /// <summary>
        /// Cancelling only fires the close event; no stored value is restored here.
        /// </summary>
        protected override void Reject()
        {
            FireModelEvent("CloseAdvancedSettings");
        }

        protected override void SetDefault()
        {
        }

        /// <summary>
        /// Explicit interface member that forwards to the base class RejectChanges, a different
        /// member from the Reject override above.
        /// </summary>
        void ISuplConfig.RejectChanges()
        {
            base.RejectChanges();
        }

        /// <summary>
        /// Pulls the device configuration first when the system is already communicating, then
        /// registers the callbacks that keep the settings in step later.
        /// </summary>
        protected override void InitializeSettings()
        {
            if (Device.IsSystemCommunicating)
            {
                SyncronizeComponent();
            }
            InitEvents();
        }

        #endregion // SettingsComponentBase overrides
    }
}
