using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Positioning.Style;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Calvalin.Mbm.MbmSystem;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// Single-instance model for the positioning utility. Every component property asks
    /// ModelComponentFactory on each access, and messages, customization and style are read from
    /// MbmPresentation each time.
    /// </summary>
    internal class PositioningModel : ModelBase, IPositioningModel
    {
        /// <summary>
        /// Keeps the named mutex from CheckIfTheApplicationShouldStart reachable until PostRun
        /// frees the handle.
        /// </summary>
        private GCHandle handle;
        #region fields
        private static PositioningModel mInstance;
        #endregion

        #region Public Properties

        public GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }


        /// <summary>
        /// Gets the customization of the Positioning service
        /// </summary>
        public GPSCustomization Customization
        {
            get { return MbmPresentation.Customization.Positioning; }
        }

        /// <summary>
        /// Gets the style of the Positioning Service
        /// </summary>
        public PositioningStyle Style
        {
            get { return MbmPresentation.MbmStyle.PositioningStyle; }
        }

        /// <summary>
        /// Gets the system information
        /// </summary>
        public ISystemComponent MbmSystem
        {
            get { return ModelComponentFactory.GetInstance<ISystemComponent>(); }
        }

        /// <summary>
        /// Gets the device
        /// </summary>
        public IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// Gets the NMEA Parser
        /// </summary>
        public INMEAReader NMEAReader
        {
            get { return ModelComponentFactory.GetInstance<INMEAReader>(); }
        }

        /// <summary>
        /// Gets the Positioning Control
        /// </summary>
        public IPositioningControl Control
        {
            get { return ModelComponentFactory.GetInstance<IPositioningControl>(); }
        }

        /// <summary>
        /// Gets the Positioning Support
        /// </summary>
        public IPositioningSupport Support
        {
            get { return ModelComponentFactory.GetInstance<IPositioningSupport>(); }
        }

        public IPositioningUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        public IGpsConfigObject Configuration
        {
            get { return ModelComponentFactory.GetInstance<IGpsConfigObject>(); }
        }

        public IDeviceCertification CertificatEventHandler
        {
            get { return ModelComponentFactory.GetInstance<IDeviceCertification>(); }
        }

        public ISuplEventHandler NotificationEventHandler
        {
            get { return ModelComponentFactory.GetInstance<ISuplEventHandler>(); }
        }

        /// <summary>
        /// Created on first access. The constructor already touches the certification and SUPL
        /// handlers, so the first access also resolves those two components.
        /// </summary>
        public static PositioningModel Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PositioningModel();
                }
                return mInstance;
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the PositioningModel class.
        /// </summary>
        private PositioningModel()
        {
            // Window titles come from the message text at construction, before
            // InitializeBackground runs.
            CertificatEventHandler.WindowTitle = this.Message.SuplServerNotCertifiedTitle;
            NotificationEventHandler.WindowTitle = this.Message.SuplEvent;
        }

        /// <summary>
        /// Every component is initialized before InitEvents subscribes to their ModelEvent.
        /// </summary>
        public override void InitializeBackground()
        {
            Device.InitializeComponent();
            Support.InitializeComponent();
            Configuration.InitializeComponent();
            Control.InitializeComponent();
            NMEAReader.InitializeComponent();
            CertificatEventHandler.InitializeComponent();
            NotificationEventHandler.InitializeComponent();
            UserState.InitializeComponent();
            MbmSystem.InitializeComponent();
            InitEvents();
        }

        /// <summary>
        /// Init events
        /// </summary>
        private void InitEvents()
        {
            // The first four forwards re-raise only the message text. The MbmSystem forward passes
            // its original sender and arguments on.
            this.CertificatEventHandler.ModelEvent += delegate(object sender, ModelEventArgs e)
            {
                base.FireModelEvent(e.Message);
            };
            this.NotificationEventHandler.ModelEvent += delegate(object sender, ModelEventArgs e)
            {
                base.FireModelEvent(e.Message);
            };
            this.UserState.ModelEvent += delegate(object sender, ModelEventArgs e)
            {
                base.FireModelEvent(e.Message);
            };
            this.Configuration.ModelEvent += delegate(object sender, ModelEventArgs e)
            {
                base.FireModelEvent(e.Message);
            };
            this.MbmSystem.ModelEvent += delegate(object o, ModelEventArgs e)
            {
                base.FireModelEvent(o, e);
            };
        }

        /// <summary>
        /// Dispose all resources held py this class
        /// </summary>
        public override void Dispose()
        {
            // Each cast requires the component to implement IDisposable. Otherwise an
            // InvalidCastException is thrown and the components after it are not disposed.
            Calvalin.Mbm.MbmPresentation.Dispose();
            ((IDisposable)this.Device).Dispose();
            ((IDisposable)this.Support).Dispose();
            ((IDisposable)this.Configuration).Dispose();
            ((IDisposable)this.Control).Dispose();
            ((IDisposable)this.NMEAReader).Dispose();
            ((IDisposable)this.CertificatEventHandler).Dispose();
            ((IDisposable)this.NotificationEventHandler).Dispose();
            ((IDisposable)this.UserState).Dispose();
        }
        #endregion

        /// <summary>    
        /// Checks if this process are the only instance of this process running and
        /// creates local representation of the MBMPresentation.
        /// </summary>
        /// <returns>True if no other instance of this process is running. 
        /// False otherwise</returns>
        public override bool CheckIfTheApplicationShouldStart()
        {
            // createdNew is false when another process already created the mutex named
            // GPSUtilityMutex. That is the case treated as already running.
            bool createdNew = true;
            bool initiallyOwned = true;
            // Start a mutex used to check that only one instance are running
            // of this application
            Mutex gpsUtilityMutex = new Mutex(initiallyOwned, "GPSUtilityMutex", out createdNew);
            // Don't allow gc to collect Mutex since it is using
            // unmanaged code to compile
            this.handle = GCHandle.Alloc(gpsUtilityMutex);
            // If GPSUtility already running, exit
            if (!createdNew || !initiallyOwned)
            {
                // Only the first process named GPSUtility is brought forward. Any failure in the
                // lookup or the native calls is swallowed.
                MbmFramework.Debug.Log(Severity.DEBUG, "GPSUtility Already Started");
                try
                {
                    // Fetch the running process
                    System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("GPSUtility");
                    // Test if found
                    if (processes.Length > 0)
                    {
                        // Give the process a handle to the window
                        IntPtr handle = processes[0].MainWindowHandle;
                        // Bring the window back to front
                        MbmFramework.Native.ShowWindow(handle, Native.NativeManager.SW_SHOWNORMAL);
                        // Give the process the focus over all other windows
                        MbmFramework.Native.SetForegroundWindow(handle);
                    }
                }
                catch
                {
                }
                // Start is refused whether or not the running window could be shown.
                return false;
            }

            return true;
        }

        public override void PostRun()
        {
            // Requires CheckIfTheApplicationShouldStart to have run first. GCHandle.Free on a
            // handle that was never allocated throws InvalidOperationException.
            this.handle.Free();
        }
    }
}
