/*
 * Decides when to raise an "OpenActivationReminderWindow" model event for the SIM, and runs the
 * activation handshake through MaaaWrapper when the user continues. When the customization enables
 * reminders, InitializeComponent reads SIM, network and signal state, hooks device events and sets
 * up the MaaaWrapper SDK. SyncronizeComponent refreshes the cached SIM identity, registration,
 * signal and stored reminder data under m_displayLock. It ends by calling TryDisplayReminder,
 * which applies session, per-ICCID and seven-day rules before it fires the event and saves the
 * display time. Every device event handler leads back into SyncronizeComponent, and the one
 * command handled starts the activation on a background thread that polls MaaaWrapper status once
 * a second.
 */
using System;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Modem;
using Calvalin.MBM;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Native;
using System.Threading;

using MbmMessageBoxButton = Calvalin.Mbm.MbmMessageBoxButton;
using MbmMessageBoxImage = Calvalin.Mbm.MbmMessageBoxImage;

namespace Calvalin.Mbm.ModelComponent
{
    class ActivationReminderComponent : ModelComponentBase, IActivationReminderComponent
    {
        /// <summary>
        /// Held only in memory and set by TryDisplayReminder; it is never reset in this class. It
        /// blocks a second reminder in the same run, unless the Locked branch sees an ICCID
        /// different from m_lastICCIDDisplayed.
        /// </summary>
        private bool m_alreadyDisplayedThisSession = false;
        /// <summary>
        /// Loaded from storage by SyncronizeComponent and set, and stored through
        /// SetAlreadyDisplayedActiveSIM, the first time registration is seen as home network or
        /// roaming. Once true, the Unlocked branch of TryDisplayReminder never shows the reminder.
        /// </summary>
        private bool m_alreadyDisplayedActiveSIM = false;
        /// <summary>
        /// Lets only one caller at a time run SyncronizeComponent, including its TryDisplayReminder
        /// call, or the active-SIM update in OnNetworkStatusChangedEvent, so the cached fields and
        /// the display decision stay consistent.
        /// </summary>
        private object m_displayLock = new object();
        private DateTime m_lastTimeDisplayed = DateTime.MinValue;
        /// <summary>
        /// ICCID of the SIM the reminder was last shown for, loaded from and saved to the reminder
        /// data store. TryDisplayReminder compares it with m_simICCID so the session and seven-day
        /// rules apply only to the same SIM.
        /// </summary>
        private string m_lastICCIDDisplayed = "";
        /// <summary>
        /// SyncronizeComponent clears these SIM fields first and refills them only when
        /// Device.SimLockState is LockType.Locked; otherwise they stay empty strings.
        /// </summary>
        private string m_simIMSI = "";
        private string m_simMNC = "";
        private string m_simICCID = "";
        private RegistrationType m_networkRegistration = RegistrationType.RegisteredUnknown;
        /// <summary>
        /// Number of signal bars from GetRssiBar or from the last SignalStrength event;
        /// IsInactiveSIM treats 0 as no signal.
        /// </summary>
        private int m_signalStrength = 0;
        /// <summary>
        /// Error code from the last RSSI read or signal event. IsInactiveSIM reads the bars again
        /// when this is not Errors.SUCCESS and the bar count is 0.
        /// </summary>
        private int m_signalStrengthError = 1011;
        /// <summary>
        /// Code of the network currently seen; IsInactiveSIM compares it with the operator prefix
        /// taken from the IMSI.
        /// </summary>
        private string m_currentNetworkPLMN = "";

        private bool b_isMaaaAvailable = false;
        /// <summary>
        /// Set only by InitMaaa: true when MaaaWrapper.InitializeSDK returns MaaaResultOk. The
        /// setter raises a change notification even if the value is unchanged.
        /// </summary>
        public bool IsMaaaAvailable
        {
            get
            {
                return this.b_isMaaaAvailable;
            }
            set
            {
                this.b_isMaaaAvailable = value;
                this.FirePropertyChanged("IsMaaaAvailable");
            }
        }

