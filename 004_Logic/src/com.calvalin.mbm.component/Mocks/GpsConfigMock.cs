using System;
using System.Collections.Generic;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock class of GpsConfig
    /// </summary>
    internal class GpsConfigMock : ModelComponentBase, IGpsConfigObject
    {
        /// <summary>
        /// Gets the SUPL config.
        /// </summary>
        /// <value>The SUPL config.</value>
        public ISuplConfig SuplConfig
        {
            // Each of these getters asks the factory on every access and keeps no reference. Each
            // read returns whatever instance the factory hands out at that moment.
            get { return ModelComponentFactory.GetInstance<ISuplConfig>(); }
        }

        /// <summary>
        /// Gets the startup.
        /// </summary>
        /// <value>The startup.</value>
        public IPositioningStartupSettings Startup
        {
            get { return ModelComponentFactory.GetInstance<IPositioningStartupSettings>(); }
        }

        /// <summary>
        /// Gets the fix interval.
        /// </summary>
        /// <value>The fix interval.</value>
        public IFixIntervallSettings FixInterval
        {
            get { return ModelComponentFactory.GetInstance<IFixIntervallSettings>(); }
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public IPositioningModeSettings Mode
        {
            get { return ModelComponentFactory.GetInstance<IPositioningModeSettings>(); }
        }

        public GpsMessage Message
        {
            get
            {
                // Looked up on every access, so the labels follow the current language.
                return MbmPresentation.MbmMessage.PositioningMessage;
            }
        }

        public Dictionary<string, int> cashedIntervals;
        /// <summary>
        /// Maps localized interval labels to their numbers, with SingleShot mapped to 0. It is
        /// built on the first read and kept until the language changes.
        /// </summary>
        public Dictionary<string, int> Intervals
        {
            get
            {
                if (cashedIntervals == null)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key. If two of these
                    // localized texts were equal in some language, building the map would fail.
                    cashedIntervals = new Dictionary<string, int>();
                    cashedIntervals.Add(Message.FixInterval1, 1);
                    cashedIntervals.Add(Message.FixInterval2, 2);
                    cashedIntervals.Add(Message.FixInterval10, 10);
                    cashedIntervals.Add(Message.FixInterval20, 20);
                    cashedIntervals.Add(Message.FixInterval40, 40);
                    cashedIntervals.Add(Message.FixInterval60, 60);
                    cashedIntervals.Add(Message.SingleShot, 0);
                }
                return cashedIntervals;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GpsConfigMock"/> class.
        /// </summary>
        public GpsConfigMock()
        {
            Message.LanguageChanged += new LanguageChangedEventHandler(Message_LanguageChanged);
        }

        private void Message_LanguageChanged()
        {
            // The cache is cleared before the notification, so bindings that re-read Intervals
            // rebuild it with the new language's labels.
            cashedIntervals = null;
            FirePropertyChanged(MbmFramework.Text.String.GetName(() => Intervals));
        }

        /// <summary>
        /// Rejects all changes.
        /// </summary>
        public void RejectAllChanges()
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
