/*
 * Tracks the GPS module's status, mode, AGPS status and temperature, and turns them into flags and
 * localized strings for the UI, raising a property-changed notification for each dependant value.
 * State comes in two ways: SyncronizeComponent pulls it at start-up, when the module starts
 * communicating again and when PositioningSupport raises "GpsSupportUpdated", while
 * OnGpsStateChangedEvent applies pushed device events. Every write goes through the property
 * setters, and the GpsStatus setter starts or stops a one-shot no-fix timer. If that timer fires
 * while the module is still searching, the user chooses to keep waiting or to turn the GPS off.
 * CommandToggleGpsOnOff enables GPS using the stored mode and fix interval, or disables it, and
 * the new status then arrives through the device callback.
 */
using System;
using System.Threading;
using Calvalin.Mbm.Model;
using System.Timers;

namespace Calvalin.Mbm.ModelComponent
{
    internal class PositioningControl : ModelComponentBase, IPositioningControl
    {
        #region Properties...

        /// <summary>
        /// Created fresh for each waiting period by StartPositionFixTimer, then disposed and set to
        /// null by StopPositionFixTimer, so it is null whenever no period is running.
        /// </summary>
        private System.Timers.Timer m_noFixTimer;
        /// <summary>
        /// StopPositionFixTimer only touches m_noFixTimer while this is true, and
        /// StartPositionFixTimer will not start a second timer while it is set.
        /// </summary>
        private bool m_isFixTimerStarted = false;
        /// <summary>
        /// Seconds to wait for a fix. System.Timers.Timer takes milliseconds, so 300 becomes 300 *
        /// 1000 = 300000 ms, which is five minutes.
        /// </summary>
        private int m_noFixCountDown = 300;

        /// <summary>
        /// Set to true in CommandToggleGpsOnOff when the stored SUPL mode is replaced with
        /// standalone, and set to false on every other start.
        /// </summary>
        private bool m_isOnlySuplAndItIsNotConfiguredWorkAround;
        /// <summary>
        /// Becomes true when a tracking state arrives in OnGpsStateChangedEvent, and is cleared
        /// only when CommandToggleGpsOnOff starts the GPS.
        /// </summary>
        private bool m_hasPositionFixSaved = false;
        
        private Calvalin.MBM.GPSMode m_gpsMode;
        private Calvalin.MBM.GPSStatus m_gpsStatus;
        private Calvalin.MBM.GpsTemperatureStatus m_gpsTempStatus;
        private Calvalin.MBM.GPSAgpsStatus m_gpsAgpsStatus;

        #region Shortcuts...

        private Calvalin.Mbm.Message.GpsMessage Message
        {
            get { return Mbm.MbmPresentation.MbmMessage.PositioningMessage; }
        }

        private Calvalin.Mbm.Customization.GPSCustomization Customization
        {
            get { return Mbm.MbmPresentation.Customization.Positioning; }
        }

        /// <summary>
        /// Each shortcut asks ModelComponentFactory for the component again on every access instead
        /// of keeping a reference.
        /// </summary>
        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IPositioningSupport Support
        {
            get { return ModelComponentFactory.GetInstance<IPositioningSupport>(); }
        }

        private IGpsConfigObject Configuration
        {
            get { return ModelComponentFactory.GetInstance<IGpsConfigObject>(); }
        }

        #endregion

        #endregion

        #region Handled properties...

        public bool IsLockedAndTracking
        {
            get { return this.GpsStatus == Calvalin.MBM.GPSStatus.T_GPS_STATUS_TRACKING; }
        }

        public bool HasPositionFixSaved
        {
            get { return m_hasPositionFixSaved; }
            set
            {
                // Notifies only on a real change, so writing true again on every tracking event
                // raises no extra notification.
                if (m_hasPositionFixSaved != value)
                {
                    m_hasPositionFixSaved = value;
                    FirePropertyChanged("HasPositionFixSaved");
                }
            }
        }

        public bool IsSearching
        {
            // The ON status counts as searching as well, so IsSearching and IsStartingGps are both
            // true while the module is starting.
            get { return this.GpsStatus == Calvalin.MBM.GPSStatus.T_GPS_STATUS_SEARCHING || this.GpsStatus == MBM.GPSStatus.T_GPS_STATUS_ON; }
            // Empty setter: the value is always derived from GpsStatus, so assignments are
            // discarded.
            set { }
        }

