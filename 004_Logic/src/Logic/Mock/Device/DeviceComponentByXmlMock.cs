/*
 * Stands in for the modem device component, holding fixed or settable values instead of reading a
 * live device. Each settable property stores its value in a backing field and then reports the
 * change through FirePropertyChanged under its own name, even when the new value equals the old
 * one. Customization and Message read the shared presentation objects on every access. Interface
 * is always null, and the four module-state transition checks return true whatever states they
 * receive. Events fire only when a caller invokes the Fire methods, and the constructor hooks the
 * modem message language change so that bindings to ModuleState refresh.
 */
using System;

using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.ModelComponent.Mock {
    internal class DeviceComponentMock : 
        ModelComponentBase,
        IDeviceComponent {
        #region IDeviceComponent Members

        /// <summary>
        /// Not cached: each read returns whatever MbmPresentation.Customization.Modem holds at that
        /// moment.
        /// </summary>
        public IWMCustomization Customization {
            get { return MbmPresentation.Customization.Modem; }
        }

        /// <summary>
        /// Always null, so callers of this component must not dereference the device interface.
        /// </summary>
        public Calvalin.MBM.IDevice Interface {
            get { return null; }
        }

        /// <summary>
        /// Read from the shared presentation object on every access rather than stored in a field.
        /// </summary>
        public Calvalin.Mbm.Message.WMMessage Message {
            get { return Calvalin.Mbm.MbmPresentation.MbmMessage.ModemMessage; }
        }

        /// <summary>
        /// Starts null, as do the other string fields below, until a caller assigns it.
        /// </summary>
        private string mDriverPackageVersion;
        public string DriverPackageVersion {
            get {
                return this.mDriverPackageVersion;
            }
            set {
                this.mDriverPackageVersion = value;
                this.FirePropertyChanged("DriverPackageVersion");
            }
        }

        private string mFirmwareBuildDate;
        public string FirmwareBuildDate {
            get {
                return this.mFirmwareBuildDate;
            }
            set {
                this.mFirmwareBuildDate = value;
                this.FirePropertyChanged("FirmwareBuildDate");
            }
        }

        private string mFirmwareCustomization;
        public string FirmwareCustomization {
            get {
                return this.mFirmwareCustomization;
            }
            set {
                this.mFirmwareCustomization = value;
                this.FirePropertyChanged("FirmwareCustomization");
            }
        }

        private string mFirmwareVersion;
        public string FirmwareVersion {
            get {
                return this.mFirmwareVersion;
            }
            set {
                this.mFirmwareVersion = value;
                this.FirePropertyChanged("FirmwareVersion");
            }
        }

        private string mModel;
        public string Model {
            get {
                return this.mModel;
            }
            set {
                this.mModel = value;
                this.FirePropertyChanged("Model");
            }
        }

        private string mSerialNumber;
        public string SerialNumber {
            get {
                return this.mSerialNumber;
            }
            set {
                this.mSerialNumber = value;
                this.FirePropertyChanged("SerialNumber");
            }
        }

        private string mVersion;
        public string Version {
            get {
                return this.mVersion;
            }
            set {
                this.mVersion = value;
                this.FirePropertyChanged("Version");
            }
        }

        /// <summary>
        /// Starts false, and like the other flags it changes only when assigned from outside.
        /// </summary>
        private bool mIsRadioOn;
        public bool IsRadioOn {
            get {
                return this.mIsRadioOn;
            }
            set {
                this.mIsRadioOn = value;
                this.FirePropertyChanged("IsRadioOn");
            }
        }

        private bool mIsSystemCommunicating;
        public bool IsSystemCommunicating {
            get {
                return this.mIsSystemCommunicating;
            }
            set {
                this.mIsSystemCommunicating = value;
                this.FirePropertyChanged("IsSystemCommunicating");
            }
        }

        private Calvalin.Mbm.Enums.ModuleState mModuleState;
        public Calvalin.Mbm.Enums.ModuleState ModuleState {
            get {
                return this.mModuleState;
            }
            set {
                this.mModuleState = value;
                this.FirePropertyChanged("ModuleState");
            }
        }

        private Calvalin.MBM.LockType mSimLockState;
        public Calvalin.MBM.LockType SimLockState {
            get {
                return this.mSimLockState;
            }
            set {
                this.mSimLockState = value;
                this.FirePropertyChanged("SimLockState");
            }
        }

        /// <summary>
        /// Backing delegate for the explicit event accessors; it is null while nobody is
        /// subscribed.
        /// </summary>
        private EventHandler mSystemPingElapsed;
        public event EventHandler SystemPingElapsed {
            add {
                this.mSystemPingElapsed += value;
            }
            remove {
                this.mSystemPingElapsed -= value;
            }
        }

        /// <summary>
        /// Lets a caller simulate the ping timer. With no subscribers the null check skips the
        /// call, and each raise passes a new, empty EventArgs with this object as sender.
        /// </summary>
        public void FireSystemPingElapsed() {
            if (this.mSystemPingElapsed != null) {
                this.mSystemPingElapsed(this, new EventArgs());
            }
        }

        private Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler mModuleStateUpdated;
        public event Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler ModuleStateUpdated {
            add {
                this.mModuleStateUpdated += value;
            }
            remove {
                this.mModuleStateUpdated -= value;
            }
        }

        /// <summary>
        /// Raises ModuleStateUpdated with CS_BUSY as both the new and the old state, whatever the
        /// ModuleState property currently holds. Nothing happens when no handler is attached.
        /// </summary>
        public void FireModuleStateUpdated() {
            if (mModuleStateUpdated != null) {
                mModuleStateUpdated(this, new Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs(ModuleState.CS_BUSY, ModuleState.CS_BUSY));
            }
        }

        #endregion

        #region IModelComponent Members

        public override void Dispose() {
        }

        /// <summary>
        /// Always true, so commands routed through the base class are treated as executable and
        /// then reach an empty HandleCommandExecute.
        /// </summary>
        protected override bool mCanExecute {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {
        }

        public override void InitializeComponent() {
        }

        #endregion

        #region IDeviceComponent Members


        /// <summary>
        /// All four transition checks ignore both arguments and return true, so any code that
        /// branches on them always takes the transition path.
        /// </summary>
        public bool IsModuleStateFromLockedToUnlocked(ModuleState NewState, ModuleState OldState) {
            return true;
        }

        public bool IsModuleStateFromNoServiceToService(ModuleState NewState, ModuleState OldState) {
            return true;
        }

        public bool IsModuleStateFromCommunicatingToNoContact(ModuleState NewState, ModuleState OldState) {
            return true;
        }

        public bool IsModuleStateFromNotCommunicatingToCommunicating(ModuleState NewState, ModuleState OldState) {
            return true;
        }

        #endregion

        /// <summary>
        /// Subscribes to language changes of the shared modem message object so that the
        /// ModuleState binding can be refreshed.
        /// </summary>
        public DeviceComponentMock() {
            MbmPresentation.MbmMessage.ModemMessage.LanguageChanged +=
                    new Message.LanguageChangedEventHandler(ModemMessage_LanguageChanged);
        }

        /// <summary>
        /// Reports ModuleState as changed after a language switch, so anything bound to it reads it
        /// again. The name passed is obtained from the lambda through GetName rather than from a
        /// string literal.
        /// </summary>
        private void ModemMessage_LanguageChanged() {
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => this.ModuleState));
        }

        #region IDeviceComponent Members


        /// <summary>
        /// Empty: there is no device interface to set up, which matches Interface returning null.
        /// </summary>
        public void InitializeInterface() {
        }

        #endregion
    }
}
