/*
 * Mirrors the modem's frequency band list as model objects the user can toggle, with Apply and
 * Cancel. m_originalValues holds the last accepted enabled state per band type, and HasChanged
 * compares the current bands against it. UpdateBands reads the bands on the main thread at
 * initialization, when the module state is above UnlockedRestricted, and again on each transition
 * from locked to unlocked. A registry flag can hide the feature. Apply writes all bands at once;
 * on success the snapshot is refreshed, and on failure the bands are reverted and an error is
 * shown.
 */
using System;
using System.Collections.Generic;
using Calvalin.MBM;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Modem;

namespace Calvalin.Mbm.ModelComponent {
    internal class FrequencyBandComponent : ModelComponentBase, IFrequencyBandComponent {
        /// <summary>
        /// Keyed by band type, rebuilt by AcceptChanges, and read by HasChanged and RejectChanges.
        /// Every band in Bands needs its type present here, or the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<FrequencyBands, Boolean> m_originalValues;
        private List<Calvalin.Mbm.ModelObject.FrequencyBand> m_bands = new List<Calvalin.Mbm.ModelObject.FrequencyBand>();
        private Boolean mIsSupported = false;
        private static FrequencyBandComponent mInstance;

        #region Private Properties

        private IWMCustomization Customization {
            get { return MbmPresentation.Customization.Modem; }
        }

        private IDeviceComponent Device {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        #endregion

        #region IFrequencyBandComponent Implementation

        public Boolean IsSupported {
            get { return mIsSupported; }
            set {
                mIsSupported = value;
                FirePropertyChanged("IsSupported");
            }
        }

        /// <summary>
        /// Replacing the list does not refresh the snapshot; UpdateBands calls AcceptChanges
        /// afterwards for that.
        /// </summary>
        public List<Calvalin.Mbm.ModelObject.FrequencyBand> Bands {
            get { return m_bands; }
            set {
                m_bands = value;
                FirePropertyChanged("Bands");
            }
        }

        public bool HasChanged {
            get {
                // Returns true at the first band that differs. Example: current A on and B off
                // against snapshot A on and B on returns true at B.
                foreach (Calvalin.Mbm.ModelObject.FrequencyBand band in Bands) {
                    if (band.IsEnabled != m_originalValues[band.Type]) {
                        return true;
                    }
                }
                return false;
            }
            // Assignments are ignored.
            set {
            }
        }

        public static FrequencyBandComponent Instance {
            get {
                if (mInstance == null) {
                    mInstance = new FrequencyBandComponent();
                }
                return mInstance;
            }
        }

        #endregion

        #region Constructor & Initialization

        private FrequencyBandComponent() {
            m_originalValues = new Dictionary<FrequencyBands, Boolean>();
        }

        /// <summary>
        /// Applies the same conditional synchronization as the SIM lock component; the handler is
        /// subscribed regardless of the module state.
        /// </summary>
        public override void InitializeComponent() {
            if (Device.ModuleState > Enums.ModuleState.UnlockedRestricted) {
                SyncronizeComponent();
            }
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
        }

        #endregion

        #region Event Handlers

        private void OnDeviceModuleStateUpdated(Object sender, ModuleStateUpdatedEventArgs e) {
            // Resynchronizes only on a transition from locked to unlocked.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue)) {
                SyncronizeComponent();
            }
        }

        public void SyncronizeComponent() {
            // UpdateBands always runs on the main thread, including when SyncronizeComponent is
            // called directly.
            MbmFramework.Thread.ExecuteOnMainThread(delegate {
                UpdateBands();
            });
        }

        #endregion

        #region IModelComponent Implementation

        public override void Dispose() {
            // nothing to do here
        }

        #endregion

        #region Private Methods

        private void UpdateBands() {
            // When the registry hides band selection, IsSupported becomes false and Bands and the
            // snapshot are left as they were.
            bool hideBandSelectionMobileBroadband = MbmFramework.Registry.GetHideBandSelection();
            if (hideBandSelectionMobileBroadband)
            {
                this.IsSupported = false;
                return;
            }

            Int32 i = 0;
            // i is an out status code. IsSupported is true only when it is 0, yet the returned
            // list is converted in either case.
            List<Calvalin.MBM.FrequencyBand> bands = Device.Interface.GetFrequencyBands(out i);
            IsSupported = (i == 0);

            List<Calvalin.Mbm.ModelObject.FrequencyBand> list = new List<Calvalin.Mbm.ModelObject.FrequencyBand>();
            Calvalin.Mbm.ModelObject.FrequencyBand newBand;
            foreach (Calvalin.MBM.FrequencyBand band in bands) {
                // Each device band is copied into a new model object.
                newBand = ModelObjectFactory.Create<Calvalin.Mbm.ModelObject.FrequencyBand>();
                newBand.Type = band.type;
                newBand.IsEnabled = band.isEnabled;
                list.Add(newBand);
            }
            Bands = list;
            // The fresh read becomes the baseline, so HasChanged is false right after an update.
            AcceptChanges();
        }

        /// <summary>
        /// Exposes the base notifier publicly, so code outside this class can raise change
        /// notifications on this component.
        /// </summary>
        public new void FirePropertyChanged(string name) {
            base.FirePropertyChanged(name);
        }

        private void ApplyChanges() {
            List<Calvalin.MBM.FrequencyBand> list = new List<Calvalin.MBM.FrequencyBand>();
            Calvalin.MBM.FrequencyBand element = new Calvalin.MBM.FrequencyBand();
            foreach (Calvalin.Mbm.ModelObject.FrequencyBand band in Bands) {
                element.type = band.Type;
                element.isEnabled = band.IsEnabled;
                list.Add(element);
            }

            // The whole list is sent in one call; 0 means success.
            Int32 oapiResult = Device.Interface.SetFrequencyBands(list);
            if (oapiResult == 0) {
                AcceptChanges();
            } else {
                // The bands are reverted to the snapshot before the error message appears.
                RejectChanges();
                MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.ModemMessage.SettingsFrequencyBandErrorText, MbmPresentation.MbmMessage.ModemMessage.MessageBoxFrequencyBandErrorHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
            }
        }

        private void RejectChanges() {
            foreach (Calvalin.Mbm.ModelObject.FrequencyBand band in Bands) {
                // Restores each band's flag in place; the Bands list itself is not replaced.
                band.IsEnabled = m_originalValues[band.Type];
            }
            FirePropertyChanged("HasChanged");
        }

        private void AcceptChanges() {
            // The snapshot is cleared and rebuilt. A duplicate band type would make Add throw
            // ArgumentException.
            m_originalValues.Clear();
            foreach (Calvalin.Mbm.ModelObject.FrequencyBand band in Bands) {
                m_originalValues.Add(band.Type, band.IsEnabled);
            }
            FirePropertyChanged("HasChanged");
        }

        #endregion

        protected override Boolean mCanExecute {
            get { return true; }
        }

        /// <summary>
        /// Only "Apply" and "Cancel" are handled; other messages are ignored.
        /// </summary>
        protected override void HandleCommandExecute(String message) {
            switch (message) {
                case "Apply":
                    ApplyChanges();
                    break;
                case "Cancel":
                    RejectChanges();
                    break;
            }
        }
    }
}
