/*
 * Stands in for the SIM PIN enable/disable component by holding plain values. Each property keeps
 * its value in a field and reports every assignment through FirePropertyChanged, even when the
 * value is unchanged. Nothing links the properties: for example, SimLockHasChangedAndValidInput is
 * not derived from SimLockHasChanged or from the PIN text, and it changes only when assigned.
 * RejectChanges and the command and lifecycle overrides do nothing, and mCanExecute is always
 * true.
 */
namespace Calvalin.Mbm.ModelComponent.Mock {
    internal class EnablePinComponentMock : 
        ModelComponentBase,
        IEnablePinComponent {
        #region IEnablePinComponent Members

        /// <summary>
        /// Holds whatever PIN text is assigned, with no length or digit check; starts null.
        /// </summary>
        private string mEnableDisablePinCode;
        public string EnableDisablePinCode {
            get {
                return this.mEnableDisablePinCode;
            }
            set {
                this.mEnableDisablePinCode = value;
                this.FirePropertyChanged("EnableDisablePinCode");
            }
        }

        private string mErrorText;
        public string ErrorText {
            get {
                return this.mErrorText;
            }
            set {
                this.mErrorText = value;
                this.FirePropertyChanged("ErrorText");
            }
        }

        private bool mGuiSimLockEnabled;
        public bool GuiSimLockEnabled {
            get {
                return this.mGuiSimLockEnabled;
            }
            set {
                this.mGuiSimLockEnabled = value;
                this.FirePropertyChanged("GuiSimLockEnabled");
            }
        }

        private bool mSimLockEnabled;
        public bool SimLockEnabled {
            get {
                return this.mSimLockEnabled;
            }
            set {
                this.mSimLockEnabled = value;
                this.FirePropertyChanged("SimLockEnabled");
            }
        }

        private bool mSimLockHasChanged;
        public bool SimLockHasChanged {
            get {
                return this.mSimLockHasChanged;
            }
            set {
                this.mSimLockHasChanged = value;
                this.FirePropertyChanged("SimLockHasChanged");
            }
        }

        private bool mSimLockHasChangedAndValidInput;
        public bool SimLockHasChangedAndValidInput {
            get {
                return this.mSimLockHasChangedAndValidInput;
            }
            set {
                this.mSimLockHasChangedAndValidInput = value;
                this.FirePropertyChanged("SimLockHasChangedAndValidInput");
            }
        }

        /// <summary>
        /// Empty: earlier assignments are kept, so rejecting leaves the PIN text and all the
        /// SimLock flags as they were.
        /// </summary>
        public void RejectChanges() {

        }

        #endregion

        #region IModelComponent Members

        /// <summary>
        /// Always true; commands pass this check and then reach an empty HandleCommandExecute.
        /// </summary>
        protected override bool mCanExecute {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message) {
        }

        public override void InitializeComponent() {
        }

        public override void Dispose() {
        }

        #endregion
    }
}