        private bool m_remindIn7Days = false;

        /// <summary>
        /// User choice to postpone the reminder for seven days. The setter only notifies; the value
        /// reaches storage through UpdateActivationReminderData or the next TryDisplayReminder.
        /// SyncronizeComponent overwrites the backing field from storage without raising a
        /// notification.
        /// </summary>
        public bool RemindIn7Days
        {
            get
            {
                return m_remindIn7Days;
            }
            set
            {
                m_remindIn7Days = value;
                this.FirePropertyChanged("RemindIn7Days");
            }
        }


        #region Private members

        /// <summary>
        /// Looked up from ModelComponentFactory on every access rather than cached.
        /// </summary>
        private IDeviceComponent Device
        {
            get
            {
                return ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }
        private IWMCustomization Customization
        {
            get
            {
                return MbmPresentation.Customization.Modem;
            }
            
        }

        #endregion


        protected ActivationReminderComponent()
        {
        }


        /// <summary>
        /// Created on the first Instance access; the constructor is protected, so other code goes
        /// through Instance.
        /// </summary>
        private static ActivationReminderComponent mInstance = null;
        /// <summary>
        /// Singleton pattern, according to the Gang of Four design pattern Singleton
        /// </summary>
        /// <value>The instance.</value>
        public static ActivationReminderComponent Instance
        {
            get
            {
                if (mInstance == null) mInstance = new ActivationReminderComponent();
                return mInstance;
            }
        }

        /// <summary>
        /// The order matters. SyncronizeComponent runs first so the cache, and any reminder it
        /// shows, reflect the current state. Events are hooked next so later changes re-sync.
        /// InitMaaa runs last, so IsMaaaAvailable stays false until then. When reminders are not
        /// supported none of this runs.
        /// </summary>
        public override void InitializeComponent()
        {
            //This component should only run for IXNOTIA for now (but in theory it should run for any operator IMSI registered for a unit)
            //We don't have support for any other operators at this time.
            if (Customization.ActivationReminderSupported == true)
            {
                this.SyncronizeComponent();
                this.InitEvents();
                this.InitMaaa();
            }
        }


        private void InitEvents()
        {
            // Each device event type is registered with a callback and then enabled with
            // StartNotify; the module state change is a plain .NET event on Device.
            this.Device.ModuleStateUpdated += new ModuleStateUpdatedEventHandler(OnModuleStateUpdated);
            this.Device.Interface.RegisterCallback(EventType.SIMLockStatus, new SIMLockStatusEventhandler(OnSIMLockStatusEvent));
            this.Device.Interface.StartNotify(EventType.SIMLockStatus);

            this.Device.Interface.RegisterCallback(EventType.SignalStrength, new SignalStrengthEventhandler(OnSignalStrengthChangedEvent));
            this.Device.Interface.StartNotify(EventType.SignalStrength);

            this.Device.Interface.RegisterCallback(EventType.NetworkStatus, new NetworkStatusEventhandler(OnNetworkStatusChangedEvent));
            this.Device.Interface.StartNotify(EventType.NetworkStatus);
        }

        /// <summary>
        /// Refreshes all cached state and re-evaluates the reminder; it is called at start-up and
        /// by each event handler. m_displayLock is held for the whole method, including
        /// TryDisplayReminder and any signal retry sleeps inside it.
        /// </summary>
        internal void SyncronizeComponent()
        {
            lock (m_displayLock)
            {
                int error = 0;
                m_simICCID = "";
                m_simIMSI = "";
                m_simMNC = "";

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Device.SimLockState: {0}", Device.SimLockState));

                //Only try to get SIM unlocked info
                if (Device.SimLockState == LockType.Locked)
                {
                    m_simICCID = Device.Interface.GetICCID(ref error);
                    m_simIMSI = Device.Interface.GetIMSI(ref error);
                    int mncLen = Device.Interface.GetMNCLength(ref error);
                    // An MNC length other than 2 or 3, or a failed read, falls back to 2.
                    if (error != (int)(Calvalin.MBM.Errors.SUCCESS) || (mncLen != 2 && mncLen != 3))
                    {
                        mncLen = 2;
                    }
                    string mnc = Device.Interface.GetMNC(ref error).ToString();
                    // Left-pads the numeric MNC with zeros to the expected length. For example,
                    // GetMNC giving 1 with an MNC length of 3 becomes "001", matching the digit
                    // count used for the IMSI prefix in IsInactiveSIM.
                    while (mnc.Length < mncLen)
                    {
                        mnc = "0" + mnc;
                    }
                    m_simMNC = mnc;
                }

                // Registration and network code are read whatever the lock state, so IsInactiveSIM
                // works with fresh values after each sync.
                NetworkStatus ns = Device.Interface.GetNetworkStatus(ref error);
                m_networkRegistration = ns.registration;
                m_currentNetworkPLMN = ns.networkCode;
                // GetRssiBar writes its error code into m_signalStrengthError by reference, which
                // IsInactiveSIM checks later.
                m_signalStrength = Device.Interface.GetRssiBar(ref m_signalStrengthError);

                Calvalin.Mbm.DataAccess.ActivationReminderData activationReminderData;
                // The stored reminder data is looked up with the current ICCID, which is an empty
                // string when the SIM state was not Locked.
                DataSourceFactory.ReminderData.GetActivationReminderData(m_simICCID, out activationReminderData);
                m_remindIn7Days = activationReminderData.remindIn7Days;
                m_lastTimeDisplayed = activationReminderData.lastTimeDisplayed;
                m_lastICCIDDisplayed = activationReminderData.lastICCIDDisplayed;
                m_alreadyDisplayedActiveSIM = Calvalin.Mbm.DataAccess.DataSourceFactory.ReminderData.HasAlreadyDisplayedActiveSIM();
                // This is the same rule as in OnNetworkStatusChangedEvent. A home-network or
                // roaming registration found during a sync also sets the active-SIM flag in memory
                // and in storage, even if no network event arrives.
                if (!m_alreadyDisplayedActiveSIM)
                {
                    if ((m_networkRegistration == RegistrationType.RegisteredHomeNetwork) ||
                        (m_networkRegistration == RegistrationType.RegisteredRoaming))
                    {
                        m_alreadyDisplayedActiveSIM = true;
                        Calvalin.Mbm.DataAccess.DataSourceFactory.ReminderData.SetAlreadyDisplayedActiveSIM();
                    }
                }

                // The display decision is made inside the lock, using the values just refreshed.
                TryDisplayReminder();
            }
        }

        private MaaaWrapper maaaWrapper;
        private Thread mMaaaThread = null;

        /// <summary>
        /// Build a wrapper for the MAAA API
        /// Initialize the MAAA API
        /// </summary>
        private void InitMaaa()
        {
            // Called once, from InitializeComponent. A failed SDK initialization is only logged
            // and leaves IsMaaaAvailable false; the wrapper object still exists for the activation
            // thread.
            maaaWrapper = new MaaaWrapper();

            MaaaWrapper.MaaaResult result = maaaWrapper.InitializeSDK();
            if (result != MaaaWrapper.MaaaResult.MaaaResultOk)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, "MAAA initialization failed");
                IsMaaaAvailable = false;
            }
            else
            {
                IsMaaaAvailable = true;
            }
        }

