using System;
using Calvalin.Mbm.Framework.Gui.Command;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock class of PositioningStartupSettings
    /// </summary>
    internal class PositioningStartupSettingsMock : ModelComponentBase, IPositioningStartupSettings
    {
        /// <summary>
        /// The attributes sit on the backing field. This one is output only and is shown second
        /// (order 1).
        /// </summary>
        [Output, VisualizationOrder(1)]
        private bool mIsAutoSensingEnabled;
        /// <summary>
        /// Gets or sets a value indicating whether autosensing is enabled.
        /// </summary>
        /// <value><c>true</c> if autosensing; otherwise, <c>false</c>.</value>
        public bool IsAutoSensingEnabled
        {
            get { return mIsAutoSensingEnabled; }
            set
            {
                mIsAutoSensingEnabled = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsAutoSensingEnabled));
            }
        }

        /// <summary>
        /// This field is both Input and Output and is shown first (order 0).
        /// </summary>
        [Input, Output, VisualizationOrder(0)]
        private bool mStartGpsAtStartup;
        /// <summary>
        /// Gets or sets a value indicating whether [start GPS at start up].
        /// </summary>
        /// <value><c>true</c> if [start GPS at start up]; otherwise, <c>false</c>.</value>
        public bool StartGpsAtStartup
        {
            get { return mStartGpsAtStartup; }
            set
            {
                // The setter raises its notification on each assignment, even when the value is
                // unchanged.
                mStartGpsAtStartup = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => StartGpsAtStartup));
            }
        }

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
