using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Updater.Style;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Modem;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// The updater model.
    /// </summary>
    internal class MUpdaterModel : ModelBase
    {
        #region Enums

        /// <summary>
        /// The events handled by the model.
        /// </summary>
        internal enum ModelEvents
        {
            /// <summary>
            /// The event fired when the notify icon should be shown.
            /// </summary>
            ShowNotifyIcon,

            /// <summary>
            /// The event fired when the notify icon should be hidden.
            /// </summary>
            HideNotifyIcon,

            /// <summary>
            /// The event fired when the icon dialog window should be shown.
            /// </summary>
            ShowDialogWindow,

            /// <summary>
            /// The event fired when the icon dialog window should be hidden.
            /// </summary>
            HideDialogWindow,

            /// <summary>
            /// The event fired when the popup should be shown.
            /// </summary>
            ShowPopup,

            /// <summary>
            /// The event fired when the popup should be hidden.
            /// </summary>
            HidePopup,

            /// <summary>
            /// The event firec when the upgrade is finished, thereby shutting down the updater.
            /// </summary>
            ExitApplication
        }
        
        #endregion

        #region Member Variables

        /// <summary>
        /// The single instance of the model.
        /// </summary>
        private static MUpdaterModel mInstance = null;

        /// <summary>
        /// Have the device been initialized or not.
        /// </summary>
        private bool mIsDeviceInitialized = false;

        /// <summary>
        /// Keeps the application mutex alive.
        /// </summary>
        private GCHandle handle;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the component that wraps the Device functionality.
        /// </summary>
        public IDeviceComponent Device
        {
            // Resolved through the component factory on every access rather than cached here.
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        /// <summary>
        /// Returns the shared UpgradeComponent instance, so handlers attached in
        /// InitializeBackground stay on the one component that raises upgrade events.
        /// </summary>
        public UpgradeComponent Upgrade
        {
            get { return Calvalin.Mbm.ModelComponent.UpgradeComponent.Instance; }
        }

        /// <summary>
        /// Gets the updater style.
        /// </summary>
        public UpdaterStyle Style { get { return MbmPresentation.MbmStyle.UpdaterStyle; } }

        /// <summary>
        /// Gets the updater messages.
        /// </summary>
        public UpdaterMessage Message { get { return MbmPresentation.MbmMessage.UpdaterMessage; } }

        /// <summary>
        /// Get the customization object.
        /// </summary>
        public IWMCustomization Customization { get { return MbmPresentation.Customization.Modem; } }

        /// <summary>
        /// The single instance of the model.
        /// <para>Creates the model on first use.</para>
        /// </summary>
        public static MUpdaterModel Instance
        {
            get { 
                if (mInstance == null)
                { mInstance = new MUpdaterModel(); }

                return mInstance;
            }
        }

        #endregion
        #region Member Methods

        /// <summary>
        /// Creates the model.
        /// </summary>
        private MUpdaterModel()
        {            
        }

        #endregion

        #region Protected Member Methods

        /// <summary>
        /// Called after the model has run; nothing to do.
        /// </summary>
        public override void PostRun()
        {
        }
        #endregion

        #region Public Member Methods

        /// <summary>
        /// Setup the device
        /// </summary>
        public void SetupTheApplication()
        {
            // The flag makes device initialization run at most once, whichever of
            // SetupTheApplication, CheckIfTheApplicationShouldStart or InitializeBackground runs
            // first.
            if (!mIsDeviceInitialized)
            {
                Device.InitializeComponent();
                mIsDeviceInitialized = true;
            }
        }

        /// <summary>
        /// Checks if the application should be started (visible or not).
        /// </summary>
        /// <returns>True if the application should start, else false.</returns>
        public override bool CheckIfTheApplicationShouldStart()
        {
            bool mutexExists = true;
            bool created;
            // Asks for initial ownership of the named mutex; created is false when a mutex with
            // this name already exists, as when another updater process is running.
            Mutex m = new Mutex(mutexExists, "MupdaterMutex", out created);
            //keep a handle to the mutex to avoid it being garbage collected
            handle = GCHandle.Alloc(m);
            // The handle is kept even when false is returned; a second instance returns here
            // before touching the device.
            if (!created| !mutexExists) //if created is false, the mutex already existed
                return false;

            // The device must be initialized before Device.Interface is queried below.
            if (!mIsDeviceInitialized)
            {
                Device.InitializeComponent();
                mIsDeviceInitialized = true;
            }

            // GetUpgradeInfo writes a status code into result; any nonzero value stops startup.
            int result = 0;
            Calvalin.MBM.UpgradeInfo info = Device.Interface.ModuleUpgrade.GetUpgradeInfo(ref result);

            // These are the same two types that make UpgradeComponent fire ExitApplication when
            // they arrive later as notifications.
            if (info.Type == MBM.ModuleUpgradeType.Inconsistent || info.Type == MBM.ModuleUpgradeType.Reset || result != 0)
                return false;


            return true;
        }

        /// <summary>
        /// Initializes the model background process.
        /// </summary>
        public override void InitializeBackground()
        {
            if (!mIsDeviceInitialized)
            {
                Device.InitializeComponent();
                mIsDeviceInitialized = true;
            }

            // Forwards the component's events (notify icon, popup, dialog, exit) to this model's
            // listeners. It is attached before Upgrade.InitializeComponent so events raised during
            // that call are not lost. Each call to this method adds another forwarder.
            Upgrade.ModelEvent += (o, e) =>
            {
                base.FireModelEvent(o, e);
            };

            Upgrade.InitializeComponent();
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// The upgrade component is disposed before the device whose events it subscribes to.
        /// </summary>
        public override void Dispose()
        {
            Upgrade.Dispose();
            Device.Dispose();
        }

        #endregion
    }
}
