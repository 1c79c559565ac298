/*
 * Holds the editable radio, connection, auto-connection-mode and auto-start settings of a modem as
 * a singleton model component. Each group keeps its edited values apart from two reference sets:
 * the values last read from or written to the device ("original") and the factory values
 * ("default"). The Get* methods copy device and registry values into the backing fields and
 * original dictionaries; they run at initialization, on module unlock and on device callbacks. The
 * Apply* methods, chosen by command string in HandleCommandExecute, write the other way and then
 * refresh the originals. The Has*Changed and *NotDefault flags compare current values with those
 * dictionaries, so InitializeComponent must run before any flag is read.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    using Message;
    using Calvalin.Mbm.Modem;
    using Model;
    using Threading;
    using DataAccess;

    /// <summary>
    /// Reached only through Instance. Setters that change a value notify for themselves and for
    /// each derived flag computed from that value, so bound views recompute those flags.
    /// </summary>
    class ConnectionConfiguration : ModelComponentBase, IConnectionConfiguration
    {
        /// <summary>
        /// Key for the single entry in both auto-connection dictionaries.
        /// </summary>
        private const string AUTO_CONNECTION_MODE = "AutoConnectionMode";
        /// <summary>
        /// Factory connection values keyed by property name. GetModuleDefaultConnectionConfig may
        /// replace the after-sleep entry with a registry value.
        /// </summary>
        private Dictionary<string, object> m_connectionDefaultValues;
        /// <summary>
        /// Factory radio values keyed by property name, read by IsRadioNotDefault and
        /// SetDefaultRadioConfig.
        /// </summary>
        private Dictionary<string, object> m_radioDefaultValues;
        /// <summary>
        /// Connection values last read from or sent to the device. HasConnectionChanged compares
        /// against them and RejectConnectionConfig restores from them.
        /// </summary>
        private Dictionary<string, object> m_connectionOriginalValues;
        /// <summary>
        /// Radio values last confirmed by the device. ApplyRadioConfig updates the radio state,
        /// sleep and shutdown entries only when the matching device call returns STATUS_SUCCESS, so
        /// a refused write keeps HasRadioChanged true.
        /// </summary>
        private Dictionary<string, object> m_radioOriginalValues;
        /// <summary>
        /// Registry default-value name used both for the first-run mode and for the factory default
        /// mode.
        /// </summary>
        private const string AUTO_CONNECTION_MODE_CONFIG_DEFAULT = "AutoConnectionModeConfigDefault";
        /// <summary>
        /// Same original/default pattern as the other groups, each holding one entry under
        /// AUTO_CONNECTION_MODE.
        /// </summary>
        private Dictionary<string, object> mAutoConnectionOriginalValues, mAutoConnectionDefaultValues;

        /// <summary>
        /// Returned by device interface calls on success. Results that carry another status are not
        /// copied into the cached state.
        /// </summary>
        private const int STATUS_SUCCESS = 0;
        /// <summary>
        /// Counts like success only for raising IsNotDefaultConfiguration after the sleep-radio
        /// read in GetModuleRadioConfig.
        /// </summary>
        private const int STATUS_MODULE_HAS_DEFAULT_SETTINGS = 1600;
        /// <summary>
        /// Compared with the user's selected settings tab. Warnings about auto-connect appear only
        /// while this tab is selected.
        /// </summary>
        private const int QUICK_SETTINGS_TAB = 4;

        /// <summary>
        /// Backing delegate for SleepRadioStateChanged. It is raised only after the device accepts
        /// a new sleep radio state.
        /// </summary>
        private Calvalin.Mbm.Modem.SleepRadioStateChangedEventHandler m_sleepRadioStateChanged;

        /// <summary>
        /// Resolved from the factory on every access instead of being cached.
        /// </summary>
        private IDeviceComponent Device { get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); } }

        public event Calvalin.Mbm.Modem.SleepRadioStateChangedEventHandler SleepRadioStateChanged
        {
            // Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
            // subscriber while the delegate is combined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.m_sleepRadioStateChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.m_sleepRadioStateChanged -= value;
            }
        }
        /// <summary>
        /// Called from the ApplyRadioConfig worker thread, so subscribers run on that thread and
        /// not on the caller's.
        /// </summary>
        private void OnSleepRadioStateChangedEvent(bool isSleepRadioStateOn)
        {
            // The local copy keeps the null check and the call on the same delegate, even if the
            // last handler is removed between them.
            Calvalin.Mbm.Modem.SleepRadioStateChangedEventHandler h = this.m_sleepRadioStateChanged;
            if (h != null)
            {
                h(isSleepRadioStateOn);
            }
        }
        #region General properties

        /// <summary>
        /// Under the Windows 7 API the answer comes from modem customization. Otherwise
        /// auto-connect is always allowed. The setter discards its value.
        /// </summary>
        public bool IsAutoConnectAllowed
        {
            get
            {
                if (MbmFramework.Registry.IsWinSevenApi)
                {
                    return MbmPresentation.Customization.Modem.WMIsAllowedToAutoConnectOnWin7;
                }
                return true;
            }
            set { }
        }

        /// <summary>
        /// Source of all localized labels and warnings. Its LanguageChanged event clears the cached
        /// lists below.
        /// </summary>
        public WMMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.ModemMessage;
            }
        }

        /// <summary>
        /// Built on first read. Message_LanguageChanged sets it back to null, so the next read uses
        /// the new language's text.
        /// </summary>
        private Dictionary<bool, string> m_cashedYesNoList;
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

        private Dictionary<bool, string> m_cashedEnableDisableList;
        public Dictionary<bool, string> EnableDisableList
        {
            get
            {
                if (m_cashedEnableDisableList == null)
                {
                    m_cashedEnableDisableList = new Dictionary<bool, string>();
                    m_cashedEnableDisableList.Add(true, Message.On);
                    m_cashedEnableDisableList.Add(false, Message.Off);
                }
                return m_cashedEnableDisableList;
            }
        }

        /// <summary>
        /// Keyed by localized label, so the keys are display text and the values are what RAT
        /// takes.
        /// </summary>
        private Dictionary<string, RadioMode> mCashedRatList;
        public Dictionary<string, RadioMode> RATList
        {
            get
            {
                if (mCashedRatList == null)
                {
                    mCashedRatList = new Dictionary<string, RadioMode>();
                    mCashedRatList.Add(Message.ConnectionConfigRatThreeGPrefered, RadioMode.RADIO_TECHNO_WCDMA_PREFERRED);
                    mCashedRatList.Add(Message.ConnectionConfigRatThreeG, RadioMode.RADIO_TECHNO_WCDMA);
                    mCashedRatList.Add(Message.ConnectionConfigRatTwoG, RadioMode.RADIO_TECHNO_GSM);
                }
                return mCashedRatList;
            }
        }
        #endregion

        #region Radio properties

        private bool m_isRadioStateOn;
        /// <summary>
        /// Changed only on a real change. It also notifies IsRadioNotDefault and HasRadioChanged
        /// because both are computed from it. The device is written only by ApplyRadioConfig.
        /// </summary>
        public bool IsRadioStateOn
        {
            get
            {
                return m_isRadioStateOn;
            }
            set
            {
                if (value != m_isRadioStateOn)
                {
                    m_isRadioStateOn = value;
                    FirePropertyChanged("IsRadioStateOn");
                    FirePropertyChanged("IsRadioNotDefault");
                    FirePropertyChanged("HasRadioChanged");
                }
            }
        }

        /// <summary>
        /// Turning this on shows a warning before notifying. GetModuleRadioConfig writes the field
        /// directly, so a value read from the device shows no dialog.
        /// </summary>
        private bool m_isSleepRadioStateOn;
        public bool IsSleepRadioStateOn
        {
            get
            {
                return m_isSleepRadioStateOn;
            }
            set
            {
                if (value != m_isSleepRadioStateOn)
                {
                    m_isSleepRadioStateOn = value;
                    if (m_isSleepRadioStateOn)
                    {
                        MbmPresentation.UserMessage.Show(Message.MessageBoxRadioAlwaysOnWarningText, Message.MessageBoxRadioAlwaysOnWarningHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning, 500, 180);
                    }
                    FirePropertyChanged("IsSleepRadioStateOn");
                    FirePropertyChanged("IsRadioNotDefault");
                    FirePropertyChanged("HasRadioChanged");
                }
            }
        }


        /// <summary>
        /// Shows its own shutdown warning when turned on. Default and original comparisons go
        /// through helpers that treat a missing dictionary entry as false.
        /// </summary>
        private bool isKeepRadioStateDuringShutdownOn = false;
        public bool IsKeepRadioStateDuringShutdownOn
        {
            get
            {
                return isKeepRadioStateDuringShutdownOn;
            }
            set
            {
                if (value != isKeepRadioStateDuringShutdownOn)
                {
                    isKeepRadioStateDuringShutdownOn = value;
                    if (isKeepRadioStateDuringShutdownOn)
                    {
                        MbmPresentation.UserMessage.Show(Message.MessageBoxRadioStateShutdownWarningText, Message.MessageBoxRadioAlwaysOnWarningHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning, 500, 180);
                    }
                    FirePropertyChanged("IsKeepRadioStateDuringShutdownOn");
                    FirePropertyChanged("IsRadioNotDefault");
                    FirePropertyChanged("HasRadioChanged");
                }
            }
        }

        /// <summary>
        /// Sent together with the radio state in a single SetRadioState call when either one has
        /// changed.
        /// </summary>
        private RadioMode m_rat;
        public RadioMode RAT
        {
            get
            {
                return m_rat;
            }
            set
            {
                if (value != m_rat)
                {
                    m_rat = value;
                    FirePropertyChanged("RAT");
                    FirePropertyChanged("IsRadioNotDefault");
                    FirePropertyChanged("HasRadioChanged");
                }
            }
        }

        /// <summary>
        /// The setter maps the registry's default radio technology value to a mode: 1 gives WCDMA
        /// preferred, 5 gives GSM and 6 gives WCDMA. Any other value leaves the field as it was.
        /// InitializeComponent stores the getter's result as the initial original RAT.
        /// </summary>
        private int m_lastKnownRAT;
        private int LastKnownRAT
        {
            get
            {
                return m_lastKnownRAT;
            }
            set
            {
                int registryValue = MbmFramework.Registry.DefaultRadioAccessTecno;

                switch (registryValue)
                {
                    case 1:
                        m_lastKnownRAT = (int)RadioMode.RADIO_TECHNO_WCDMA_PREFERRED;
                        break;
                    case 5:
                        m_lastKnownRAT = (int)RadioMode.RADIO_TECHNO_GSM;
                        break;
                    case 6:
                        m_lastKnownRAT = (int)RadioMode.RADIO_TECHNO_WCDMA;
                        break;
                    default:
                        // do nothing.
                        break;
                }
            }
        }
        
        /// <summary>
        /// True when any of the four radio values differs from its factory value. With radio on,
        /// sleep off, WCDMA preferred and shutdown off it is false; switching only RAT to GSM makes
        /// it true. The setter discards its value.
        /// </summary>
        public bool IsRadioNotDefault
        {
            get
            {
                return (((bool)m_radioDefaultValues["IsRadioStateOn"] != IsRadioStateOn) ||
                        ((bool)m_radioDefaultValues["IsSleepRadioStateOn"] != IsSleepRadioStateOn) ||
                        ((RadioMode)m_radioDefaultValues["RAT"] != RAT) ||
                        (GetDefaultRadioShutdownState() != IsKeepRadioStateDuringShutdownOn));
            }
            set { }
        }

        /// <summary>
        /// Same four-way test against the last device-confirmed values. It turns false after
        /// ApplyRadioConfig writes every changed value successfully, or after RejectRadioConfig.
        /// </summary>
        public bool HasRadioChanged
        {
            get
            {
                return (((bool)m_radioOriginalValues["IsRadioStateOn"] != IsRadioStateOn) ||
                        ((bool)m_radioOriginalValues["IsSleepRadioStateOn"] != IsSleepRadioStateOn) ||
                        ((RadioMode)m_radioOriginalValues["RAT"] != RAT) ||
                        (GetOriginalRadioShutdownState() != IsKeepRadioStateDuringShutdownOn));
            }
            set { }
        }

        /// <summary>
        /// Set while a RAT change is being written. It is cleared at the end of the
        /// ApplyRadioConfig worker or by the device-removal callback.
        /// </summary>
        private bool m_isRadioModeProcessing = false;
        public bool IsRadioModeProcessing
        {
            get
            {
                return m_isRadioModeProcessing;
            }
            set
            {
                if (value != m_isRadioModeProcessing)
                {
                    m_isRadioModeProcessing = value;
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsRadioModeProcessing));
                }
            }
        }

        /// <summary>
        /// Set before the worker starts, and only when the radio state or RAT changed. While it is
        /// true, RejectRadioConfig leaves the fields alone, so an in-flight write is not undone on
        /// screen.
        /// </summary>
        private bool m_isApplyingRadioConfig = false;
        public bool IsApplyingRadioConfig
        {
            get
            {
                return m_isApplyingRadioConfig;
            }
            set
            {
                if (value != m_isApplyingRadioConfig)
                {
                    m_isApplyingRadioConfig = value;
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsApplyingRadioConfig));
                }
            }
        }

        #endregion

        #region Connection properties

        /// <summary>
        /// The warning appears only when this is turned on from the quick settings tab. The device
        /// is written only by ApplyConnectionConfig.
        /// </summary>
        private bool m_isAutoConnectOn;
        public bool IsAutoConnectOn
        {
            get
            {
                return m_isAutoConnectOn;
            }
            set
            {
                if (value != m_isAutoConnectOn)
                {
                    m_isAutoConnectOn = value;
                    if (m_isAutoConnectOn && ModelFactory.GetInstance<IWirelessManagerModel>().UserState.SelectedSettingsTab == QUICK_SETTINGS_TAB)
                    {
                        MbmPresentation.UserMessage.Show(Message.MessageBoxAutoConnectOnStartupWarningText, Message.MessageBoxAutoConnectOnStartupWarningHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning, 500, 180);
                    }
                    FirePropertyChanged("IsAutoConnectOn");
                    FirePropertyChanged("HasConnectionChanged");
                    FirePropertyChanged("IsConnectionNotDefault");
                }
            }
        }

        /// <summary>
        /// True when either auto-connect flag differs from the last value read or applied.
        /// AcceptConnectionConfig clears it by copying the current values in.
        /// </summary>
        public bool HasConnectionChanged
        {
            get
            {
                return ((IsAutoConnectOn != (bool)m_connectionOriginalValues["IsAutoConnectOn"]) ||
                    (IsAutoConnectAfterSleepOn != (bool)m_connectionOriginalValues["IsAutoConnectAfterSleepOn"]));
            }
            set { }
        }

        /// <summary>
        /// Compares with the factory values. The after-sleep default may come from the registry
        /// once the module has been read.
        /// </summary>
        public bool IsConnectionNotDefault
        {
            get
            {
                return ((IsAutoConnectOn != (bool)m_connectionDefaultValues["IsAutoConnectOn"]) ||
                    (IsAutoConnectAfterSleepOn != (bool)m_connectionDefaultValues["IsAutoConnectAfterSleepOn"]));
            }
            set { }
        }

        /// <summary>
        /// Same warning rule as IsAutoConnectOn, with its own text.
        /// </summary>
        private bool m_isAutoConnectAfterSleepOn;
        public bool IsAutoConnectAfterSleepOn
        {
            get
            {
                return m_isAutoConnectAfterSleepOn;
            }
            set
            {
                if (value != m_isAutoConnectAfterSleepOn)
                {
                    m_isAutoConnectAfterSleepOn = value;
                    if (m_isAutoConnectAfterSleepOn && ModelFactory.GetInstance<IWirelessManagerModel>().UserState.SelectedSettingsTab == QUICK_SETTINGS_TAB)
                    {
                        MbmPresentation.UserMessage.Show(Message.MessageBoxAutoConnectAfterSleepOnWarningText, Message.MessageBoxAutoConnectAfterSleepOnWarningHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning, 500, 180);
                    }
                    FirePropertyChanged("IsAutoConnectAfterSleepOn");
                    FirePropertyChanged("HasConnectionChanged");
                    FirePropertyChanged("IsConnectionNotDefault");
                }
            }
        }

        #endregion

        #region AutoConnectionMode properties
        /// <summary>
        /// Unlike the other setters, this one notifies even when the value is unchanged.
        /// GetAutoConnectionModeConfig writes the field directly and notifies itself.
        /// </summary>
        private ConnectionMode mAutoConnectionMode;
        public ConnectionMode AutoConnectionMode
        {
            get
            {
                return mAutoConnectionMode;
            }
            set
            {
                mAutoConnectionMode = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => AutoConnectionMode));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasAutoConnectionModeChanged));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoConnectionModeNotDefault));
            }
        }

        /// <summary>
        /// Maps localized label to mode. It is rebuilt after a language change.
        /// </summary>
        private Dictionary<string, ConnectionMode> mCashedAutoConnectionModeList;
        public Dictionary<string, ConnectionMode> AutoConnectionModeList
        {
            get
            {
                if (mCashedAutoConnectionModeList == null)
                {
                    mCashedAutoConnectionModeList = new Dictionary<string, ConnectionMode>();
                    mCashedAutoConnectionModeList.Add(Message.SettingsAlwaysConnectAutomaticallyText, ConnectionMode.ALWAYS_CONNECT);
                    mCashedAutoConnectionModeList.Add(Message.SettingsAutoConnectExceptWhenRoamingText, ConnectionMode.HOME_ONLY);
                    mCashedAutoConnectionModeList.Add(Message.SettingsNeverConnectAutomaticallyText, ConnectionMode.NEVER_CONNECT);
                }
                return mCashedAutoConnectionModeList;
            }
        }

        /// <summary>
        /// True when the current mode differs from the mode last read from or written to the
        /// device.
        /// </summary>
        public bool HasAutoConnectionModeChanged
        {
            get
            {
                if (mAutoConnectionMode != (ConnectionMode)mAutoConnectionOriginalValues[AUTO_CONNECTION_MODE])
                {
                    return true;
                }
                
                return false;
            }
            set { }
        }

        /// <summary>
        /// Compares with the factory mode. That mode stays NEVER_CONNECT unless
        /// GetAutoConnectionModeConfigDefault finds a registry default.
        /// </summary>
        public bool IsAutoConnectionModeNotDefault
        {
            get
            {
                if (mAutoConnectionMode != (ConnectionMode)mAutoConnectionDefaultValues[AUTO_CONNECTION_MODE])
                {
                    return true;
                }
                
                return false;
            }
            set { }
        }

        /// <summary>
        /// Persisted first-run marker, loaded from the connection data source in
        /// InitializeComponent.
        /// </summary>
        private bool mHasAlreadyRun;
        private bool HasAlreadyRun
        {
            get
            {
                return mHasAlreadyRun;
            }
            // Persists only when the value actually changes. GetAutoConnectionModeConfig sets it
            // to true after the first mode synchronization done without the marker.
            set
            {
                if (value != mHasAlreadyRun)
                {
                    mHasAlreadyRun = value;
                    DataSourceFactory.ConnectionData.SetHasAlreadyRun();
                }
                
            }
        }
        #endregion

        #region Basic properties

        /// <summary>
        /// The edited auto-start flag and the value last read from or saved to the registry.
        /// </summary>
        private bool m_isAutoStart;
        private bool mIsAutoStartOriginal;
        /// <summary>
        /// True when the edited auto-start flag differs from the registry-backed one. SetAutoStart
        /// and GetAutoStart bring the two back into line.
        /// </summary>
        public bool HasBasicSettingsChanged
        {
            get
            {
                if (m_isAutoStart != mIsAutoStartOriginal)
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public bool IsAutoStart
        {
            get
            {
                return m_isAutoStart;
            }
            set
            {
                if (value != m_isAutoStart)
                {
                    m_isAutoStart = value;
                    FirePropertyChanged("IsAutoStart");
                    FirePropertyChanged("HasBasicSettingsChanged");
                }
            }
        }

        /// <summary>
        /// Set true when ApplyRadioConfig starts a RAT change. A separate thread sets it back to
        /// false five seconds later. It notifies on every assignment, even an unchanged one.
        /// </summary>
        private bool mIsRatRecentlyChanged;
        public bool IsRatRecentlyChanged
        {
            get
            {
                return mIsRatRecentlyChanged;
            }
            set
            {
                mIsRatRecentlyChanged = value;
                FirePropertyChanged("IsRatRecentlyChanged");
            }
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Created on first access to Instance. The private constructor leaves Instance as the only
        /// way to get an object.
        /// </summary>
        private static ConnectionConfiguration mInstance;
        private ConnectionConfiguration()
        {
        }

        public static ConnectionConfiguration Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ConnectionConfiguration();
                }
                return mInstance;
            }
        }

        #endregion

        /// <summary>
        /// Builds every default and original dictionary with hard-coded starting values before
        /// anything reads them: radio on, sleep off, shutdown off, WCDMA preferred, both
        /// auto-connect flags off and mode NEVER_CONNECT. It then loads auto-start, hooks language
        /// changes, reads the first-run marker and registers a callback. That callback clears both
        /// radio busy flags when the device is removed, so they cannot stay set. The device is read
        /// now only if it is already communicating. InitEvents then wires module-unlock, connection
        /// and radio notifications.
        /// </summary>
        public override void InitializeComponent()
        {
            m_connectionDefaultValues = new Dictionary<string, object>();
            m_connectionDefaultValues.Add("IsAutoConnectOn", false);
            m_connectionDefaultValues.Add("IsAutoConnectAfterSleepOn", false);

            m_radioDefaultValues = new Dictionary<string, object>();
            m_radioDefaultValues.Add("IsRadioStateOn", true);
            m_radioDefaultValues.Add("IsSleepRadioStateOn", false);
            m_radioDefaultValues.Add("IsKeepRadioStateDuringShutdownOn", false);
            m_radioDefaultValues.Add("RAT", RadioMode.RADIO_TECHNO_WCDMA_PREFERRED);

            m_connectionOriginalValues = new Dictionary<string, object>();
            m_connectionOriginalValues.Add("IsAutoConnectOn", false);
            m_connectionOriginalValues.Add("IsAutoConnectAfterSleepOn", false);

            m_radioOriginalValues = new Dictionary<string, object>();
            m_radioOriginalValues.Add("IsRadioStateOn", true);
            m_radioOriginalValues.Add("IsSleepRadioStateOn", false);
            m_radioOriginalValues.Add("RAT", LastKnownRAT);
            m_radioOriginalValues.Add("IsKeepRadioStateDuringShutdownOn", false);

            mAutoConnectionOriginalValues = new Dictionary<string, object>();
            mAutoConnectionOriginalValues.Add(AUTO_CONNECTION_MODE, ConnectionMode.NEVER_CONNECT);

            mAutoConnectionDefaultValues = new Dictionary<string, object>();
            mAutoConnectionDefaultValues.Add(AUTO_CONNECTION_MODE, ConnectionMode.NEVER_CONNECT);

            GetAutoStart();

            Message.LanguageChanged += Message_LanguageChanged;

            mHasAlreadyRun = DataSourceFactory.ConnectionData.GetHasAlreadyRun();

            Device.Interface.RegisterCallback(EventType.CALLBACK_DEVICE_INSERTED, new DeviceInsertedEventhandler((object sender, DeviceInsertedEventArgs e) =>
            {
                if (!e.IsInserted)
                {
                    IsApplyingRadioConfig = false;
                    IsRadioModeProcessing = false;
                }
            }));

            if (Device.IsSystemCommunicating)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }

        /// <summary>
        /// Full re-read from the device and registry. It runs at initialization and whenever the
        /// module goes from locked to unlocked.
        /// </summary>
        public void SyncronizeComponent()
        {
            GetConfigurationSettingsFromModule();
        }

        /// <summary>
        /// Each callback is registered before StartNotify is called for its event type.
        /// </summary>
        private void InitEvents()
        {
            Device.ModuleStateUpdated += new ModuleStateUpdatedEventHandler(OnDeviceModuleStateUpdated);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.CALLBACK_GENERIC_UPDATER_EVENT, new Calvalin.MBM.GenericUpdaterEventhandler(OnGenericUpdaterEvent));
            Device.Interface.StartNotify(Calvalin.MBM.EventType.CALLBACK_GENERIC_UPDATER_EVENT);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.CALLBACK_RADIO_EVENT, new Calvalin.MBM.RadioEventhandler(OnRadioEvent));
            Device.Interface.StartNotify(Calvalin.MBM.EventType.CALLBACK_RADIO_EVENT);
        }

        private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            // Only the locked-to-unlocked transition triggers a re-read. Other state changes are
            // ignored.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        /// <summary>
        /// Dropping the caches and notifying makes the next read rebuild each list with the new
        /// language's labels.
        /// </summary>
        private void Message_LanguageChanged()
        {
            m_cashedYesNoList = null;
            m_cashedEnableDisableList = null;
            FirePropertyChanged("EnableDisableList");
            FirePropertyChanged("YesNoList");

            mCashedRatList = null;
            FirePropertyChanged("RATList");

            mCashedAutoConnectionModeList = null;
            FirePropertyChanged("AutoConnectionModeList");
        }

        /// <summary>
        /// A connection event reloads both auto-connect flags and the auto-connection mode. Other
        /// updater event types are ignored.
        /// </summary>
        internal void OnGenericUpdaterEvent(object sender, Calvalin.MBM.GenericUpdaterEventArgs e)
        {
            switch (e.Type)
            {
                case Calvalin.MBM.GenericUpdaterEventType.EVENT_CONNECTION:
                    {
                        GetModuleConnectionConfig();
                        GetAutoConnectionModeConfig();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any radio event re-reads the radio configuration. Each value that reads successfully
        /// replaces the user's unsaved edit of it.
        /// </summary>
        private void OnRadioEvent(object sender, RadioEventArgs e)
        {
            GetModuleRadioConfig();
        }

        /// <summary>
        /// Only writes a log entry.
        /// </summary>
        public override void Dispose()
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "ConnectionConfiguration Disposed");
        }

        #region Basic properties funtions
        /// <summary>
        /// Saves to the registry and records the value as original, so HasBasicSettingsChanged
        /// turns false.
        /// </summary>
        public void SetAutoStart()
        {
            mIsAutoStartOriginal = IsAutoStart;
            MbmFramework.Registry.SetAutoStartSetting(IsAutoStart);
            FirePropertyChanged("HasBasicSettingsChanged");
        }

        /// <summary>
        /// The original is set first, so the IsAutoStart notification already sees both values
        /// equal and HasBasicSettingsChanged reads false.
        /// </summary>
        public void GetAutoStart()
        {
            mIsAutoStartOriginal = MbmFramework.Registry.AutoStartSetting;
            IsAutoStart = mIsAutoStartOriginal;
        }
        #endregion

        #region Radio functions

        /// <summary>
        /// Resets the four radio values to factory values and then writes them to the device at
        /// once. The shutdown default comes through a helper that falls back to false.
        /// </summary>
        public void SetDefaultRadioConfig()
        {
            IsRadioStateOn = (bool)m_radioDefaultValues["IsRadioStateOn"];
            IsSleepRadioStateOn = (bool)m_radioDefaultValues["IsSleepRadioStateOn"];
            RAT = (RadioMode)m_radioDefaultValues["RAT"];
            IsKeepRadioStateDuringShutdownOn = GetDefaultRadioShutdownState();

            ApplyRadioConfig();
        }

        /// <summary>
        /// Does the device writes on a new thread, so the caller returns at once. The busy flag is
        /// raised beforehand only for a radio state or RAT change, since only those two go through
        /// SetRadioState.
        /// </summary>
        public void ApplyRadioConfig()
        {
            if (IsRadioStateOn != (bool)m_radioOriginalValues["IsRadioStateOn"] || RAT != (RadioMode)m_radioOriginalValues["RAT"])
            {
                IsApplyingRadioConfig = true;
            }

            // Captured before the thread starts, so edits made while it runs are not sent by this
            // call.
            bool radioOn = IsRadioStateOn;
            bool sleepRadioOn = IsSleepRadioStateOn;
            RadioMode currentRAT = RAT;

            MbmFramework.Thread.ExecuteOnNewThread("ApplyRadioConfig", delegate
            {
                // A RAT change marks the radio busy, flags a recent change for five seconds and
                // records the new RAT as original before the device call.
                bool hasRatChanged = currentRAT != (RadioMode)m_radioOriginalValues["RAT"];
                if (hasRatChanged)
                {
                    IsRadioModeProcessing = true;
                    IsRatRecentlyChanged = true;
                    m_radioOriginalValues["RAT"] = currentRAT;

                    MbmFramework.Thread.ExecuteOnNewThread("IsRatRecentlyChanged", delegate
                    {
                        // Blocks only this helper thread, not the apply worker.
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
                        IsRatRecentlyChanged = false;
                    });
                }

                int status = STATUS_SUCCESS;
                // Radio state and RAT go out in one call whenever either changed. For example,
                // changing RAT from GSM to WCDMA with the radio on sends SetRadioState(true,
                // WCDMA).
                if (hasRatChanged || (radioOn != (bool)m_radioOriginalValues["IsRadioStateOn"]))
                {
                    status = Device.Interface.SetRadioState(radioOn, currentRAT);
                    if (status == STATUS_SUCCESS)
                    {
                        m_radioOriginalValues["IsRadioStateOn"] = radioOn;
                    }  
                }

                // Written separately. On success it raises SleepRadioStateChanged on this worker
                // thread.
                if (sleepRadioOn != (bool)m_radioOriginalValues["IsSleepRadioStateOn"])
                {
                    status = Device.Interface.SetSleepRadioState(sleepRadioOn);
                    if (status == STATUS_SUCCESS)
                    {
                        m_radioOriginalValues["IsSleepRadioStateOn"] = sleepRadioOn;
                        OnSleepRadioStateChangedEvent(sleepRadioOn);
                    }
                }

                // Reads the field at this moment instead of a captured copy. The comparison uses
                // the helper that treats a missing entry as false.
                if (isKeepRadioStateDuringShutdownOn != GetOriginalRadioShutdownState())
                {
                    status = Device.Interface.SetShutdownRadioState(isKeepRadioStateDuringShutdownOn);
                    if (status == STATUS_SUCCESS)
                    {    
                        m_radioOriginalValues["IsKeepRadioStateDuringShutdownOn"] = isKeepRadioStateDuringShutdownOn;
                    }
                }

                // Both busy flags are cleared whatever the statuses were. The derived flags are
                // notified again because this thread may have changed the originals.
                IsApplyingRadioConfig = false;
                IsRadioModeProcessing = false;

                FirePropertyChanged("HasRadioChanged");
                FirePropertyChanged("IsRadioNotDefault");

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.DEBUG, "ApplyRadioConfig thread finished");
            });
        }

        /// <summary>
        /// Restores the four radio values from the last confirmed values. Nothing changes while a
        /// write is in flight.
        /// </summary>
        public void RejectRadioConfig()
        {
            if (IsApplyingRadioConfig)
            {
                return;
            }
            IsRadioStateOn = (bool)m_radioOriginalValues["IsRadioStateOn"];
            IsSleepRadioStateOn = (bool)m_radioOriginalValues["IsSleepRadioStateOn"];
            RAT = (RadioMode)m_radioOriginalValues["RAT"];
            IsKeepRadioStateDuringShutdownOn = GetOriginalRadioShutdownState();

            FirePropertyChanged("HasRadioChanged");
            FirePropertyChanged("IsRadioNotDefault");
        }
        #endregion

        #region Connection functions

        /// <summary>
        /// Resets both flags to factory values and writes them to the device at once.
        /// </summary>
        public void SetDefaultConnectionConfig()
        {
            IsAutoConnectOn = (bool)m_connectionDefaultValues["IsAutoConnectOn"];
            IsAutoConnectAfterSleepOn = (bool)m_connectionDefaultValues["IsAutoConnectAfterSleepOn"];
            ApplyConnectionConfig();
        }

        /// <summary>
        /// Writes both flags on the calling thread without checking status, then records them as
        /// original.
        /// </summary>
        public void ApplyConnectionConfig()
        {
            Device.Interface.SetAutoConnect(IsAutoConnectOn);
            Device.Interface.SetAutoconnectAfterSleep(IsAutoConnectAfterSleepOn);

            AcceptConnectionConfig();
        }

        /// <summary>
        /// Copying the current values into the originals makes HasConnectionChanged false.
        /// </summary>
        public void AcceptConnectionConfig()
        {
            m_connectionOriginalValues["IsAutoConnectOn"] = IsAutoConnectOn;
            m_connectionOriginalValues["IsAutoConnectAfterSleepOn"] = IsAutoConnectAfterSleepOn;
            FirePropertyChanged("HasConnectionChanged");
            FirePropertyChanged("IsConnectionNotDefault");
        }

        /// <summary>
        /// The setters notify only on a change. The explicit notifications below also run when
        /// nothing changed.
        /// </summary>
        public void RejectConnectionConfig()
        {
            IsAutoConnectOn = (bool)m_connectionOriginalValues["IsAutoConnectOn"];
            IsAutoConnectAfterSleepOn = (bool)m_connectionOriginalValues["IsAutoConnectAfterSleepOn"];
            FirePropertyChanged("HasConnectionChanged");
            FirePropertyChanged("IsConnectionNotDefault");
        }

        #endregion

        #region AutoConnectionMode functions
        /// <summary>
        /// Choosing ALWAYS_CONNECT on the quick settings tab asks for OK or Cancel. Any answer
        /// other than OK reverts the mode to the original and writes nothing.
        /// </summary>
        public void ApplyAutoConnectionModeConfig()
        {
            if (mAutoConnectionMode == ConnectionMode.ALWAYS_CONNECT && ModelFactory.GetInstance<IWirelessManagerModel>().UserState.SelectedSettingsTab == QUICK_SETTINGS_TAB)
            {
                MbmDialogResult getDialogButtonResult = MbmPresentation.UserMessage.Show(Message.MessageBoxAutoConnectWin7WarningText, Message.MessageBoxAutoConnectOnStartupWarningHeader, MbmMessageBoxButton.OKCancel, MbmMessageBoxImage.Warning, 500, 180);
                if (getDialogButtonResult != MbmDialogResult.OK)
                {
                    RejectAutoConnectionModeConfig();
                    return;
                }
            }

            // The device call's result is not checked. The mode is accepted as original as soon as
            // the call returns.
            Device.Interface.SetAutoConnectionMode(AutoConnectionMode);
            AcceptAutoConnectionModeConfig();
        }

        /// <summary>
        /// Makes the current mode the original, so HasAutoConnectionModeChanged reads false.
        /// </summary>
        private void AcceptAutoConnectionModeConfig()
        {
            mAutoConnectionOriginalValues[AUTO_CONNECTION_MODE] = AutoConnectionMode;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasAutoConnectionModeChanged));
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoConnectionModeNotDefault));
        }

        /// <summary>
        /// Goes through ApplyAutoConnectionModeConfig, so a factory default of ALWAYS_CONNECT on
        /// the quick settings tab also asks for confirmation.
        /// </summary>
        public void SetDefaultAutoConnectionMode()
        {
            AutoConnectionMode = (ConnectionMode)mAutoConnectionDefaultValues[AUTO_CONNECTION_MODE];
            ApplyAutoConnectionModeConfig();
        }

        /// <summary>
        /// The setter's notification makes HasAutoConnectionModeChanged read false again.
        /// </summary>
        public void RejectAutoConnectionModeConfig()
        {
            AutoConnectionMode = (ConnectionMode)mAutoConnectionOriginalValues[AUTO_CONNECTION_MODE];
        }
        #endregion

        /// <summary>
        /// Returns false when the key is absent. InitializeComponent adds the key, so normally the
        /// stored value is returned.
        /// </summary>
        private bool GetDefaultRadioShutdownState()
        {
            bool retVal = false;
            if (m_radioDefaultValues.ContainsKey("IsKeepRadioStateDuringShutdownOn"))
            {
                retVal = (bool)m_radioDefaultValues["IsKeepRadioStateDuringShutdownOn"];
            }
            return retVal;
        }

        /// <summary>
        /// Same fallback to false as the default lookup, but for the last device-confirmed shutdown
        /// state.
        /// </summary>
        private bool GetOriginalRadioShutdownState()
        {
            bool retVal = false;
            if (m_radioOriginalValues.ContainsKey("IsKeepRadioStateDuringShutdownOn"))
            {
                retVal = (bool)m_radioOriginalValues["IsKeepRadioStateDuringShutdownOn"];
            }
            return retVal;
        }

        /// <summary>
        /// Reads radio values, then connection values and their registry default, then the
        /// auto-connection mode and its registry default.
        /// </summary>
        private void GetConfigurationSettingsFromModule()
        {
            GetModuleRadioConfig();
            GetModuleConnectionConfig();
            GetModuleDefaultConnectionConfig();
            GetAutoConnectionModeConfig();
            GetAutoConnectionModeConfigDefault();
        }

        /// <summary>
        /// Each read passes status by ref. A value goes into both the current value and the
        /// original only when its own call reports success; otherwise the earlier values stay.
        /// Radio state and RAT go through their setters, while sleep and shutdown states bypass
        /// theirs.
        /// </summary>
        public void GetModuleRadioConfig()
        {
            int status = STATUS_SUCCESS;

            // Radio state
            bool isRadioState = Device.Interface.GetRadioState(ref status);
            if (status == STATUS_SUCCESS)
            {
                IsRadioStateOn = isRadioState;
                m_radioOriginalValues["IsRadioStateOn"] = isRadioState;
            }
            
            // RAT
            RadioMode radioMode = Device.Interface.GetRadioMode(ref status);
            if (status == STATUS_SUCCESS)
            {
                RAT = radioMode;
                m_radioOriginalValues["RAT"] = radioMode;
            }

            // Sleep radio state
            bool isSleepRadioOn = Device.Interface.GetSleepRadioState(ref status);
            if (status == STATUS_SUCCESS)
            {
                // Bypasses the setter, so a device value of true does not show the always-on
                // warning.
                m_isSleepRadioStateOn = isSleepRadioOn;
                m_radioOriginalValues["IsSleepRadioStateOn"] = isSleepRadioOn;
                FirePropertyChanged("IsSleepRadioStateOn");
            }

            // Status here comes from the sleep-radio read.
            if ((status == STATUS_SUCCESS) || (status == STATUS_MODULE_HAS_DEFAULT_SETTINGS))
            {
                FirePropertyChanged("IsNotDefaultConfiguration");
            }
            
            // Radio shutdown state
            bool isKeepRadioOnShutdown = Device.Interface.GetShutdownRadioState(ref status);
            if (status == STATUS_SUCCESS)
            {
                // Direct field write, which also skips the shutdown warning. The original is
                // updated only if its key exists.
                isKeepRadioStateDuringShutdownOn = isKeepRadioOnShutdown;
                if (m_radioOriginalValues.ContainsKey("IsKeepRadioStateDuringShutdownOn"))
                {
                    m_radioOriginalValues["IsKeepRadioStateDuringShutdownOn"] = isKeepRadioStateDuringShutdownOn;
                }
                FirePropertyChanged("IsKeepRadioStateDuringShutdownOn");
            }

            FirePropertyChanged("HasRadioChanged");
            FirePropertyChanged("IsRadioNotDefault");
        }

        /// <summary>
        /// Reads both flags straight into the backing fields, so no warning dialogs appear. It then
        /// notifies and accepts them as original; the statuses are not checked.
        /// </summary>
        public void GetModuleConnectionConfig()
        {
            int status = STATUS_SUCCESS;

            m_isAutoConnectOn = Device.Interface.GetAutoConnect(ref status);
            m_isAutoConnectAfterSleepOn = Device.Interface.GetAutoconnectAfterSleep(ref status);

            FirePropertyChanged("IsAutoConnectOn");
            FirePropertyChanged("IsAutoConnectAfterSleepOn");

            AcceptConnectionConfig();
        }

        /// <summary>
        /// When the registry holds this default, the after-sleep factory value becomes true only
        /// for 1. For example, 0 or 2 gives false.
        /// </summary>
        private void GetModuleDefaultConnectionConfig()
        {
            if (MbmFramework.Registry.WMCoreDefaultValueExists("AllowAutoConnectAfterSleepDefault"))
            {
                m_connectionDefaultValues["IsAutoConnectAfterSleepOn"] =
                    ((int)MbmFramework.Registry.GetWMCoreDefaultValue("AllowAutoConnectAfterSleepDefault") == 1);
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsConnectionNotDefault));
            }
        }

        /// <summary>
        /// Once the first-run marker is set, the device is the source of the mode. Otherwise the
        /// registry default, or the current field if none exists, is pushed to the device and the
        /// marker is set. Either way the resulting mode is accepted as original.
        /// </summary>
        private void GetAutoConnectionModeConfig()
        {
            int status = STATUS_SUCCESS;
            if (HasAlreadyRun)
            {
                mAutoConnectionMode = Device.Interface.GetAutoConnectionMode(ref status);
            }

            else
            {
                if (MbmFramework.Registry.WMCoreDefaultValueExists(AUTO_CONNECTION_MODE_CONFIG_DEFAULT))
                {
                    mAutoConnectionMode =
                        ConvertIntToConnectionMode(
                            (int)MbmFramework.Registry.GetWMCoreDefaultValue(AUTO_CONNECTION_MODE_CONFIG_DEFAULT));
                }
                Device.Interface.SetAutoConnectionMode(mAutoConnectionMode);
                HasAlreadyRun = true;
            }
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => AutoConnectionMode));
            AcceptAutoConnectionModeConfig();
        }

        /// <summary>
        /// A registry default replaces the hard-coded NEVER_CONNECT factory mode.
        /// </summary>
        private void GetAutoConnectionModeConfigDefault()
        {
            if (MbmFramework.Registry.WMCoreDefaultValueExists(AUTO_CONNECTION_MODE_CONFIG_DEFAULT))
            {
                mAutoConnectionDefaultValues[AUTO_CONNECTION_MODE] =
                    ConvertIntToConnectionMode(
                        (int)MbmFramework.Registry.GetWMCoreDefaultValue(AUTO_CONNECTION_MODE_CONFIG_DEFAULT));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoConnectionModeNotDefault));
            }
        }

        /// <summary>
        /// 0 maps to NEVER_CONNECT, 1 to ALWAYS_CONNECT and 2 to HOME_ONLY. Any other number, such
        /// as 7, also gives NEVER_CONNECT.
        /// </summary>
        private ConnectionMode ConvertIntToConnectionMode(int connectionModeValue)
        {
            switch (connectionModeValue)
            {
                case 0:
                    return ConnectionMode.NEVER_CONNECT;
                case 1:
                    return ConnectionMode.ALWAYS_CONNECT;
                case 2:
                    return ConnectionMode.HOME_ONLY;
                default:
                    return ConnectionMode.NEVER_CONNECT;
            }
        }

        private void CommandSaveBasicSettings()
        {
            SetAutoStart();
        }

        /// <summary>
        /// Commands of this component are always executable.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches by command string and ignores unknown strings.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "SetRadioDefaultConfig":
                    SetDefaultRadioConfig();
                    break;
                case "ApplyRadioConfig":
                    ApplyRadioConfig();
                    // Runs right after the radio worker starts, so the network list is cleared
                    // while radio writes may still be in progress.
                    if (ModelFactory.GetInstance<IWirelessManagerModel>().Network.NetworkList != null)
                    {
                        ModelFactory.GetInstance<IWirelessManagerModel>().Network.NetworkList = null;
                    }
                    break;
                case "SetConnectionDefaultConfig":
                    SetDefaultConnectionConfig();
                    break;
                case "ApplyConnectionConfig":
                    ApplyConnectionConfig();
                    break;
                case "SaveBasicSettings":
                    CommandSaveBasicSettings();
                    break;
                case "ApplyAutoConnectionModeConfig":
                    ApplyAutoConnectionModeConfig();
                    break;
                case "SetAutoConnectionModeDefaultConfig":
                    SetDefaultAutoConnectionMode();
                    break;
            }
        }
    }
}