        public bool IsStartingGps
        {
            get { return this.GpsStatus == MBM.GPSStatus.T_GPS_STATUS_ON; }
            set { }
        }

        public bool IsOff
        {
            get { return this.GpsStatus == Calvalin.MBM.GPSStatus.T_GPS_STATUS_OFF; }
            set { }
        }

        public string GpsGuiStatusString
        {
            get
            {
                string retVal = string.Empty;

                // Reads the field directly. ON and SEARCHING share the Searching text, and any
                // status without a case gives an empty string.
                switch (this.m_gpsStatus)
                {
                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_ON:
                        retVal = this.Message.Searching;
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_OFF:
                        // When the module is off, a critical temperature chooses the overheated
                        // text instead of the plain turned-off text.
                        if (this.m_gpsTempStatus == Calvalin.MBM.GpsTemperatureStatus.T_GPS_TEMP_CRITICAL)
                            retVal = this.Message.OffOverheated;
                        else
                            retVal = this.Message.GpsTurnedOff;
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_SEARCHING:
                        retVal = this.Message.Searching;
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_TRACKING:
                        retVal = this.Message.LockedAndTracking;
                        break;
                }
                return retVal;
            }
            set { }
        }

        public string GpsGuiCurrentModeString
        {
            get
            {
                string retVal = string.Empty;

                // OFF and any mode without a case give an empty string, so no mode label is shown.
                switch (this.m_gpsMode)
                {
                    case Calvalin.MBM.GPSMode.T_GPS_OFF:
                        retVal = string.Empty;
                        break;

                    case Calvalin.MBM.GPSMode.T_GPS_STANDALONE:
                        retVal = this.Message.Standalone;
                        break;

                    case Calvalin.MBM.GPSMode.T_GPS_LTO:
                        retVal = this.Message.LTO;
                        break;

                    case Calvalin.MBM.GPSMode.T_GPS_SUPL:
                        retVal = this.Message.SUPL;
                        break;

                    case Calvalin.MBM.GPSMode.T_GPS_PGPS:
                        retVal = this.Message.PGPS;
                        break;
                }

                return retVal;
            }
            set { }
        }

        public string GpsGuiPositionStatusString
        {
            get
            {
                string retVal = string.Empty;

                // Only OFF and SEARCHING produce text. TRACKING, ON and any other status leave the
                // string empty.
                switch (this.m_gpsStatus)
                {
                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_OFF:
                        retVal = this.Message.GpsTurnedOff;
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_SEARCHING:
                        retVal = this.Message.NoFix;
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_TRACKING:
                        break;
                }

                return retVal;
            }
            set { }
        }

        public string StartStopGpsButtonText
        {
            get
            {
                // Any status other than OFF counts as started, so the button shows Stop during ON,
                // SEARCHING and TRACKING.
                string retVal = this.IsGpsStarted ? this.Message.BtnStop : this.Message.BtnStart;
                return retVal;

            }
            set { }
        }

        public bool IsGpsStarted
        {
            get
            {
                bool retVal = this.GpsStatus != Calvalin.MBM.GPSStatus.T_GPS_STATUS_OFF;
                return retVal;
            }
            set{}
        }

        public Calvalin.MBM.GPSMode GpsMode
        {
            get { return m_gpsMode; }
            set
            {
                m_gpsMode = value;

                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GpsMode: {0}", this.m_gpsMode);

                // Every assignment of SUPL, even one repeating the current mode, calls
                // RejectChanges on the SUPL configuration before the notifications are raised.
                if (m_gpsMode == MBM.GPSMode.T_GPS_SUPL)
                {
                    this.Configuration.SuplConfig.RejectChanges();
                }
                // These notifications fire on every assignment, including when the mode did not
                // change.
                FirePropertyChanged("StartStopGpsButtonText");
                FirePropertyChanged("GpsGuiCurrentModeString");
                FirePropertyChanged("GpsGuiCurrentModeFallbackString");
                FirePropertyChanged("IsGpsStarted");
                FirePropertyChanged("ChoseStandaloneOrAssisted");
            }
        }

