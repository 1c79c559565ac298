/*
 * Keeps a single modem ModuleState up to date by merging device-interface callbacks, a periodic
 * diagnosis ping and system power events into a set of boolean flags, from which setModuleState
 * derives one state in fixed priority order on the main thread. The ModuleState setter publishes
 * each change through property and model notifications, then starts a worker thread that refreshes
 * device details and raises ModuleStateUpdated. A two-call handshake between the setter and that
 * worker holds back further changes until both halves finish, then applies the last one requested.
 * InitializeComponent must run first: it obtains and opens the interface, starts the ping timer,
 * registers every callback and reads the initial device state.
 */
namespace Calvalin.Mbm.ModelComponent
{
    #region using directives

    using Calvalin.Mbm.Enums;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.Modem;
    using Calvalin.MBM;
    using Calvalin.Mbm.Threading;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Timers;
    using Calvalin.Mbm.Debug;

    #endregion

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Singleton class to handle the Device Component. </summary>
    ///
    /// <seealso cref="ModelComponentBase"/>
    /// <seealso cref="IDeviceComponent"/>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    internal class DeviceComponent : ModelComponentBase, IDeviceComponent
    {
        #region Private Fields
        /// <summary>
        /// Serializes setModuleState, so only one caller at a time sleeps and hands the
        /// recalculation to the main thread.
        /// </summary>
        private object m_lockToUpdateModuleState = new object();
        /// <summary>
        /// Starts true, so IsInitializing reports true and any recalculation yields INITIALIZATION
        /// until SyncronizeComponent or an event clears it.
        /// </summary>
        private bool m_isInitializing = true;
        /// <summary>
        /// Set for the whole of SyncronizeComponent and on power suspend or resume; while true
        /// every recalculation yields INITIALIZATION, whatever the other flags say.
        /// </summary>
        private bool m_initGui;
        private bool m_hasService;
        private bool m_isDeviceInserted;
        private bool m_isDeviceResponding;
        private bool m_isWMCoreCommunicating;
        private bool m_isProfileSet;
        private bool m_isSearching;
        private bool m_isChangePin;
        private bool m_isSimInserted;
        /// <summary>
        /// Mirrors the last SIM-inserted event; together with m_isSimInserted it makes SIM_INSERTED
        /// outrank every check except initialization, until a move into or out of INITIALIZATION or
        /// ResetShowSIMInsertedMsg clears it.
        /// </summary>
        private bool m_showSIMInsertedMsg;
        /// <summary>
        /// Most interface calls write their error code here by ref, so its value only describes the
        /// most recent call made on any thread.
        /// </summary>
        private int m_lastError;
        private object m_pingWMCoreLock = new object();
        /// <summary>
        /// Ping timer; its interval is 15000 ms normally and drops to 2000 ms after the core
        /// connection is lost.
        /// </summary>
        private ITimer m_pingWMCoreTimer;
        /// <summary>
        /// Latest ping worker, kept so Dispose can abort one that is still running.
        /// </summary>
        private Thread m_pingWMCoreThread;
        private IDevice mInterface;
        /// <summary>
        /// Published state; changed only through the ModuleState setter.
        /// </summary>
        private ModuleState m_moduleState = ModuleState.INITIALIZATION;
        /// <summary>
        /// Worker started by the last applied change; a later change made from another thread
        /// aborts it if it is still alive.
        /// </summary>
        private Thread moduleStateWorkThread = null;
        /// <summary>
        /// Handshake flag: each applied change calls ModuleStateThreadFinished twice, once from the
        /// setter and once from the worker; the first call sets this, the second completes the
        /// update.
        /// </summary>
        private bool moduleStateThreadSyncIsReady = false;
        /// <summary>
        /// True while an applied change has not finished both handshake calls; during that time new
        /// values other than READY_TO_COMMUNICATE are only stored in tempModuleState.
        /// </summary>
        private bool isUpdatingModuleState = false;
        /// <summary>
        /// Most recent requested state; the completing handshake call applies it if it differs from
        /// m_moduleState.
        /// </summary>
        private ModuleState tempModuleState = ModuleState.INITIALIZATION;
        /// <summary>
        /// Hardware radio follows the wireless-disable switch, software radio follows the modem
        /// radio state; IsRadioOn needs both.
        /// </summary>
        private bool mIsHardwareRadioOn;
        private bool mIsSoftwareRadioOn;
        private object m_simLock = new object();
        /// <summary>
        /// Backing field of SimLockState.
        /// </summary>
        private LockType m_property;
        private string m_firmwareVersion;
        private string m_firmwareBuildDate;
        private string m_firmwareCustomization;
        private string m_coreDriverVersion;
        /// <summary>
        /// These three start as empty strings, so Model, Version and SerialNumber never return null
        /// before the first device read, unlike the firmware and driver fields.
        /// </summary>
        private string m_wbmModemModel = string.Empty;
        private string m_wbmVersion = string.Empty;
        private string m_wbmSerialNumber = string.Empty;
        #endregion

        /// <summary>
        /// Modem message source from the presentation layer; RegisterEventHandlers subscribes to
        /// its LanguageChanged event.
        /// </summary>
        public WMMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.ModemMessage;
            }
        }

        /// <summary>
        /// Modem customization; its NeverDisplayNoNetwork flag decides how a missing service is
        /// shown.
        /// </summary>
        public Calvalin.Mbm.Customization.IWMCustomization Customization
        {
            get
            {
                return MbmPresentation.Customization.Modem;
            }
        }


        #region public IModemDevice implementation
        /// <summary>
        /// Null until InitializeInterface has run.
        /// </summary>
        public IDevice Interface
        {
            get { return mInterface; }
        }

        public ModuleState ModuleState
        {
            #region get...
            get
            {
                return m_moduleState;
            }
            #endregion

            #region set...
            set
            {
                // Assigning the current value does nothing: no notifications, no worker, no
                // handshake.
                if (value != m_moduleState)
                {
                    // A change is applied at once when no update is in flight, and
                    // READY_TO_COMMUNICATE is always applied even mid-update; anything else is
                    // parked. Example: while the worker for NOT_ATTACHED still runs, a request for
                    // SIM_REMOVED is stored and applied when both handshake calls are done.
                    if (!isUpdatingModuleState || value == ModuleState.READY_TO_COMMUNICATE)
                    {
                        // Marks the update as in flight, rearms the handshake and sets
                        // tempModuleState to this value, so the completing call sees nothing
                        // pending unless a newer request arrives.
                        UpdateModuleStateThreadSync(true, value);

                        // The previous state is captured before the overwrite so the worker can
                        // test the transition and report old and new values.
                        ModuleState old = m_moduleState;

                        m_moduleState = value;

                        MbmFramework.Debug.Log(Severity.DEBUG, "ModuleState = " + value.ToString());

                        FirePropertyChanged("ModuleState");

                        FireModelEvent("ModuleStateUpdated");


                        // The worker reads m_moduleState when it runs, not the value captured
                        // here, refreshes device details only when leaving the non-communicating
                        // group, raises ModuleStateUpdated off the calling thread, then makes its
                        // half of the handshake.
                        moduleStateWorkThread = MbmFramework.Thread.ExecuteOnNewThread("UpdateModuleStateThread", () =>
                        {
                            // Update DeviceComponent.IsCommunicatingInformation if the module becomes communicating
                            if (IsModuleStateFromNotCommunicatingToCommunicating(m_moduleState, old))
                                UpdateIsCommunicatingInformation();

                            FireModuleStateUpdated(old, value);

                            ModuleStateThreadFinished();
                        });

                        // Entering or leaving INITIALIZATION drops any pending SIM-inserted
                        // message and notifies IsInitializing.
                        if (old == ModuleState.INITIALIZATION || m_moduleState == ModuleState.INITIALIZATION)
                        {
                            m_showSIMInsertedMsg = false;
                            FirePropertyChanged("IsInitializing");
                        }

                        // IsSystemCommunicating is derived from m_moduleState, so it is notified
                        // on every applied change.
                        FirePropertyChanged("IsSystemCommunicating");

                        // The setter's half of the handshake; whichever of this call and the
                        // worker's call comes second clears the in-flight flag and applies any
                        // parked state.
                        ModuleStateThreadFinished();
                    }
                    else
                    {
                        // Only the newest parked value survives; earlier ones are overwritten.
                        tempModuleState = value;
                        MbmFramework.Debug.Log(Severity.DEBUG, "isUpdatingModuleState. Current modulestate: {0}, new: {1}", m_moduleState, value);

                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Called with true by the setter before each applied change and with false on power resume
        /// to cancel any in-flight update; both paths rearm the handshake and set tempModuleState
        /// to the given state.
        /// </summary>
        private void UpdateModuleStateThreadSync(bool isUpdating, ModuleState newModuleState)
        {
            // The current-thread test matters because the worker itself reaches this point when
            // its handshake call applies a parked state, and it must not abort itself.
            if (moduleStateWorkThread != null &&
                moduleStateWorkThread.IsAlive &&
                moduleStateWorkThread != Thread.CurrentThread)
            {
                MbmFramework.Debug.Log(Severity.DEBUG, "Aborting moduleStateWorkThread");
                moduleStateWorkThread.Abort();
            }

            // Only logs the case where READY_TO_COMMUNICATE cuts into an update in flight.
            if (isUpdatingModuleState && newModuleState == ModuleState.READY_TO_COMMUNICATE)
            {
                MbmFramework.Debug.Log(Severity.DEBUG, "isUpdatingModuleState and ReadyToCommunicate");
            }

            isUpdatingModuleState = isUpdating;
            moduleStateThreadSyncIsReady = false;
            tempModuleState = newModuleState;

            MbmFramework.Debug.Log(Severity.DEBUG, "UpdateModuleStateThreadSync. isUpdating:{0}, newModuleState:{1}", isUpdating, newModuleState);
        }

        /// <summary>
        /// Runs under the static lockobject. First call: arms. Second call: clears the in-flight
        /// flag and, if a parked state differs, re-enters the setter inside the lock; the lock is
        /// re-entrant for the same thread, so the setter's own handshake call there does not block.
        /// </summary>
        private void ModuleStateThreadFinished()
        {
            lock (lockobject)
            {
                MbmFramework.Debug.Log(Severity.DEBUG, "ModuleStateThreadFinished. moduleStateThreadSyncIsReady: {0}, isUpdatingModuleState: {1}, Update again: {2}", moduleStateThreadSyncIsReady, isUpdatingModuleState, tempModuleState != m_moduleState);
                if (!moduleStateThreadSyncIsReady)
                {
                    moduleStateThreadSyncIsReady = true;
                }
                else
                {
                    isUpdatingModuleState = false;

                    if (tempModuleState != m_moduleState)
                    {
                        ModuleState = tempModuleState;
                    }
                }
            }
        }

        /// <summary>
        /// True only when both the hardware and software radio are on; assignments are ignored.
        /// </summary>
        public bool IsRadioOn
        {
            get
            {
                return IsHardwareRadioOn && IsSoftwareRadioOn;
            }

            set { }
        }

        private bool IsHardwareRadioOn
        {
            get
            {
                return mIsHardwareRadioOn;
            }

            // Both private radio setters notify IsRadioOn, the public property bindings can see,
            // and do so on every assignment.
            set
            {
                mIsHardwareRadioOn = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsRadioOn));
            }
        }

        private bool IsSoftwareRadioOn
        {
            get
            {
                return mIsSoftwareRadioOn;
            }

            set
            {
                mIsSoftwareRadioOn = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsRadioOn));
            }
        }

        public LockType SimLockState
        {
            #region get...
            get { return m_property; }
            #endregion

            #region set...
            // Notifies on every assignment, even an unchanged one. Any value other than MBM_NO_SIM
            // marks the SIM inserted, and MBM_SIM_RETRY_FAILED_PUK sets m_isChangePin, which this
            // setter never clears.
            set
            {
                m_property = value;
                MbmFramework.Debug.Log(Severity.DEBUG, "SimLockState: {0}", value);
                m_isSimInserted = !(m_property == LockType.MBM_NO_SIM);

                if (value == LockType.MBM_SIM_RETRY_FAILED_PUK)
                {
                    m_isChangePin = true;
                }

                FirePropertyChanged("SimLockState");
            }
            #endregion
        }

        /// <summary>
        /// The firmware, driver and device-detail setters below compare strings by value and notify
        /// only on a real change.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return m_firmwareVersion;
            }
            set
            {
                if (value != m_firmwareVersion)
                {
                    m_firmwareVersion = value;
                    FirePropertyChanged("FirmwareVersion");
                }
            }
        }

        public string FirmwareBuildDate
        {
            get
            {
                return m_firmwareBuildDate;
            }
            set
            {
                if (value != m_firmwareBuildDate)
                {
                    m_firmwareBuildDate = value;
                    FirePropertyChanged("FirmwareBuildDate");
                }
            }
        }

        public string FirmwareCustomization
        {
            get
            {
                return m_firmwareCustomization;
            }
            set
            {
                if (value != m_firmwareCustomization)
                {
                    m_firmwareCustomization = value;
                    FirePropertyChanged("FirmwareCustomization");
                }
            }
        }

        public string DriverPackageVersion
        {
            get
            {
                return m_coreDriverVersion;
            }
            set
            {
                if (value != m_coreDriverVersion)
                {
                    m_coreDriverVersion = value;
                    FirePropertyChanged("DriverPackageVersion");
                }
            }
        }

        public string Model
        {
            get
            {
                return m_wbmModemModel;
            }
            set
            {
                if (value != m_wbmModemModel)
                {
                    m_wbmModemModel = value;
                    FirePropertyChanged("Model");
                }
            }
        }

        public string Version
        {
            get
            {
                return m_wbmVersion;
            }
            set
            {
                if (value != m_wbmVersion)
                {
                    m_wbmVersion = value;
                    FirePropertyChanged("Version");
                }
            }

        }
        public string SerialNumber
        {
            get
            {
                return m_wbmSerialNumber;
            }
            set
            {
                if (value != m_wbmSerialNumber)
                {
                    m_wbmSerialNumber = value;
                    FirePropertyChanged("SerialNumber");
                }
            }
        }
        #endregion

        #region Module state indicators
        /// <summary>
        /// True while the device reports initializing or a resync or power transition holds
        /// m_initGui.
        /// </summary>
        public bool IsInitializing
        {
            get
            {
                return (m_isInitializing || m_initGui);
            }
        }

        /// <summary>
        /// Relies on enum order: every state numerically above DEVICE_NOT_RESPONDING counts as
        /// communicating. Assignments are ignored.
        /// </summary>
        public bool IsSystemCommunicating
        {
            get
            {
                return (int)m_moduleState > (int)ModuleState.DEVICE_NOT_RESPONDING;
            }

            set
            {
            }
        }
        #endregion

        #region Events
        public event ModuleStateUpdatedEventHandler ModuleStateUpdated;

        /// <summary>
        /// Raised from the setter's worker thread, so handlers do not run on the main thread.
        /// </summary>
        private void FireModuleStateUpdated(ModuleState oldValue, ModuleState newValue)
        {
            if (ModuleStateUpdated != null)
                ModuleStateUpdated(this, new ModuleStateUpdatedEventArgs(oldValue, newValue));
        }

        /// <summary>
        /// Raised by the ping worker after every diagnosis, whatever the error code.
        /// </summary>
        public event EventHandler SystemPingElapsed;

        private void FireSystemPingElapsed()
        {
            if (SystemPingElapsed != null)
                SystemPingElapsed(this, new EventArgs());
        }
        #endregion

        #region Singleton pattern and Constructor implementation
        /// <summary>
        /// Single instance, created on first access through Instance.
        /// </summary>
        private static DeviceComponent mInstance;

        #region public Instance
        /// <summary>
        /// Gets the Singleton Instance.
        /// </summary>
        public static DeviceComponent Instance
        {
            #region get...
            // Created on first read and returned unchanged on every later read.
            get
            {
                if (mInstance == null)
                {
                    mInstance = new DeviceComponent();
                }
                return mInstance;
            }
            #endregion
        }
        #endregion

        #region private Constructor
        /// <summary>
        /// Singleton constructor.
        /// </summary>
        private DeviceComponent()
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Order matters: the interface must exist before Open, whose result sets
        /// m_isWMCoreCommunicating; the timer is started here but its Elapsed handler is attached
        /// in RegisterEventHandlers; SyncronizeComponent then reads the device and sets the first
        /// real state.
        /// </summary>
        public override void InitializeComponent()
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "InitializeComponent");
            InitializeInterface();
            m_lastError = mInterface.Open();
            m_isWMCoreCommunicating = m_lastError == (int)ErrorCodes.SUCCESS;

            m_pingWMCoreTimer = MbmObjectGenerator.Create<ITimer>();
            m_pingWMCoreTimer.Interval = 15000; //15 sec
            m_pingWMCoreTimer.Start();

            RegisterEventHandlers();
            SyncronizeComponent();
        }

        /// <summary>
        /// Fetches the interface only once; later calls keep the existing one.
        /// </summary>
        public void InitializeInterface()
        {
            if (mInterface == null)
            {
                mInterface = Device.GetDeviceInterface(true);
            }
        }

        /// <summary>
        /// Each device event gets its callback and has notification started, except the
        /// facility-lock event, whose notification is switched on only while the SIM is in PIN
        /// lock, by SyncronizeComponent and OnSIMLockStatusEvent.
        /// </summary>
        void RegisterEventHandlers()
        {
            // Removed again in Dispose.
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(OnSystemPowerModeChanged);
            Message.LanguageChanged += OnLanguageChanged;
            m_pingWMCoreTimer.Elapsed += OnPingWMCoreTimerElapsed;
            
            // Any device connection-state change triggers a full resync rather than a flag update.
            mInterface.RegisterCallback(EventType.MBM_DEVICE_CONNECTION_STATE_EVENT, OnDeviceCommunicatingEvent);
            mInterface.StartNotify(EventType.MBM_DEVICE_CONNECTION_STATE_EVENT);

            mInterface.RegisterCallback(EventType.MBM_DEVICE_INSERTED_EVENT, OnDeviceInsertedEvent);
            mInterface.StartNotify(EventType.MBM_DEVICE_INSERTED_EVENT);

            mInterface.RegisterCallback(EventType.MBM_FACILITY_LOCK_EVENT, OnFacilityLockEvent);

            mInterface.RegisterCallback(EventType.MBM_NETWORK_STATUS_EVENT, OnNetworkStatusEvent);
            mInterface.StartNotify(EventType.MBM_NETWORK_STATUS_EVENT);

            mInterface.RegisterCallback(EventType.MBM_RADIO_EVENT, OnRadioEvent);
            mInterface.StartNotify(EventType.MBM_RADIO_EVENT);

            mInterface.RegisterCallback(EventType.MBM_SIM_LOCK_STATUS_EVENT, OnSIMLockStatusEvent);
            mInterface.StartNotify(EventType.MBM_SIM_LOCK_STATUS_EVENT);

            mInterface.RegisterCallback(EventType.MBM_SIM_PROFILE_STATUS_CHANGED_EVENT, OnProfileStatusChangedEvent);
            mInterface.StartNotify(EventType.MBM_SIM_PROFILE_STATUS_CHANGED_EVENT);

            mInterface.RegisterCallback(EventType.MBM_WIRELESS_DISABLE_STATE_CHANGED_EVENT, OnWirelessDisableStateChangedEvent);
            mInterface.StartNotify(EventType.MBM_WIRELESS_DISABLE_STATE_CHANGED_EVENT);

            mInterface.RegisterCallback(EventType.MBM_SIM_UNLOCK_EVENT, OnSIMUnlockEvent);
            mInterface.StartNotify(EventType.MBM_SIM_UNLOCK_EVENT);

            mInterface.RegisterCallback(EventType.MBM_SIM_INSERTED_EVENT, OnSIMInsertedEvent);
            mInterface.StartNotify(EventType.MBM_SIM_INSERTED_EVENT);

            mInterface.RegisterCallback(EventType.MBM_REGISTRATION_TYPE_CHANGED_EVENT, OnCSRegistrationTypeChangedEvent);
            mInterface.StartNotify(EventType.MBM_REGISTRATION_TYPE_CHANGED_EVENT);

            mInterface.RegisterCallback(EventType.MBM_CONNECTION_STATUS_EVENT, OnConnectionStatusEvent);
            mInterface.StartNotify(EventType.MBM_CONNECTION_STATUS_EVENT);
        }

        /// <summary>
        /// Rereads the whole device picture. m_initGui stays true throughout, so any recalculation
        /// triggered meanwhile yields INITIALIZATION; it is cleared at the end and one final
        /// recalculation publishes the result.
        /// </summary>
        internal void SyncronizeComponent()
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "SyncronizeComponent");
            m_initGui = true;
            
            // Without the core only m_isInitializing is cleared, so the final recalculation yields
            // STARTING unless a SIM-inserted message is pending.
            if (m_isWMCoreCommunicating)
            {
                // This call sets m_lastError, which the responding test below reads.
                Diagnosis currentDiagnosis = mInterface.GetDiagnosis(ref m_lastError);
                m_isDeviceInserted = (currentDiagnosis.deviceState != DeviceState.DEVICE_NOT_INSERTED);
                m_isInitializing = (currentDiagnosis.deviceState == DeviceState.DEVICE_INITIALIZING);
                // Responding needs an inserted device and no MBM_DEVICE_NOT_RESPONDING code from
                // the diagnosis.
                m_isDeviceResponding = (m_isDeviceInserted && m_lastError != (int)ErrorCodes.MBM_DEVICE_NOT_RESPONDING);
                // May set m_isInitializing back to true after the line above, forcing
                // INITIALIZATION once more.
                ResetShowSIMInsertedMsg(currentDiagnosis);

                // Radio, SIM, profile and network flags are read only for an inserted, responding,
                // initialized device; otherwise their previous values stay.
                if (m_isDeviceInserted && m_isDeviceResponding && !m_isInitializing)
                {
                    var wireless_disable = GetValidWirelessDisableState();
                    IsHardwareRadioOn = (wireless_disable == WirelessDisableState.MBM_WIRELESS_DISABLE_OFF);
                    // The setter also updates m_isSimInserted and may set m_isChangePin.
                    SimLockState = mInterface.GetSIMLockState(ref m_lastError);

                    // Change-PIN mode survives a resync only while the SIM is in retry-failed-PUK
                    // or needs-new-PIN-PUK.
                    if ((SimLockState != LockType.MBM_SIM_RETRY_FAILED_PUK &&
                         SimLockState != LockType.MBM_SIM_NEED_NEW_PIN_PUK))
                    {
                        m_isChangePin = false;
                    }

                    // Facility-lock events are wanted only while the SIM is in PIN lock.
                    if (SimLockState == LockType.MBM_SIM_PIN_LOCK)
                    {
                        Interface.StartNotify(EventType.MBM_FACILITY_LOCK_EVENT);
                    }
                    else
                    {
                        Interface.StopNotify(EventType.MBM_FACILITY_LOCK_EVENT);
                    }

                    IsSoftwareRadioOn = mInterface.GetRadioState(ref m_lastError);

                    // Only the error code is used: MBM_PROFILE_PRIMARY or
                    // MBM_NO_PRIMARY_PROFILE_ACTIVE means no profile is set, any other code means
                    // one is.
                    mInterface.GetCurrentProfile(ref m_lastError);
                    m_isProfileSet = !(m_lastError == (int)ErrorCodes.MBM_PROFILE_PRIMARY ||
                                     m_lastError == (int)ErrorCodes.MBM_NO_PRIMARY_PROFILE_ACTIVE);
                    NetworkStatus ns = mInterface.GetNetworkStatus(ref m_lastError);
                    UpdateNetworkParameters(ns);

                }
            }
            else
            {
                m_isInitializing = false;
            }

            // Cleared before the final recalculation so the flags just read decide the state.
            m_initGui = false;
            setModuleState();
        }

        /// <summary>
        /// Retrieves the states of the wireless disable from WMCore API. First call usually fails due to the 
        /// "INI_FILE_ERROR" error (1001), i.e other processes are trying to read/write the ini file
        /// simultaneously. Keep on trying until it succeeds.
        /// </summary>
        private WirelessDisableState GetValidWirelessDisableState()
        {
            // Retries every 250 ms for as long as the INI file error is returned; any other code
            // ends the loop and the last call's value is returned as is.
            var wireless_disable = mInterface.GetWirelessDisableState(ref m_lastError);

            while (m_lastError == (int)ErrorCodes.MBM_INI_FILE_ERROR)
            {
                Thread.Sleep(250);
                MbmFramework.Debug.Log(Severity.DEBUG, "Retry get W_Disable info");
                wireless_disable = mInterface.GetWirelessDisableState(ref m_lastError);
            }

            return wireless_disable;
        }

        /// <summary>
        /// Called by the setter's worker when the state leaves the non-communicating group; each
        /// read goes through its property setter, which notifies only on change.
        /// </summary>
        private void UpdateIsCommunicatingInformation()
        {
            int error = (int)ErrorCodes.SUCCESS;

            FirmwareVersion = mInterface.GetFirmwareVersion(ref error);
            FirmwareBuildDate = mInterface.GetFirmwareBuildDate(ref error);
            FirmwareCustomization = mInterface.GetFirmwareCustomization(ref error);
            DriverPackageVersion = mInterface.GetDriverVersion(ref error);
            Model = mInterface.GetDeviceType(ref error);
            Version = mInterface.GetHardwareVersion(ref error);
            SerialNumber = mInterface.GetIMEI(ref error);
            MbmFramework.Debug.Log(Severity.DEBUG, "FirmwareVersion: {0} , FirmwareBuildDate: {1} , FirmwareCustomization: {2} , DriverPackageVersion: {3} , Model: {4} , Version: {5} , SerialNumber: {6}", FirmwareVersion, FirmwareBuildDate, FirmwareCustomization, DriverPackageVersion, Model, Version, SerialNumber);
        }

        /// <summary>
        /// Applies only when the device was removed earlier, the diagnosis now says ready and the
        /// state still shows SIM_INSERTED; it then drops the message and forces INITIALIZATION so
        /// the next recalculation starts from a fresh device.
        /// </summary>
        private void ResetShowSIMInsertedMsg(Diagnosis diagnosis)
        {
            if (moduleLost &&
                    diagnosis.deviceState == DeviceState.DEVICE_READY &&
                    m_moduleState == ModuleState.SIM_INSERTED)
            {
                MbmFramework.Debug.Log(Severity.DEBUG, "ResetShowSIMInsertedMsg");
                moduleLost = false;
                m_showSIMInsertedMsg = false;
                m_isInitializing = true;
            }
        }

        /// <summary>
        /// Run at the start of every recalculation; moduleLost is kept only while the state would
        /// show SIM_INSERTED, meaning not initializing, no resync, SIM inserted and message
        /// pending.
        /// </summary>
        private void ResetModuleLost()
        {
            if (moduleLost)
            {
                if (m_isInitializing ||
                    m_initGui ||
                    !m_isSimInserted ||
                    !m_showSIMInsertedMsg)
                {
                    MbmFramework.Debug.Log(Severity.DEBUG, "Resetting moduleLost");
                    moduleLost = false;
                }
            }
        }

        /// <summary>
        /// Set when the device is reported removed.
        /// </summary>
        bool moduleLost = false;

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>   Member of IModelComponent. </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public override void Dispose()
        {
            //Close down the M-Server interface
            Interface.Dispose();

            //Dispose the ping timer
            if (m_pingWMCoreTimer != null)
            {
                // A ping worker still running is aborted before its timer goes away.
                if (m_pingWMCoreThread != null && m_pingWMCoreThread.IsAlive)
                {
                    m_pingWMCoreThread.Abort();
                }

                // Same lock as the Elapsed handler, so a tick waiting on it finds the timer null
                // and returns.
                lock (m_pingWMCoreLock)
                {
                    m_pingWMCoreTimer.Stop();
                    m_pingWMCoreTimer.Dispose();
                    m_pingWMCoreTimer = null;
                }
            }

            // UnRigister PowerModeChanged event handler
            SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(OnSystemPowerModeChanged);

            // Logged after the interface, timer and power-event subscription have been released.
            MbmFramework.Debug.Log(Severity.DEBUG, "DeviceComponent Disposed");
        }

        /// <summary>
        /// Ignored once READY_TO_COMMUNICATE is reached; only the four listed states act, marking
        /// the device initialized, in service and not searching, while every other state is
        /// ignored.
        /// </summary>
        internal void OnConnectionStatusEvent(object sender, ConnectionStatusEventArgs e)
        {
            if (m_moduleState == ModuleState.READY_TO_COMMUNICATE)
                return;

            switch (e.State)
            {
                case ConnectionState.MBM_DEVICE_READY:
                case ConnectionState.MBM_SYSTEM_CONNECTED:
                case ConnectionState.MBM_CONNECTED_PACKET_SESSION:
                case ConnectionState.MBM_CONTEXT_ACTIVE:

                    m_initGui = false;
                    m_isInitializing = false;
                    m_hasService = true;
                    m_isSearching = false;
                    MbmFramework.Debug.Log(Severity.DEBUG, "Connecting state: {0}", e.State);
                    setModuleState();
                    break;
            }
        }

        /// <summary>
        /// Any device connection-state change rereads the whole device state.
        /// </summary>
        internal void OnDeviceCommunicatingEvent(object sender, DeviceCommunicatingEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "OnDeviceCommunicatingEvent");
            SyncronizeComponent();
        }

        /// <summary>
        /// m_initGui follows insertion only when awake and more than two minutes after the last
        /// resume; mResumeTime is DateTime.MinValue before any resume, so the time test then
        /// passes.
        /// </summary>
        internal void OnDeviceInsertedEvent(object sender, DeviceInsertedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "Initializing, Inserted = {0}", e.IsInserted);
            m_isDeviceInserted = e.IsInserted;
            if (!mIsInSleep && DateTime.Now - mResumeTime > TimeSpan.FromMinutes(2))
            {
                m_initGui = m_isDeviceInserted;
            }
            

            // On removal the SIM state is set to unlocked, which through its setter also marks the
            // SIM inserted, and the software radio is set off.
            if (!m_isDeviceInserted)
            {
                moduleLost = true;
                SimLockState = LockType.MBM_SIM_UNLOCKED;
                IsSoftwareRadioOn = false;
            }
            // An inserted device is treated as initializing; a removed one is not, so with no
            // other overrides the recalculation reaches NOT_ATTACHED.
            m_isInitializing = m_isDeviceInserted;
            m_hasService = false;
            m_isSearching = true;
            m_lastError = (int)e.ErrorCode;
            setModuleState();
        }

        /// <summary>
        /// Inserting a SIM raises a pending SIM-inserted message; removal sets MBM_NO_SIM, whose
        /// setter also marks the SIM absent, and drops service.
        /// </summary>
        internal void OnSIMInsertedEvent(object sender, SIMInsertedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "SIM Status, Inserted = {0}", e.IsInserted);
            m_isSimInserted = e.IsInserted;
            m_lastError = (int)e.ErrorCode;

            if (!m_isSimInserted)
            {
                SimLockState = LockType.MBM_NO_SIM;
                m_hasService = false;
            }

            m_showSIMInsertedMsg = m_isSimInserted;
            setModuleState();
        }

        /// <summary>
        /// Only received while notification is on, that is during PIN lock. SUCCESS keeps PIN lock
        /// and leaves change-PIN mode; MBM_PIN2 sets retry-failed-PUK, which the recalculation
        /// turns into WAITING_FOR_SIM_PUK; any other code is ignored.
        /// </summary>
        internal void OnFacilityLockEvent(object sender, FacilityLockEventArgs e)
        {
            if ((int)e.ErrorCode == (int)ErrorCodes.SUCCESS)
            {
                SimLockState = LockType.MBM_SIM_PIN_LOCK;
                m_isChangePin = false;
                setModuleState();
                m_lastError = (int)e.ErrorCode;
            }
            else if ((int)e.ErrorCode == (int)ErrorCodes.MBM_PIN2)
            {
                SimLockState = LockType.MBM_SIM_RETRY_FAILED_PUK;
                setModuleState();
            }
        }

        /// <summary>
        /// Radio change updates the software radio flag and recalculates.
        /// </summary>
        internal void OnRadioEvent(object sender, RadioEventArgs e)
        {
            IsSoftwareRadioOn = e.IsOn;
            m_lastError = (int)e.ErrorCode;
            setModuleState();
        }

        /// <summary>
        /// Searching is true only for the searching registration type; service comes straight from
        /// the event.
        /// </summary>
        internal void OnNetworkStatusEvent(object sender, NetworkStatusEventArgs e)
        {
            m_hasService = e.HasService;
            m_isSearching = e.Registration == RegistrationType.MBM_NETWORK_REGISTRATION_SEARCHING;
            m_lastError = (int)e.ErrorCode;
            setModuleState();
        }

        /// <summary>
        /// On success the SIM moves to PIN lock under m_simLock; with the Windows 7 API it also
        /// waits for the lock-status event, and until then the recalculation shows SIM_REMOVED. A
        /// failed unlock is ignored.
        /// </summary>
        internal void OnSIMUnlockEvent(object sender, SIMUnlockEventArgs e)
        {
            if (e.Success)
            {
                lock (m_simLock)
                {
                    if (SimLockState != LockType.MBM_SIM_PIN_LOCK)
                    {
                        SimLockState = LockType.MBM_SIM_PIN_LOCK;
                        if (MbmFramework.Registry.IsWinSevenApi)
                            mWaitingForSimLockEvent = true;
                    }
                }
                setModuleState();
            }
        }

        /// <summary>
        /// Clears the wait set by OnSIMUnlockEvent, applies the reported lock and then rereads
        /// network status before recalculating.
        /// </summary>
        internal void OnSIMLockStatusEvent(object sender, SIMLockStatusEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "SIM.LockType = {0}, e.Lock = {1}", SimLockState, e.Lock);

            lock (m_simLock)
            {
                mWaitingForSimLockEvent = false;

                // Leaving PUK lock for a state outside the PUK family pauses 500 ms, still holding
                // m_simLock, before the new lock is applied.
                if (SimLockState == LockType.MBM_SIM_PUK_LOCK &&
                    e.Lock != LockType.MBM_SIM_PUK_LOCK &&
                    e.Lock != LockType.MBM_SIM_LOCK &&
                    e.Lock != LockType.MBM_SIM_RETRY_FAILED_PUK &&
                    e.Lock != LockType.MBM_SIM_NEED_NEW_PIN_PUK &&
                    e.Lock != LockType.MBM_SIM_MAX_RETRY_FAILED_PUK)
                {
                    System.Threading.Thread.Sleep(500);
                }

                SimLockState = e.Lock;

                // Facility-lock notification is switched on only while the SIM is in PIN lock.
                if (e.Lock == LockType.MBM_SIM_PIN_LOCK)
                {
                    Interface.StartNotify(EventType.MBM_FACILITY_LOCK_EVENT);
                }
                else
                {
                    Interface.StopNotify(EventType.MBM_FACILITY_LOCK_EVENT);
                }
            }

            // PIN lock also sets the SMS mode to text.
            if (e.Lock == LockType.MBM_SIM_PIN_LOCK)
            {
                Interface.SetSMSMode(SMSMode.MBM_SMS_TEXT);
            }

            m_lastError = (int)e.ErrorCode;

            // Overwrites the m_lastError just taken from the event with the network query's code.
            NetworkStatus ns = mInterface.GetNetworkStatus(ref m_lastError);
            UpdateNetworkParameters(ns);
            setModuleState();
        }

        /// <summary>
        /// Any of the three ready or fallback statuses counts as a profile set; every other status
        /// clears it.
        /// </summary>
        internal void OnProfileStatusChangedEvent(object sender, ProfileStatusChangedEventArgs e)
        {
            if ((e.ProfileStatus == ProfileStatus.MBM_OWD_SIM_PROFILE_READY) ||
                (e.ProfileStatus == ProfileStatus.MBM_OWD_SIM_PROFILE_FALLBACK_READY) ||
                (e.ProfileStatus == ProfileStatus.MBM_OWD_SIM_PROFILE_FALLBACK_SET))
            {
                m_isProfileSet = true;
            }
            else
            {
                m_isProfileSet = false;
            }

            setModuleState();
        }

        /// <summary>
        /// Static lock guarding the setter/worker handshake.
        /// </summary>
        private static object lockobject = new object();

        /// <summary>
        /// Each tick starts a new background worker under m_pingWMCoreLock, replacing the stored
        /// thread reference; the worker calls the diagnosis and reacts to its error code.
        /// </summary>
        internal void OnPingWMCoreTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (m_pingWMCoreLock)
            {
                if (m_pingWMCoreTimer == null)
                    return;

                m_pingWMCoreThread = MbmFramework.Thread.ExecuteOnNewThread("OnPingWMCoreTimerElapsed", true, () =>
                                                                            {
                                                                                int err = 0;

                                                                                Diagnosis diagnosis = mInterface.GetDiagnosis(ref err);

                                                                                switch (err)
                                                                                {
                                                                                    // These three codes count as the core answering.
                                                                                    // Core back: full resync. Device back: mark
                                                                                    // responding. Otherwise compare the diagnosis with
                                                                                    // the flags and correct them if they disagree.
                                                                                    case (int)ErrorCodes.SUCCESS:
                                                                                    case (int)ErrorCodes.MBM_DEVICE_INIT_TIMEOUT:
                                                                                    case (int)ErrorCodes.MBM_INTERNAL_PROCESSING_ERROR:
                                                                                        if (!m_isWMCoreCommunicating)
                                                                                        {
                                                                                            m_isWMCoreCommunicating = true;
                                                                                            SyncronizeComponent();
                                                                                        }
                                                                                        else if (!m_isDeviceResponding)
                                                                                        {
                                                                                            m_isDeviceResponding = true;
                                                                                            setModuleState();
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // These variables are to check if the ModuleState for some unknown reason is wrong.
                                                                                            // This can happen. To avoid the user to restart the PC, this class will adjust the
                                                                                            // ModuleState accordingly.
                                                                                            bool isDeviceInserted = (diagnosis.deviceState != DeviceState.DEVICE_NOT_INSERTED);
                                                                                            bool isInitializing = (diagnosis.deviceState == DeviceState.DEVICE_INITIALIZING);
                                                                                            ResetShowSIMInsertedMsg(diagnosis);
                                                                                            if (isDeviceInserted != m_isDeviceInserted ||
                                                                                                isInitializing != m_isInitializing)
                                                                                            {
                                                                                                MbmFramework.Debug.Log(Severity.DEBUG, "Initializing, Ping IsInitialized = {0}", isInitializing);
                                                                                                m_isDeviceInserted = isDeviceInserted;
                                                                                                m_isInitializing = isInitializing;
                                                                                                setModuleState();
                                                                                            }
                                                                                        }

                                                                                        m_pingWMCoreTimer.Interval = 15000; //15 sec
                                                                                        break;
                                                                                    // Losing the core: the first tick marks it down,
                                                                                    // closes the interface and speeds polling to 2 s;
                                                                                    // later ticks close and reopen it, and a successful
                                                                                    // reopen forces INITIALIZATION. The core flag itself
                                                                                    // returns only when a later diagnosis succeeds and
                                                                                    // triggers a resync.
                                                                                    case (int)ErrorCodes.MBM_CONNECTION_TERMINATED:
                                                                                    case (int)ErrorCodes.MBM_POINTER_UNINITIALIZED:
                                                                                        if (m_isWMCoreCommunicating)
                                                                                        {
                                                                                            m_isWMCoreCommunicating = false;
                                                                                            setModuleState();
                                                                                            mInterface.Close();
                                                                                            m_pingWMCoreTimer.Interval = 2000; //2 sec
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            mInterface.Close();
                                                                                            int state = mInterface.Open();
                                                                                            if (state == (int)ErrorCodes.SUCCESS)
                                                                                            {
                                                                                                m_isInitializing = true;
                                                                                                setModuleState();
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    // Device silent: marked not responding and polling
                                                                                    // stays at 15 s.
                                                                                    case (int)ErrorCodes.MBM_DEVICE_NOT_RESPONDING:
                                                                                        m_isDeviceResponding = false;
                                                                                        setModuleState();
                                                                                        m_pingWMCoreTimer.Interval = 15000; //15 sec
                                                                                        break;
                                                                                    // Other codes change nothing, though the ping event
                                                                                    // is still raised.
                                                                                    default: break;
                                                                                }

                                                                                FireSystemPingElapsed();
                                                                            });
            }
        }

        /// <summary>
        /// Resume cancels any in-flight state update, records the resume time, forces
        /// INITIALIZATION and starts a 20-second one-shot timer that resyncs; suspend stops that
        /// timer and also forces INITIALIZATION.
        /// </summary>
        internal void OnSystemPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "Initializing, Mode = {0}", e.Mode);
            if (e.Mode == PowerModes.Resume)
            {
                UpdateModuleStateThreadSync(false, m_moduleState);
                mResumeTime = DateTime.Now;
                mIsInSleep = false;
                m_initGui = true;
                setModuleState();

                if (mResetInitTimer == null)
                {
                    mResetInitTimer = new System.Timers.Timer();
                    mResetInitTimer.AutoReset = false;
                    mResetInitTimer.Interval = 20000; //20 secs
                    mResetInitTimer.Elapsed += OnResetInitTimerElapsed;
                }

                mResetInitTimer.Start();
            }

            if (e.Mode == PowerModes.Suspend)
            {
                if (mResetInitTimer != null)
                {
                    mResetInitTimer.Stop();
                }

                mIsInSleep = true;
                m_initGui = true;
                setModuleState();
            }
        }

        /// <summary>
        /// If the state is still INITIALIZATION, resync; if that leaves it there, restart the
        /// timer, so it repeats every 20 s until the state moves on.
        /// </summary>
        internal void OnResetInitTimerElapsed(object sender, ElapsedEventArgs e)
        {
            MbmFramework.Debug.Log(Severity.DEBUG, "Initializing, Reset Init timer elapsed");
            if (m_moduleState == ModuleState.INITIALIZATION)
            {
                MbmFramework.Debug.Log(Severity.DEBUG,"SyncronizeComponent since ModuleState is Initialization");
                SyncronizeComponent();
                if (m_moduleState == ModuleState.INITIALIZATION)
                {
                    MbmFramework.Debug.Log(Severity.DEBUG, "ModuleState is still Initialization, start ResetInitTimer");
                    mResetInitTimer.Start();
                }
            }
        }

        /// <summary>
        /// Hardware radio is on only when wireless disable reports off.
        /// </summary>
        internal void OnWirelessDisableStateChangedEvent(object sender,
                                                         WirelessDisableStateChangedEventArgs e)
        {
            IsHardwareRadioOn = (e.WirelessDisableState == WirelessDisableState.MBM_WIRELESS_DISABLE_OFF);
            setModuleState();
        }

        /// <summary>
        /// Raises change notifications for ModuleState and IsRadioOn without changing either.
        /// </summary>
        internal void OnLanguageChanged()
        {
            FirePropertyChanged("ModuleState");
            FirePropertyChanged("IsRadioOn");
        }

        /// <summary>
        /// Recalculates only when there is no service and the type differs from the one last stored
        /// by HasCSRegistration.
        /// </summary>
        internal void OnCSRegistrationTypeChangedEvent(object sender, RegistrationTypeChangedEventArgs e)
        {
            if ((RegistrationType)csRegistrationType != e.RegistrationType && !m_hasService)
            {
                setModuleState();
            }
        }

        /// <summary>
        /// Copies service and searching flags from a polled network status, the same rule the
        /// network event uses.
        /// </summary>
        void UpdateNetworkParameters(NetworkStatus ns)
        {
            m_hasService = ns.hasService;
            m_isSearching = ns.registration == RegistrationType.MBM_NETWORK_REGISTRATION_SEARCHING;
        }


        /// <summary>
        /// Holds the lock and sleeps 100 ms before recalculating; on the main thread it runs
        /// directly, otherwise it is handed to the main thread.
        /// </summary>
        void setModuleState()
        {
            lock (m_lockToUpdateModuleState)
            {
                Thread.Sleep(100);

                if (MbmFramework.Thread.MainThread == Thread.CurrentThread)
                {
                    setModuleStateThreadSafe();
                }
                else
                {
                    MbmFramework.Thread.ExecuteOnMainThread(() =>
                    {
                        setModuleStateThreadSafe();
                    });
                }
            }
        }

        /// <summary>
        /// Derives the state from the flags in strict priority; the first matching check wins and
        /// returns.
        /// </summary>
        void setModuleStateThreadSafe()
        {
            ResetModuleLost();
            MbmFramework.Debug.Log(Severity.DEBUG, "m_isInitializing: {0}, m_initGui: {1}, m_isSimInserted: {2}  m_showSIMInsertedMsg: {3}, m_isWMCoreCommunicating: {4}, m_isDeviceInserted: {5}, m_isDeviceResponding: {6}, IsHardwareRadioOn: {7}, m_isChangePin: {8}, IsSoftwareRadioOn: {9}, m_isSearching: {10}, m_hasService: {11}, m_isProfileSet: {12}", m_isInitializing, m_initGui, m_isSimInserted, m_showSIMInsertedMsg, m_isWMCoreCommunicating, m_isDeviceInserted, m_isDeviceResponding, IsHardwareRadioOn, m_isChangePin, IsSoftwareRadioOn, m_isSearching, m_hasService, m_isProfileSet);

            // Initialization outranks everything, including a pending SIM-inserted message.
            if (m_isInitializing ||
                m_initGui)
            {
                ModuleState = ModuleState.INITIALIZATION;
            }
            else
            {
                // A pending SIM-inserted message outranks core, device and radio checks.
                if (m_isSimInserted && m_showSIMInsertedMsg)
                {
                    ModuleState = ModuleState.SIM_INSERTED;
                    return;
                }

                if (!m_isWMCoreCommunicating)
                {
                    ModuleState = ModuleState.STARTING;
                    return;
                }

                if (!m_isDeviceInserted)
                {
                    ModuleState = ModuleState.NOT_ATTACHED;
                    return;
                }

                if (!m_isDeviceResponding)
                {
                    ModuleState = ModuleState.DEVICE_NOT_RESPONDING;
                    return;
                }

                if (!IsHardwareRadioOn)
                {
                    ModuleState = ModuleState.HW_RADIO_SWITCH_OFF;
                    return;
                }

                if (!m_isSimInserted)
                {
                    ModuleState = ModuleState.SIM_REMOVED;
                    return;
                }

                // Only MBM_SIM_PIN_LOCK continues to the radio and network checks; every unlisted
                // value, such as MBM_SIM_UNLOCKED, yields SIM_REMOVED.
                switch (SimLockState)
                {
                    case LockType.MBM_SIM_PIN_LOCK:
                        {
                            if (m_isChangePin)
                            {
                                ModuleState = ModuleState.CHANGE_SIM_PIN;
                                return;
                            }
                            if (mWaitingForSimLockEvent)
                            {
                                // Workaround to make sure we give time for SimLock event to arrive, otherwise we would show SIM_PIN screen and immediately show the "check modem pin count" screen.
                                ModuleState = ModuleState.SIM_REMOVED;
                                return;
                            }
                        }
                        break;
                    case LockType.MBM_SIM_PUK_LOCK:
                        {
                            if (m_isChangePin)
                            {
                                ModuleState = ModuleState.CHANGE_SIM_PIN;
                                // Also rewrites the SIM state to PIN lock, so the next
                                // recalculation goes through the PIN-lock case and, with
                                // change-PIN still set, stays CHANGE_SIM_PIN.
                                SimLockState = LockType.MBM_SIM_PIN_LOCK;
                                return;
                            }
                            ModuleState = ModuleState.WAITING_FOR_SIM_PUK;
                            return;
                        }
                    case LockType.MBM_SIM_RETRY_FAILED_PUK:
                    case LockType.MBM_SIM_MAX_RETRY_FAILED_PUK:
                    case LockType.MBM_SIM_NEED_NEW_PIN_PUK:
                    case LockType.MBM_SIM_LOCK:
                    case LockType.MBM_SIM_NETWORK_LOCK:
                    case LockType.MBM_SIM_SERVICE_PROVIDER_LOCK:
                    case LockType.MBM_SIM_CORPORATE_LOCK:
                    case LockType.MBM_SIM_ICCID_LOCK:
                    case LockType.MBM_SIM_UNKNOWN_LOCK:
                        {
                            ModuleState = ModuleState.WAITING_FOR_SIM_PUK;
                            return;
                        }
                    default:
                        {
                            ModuleState = ModuleState.SIM_REMOVED;
                            return;
                        }
                }

                if (m_isChangePin)
                {
                    ModuleState = ModuleState.CHANGE_SIM_PIN;
                    return;
                }

                if (!IsSoftwareRadioOn)
                {
                    ModuleState = ModuleState.SW_RADIO_SWITCH_OFF;
                    return;
                }

                // Searching outranks every service and profile check.
                if (m_isSearching)
                {
                    ModuleState = ModuleState.SEARCHING_FOR_NETWORK;
                    return;
                }
                else
                {
                    // No service and not searching: customization may show this as searching,
                    // otherwise the circuit-switched registration decides between CS_ONLY and
                    // NO_CONTACT.
                    if (!m_hasService)
                    {
                        if (Customization.NeverDisplayNoNetwork)
                        {
                            ModuleState = ModuleState.SEARCHING_FOR_NETWORK;
                        }
                        else
                        {
                            ModuleState = HasCSRegistration();
                        }
                        return;
                    }
                }

                // Service but no profile shows SIM_PROFILE_NA.
                if (!m_isProfileSet)
                {
                    ModuleState = ModuleState.SIM_PROFILE_NA;
                    return;
                }

                if (m_hasService)
                {
                    ModuleState = ModuleState.READY_TO_COMMUNICATE;
                }
            }
        }

        /// <summary>
        /// True only when leaving one of the four non-communicating states for a state outside
        /// them: INITIALIZATION to SIM_REMOVED is true, NOT_ATTACHED to STARTING is false.
        /// </summary>
        public bool IsModuleStateFromNotCommunicatingToCommunicating(ModuleState NewState, ModuleState OldState)
        {
            return ((ModuleState.INITIALIZATION == OldState ||
                     ModuleState.STARTING == OldState ||
                     ModuleState.DEVICE_NOT_RESPONDING == OldState ||
                     ModuleState.NOT_ATTACHED == OldState) &&
                     (ModuleState.INITIALIZATION != NewState &&
                      ModuleState.STARTING != NewState &&
                      ModuleState.DEVICE_NOT_RESPONDING != NewState &&
                      ModuleState.NOT_ATTACHED != NewState));
        }

        /// <summary>
        /// Same test with SIM_REMOVED and WAITING_FOR_SIM_PUK added to the locked group:
        /// WAITING_FOR_SIM_PUK to SW_RADIO_SWITCH_OFF is true, SIM_REMOVED to NOT_ATTACHED is
        /// false.
        /// </summary>
        public bool IsModuleStateFromLockedToUnlocked(ModuleState NewState, ModuleState OldState)
        {
            return ((ModuleState.INITIALIZATION == OldState ||
                     ModuleState.STARTING == OldState ||
                     ModuleState.DEVICE_NOT_RESPONDING == OldState ||
                     ModuleState.NOT_ATTACHED == OldState ||
                     ModuleState.SIM_REMOVED == OldState ||
                     ModuleState.WAITING_FOR_SIM_PUK == OldState) &&
                     (ModuleState.INITIALIZATION != NewState &&
                      ModuleState.STARTING != NewState &&
                      ModuleState.DEVICE_NOT_RESPONDING != NewState &&
                      ModuleState.NOT_ATTACHED != NewState &&
                      ModuleState.SIM_REMOVED != NewState &&
                      ModuleState.WAITING_FOR_SIM_PUK != NewState));
        }

        /// <summary>
        /// Compares enum numbers: true when the old state is below READY_TO_COMMUNICATE and the new
        /// one is at or above it.
        /// </summary>
        public bool IsModuleStateFromNoServiceToService(ModuleState NewState, ModuleState OldState)
        {
            return ((int)OldState < (int)ModuleState.READY_TO_COMMUNICATE &&
                    (int)NewState >= (int)ModuleState.READY_TO_COMMUNICATE);
        }

        /// <summary>
        /// Compares enum numbers: true when the old state is above SIM_REMOVED and the new one is
        /// at or below it.
        /// </summary>
        public bool IsModuleStateFromCommunicatingToNoContact(ModuleState NewState, ModuleState OldState)
        {
            return ((int)OldState > (int)ModuleState.SIM_REMOVED &&
                    (int)NewState <= (int)ModuleState.SIM_REMOVED);
        }

        /// <summary>
        /// Stores the registration type for OnCSRegistrationTypeChangedEvent; only a successful
        /// call reporting home or roaming yields CS_ONLY, and any error yields NO_CONTACT.
        /// </summary>
        private ModuleState HasCSRegistration()
        {
            csRegistrationType = (int)mInterface.GetCSRegistrationType(ref m_lastError);

            ModuleState retState = ModuleState.NO_CONTACT;

            if (m_lastError == (int)ErrorCodes.SUCCESS)
            {
                if ((RegistrationType)csRegistrationType == RegistrationType.MBM_NETWORK_REGISTRATION_HOME ||
                    (RegistrationType)csRegistrationType == RegistrationType.MBM_NETWORK_REGISTRATION_ROAMING)
                {
                    MbmFramework.Debug.Log(Severity.DEBUG, "Only CS registration");
                    retState = ModuleState.CS_ONLY; // Only CS registration. Not LTE network.
                }
            }

            return retState;
        }

        /// <summary>
        /// Commands are always reported as executable, and command messages are ignored.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }


        /// <summary>
        /// True between suspend and resume; checked when a device insertion is reported.
        /// </summary>
        bool mIsInSleep;
        private int csRegistrationType;
        /// <summary>
        /// DateTime.MinValue until the first resume.
        /// </summary>
        private DateTime mResumeTime;
        /// <summary>
        /// Set after a successful unlock under the Windows 7 API and cleared by the next SIM
        /// lock-status event.
        /// </summary>
        private bool mWaitingForSimLockEvent;
        /// <summary>
        /// Created on the first resume and reused afterwards.
        /// </summary>
        private System.Timers.Timer mResetInitTimer;
    }
}
