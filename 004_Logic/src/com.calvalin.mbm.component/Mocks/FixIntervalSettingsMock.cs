using System;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock class of FixIntervalSettings
    /// </summary>
    internal class FixIntervalSettingsMock : ModelComponentBase, IFixIntervallSettings
    {
        /// <summary>
        /// The Output and VisualizationOrder attributes sit on the backing field, not on the
        /// property. The range attribute on the property allows 0 to 65535 inclusive.
        /// </summary>
        [Output, VisualizationOrder(0)]
        private int mGpsFixInterval;

        /// <summary>
        /// Gets the GPSFixInterval.
        /// </summary>
        /// <value>The GPSFixInterval.</value>
        [VisualizationRange(minIncluding = 0, maxIncluding = 65535, minSpecified = null, maxSpecified = null)]
        public int GpsFixInterval
        {
            get { return mGpsFixInterval; }
            // The setter stores any int without checking that range. It raises the change
            // notification even when the value is unchanged.
            set
            {
                mGpsFixInterval = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GpsFixInterval));
            }
        }

        /// <summary>
        /// Sets the default settings.
        /// </summary>
        public void SetDefaultSettings()
        {
        }

        /// <summary>
        /// Gets the stored value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public string GetStoredValue(string name)
        {
            // Every name gives an empty string, because this mock stores nothing.
            return "";
        }

        /// <summary>
        /// Rejects the changes.
        /// </summary>
        public void RejectChanges()
        {
        }

        /// <summary>
        /// Gets a value indicating whether [mob property can execute].
        /// </summary>
        /// <value><c>true</c> if [mob property can execute]; otherwise, <c>false</c>.</value>
        protected override bool mCanExecute
        {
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
