/*
 * Gathers the GPS settings sub-components (startup, fix interval, mode and SUPL) behind one
 * singleton and builds the list of selectable fix intervals. InitializeComponent initializes each
 * sub-component, invalidates the interval cache, updates the GPS mode and then subscribes to
 * events from the mode, SUPL and support components and to device module-state changes. Intervals
 * is rebuilt lazily after each invalidation, which happens when the mode component reports
 * ApplyDone or the support component reports GpsSupportUpdated. SUPL and mode model events are
 * passed on to this component's listeners, and RejectAllChanges forwards a reject to all four
 * sub-components.
 */
using System.Collections.Generic;
using Calvalin.MBM;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Presentation;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Represents the GPS configuration. This class is a singleton and only one instances of this class can exist.
    /// </summary>
    class GpsConfigObject: ModelComponentBase, IGpsConfigObject
    {

        #region Properties
        /// <summary>
        /// Each sub-component accessor asks the factory on every access instead of holding a
        /// reference.
        /// </summary>
        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IPositioningSupport Support
        {
            get { return ModelComponentFactory.GetInstance<IPositioningSupport>(); }
        }

        public ISuplConfig SuplConfig
        {
            get { return ModelComponentFactory.GetInstance<ISuplConfig>(); }
        }

        public IPositioningStartupSettings Startup
        {
            get { return ModelComponentFactory.GetInstance<IPositioningStartupSettings>(); }
        }

        public IFixIntervallSettings FixInterval
        {
            get { return ModelComponentFactory.GetInstance<IFixIntervallSettings>(); }
        }

        public IPositioningModeSettings Mode
        {
            get { return ModelComponentFactory.GetInstance<IPositioningModeSettings>(); }
        }

        public GpsMessage Message
        {
            get { return Calvalin.Mbm.MbmPresentation.MbmMessage.PositioningMessage; }
        }

        /// <summary>
        /// Backing cache for Intervals; null means it is rebuilt on the next read.
        /// </summary>
        public Dictionary<string, int> cashedIntervals;

        /// <summary>
        /// Keys are display texts from the positioning message set and values are the interval
        /// numbers, with 0 for single shot. A rebuild parses the stored mode, so that value must be
        /// an integer string or int.Parse throws. Example: stored mode "3" without single-shot
        /// support gives five entries, 2 through 60; any other mode with support gives seven.
        /// Because Add is used, two equal message texts would throw.
        /// </summary>
        public Dictionary<string, int> Intervals
        {
            get
            {                
                if (cashedIntervals == null)
                {
                    cashedIntervals = new Dictionary<string, int>();
                    int aGpsMode = int.Parse(Mode.GetStoredValue("SelectedGpsMode"));

                    if (aGpsMode != 3)
                        cashedIntervals.Add(Message.FixInterval1, 1);
                           

                    cashedIntervals.Add(Message.FixInterval2, 2);
                    cashedIntervals.Add(Message.FixInterval10, 10);
                    cashedIntervals.Add(Message.FixInterval20, 20);
                    cashedIntervals.Add(Message.FixInterval40, 40);
                    cashedIntervals.Add(Message.FixInterval60, 60);

                    if (Support.IsSingleShotSupported)
                        cashedIntervals.Add(Message.SingleShot, 0);
                }
                return cashedIntervals;
            }
        }

        #endregion

        #region Singleton init

        private static GpsConfigObject mInstance;

        public static GpsConfigObject Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new GpsConfigObject();
                return mInstance;
            }
        }

        private GpsConfigObject()
        {
        }
        #endregion Singleton init

        #region Public methods
        /// <summary>
        /// Sub-components are initialized first, then the interval cache is invalidated and the
        /// mode refreshed. SyncronizeComponent runs here only if the device is already
        /// communicating; later transitions reach it through OnDeviceModuleStateUpdated. Events are
        /// hooked last, so nothing raised by the calls above reaches the handlers in InitEvents.
        /// </summary>
        public override void InitializeComponent()
        {
            Startup.InitializeComponent();
            FixInterval.InitializeComponent();
            Mode.InitializeComponent();
            SuplConfig.InitializeComponent();

            UpdateIntervals();
            UpdateGpsMode();
            Mode.SynchAutosensingGpsSettings();

            if (Device.IsSystemCommunicating)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }

        private void InitEvents()
        {
            // SUPL events are relayed unchanged.
            SuplConfig.ModelEvent += (sender, e) => FireModelEvent(e.Message);

            // After mode settings are applied the interval list is invalidated, since it depends
            // on the stored mode. The event is relayed afterwards, so a listener that re-reads
            // Intervals gets the rebuilt list.
            Mode.ModelEvent += (sender, e) =>
            {
                if (e.Message.Equals("ApplyDone"))
                {
                    UpdateIntervals();
                }
                FireModelEvent(e.Message);
            };

            // Support changes invalidate the list because the single-shot entry depends on
            // IsSingleShotSupported; this event is not relayed.
            Support.ModelEvent += (sender, e) =>
            {
                if (e.Message.Equals("GpsSupportUpdated"))
                {
                    UpdateIntervals();
                }
            };

            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
        }

        /// <summary>
        /// Acts only on the transition from not communicating to communicating, as decided by the
        /// device component.
        /// </summary>
        private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            if (Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        #endregion Public methods

        #region Command handling

        /// <summary>
        /// Only ShowGpsLtoLicense is recognised; other messages are ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            { 
                case "ShowGpsLtoLicense":
                    CommandShowGpsLtoLicense();
                    break; 
            }
        }
        
        #region ICommand

        protected override bool mCanExecute
        {
            get { return true; }
        }

        #endregion

        private void CommandShowGpsLtoLicense()
        {
            Mode.ShowLicenseWindow();
        }
        #endregion

        /// <summary>
        /// Reverts pending edits in the mode, fix interval, startup and SUPL components in that
        /// order; the cached Intervals are left as they are.
        /// </summary>
        public void RejectAllChanges()
        {            
            Mode.RejectChanges();
            FixInterval.RejectChanges();
            Startup.RejectChanges();
            SuplConfig.RejectChanges();            
        }

        /// <summary>
        /// Dropping the cache before notifying makes the next reader rebuild Intervals from the
        /// current mode and support state. The notified name comes from GetName over the Intervals
        /// expression.
        /// </summary>
        private void UpdateIntervals()
        {
            cashedIntervals = null;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => Intervals));
        }

        private void UpdateGpsMode()
        {
            Mode.UpdateGpsMode();
        }
    }
}
