/*
 * Tracks whether the SIM network lock is active in the modem and lets the user switch it on or off
 * with a PIN. Two flags are kept: m_simLockEnabled mirrors the device, and m_guiSimLockEnabled
 * holds the user's pending choice. Their difference drives SimLockHasChanged and, together with a
 * valid PIN, SimLockHasChangedAndValidInput. The device state is read at initialization, on
 * module-state updates while the system is communicating, and from facility-lock callbacks. The
 * "EnableDisablePinCode" command sends the toggle with the entered PIN and then clears the PIN.
 */
using System;
using System.Threading;
using System.Windows;
using Calvalin.MBM;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Threading;

namespace Calvalin.Mbm.ModelComponent {
    internal class EnablePinComponent : ModelComponentBase, IEnablePinComponent {
        private string mEnableDisablePinCode = "";
        private string m_changeLockErrorText;
        private Boolean m_simLockEnabled = false;
        private Boolean m_guiSimLockEnabled = false;
        /// <summary>
        /// Single shared instance, created lazily by Instance.
        /// </summary>
        private static EnablePinComponent mInstance;

        #region Private Properties

        private IDeviceComponent Device {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private ISimComponent Sim {
            get { return ModelComponentFactory.GetInstance<ISimComponent>(); }
        }

        private IWMCustomization Customization {
            get { return MbmPresentation.Customization.Modem; }
        }

        private WMMessage Message {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        #endregion

        #region IEnablePinComponent Implementation

        public String EnableDisablePinCode {
            get { return mEnableDisablePinCode; }
            // The setter clears the SIM component's error text. It also notifies
            // SimLockHasChangedAndValidInput, because that result depends on the PIN.
            set {
                mEnableDisablePinCode = value;
                Sim.ErrorText = string.Empty;
                FirePropertyChanged("EnableDisablePinCode");
                FirePropertyChanged("SimLockHasChangedAndValidInput");
            }
        }

        public String ErrorText {
            get { return m_changeLockErrorText; }
            set {
                // Raises the notification only when the text actually differs.
                if (value != m_changeLockErrorText) {
                    m_changeLockErrorText = value;
                    FirePropertyChanged("ErrorText");
                }
            }
        }

        public Boolean SimLockEnabled {
            get { return m_simLockEnabled; }
            set {
                // Setting the device state also resets the GUI choice to match. Any pending user
                // edit is discarded, and the GuiSimLockEnabled setter clears the PIN too.
                m_simLockEnabled = value;
                GuiSimLockEnabled = value;
                FirePropertyChanged("SimLockEnabled");
            }
        }

        public Boolean GuiSimLockEnabled {
            get { return m_guiSimLockEnabled; }
            set {
                m_guiSimLockEnabled = value;
                // Clear PIN code entered before
                EnableDisablePinCode = string.Empty;

                FirePropertyChanged("GuiSimLockEnabled");
                // SimLockHasChanged is computed from both flags, so it is notified here; the
                // SimLockEnabled setter relies on this.
                FirePropertyChanged("SimLockHasChanged");
            }
        }

        public Boolean SimLockHasChanged {
            get {
                // Example: device false and GUI true gives true, meaning a change is pending.
                return m_guiSimLockEnabled != m_simLockEnabled;
            }
            // Assignments are ignored; the value is always computed.
            set { }
        }

        public Boolean SimLockHasChangedAndValidInput {
            get {
                // Needs a pending change and a PIN that Sim.ValidateUnlockCode accepts for
                // NETWLOCK. Because of short-circuiting, validation is skipped when nothing has
                // changed.
                return (m_guiSimLockEnabled != m_simLockEnabled && Sim.ValidateUnlockCode(EnableDisablePinCode, LockType.NETWLOCK));
            }
            set { }
        }

        public static EnablePinComponent Instance {
            get {
                // Lazy creation with no locking.
                if (mInstance == null) {
                    mInstance = new EnablePinComponent();
                }
                return mInstance;
            }
        }

        #endregion

        #region Constructor & Initialization

        private EnablePinComponent() {
            // intentionally left empty
        }

        /// <summary>
        /// Reads the lock state immediately only when the module state is above UnlockedRestricted.
        /// Events are registered in every case so that later changes keep the state in sync.
        /// </summary>
        public override void InitializeComponent() {
            if (Device.ModuleState > Enums.ModuleState.UnlockedRestricted) {
                SyncronizeComponent();
            }

            InitEvents();
        }

        private void InitEvents() {
            Message.LanguageChanged += OnLanguageChanged;
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
            Device.Interface.RegisterCallback(EventType.FACILITY_LOCK, new FacilityLockEventhandler(OnFacilityLockEvent));
        }

        #endregion

        #region Event Handlers

        private void SyncronizeComponent() {
            Int32 attemptsLeft;
            // attemptsLeft is discarded. Only Activated counts as enabled; every other state is
            // treated as disabled.
            SimlockFacilityState networkLocked = Device.Interface.GetSIMLock(SimUnlockType.NW, out attemptsLeft);
            SimLockEnabled = (networkLocked == SimlockFacilityState.Activated);
        }

        private void OnDeviceModuleStateUpdated(Object sender, ModuleStateUpdatedEventArgs e) {
            if (Device.IsSystemCommunicating)
            {
                // Resynchronizes on the main thread, and only while the device is communicating.
                MbmFramework.Thread.ExecuteOnMainThread(delegate
                {
                    SyncronizeComponent();
                });
            }
        }

        private void OnLanguageChanged() {
            // nothing to do here
        }

        internal void OnFacilityLockEvent(object sender, FacilityLockEventArgs e) {
            // Only successful events (ErrorCode 0) update the state; failed events leave it
            // unchanged.
            if (e.ErrorCode == 0) {
                SimLockEnabled = e.SIMLockEnabled;
            }
        }

        #endregion

        #region Public Methods

        public override void Dispose() {
            // nothing to do here
        }

        public void RejectChanges() {
            // Reverts the GUI choice to the device state; the GuiSimLockEnabled setter also clears
            // the PIN.
            GuiSimLockEnabled = SimLockEnabled;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true when the modem accepts the change. An empty PIN sets ErrorText and returns
        /// false without calling the device.
        /// </summary>
        private bool ToggelSimLockEnable(string pin) {
            if (pin.Equals("")) {
                ErrorText = Message.SimPinLoginText;
                return false;
            }

            // ACT_LOCK notifications are paused for the duration of the SetSIMLock call and
            // resumed afterwards.
            Device.Interface.StopNotify(EventType.ACT_LOCK);
            // Requests the opposite of the current device state, so if the lock is on, this asks
            // to disable it.
            Int32 returnValue = Device.Interface.SetSIMLock(SimUnlockType.NW, !m_simLockEnabled, pin);
            Device.Interface.StartNotify(EventType.ACT_LOCK);

            // m_simLockEnabled is not changed here. It changes only through SimLockEnabled, which
            // the facility-lock callback or a resynchronization sets.
            if (returnValue == 0) {
                ErrorText = string.Empty;
                return true;
            }
            // Any other non-zero code except 1208 shows a warning box, but only while
            // Sim.PinAttemptsLeft is non-zero.
            if (returnValue != 1208 && Sim.PinAttemptsLeft != 0) {
                MbmPresentation.UserMessage.Show(Sim.GetErrorText(returnValue), Message.SimWrongPinCode, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning);
            }
            return false;
        }

        #endregion

        protected override Boolean mCanExecute {
            get { return true; }
        }

        /// <summary>
        /// Only "EnableDisablePinCode" is handled; other messages are ignored.
        /// </summary>
        protected override void HandleCommandExecute(String message) {
            switch (message) {
                case "EnableDisablePinCode":
                    this.CommandEnableDisablePinCode();
                    break;
            }
        }

        private void CommandEnableDisablePinCode() {
            // The result is ignored, and the PIN is cleared whether or not the toggle succeeded.
            ToggelSimLockEnable(EnableDisablePinCode);
            EnableDisablePinCode = string.Empty;
        }
    }
}
