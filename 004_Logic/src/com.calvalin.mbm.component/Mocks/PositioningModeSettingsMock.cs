using System;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock class of Positioning mode - LTO.
    /// </summary>
    internal class PositioningModeSettingsMock : ModelComponentBase, IPositioningModeSettings
    {
        private bool mHasAcceptedLicense;
        /// <summary>
        /// Gets or sets a value indicating whether accepted the license after SUPL failed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the license is accepted; otherwise, <c>false</c>.
        /// </value>
        public bool HasAcceptedLicense
        {
            get { return mHasAcceptedLicense; }
            set
            {
                mHasAcceptedLicense = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasAcceptedLicense));
            }
        }

        /// <summary>
        /// Holds default(GPSMode) until a value is set.
        /// </summary>
        GPSMode gpsMode;

        /// <summary>
        /// Gets or sets the selected GPS mode.
        /// </summary>
        /// <value>The selected GPS mode.</value>
        public GPSMode SelectedGpsMode
        {
            get { return gpsMode; }
            // Notifies by string literal, so renaming the property means updating the string.
            set
            {
                gpsMode = value;
                FirePropertyChanged("SelectedGpsMode");
            }
        }

        /// <summary>
        /// Updates the GPS mode.
        /// </summary>
        public void UpdateGpsMode()
        { }
        /// <summary>
        /// call this to raise GpsMode changed if the value is the same but other state
        /// have changed that need to refresh the data bindning
        /// </summary>
        public void RaiseSelectedGpsModeChanged() { }

        /// <summary>
        /// Gets the stored value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public string GetStoredValue(string name)
        {
            // Every name gives an empty string.
            return "";
        }

        /// <summary>
        /// Rejects the changes.
        /// </summary>
        public void RejectChanges()
        {
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        public void ApplyChanges()
        { }

        /// <summary>
        /// Gets a value indicating whether [mob property can execute].
        /// </summary>
        /// <value><c>true</c> if [mob property can execute]; otherwise, <c>false</c>.</value>
        protected override bool mCanExecute
        {
            // Commands are always enabled, and HandleCommandExecute ignores whatever it receives.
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

        /// <summary>
        /// Shows the license window.
        /// </summary>
        public void ShowLicenseWindow()
        { 
        }

        /// <summary>
        /// Sync AutosensingGpsSettings - currently not used
        /// </summary>
        public void SynchAutosensingGpsSettings()
        { }

    }
}