        public Calvalin.MBM.GPSStatus GpsStatus
        {
            get { return m_gpsStatus; }
            set
            {
                // The field is stored before the switch because StartPositionFixTimer reads
                // GpsStatus. For ON, the call returns without starting anything, since it requires
                // SEARCHING; the timer starts once a later SEARCHING status arrives.
                m_gpsStatus = value;
                switch (this.GpsStatus)
                {
                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_ON:
                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_SEARCHING:
                        StartPositionFixTimer();
                        break;

                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_TRACKING:
                    // Tracking and off both end the wait for a fix, so any running no-fix timer is
                    // stopped.
                    case Calvalin.MBM.GPSStatus.T_GPS_STATUS_OFF:
                        StopPositionFixTimer();
                        break;
                }

                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GpsStatus: {0}", this.m_gpsStatus);
                FirePropertyChanged("IsStartingGps");
                FirePropertyChanged("GpsGuiStatusString");
                FirePropertyChanged("IsLockedAndTracking");
                FirePropertyChanged("IsSearching");
                FirePropertyChanged("IsOff");
                FirePropertyChanged("GpsGuiPositionStatusString");
            }
        }

        public Calvalin.MBM.GpsTemperatureStatus GpsTempStatus
        {
            get { return m_gpsTempStatus; }
            set
            {
                m_gpsTempStatus = value;
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GpsTempStatus: {0}", this.m_gpsTempStatus);
                // Of the text properties, only GpsGuiStatusString depends on the temperature.
                FirePropertyChanged("GpsGuiStatusString");
            }
        }

        public Calvalin.MBM.GPSAgpsStatus GpsAgpsStatus
        {
            get { return m_gpsAgpsStatus; }
            // Raises no property-changed notification. The value is read in OnGpsStateChangedEvent
            // to decide on the failure popup.
            set
            {
                m_gpsAgpsStatus = value;
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GpsAgpsStatus: {0}", this.m_gpsAgpsStatus);
            }
        }

        #endregion

        #region Constructor...

        /// <summary>
        /// Private constructor: the only way to get an instance is the lazily created Instance
        /// property.
        /// </summary>
        private PositioningControl()
        {
        }

