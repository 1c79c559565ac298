/*
 * Holds the GPS capabilities the device reports (standalone, LTO, SUPL, PGPS, single-shot) and
 * exposes each one as a flag. Capabilities are read from the device at start-up when it is already
 * communicating, on a transition into communicating, and on system pings until standalone support
 * shows up. Assigning GpsSupport notifies every dependant flag and raises the model event
 * "GpsSupportUpdated", which PositioningControl and PositioningUserState use to resynchronize. The
 * first successful read also raises SynchronizedWithWmCore once. The single instance is created
 * lazily through Instance.
 */
using System;
using Calvalin.MBM;


namespace Calvalin.Mbm.ModelComponent
{
    internal class PositioningSupport : ModelComponentBase, IPositioningSupport
    {
        #region Properties...

        /// <summary>
        /// The default-constructed value is reported until the first successful read from the
        /// device.
        /// </summary>
        MBM.GpsSupport m_gpsSupport = new MBM.GpsSupport();
        /// <summary>
        /// Changes only through its setter; nothing in this class reads it from the device.
        /// </summary>
        bool m_isAutoSensingSupported = false;

        #region Shortcuts...

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IPositioningUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        #endregion

        #endregion

        #region Handled properties...

        public MBM.GpsSupport GpsSupport
        {
            get { return m_gpsSupport; }
            set
            {
                // Every assignment notifies and raises the model event, even when the new value
                // equals the old one.
                m_gpsSupport = value;

                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "GpsSupport: Standalone = {0}, LTO = {1}, SUPL = {2}", this.m_gpsSupport.standAlone, this.m_gpsSupport.lto, this.m_gpsSupport.supl);

                
                FirePropertyChanged("IsSupportingAssistedGps");
                FirePropertyChanged("GpsSupport");
                FirePropertyChanged("IsGpsSupported");
                FirePropertyChanged("IsSuplSupported");
                FirePropertyChanged("IsPgpsSupported");
                FirePropertyChanged("IsGpsFoundButUnsupported");
                FirePropertyChanged("IsLtoSupported");
                FirePropertyChanged("IsSingleShotSupported");

                this.FireModelEvent("GpsSupportUpdated");
                
            }
        }

        public bool IsSupportingAssistedGps
        {
            // This getter also moves UserState.SelectedSettingsTab to the AGPS or the Standalone
            // tab, so each read selects a tab. The GpsSupport setter notifies this property, which
            // prompts such reads.
            get
            {
                bool retVal = (this.m_gpsSupport.lto || this.m_gpsSupport.supl || this.m_gpsSupport.pgps);

                if (!retVal)
                {
                    this.UserState.SelectedSettingsTab = (int)Positioning.SettingsTabType.Standalone;
                }
                else
                {
                    this.UserState.SelectedSettingsTab = (int)Positioning.SettingsTabType.AGPS;
                }
                
                return retVal; 
            }
            set { }
        }

        public bool IsSuplSupported
        {
            get { return this.m_gpsSupport.supl; }
            set { }
        }

        public bool IsPgpsSupported
        {
            get { return this.m_gpsSupport.pgps; }
            set { }
        }

       

        public bool IsLtoSupported
        {
            get { return this.m_gpsSupport.lto; }
            set { }
        }

        public bool IsSingleShotSupported
        {
            get { return this.m_gpsSupport.singleShot; }
            set { }
        }

        public bool IsGpsSupported
        {
            get { return GpsSupport.standAlone; }
            set { }
        }

        public bool IsAutoSensingSupported
        {
            get { return m_isAutoSensingSupported; }
            set
            {
                m_isAutoSensingSupported = value;
                FirePropertyChanged("IsAutoSensingSupported");
            }
        }

        /// <summary>
        /// Set to true only in SyncGpsSupport and never reset, so SynchronizedWithWmCore fires at
        /// most once.
        /// </summary>
        private bool hasSynchronizedWithWmCore = false;
        public bool HasSynchronizedWithWmCore
        {
            get
            {
                return this.hasSynchronizedWithWmCore;
            }
        }

        public event EventHandler SynchronizedWithWmCore;

        #endregion

        #region Constructor...

        private PositioningSupport()
        {
        }

        private static PositioningSupport mInstance;
        public static PositioningSupport Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PositioningSupport();
                }
                return mInstance;
            }
        }

        #endregion

        #region IModelComponet facilities...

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
            Device.SystemPingElapsed += OnDeviceSystemPingElapsed;
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
        }

        private void SyncronizeComponent()
        {
            SyncGpsSupport();
        }

        private MBM.GpsSupport SyncGpsSupport()
        {
            int error = 0;
            MBM.GpsSupport gpsSupport = Device.Interface.GetGpsSupport(out error);
            // Applies the result only when there is no error and only on the first success. The
            // value read is returned either way, so callers can still inspect it.
            if (error == 0 && !this.hasSynchronizedWithWmCore)
            {
                this.GpsSupport = gpsSupport;

                Mbm.MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Synchronized GPS support with WmCore");
                this.hasSynchronizedWithWmCore = true;
                if (this.SynchronizedWithWmCore != null)
                {
                    this.SynchronizedWithWmCore(this, EventArgs.Empty);
                }
            }
            return gpsSupport;
        }

        public override void Dispose()
        {
        }

        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            if (this.Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                this.SyncronizeComponent();
            }
        }

        private void OnDeviceSystemPingElapsed(object sender, EventArgs e)
        {
            // Polls only while the device is communicating and standalone support has not been
            // reported yet.
            if (Device.IsSystemCommunicating)
            {
                if (!m_gpsSupport.standAlone)
                {
                    MBM.GpsSupport gpsSup = SyncGpsSupport();
                    // Covers capabilities that appear after the first sync. Example: the first
                    // read returns all flags false with no error, so it is applied and the sync
                    // flag is set. A later ping reads standalone true; SyncGpsSupport skips it,
                    // and this line applies it. When the first successful read already has a flag
                    // set, it is assigned twice and notifies twice.
                    if (gpsSup.standAlone || gpsSup.lto || gpsSup.supl || gpsSup.pgps)
                    {
                        GpsSupport = gpsSup;
                    }
                }
            }
        }

        #endregion

        #region Command
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }
        #endregion
    }
}
