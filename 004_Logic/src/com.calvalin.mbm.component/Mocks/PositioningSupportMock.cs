using System;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock clsss of PositioningSupport
    /// </summary>
    internal class PositioningSupportMock : ModelComponentBase, IPositioningSupport
    {
        /// <summary>
        /// All capability flags start false, and GpsSupport starts at its default, until something
        /// sets them. Each setter notifies on every assignment.
        /// </summary>
        private GpsSupport mGpsSupport;
        public GpsSupport GpsSupport
        {
            get { return mGpsSupport; }
            set
            {
                mGpsSupport = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GpsSupport));
            }
        }

        private bool mIsAutoSensingSupported;
        public bool IsAutoSensingSupported
        {
            get { return mIsAutoSensingSupported; }
            set
            {
                mIsAutoSensingSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoSensingSupported));
            }
        }

        private bool mIsGpsSupported;
        public bool IsGpsSupported
        {
            get { return mIsGpsSupported; }
            set
            {
                mIsGpsSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsGpsSupported));
            }
        }

        private bool mIsLtoSupported;
        public bool IsLtoSupported
        {
            get { return mIsLtoSupported; }
            set
            {
                mIsLtoSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsLtoSupported));
            }
        }

        private bool mIsPgpsSupported;
        public bool IsPgpsSupported
        {
            get { return mIsPgpsSupported; }
            set
            {
                mIsPgpsSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsPgpsSupported));
            }
        }

        private bool mIsSingleShotSupported;
        public bool IsSingleShotSupported
        {
            get { return mIsSingleShotSupported; }
            set
            {
                mIsSingleShotSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsSingleShotSupported));
            }
        }

        private bool mIsSuplSupported;
        public bool IsSuplSupported
        {
            get { return mIsSuplSupported; }
            set
            {
                mIsSuplSupported = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsSuplSupported));
            }
        }

        private bool hasSynchronizedWithWmCore = false;
        /// <summary>
        /// Determines whether GPS properties has been updated with wmCore.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has synchronized with wm core]; otherwise, <c>false</c>.
        /// </value>
        public bool HasSynchronizedWithWmCore { get { return hasSynchronizedWithWmCore; } }


        /// <summary>
        /// Event raised after GpsSettings has been synchronized with wmCore.
        /// </summary>
        public event EventHandler SynchronizedWithWmCore;

        private IPositioningUserState UserState
        {
            // Resolved through the factory on every access; no reference is kept.
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        /// <summary>
        /// Asisted gps is not supported - set positioningsettings to top, as this page will be visible
        /// Also makes ordinary gps selected
        /// </summary>
        /// <value>True</value>
        public bool IsSupportingAssistedGps
        {
            // Reading this property has a side effect: it sets the user state's
            // SelectedSettingsTab back to 0. Any binding that reads it therefore moves the
            // settings tab to the first one each time.
            get
            {
                UserState.SelectedSettingsTab = 0;

                return true;
            }
            // The setter ignores its value, and the getter always returns true.
            set
            { }
        }

        /// <summary>
        /// Gets a value indicating whether [mob property can execute].
        /// </summary>
        /// <value><c>true</c> if [mob property can execute]; otherwise, <c>false</c>.</value>
        protected override bool mCanExecute
        {
            // Commands are always enabled, and HandleCommandExecute ignores them.
            get { return true; }
        }

        /// <summary>
        /// Handles the command execute.
        /// </summary>
        /// <param name="message">The message.</param>
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent()
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