        private static PositioningControl mInstance;
        public static PositioningControl Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PositioningControl();
                }
                return mInstance;
            }
        }

        #endregion

        #region IModelComponet facilities...

        /// <summary>
        /// Syncs at once only if the device is already communicating. Otherwise the first sync
        /// waits for OnDeviceModuleStateUpdated. Handlers are attached after the initial sync.
        /// </summary>
        public override void InitializeComponent()
        {
            if (Device.IsSystemCommunicating)
            {
                SyncronizeComponent();
            }
            InitEvents();
        }

        #endregion

        #region Private methods

        private void InitEvents()
        {
            this.Support.ModelEvent += OnSupportModelEvent;
            this.Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            // The callback is registered before StartNotify turns on GPS state events for it.
            Device.Interface.RegisterCallback(MBM.EventType.EVENT_TYPE_GPS_STATE_CHANGED, OnGpsStateChangedEvent);
            Device.Interface.StartNotify(MBM.EventType.EVENT_TYPE_GPS_STATE_CHANGED);
        }

        private void SyncronizeComponent()
        {
            int error = 0;
            Calvalin.MBM.GpsState cachedGpsState = Device.Interface.GetGpsState(out error);
            // Assigning through the setters runs the same timer logic and notifications as a live
            // event, in the order status, mode, AGPS status, temperature.
            this.GpsStatus = cachedGpsState.gpsStatus;
            this.GpsMode = cachedGpsState.gpsMode;
            this.GpsAgpsStatus = cachedGpsState.gpsAgpsStatus;
            this.GpsTempStatus = cachedGpsState.gpsTemperature;

            // bool.Parse accepts only "True" or "False", ignoring case, and throws FormatException
            // on any other stored value.
            bool startAtStartup = bool.Parse(this.Configuration.Startup.GetStoredValue("StartGpsAtStartup"));

            if (startAtStartup)
            {
                // Toggles only when the GPS is off, so a resync after reconnecting never turns a
                // running GPS off.
                if (!this.IsGpsStarted)
                {
                    this.CommandToggleGpsOnOff();
                }
            }
        }

        public override void Dispose()
        {
        }

        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            // Resyncs only on the transition into communicating, not on every module state update.
            if (this.Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                this.SyncronizeComponent();
            }
        }

        private void OnSupportModelEvent(object sender, ModelEventArgs e)
        {
            // PositioningSupport raises this message each time its GpsSupport property is
            // assigned.
            if (e.Message.Equals("GpsSupportUpdated"))
            {
                this.SyncronizeComponent();
            }
        }

        internal void OnGpsStateChangedEvent(object sender, Calvalin.MBM.GPSStateChangedEventArgs e)
        {
            // Takes the same monitor as StartPositionFixTimer. The GpsStatus setter calls that
            // method inside this lock, and monitors are re-entrant, so the nested lock succeeds on
            // the same thread.
            lock (this)
            {
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "OnGpsStateChangedEvent received, Status = {0}, Mode = {1}, FixInterval = {2}, AgpsStatus = {3}, GpsTemperatur = {4}", e.State.gpsStatus, e.State.gpsMode, e.State.fixInterval, e.State.gpsAgpsStatus, e.State.gpsTemperature);
                GpsStatus = e.State.gpsStatus;
                GpsMode = e.State.gpsMode;
                GpsAgpsStatus = e.State.gpsAgpsStatus;
                GpsTempStatus = e.State.gpsTemperature;

                if (GpsStatus == MBM.GPSStatus.T_GPS_STATUS_TRACKING)
                {
                    // Once tracking has been seen, the flag stays set until the next start.
                    HasPositionFixSaved = true;
                }
               
                // Shows a failure box only while searching in standalone mode with an AGPS status
                // other than OFF or Unknow. A status with no case below leaves the text empty, and
                // the box is still shown with only its header.
                if (GpsStatus == MBM.GPSStatus.T_GPS_STATUS_SEARCHING && GpsMode == MBM.GPSMode.T_GPS_STANDALONE && GpsAgpsStatus != MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_OFF && GpsAgpsStatus != MBM.GPSAgpsStatus.Unknow)
                {
                    //This should handle errors after a gps session is started
                    string messageToUser = "";

                    // The SUC_FAIL statuses split into two groups: the first seven use the SUPL
                    // failure text and the last four use the internet-assisted failure text.
                    switch (GpsAgpsStatus)
                    {
                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_DENIED_BUSY:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_DENIED_MEMALLOC:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MCS_FIN_TIMEOUT:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MSD_MCS_FIN_TIMEOUT:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MSD_MCS_FIN_FAILURE:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_SI_ERROR:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MSD_STATUS_ERR:
                            messageToUser = this.Message.SUPLFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MAL_UT_APP_AUTHEN:
                            messageToUser = this.Message.InternetAssistedFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MAL_LCS_CLIENT_X:
                            messageToUser = this.Message.InternetAssistedFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MAL_MCS_POS_X:
                            messageToUser = this.Message.InternetAssistedFailureText;
                            break;

                        case MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_INTERNAL_LTO_TIMEOUT:
                            messageToUser = this.Message.InternetAssistedFailureText;
                            break;
                    }
                    
                    Mbm.MbmPresentation.UserMessage.Show(messageToUser, this.Message.AssistedModeFailureHeader, Mbm.MbmMessageBoxButton.OK, Mbm.MbmMessageBoxImage.OK);
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
        /// is set, and none is set here. This handler takes no lock.
        /// </summary>
        private void OnNoFixTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "OnNoFixTimerElapsed recived, IsFixTimerRunning = {0}, GpsStatus = {1}", this.m_isFixTimerStarted, this.GpsStatus);

            // The flag check skips an Elapsed that arrives after the timer was already stopped.
            if (m_isFixTimerStarted)
            {
                // Stopping first clears the flag, so StartPositionFixTimer can create a new timer
                // if the user chooses to keep waiting.
                StopPositionFixTimer();
                

                if (GpsStatus == MBM.GPSStatus.T_GPS_STATUS_SEARCHING)
                {
                    Mbm.MbmDialogResult result = Mbm.MbmPresentation.UserMessage.Show(this.Message.NoFixMessage, this.Message.NoFixMessageTitle, Mbm.MbmMessageBoxButton.YesNo, Mbm.MbmMessageBoxImage.YesNo, 400, 200);
                    // Yes starts another full waiting period of m_noFixCountDown seconds. No calls
                    // the toggle, which disables GPS because the status is SEARCHING and not OFF.
                    if (result == Mbm.MbmDialogResult.Yes)
                    {
                        StartPositionFixTimer();
                    }
                    else
                    {
                        CommandToggleGpsOnOff();
                    }
                }
            }
        }

        private void StartPositionFixTimer()
        {
            lock (this)
            {
                // With the customization flag off, no timer is ever created and the no-fix prompt
                // never appears.
                if (this.Customization.GPSShowNoFixTimerPopUp)
                {
                    // Requires SEARCHING. The ON status also calls this method from the GpsStatus
                    // setter, but it returns without starting a timer.
                    if (!m_isFixTimerStarted && GpsStatus == MBM.GPSStatus.T_GPS_STATUS_SEARCHING)
                    {
                        m_isFixTimerStarted = true;

                        if (m_noFixTimer != null)
                        {
                            m_noFixTimer.Dispose();                            
                        }

                        m_noFixTimer = new System.Timers.Timer(m_noFixCountDown * 1000);
                        // AutoReset false makes the timer fire only once. A repeated wait always
                        // comes from a new timer.
                        m_noFixTimer.AutoReset = false;

                        m_noFixTimer.Elapsed += OnNoFixTimerElapsed;
                        m_noFixTimer.Start();
                        Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Start PositionFixTimer");
                    }
                }
            }
        }

        private void StopPositionFixTimer()
        {
            if (m_isFixTimerStarted)
            {
                m_noFixTimer.Close();
                m_noFixTimer.Stop();
                m_noFixTimer.Dispose();
                m_isFixTimerStarted = false;
                // Cleared so the next StartPositionFixTimer builds a fresh timer rather than
                // reusing a disposed one.
                m_noFixTimer = null;
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Stop PositionFixTimer");
            }
        }

        #endregion

        #region Command

        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        protected override void HandleCommandExecute(string message)
        {
            // Only "ToggleGpsOnOff" does anything; every other message is ignored.
            switch (message)
            {
                case "ToggleGpsOnOff":
                    this.CommandToggleGpsOnOff();
                    break;
                default:
                    break;
            }
        }

        private void CommandToggleGpsOnOff()
        {
            // The direction depends on the current status. GpsStatus is not changed here; the new
            // status comes back through OnGpsStateChangedEvent.
            if (!this.IsGpsStarted)
            {
                //Hide IgnorePosition indicator...
                this.HasPositionFixSaved = false;

                int interval = int.Parse(this.Configuration.FixInterval.GetStoredValue("GpsFixInterval"));
                // Stored values are parsed with int.Parse, which throws on non-numeric text. The
                // mode number is cast straight to GPSMode.
                MBM.GPSMode gpsMode = (MBM.GPSMode)int.Parse(this.Configuration.Mode.GetStoredValue("SelectedGpsMode"));
                //Check if SUPL is supported/configured
                if (!Support.IsLtoSupported && gpsMode == MBM.GPSMode.T_GPS_SUPL && !this.Configuration.SuplConfig.EnableSupl)
                {
                    Configuration.Mode.SelectedGpsMode = MBM.GPSMode.T_GPS_STANDALONE;
                    Configuration.Mode.ApplyChanges();
                    gpsMode = (MBM.GPSMode)int.Parse(this.Configuration.Mode.GetStoredValue("SelectedGpsMode"));
                    this.m_isOnlySuplAndItIsNotConfiguredWorkAround = true;
                    // A SUPL failure status is set locally. The next device state event overwrites
                    // it.
                    this.GpsAgpsStatus = Calvalin.MBM.GPSAgpsStatus.T_GPS_AGPS_STATUS_SUC_FAIL_MCS_FIN_TIMEOUT;
                }
                else
                {
                    this.m_isOnlySuplAndItIsNotConfiguredWorkAround = false;
                }
                
                // The returned error code is only logged. The start is not retried or reported to
                // the user.
                int err = Device.Interface.EnableGPS(gpsMode, interval);
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GPS Started, Mode = {0}, FixInterval = {1}, Error = {2}", gpsMode, interval, (MBM.Errors)err);

            }
            else
            {
                int err = Device.Interface.DisableGPS();
                // After disabling, every pending configuration edit is rejected.
                this.Configuration.RejectAllChanges();                
                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GPS Stoped, Error = {0}", (MBM.Errors)err);
            }
        }

        #endregion
    }
}
