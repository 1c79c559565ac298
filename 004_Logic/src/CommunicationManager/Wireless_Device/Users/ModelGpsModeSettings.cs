using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// The positioning model reaches these mode settings through IGpsConfigObject.Mode.
    /// </summary>
    internal interface IPositioningModeSettings : IModelComponent
    {
        bool HasAcceptedLicense { get; set; }
        GPSMode SelectedGpsMode { get; set; }

        /// <summary>
        /// Raises the property changed event if needed.
        /// </summary>
        void RaiseSelectedGpsModeChanged();

        void ShowLicenseWindow();

        /// <summary>
        /// Updates the GPS mode.
        /// </summary>
        void UpdateGpsMode();

        /// <summary>
        /// Values are looked up by a name string, so a misspelled name is not caught at compile
        /// time.
        /// </summary>
        string GetStoredValue(string name);
        void RejectChanges();
        void ApplyChanges();

        /// <summary>
        /// This one is to assure that state of Autosensing is followed accordingly to the actual GPS mode after
        /// wm core/ea restart. State is synchronized with settings saved to file.
        /// </summary>
        void SynchAutosensingGpsSettings();
    }
}