        /// <summary>
        /// Stores the current RemindIn7Days choice and the cached last ICCID, with the current time
        /// as lastTimeDisplayed, so the seven-day window restarts from now. Does nothing when the
        /// customization does not support reminders.
        /// </summary>
        public void UpdateActivationReminderData()
        {

            if (Customization.ActivationReminderSupported == true)
            {
                DataAccess.ActivationReminderData activationReminderData = new DataAccess.ActivationReminderData()
                {
                    lastICCIDDisplayed = m_lastICCIDDisplayed,
                    lastTimeDisplayed = DateTime.Now,
                    remindIn7Days = this.RemindIn7Days
                };
                DataAccess.DataSourceFactory.ReminderData.SetActivationReminderData(activationReminderData);
            }
        }

        public void ContinueIXNOTIAActivation()
        {
            NativeManager.InternetConnectionState flags = 0;
            // Asks the native layer whether an internet connection exists; flags receives the
            // connection-type bits.
            bool connected = MbmFramework.Native.InternetGetConnectedState(ref flags);

            if (connected == true)
            {
                string connectionFlags = "";
                // Each bit is tested separately and appended to a text list used only in the log
                // line. For example, LAN plus configured flags yield " CONNECTION_LAN
                // CONNECTION_CONFIGURED".
                if ((flags & NativeManager.InternetConnectionState.CONNECTION_MODEM) == NativeManager.InternetConnectionState.CONNECTION_MODEM)
                {
                    connectionFlags += " CONNECTION_MODEM";
                }
                if ((flags & NativeManager.InternetConnectionState.CONNECTION_LAN) == NativeManager.InternetConnectionState.CONNECTION_LAN)
                {
                    connectionFlags += " CONNECTION_LAN";
                }
                if ((flags & NativeManager.InternetConnectionState.CONNECTION_PROXY) == NativeManager.InternetConnectionState.CONNECTION_PROXY)
                {
                    connectionFlags += " CONNECTION_PROXY";
                }
                if ((flags & NativeManager.InternetConnectionState.RAS_INSTALLED) == NativeManager.InternetConnectionState.RAS_INSTALLED)
                {
                    connectionFlags += " RAS_INSTALLED";
                }
                if ((flags & NativeManager.InternetConnectionState.CONNECTION_OFFLINE) == NativeManager.InternetConnectionState.CONNECTION_OFFLINE)
                {
                    connectionFlags += " CONNECTION_OFFLINE";
                }
                if ((flags & NativeManager.InternetConnectionState.CONNECTION_CONFIGURED) == NativeManager.InternetConnectionState.CONNECTION_CONFIGURED)
                {
                    connectionFlags += " CONNECTION_CONFIGURED";
                }
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Internet connection available ({0}) - continue VALDARIX activation",
                    connectionFlags));
            }
            else
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, "Internet connection not available - abort VALDARIX activation");
                // Without a connection the user gets a 400 by 200 information box, and the method
                // returns without closing the window or starting a thread.
                MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.ModemMessage.ActivationReminderMessageBoxNoActivationText,
                    MbmPresentation.MbmMessage.ModemMessage.ActivationReminderMessageBoxNoActivationHeader,
                    MbmMessageBoxButton.OK, MbmMessageBoxImage.Information, 400, 200);
                return;
            }

            // The reminder window is asked to close before the background work starts.
            FireModelEvent("CloseActivationReminderWindow");

            // The activation runs on a new named thread kept in mMaaaThread so Dispose can stop
            // it. The steps run in this order: OpenSession, SetActiveStatus(false), DataUpdated,
            // BeginActivation, status polling, EndActivation, TerminateSession. A non-OK result
            // before polling logs a warning and returns straight away, skipping the later calls.
            mMaaaThread = Calvalin.Mbm.MbmFramework.Thread.ExecuteOnNewThread("MaaaThread", delegate()
            {
                MaaaWrapper.MaaaResult result = maaaWrapper.OpenSession();
                if (result != MaaaWrapper.MaaaResult.MaaaResultOk)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.WARNING, "OpenSession failed - abort VALDARIX activation");
                    return;
                }

                result = maaaWrapper.SetActiveStatus(false);
                if (result != MaaaWrapper.MaaaResult.MaaaResultOk)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.WARNING, "SetActiveStatus failed - abort VALDARIX activation");
                    return;
                }

                MaaaWrapper.MaaaDeviceData data = new MaaaWrapper.MaaaDeviceData();
                int error = 0;

                // A device field that fails to read is sent as an empty string; the activation
                // does not stop.
                data.IMEI = Device.Interface.GetIMEI(ref error);
                if (error != (int)Calvalin.MBM.Errors.SUCCESS)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Failed retrieving IMEI ({0})", error));
                    data.IMEI = string.Empty;
                }

                data.MSISDN = Device.Interface.GetMSISDN(ref error);
                // An MSISDN containing "N/A" is treated like a read error and sent empty.
                if (error != (int)Calvalin.MBM.Errors.SUCCESS || data.MSISDN.Contains("N/A"))
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Failed retrieving MSISDN ({0}, {1})", error, data.MSISDN));
                    data.MSISDN = string.Empty;
                }

                // The ICCID is the value cached by the last SyncronizeComponent, so it is empty
                // unless that sync saw the SIM as Locked.
                data.ICCID = m_simICCID;

                data.HWID = Device.Interface.GetDeviceType(ref error);
                if (error != (int)Calvalin.MBM.Errors.SUCCESS)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Failed retrieving HWID ({0})", error));
                    data.HWID = string.Empty;
                }

                // The device is reported as not yet activated.
                data.bActivated = false;

                result = maaaWrapper.DataUpdated(data);
                if (result != MaaaWrapper.MaaaResult.MaaaResultOk)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.WARNING, "DataUpdated failed - abort VALDARIX activation");
                    return;
                }

                result = maaaWrapper.BeginActivation();
                if (result != MaaaWrapper.MaaaResult.MaaaResultOk)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.WARNING, "BeginActivation failed - abort VALDARIX activation");
                    return;
                }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, "Activation proceduce started - monitor status");

                // Starting at InactiveSim makes the loop run at least once.
                MaaaWrapper.MaaaStatus status = MaaaWrapper.MaaaStatus.InactiveSim;
                // Polls once a second while the result stays OK and the status is InactiveSim or
                // InactiveSimWebsite. Any other status, or a failed GetStatus, ends the loop; with
                // neither, the thread keeps waiting until Dispose aborts it.
                while (result == MaaaWrapper.MaaaResult.MaaaResultOk &&
                    (status == MaaaWrapper.MaaaStatus.InactiveSim ||
                    status == MaaaWrapper.MaaaStatus.InactiveSimWebsite))
                {
                    Thread.Sleep(1000);
                    result = maaaWrapper.GetStatus(ref status);
                }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Status monitor completed (res {0}, status {1}) - finish VALDARIX activation", result, status));

                // Both closing calls run whatever the loop ended with; their results are assigned
                // but not checked.
                result = maaaWrapper.EndActivation();
                result = maaaWrapper.TerminateSession();

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, "VALDARIX activation completed");

            });
        }

        #region event handlers

        private void OnModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("OldValue: {0} NewValue: {1}", e.OldValue, e.NewValue));
            // Re-syncs only when Device reports a change from a locked to an unlocked module
            // state.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        private void OnSIMLockStatusEvent(object sender, SIMLockStatusEventArgs e)
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Lock: {0}", e.Lock));
            // Only the Unlocked lock status triggers a sync; other values are just logged.
            if (e.Lock == LockType.Unlocked)
            {
                SyncronizeComponent();
            }
        }

        private void OnSignalStrengthChangedEvent(object sender, SignalStrengthEventArgs e)
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Bars: {0}", e.Bars));
            // The event values replace the cached ones, then SyncronizeComponent reads the bars
            // again through GetRssiBar. A zero-bar event updates the cache without a sync.
            m_signalStrength = e.Bars;
            m_signalStrengthError = e.ErrorCode;
            if (e.Bars > 0)
            {
                SyncronizeComponent();
            }
        }

        private void OnNetworkStatusChangedEvent(object sender, NetworkStatusEventArgs e)
        {
            // The active-SIM flag is updated under the lock so it does not interleave with a
            // running SyncronizeComponent. The lock is released before the sync below, which takes
            // it again.
            lock (m_displayLock)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE,
                    String.Format("Registration: {0} NetworkPLMN: {1} SignalStrength: {2}",
                    e.Registration, e.NetworkCode, m_signalStrength));
                if (!m_alreadyDisplayedActiveSIM)
                {
                    if ((e.Registration == RegistrationType.RegisteredHomeNetwork) ||
                        (e.Registration == RegistrationType.RegisteredRoaming))
                    {
                        m_alreadyDisplayedActiveSIM = true;
                        Calvalin.Mbm.DataAccess.DataSourceFactory.ReminderData.SetAlreadyDisplayedActiveSIM();
                    }
                }
            }
            // Only NotRegistered or Roaming triggers a full sync, the two states IsInactiveSIM
            // looks for. The event's own registration and network code are not cached here; the
            // sync reads network status again.
            if ((e.Registration == RegistrationType.NotRegistered) ||
                (e.Registration == RegistrationType.Roaming))
            {
                SyncronizeComponent();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true, and fires "OpenActivationReminderWindow", only when every rule for the
        /// current SIM lock state passes; any other lock state returns false. Called only from
        /// SyncronizeComponent, under m_displayLock.
        /// </summary>
        private bool TryDisplayReminder()
        {
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, 
                String.Format(
                "simICCID: {0} lastICCID: {1} Session: {2} Remind: {3} Time: {4} ActiveSIM: {5} SimStatus: {6}",
                m_simICCID, m_lastICCIDDisplayed, m_alreadyDisplayedThisSession, m_remindIn7Days, m_lastTimeDisplayed,
                m_alreadyDisplayedActiveSIM, Device.SimLockState));

            if (Device.SimLockState == LockType.Locked)
            {
                // With no ICCID there is nothing to key the reminder on, so nothing is shown.
                if ((m_simICCID == null) || (m_simICCID == ""))
                {
                    return false;
                }
                // The session and seven-day rules apply only when this is the SIM already reminded
                // about; a different ICCID goes straight to the inactive-SIM check.
                if (m_lastICCIDDisplayed == m_simICCID)
                {
                    if (m_alreadyDisplayedThisSession)
                    {
                        return false;
                    }
                    if (m_remindIn7Days)
                    {
                        // Example: if the reminder was shown three days ago with RemindIn7Days
                        // set, lastTimeDisplayed plus seven days is still four days ahead, so it
                        // stays hidden. After eight days it is allowed again.
                        if (m_lastTimeDisplayed.AddDays(7) > DateTime.Now)
                        {
                            return false;
                        }
                    }
                }
                // In the Locked state the reminder also needs IsInactiveSIM to return true.
                if (!IsInactiveSIM())
                {
                    return false;
                }
            }
            else if (Device.SimLockState == LockType.Unlocked)
            {
                // In the Unlocked state the reminder is blocked while the module reports a SIM
                // lock, SIM error or PUK request. It is also blocked after the first active
                // registration, after one showing this session, and within the seven-day window.
                if ((Device.ModuleState == ModuleState.SimLocked) || 
                    (Device.ModuleState == ModuleState.SimError)
                    || (Device.ModuleState == ModuleState.SimPukRequired))
                {
                    return false;
                }
                if (m_alreadyDisplayedActiveSIM)
                {
                    return false;
                }
                if (m_alreadyDisplayedThisSession)
                {
                    return false;
                }
                if (m_remindIn7Days)
                {
                    if (m_lastTimeDisplayed.AddDays(7) > DateTime.Now)
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            // The session flag and ICCID are set before storing, so the stored record matches
            // memory. In the Unlocked branch m_simICCID is empty, so an empty ICCID is stored.
            m_alreadyDisplayedThisSession = true;
            m_lastICCIDDisplayed = m_simICCID;

            ActivationReminderData activationReminderData = new ActivationReminderData();
            activationReminderData.lastICCIDDisplayed = m_lastICCIDDisplayed;
            activationReminderData.remindIn7Days = m_remindIn7Days;
            // The stored time is the moment of display, which starts a new seven-day window when
            // RemindIn7Days is set.
            activationReminderData.lastTimeDisplayed = DateTime.Now;
            DataSourceFactory.ReminderData.SetActivationReminderData(activationReminderData);

            FireModelEvent("OpenActivationReminderWindow");

            return true;
        }

        /// <summary>
        /// Judges from the cached registration, bars, IMSI, MNC and network code whether the SIM
        /// looks inactive. It may first read the signal again, sleeping between attempts while the
        /// caller still holds m_displayLock.
        /// </summary>
        private bool IsInactiveSIM()
        {
            if ((m_signalStrengthError != (int)Calvalin.MBM.Errors.SUCCESS) && (m_signalStrength == 0))
            {
                //Signal strength could not be read
                for (int retries = 5, i = 0; i < retries; i++)
                {
                    m_signalStrength = Device.Interface.GetRssiBar(ref m_signalStrengthError);
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("Signal: {0} Error: {1} Number of retries left: {2}", m_signalStrength, (Calvalin.MBM.Errors)m_signalStrengthError, (retries - 1 - i)));
                    if (m_signalStrengthError == (int)Calvalin.MBM.Errors.SUCCESS)
                    {
                        break;
                    }
                    Thread.Sleep(2000);
                }
            }
            // Roaming with any signal counts as inactive without looking at the IMSI.
            if ((m_networkRegistration == RegistrationType.Roaming) && (m_signalStrength > 0))
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("IsInactive: True, Registration: {0} Signal: {1}", m_networkRegistration, m_signalStrength));
                return true; // Indicates that SIM reminder should be shown regardless 
            }
            // The IMSI must be long enough to hold the 3-digit mobile country code plus the MNC;
            // otherwise the SIM is not treated as inactive.
            if ((m_simIMSI != null) && (m_simMNC != null) && (m_simIMSI != "") && (m_simMNC != "") && (m_simIMSI.Length >= 3 + m_simMNC.Length))
            {
                // Example: IMSI "310260123456789" with MNC "260" gives operatorCode "310260"; with
                // a two-digit MNC "26" it gives "31026".
                string operatorCode = m_simIMSI.Substring(0, 3 + m_simMNC.Length);
                // Inactive means the SIM's own operator network is visible with signal while the
                // modem is NotRegistered.
                bool inactive = (operatorCode != "") && (m_signalStrength > 0) && (m_networkRegistration == RegistrationType.NotRegistered) && (m_currentNetworkPLMN == operatorCode);
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("IsInactive: {0}, Registration: {1} Signal: {2} NetworkCode: {3} SIMCode: {4}", inactive, m_networkRegistration, m_signalStrength, m_currentNetworkPLMN, operatorCode));
                return inactive;
            }
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.VERBOSE, String.Format("IsInactive: False, Registration: {0} Signal: {1}", m_networkRegistration, m_signalStrength));
            return false;
        }


        #endregion

        #region IDisposable implementation

        public override void Dispose()
        {
            // Aborts the activation thread if it is still running, for example inside the status
            // polling loop.
            if (mMaaaThread != null && mMaaaThread.IsAlive == true)
                mMaaaThread.Abort();
        }

        #endregion

        #region Command

        /// <summary>
        /// Commands are always executable for this component.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        protected override void HandleCommandExecute(string message)
        {
            // Only the continue-activation command is handled; other strings are ignored.
            switch (message)
            {
                case "ContinueIXNOTIAActivation":
                    this.ContinueIXNOTIAActivation();
                    break;
            }
        }

        #endregion

    }

}
