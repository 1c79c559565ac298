/*
 * Holds frequency band settings without touching a modem. Bands starts as an empty list, and each
 * property setter stores the value and reports the change by name. Nothing here reads hardware or
 * applies bands.
 */
using System.Collections.Generic;

using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent.Mock {
    internal class FrequencyBandComponentMock : 
        ModelComponentBase,
        IFrequencyBandComponent {
        #region IFrequencyBandComponent Members

        /// <summary>
        /// Starts as an empty list rather than null. The setter accepts null, after which readers
        /// get null.
        /// </summary>
        private List<FrequencyBand> mBands = new List<FrequencyBand>();
        public List<FrequencyBand> Bands {
            get {
                return this.mBands;
            }
            set {
                this.mBands = value;
                FirePropertyChanged( "Bands" );
            }
        }

        private bool mHasChanged;
        public bool HasChanged {
            get {
                return this.mHasChanged;
            }
            set {
                this.mHasChanged = value;
                FirePropertyChanged( "HasChanged" );
            }
        }

        private bool mIsSupported;
        public bool IsSupported {
            get {
                return this.mIsSupported;
            }
            set {
                this.mIsSupported = value;
                FirePropertyChanged("IsSupported");
            }
        }

        /// <summary>
        /// Public pass-through to the base notification, so code outside the class can announce
        /// changes such as items edited inside Bands. The Bands setter cannot see such edits
        /// because it only runs when the list is reassigned.
        /// </summary>
        public void FirePropertyChanged( string name ) {
            base.FirePropertyChanged( name );
        }

        #endregion

        #region IModelComponent Members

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
