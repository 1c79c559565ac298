/*
 * Keeps in-memory positioning GUI state (selected main, positions and settings tabs, and a notify
 * flag) plus a lazily built map from GPS mode to display text in the current language. Each setter
 * stores its value and then raises a property change, so bound views refresh. The constructor
 * subscribes to the positioning message's LanguageChanged event. On a language change it drops the
 * cached map and announces ChoseStandaloneOrAssisted, so the next read rebuilds the map from the
 * new strings. Commands can always execute, and command handling, initialization and disposal do
 * nothing.
 */
using System;
using System.Collections.Generic;
using Calvalin.Mbm.Framework.Gui.Command;
using Calvalin.MBM;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class PositioningUserStateMock : ModelComponentBase, IPositioningUserState
    {
        private GpsMessage Message { get { return MbmPresentation.MbmMessage.PositioningMessage; } }
        private IPositioningSupport Support { get { return ModelComponentFactory.GetInstance<IPositioningSupport>(); } }

        /// <summary>
        /// Null until the first read and again after each language change; while null, the getter
        /// rebuilds it.
        /// </summary>
        Dictionary<GPSMode, string> cashedChoseStandaloneOrAssisted = null;
        public Dictionary<GPSMode, string> ChoseStandaloneOrAssisted
        {
            get
            {
                // The map is built only when the cache is empty, so each key is added once per
                // build and Add cannot meet a duplicate. It holds four entries; GPSMode.Off has
                // none.
                if (cashedChoseStandaloneOrAssisted == null)
                {
                    cashedChoseStandaloneOrAssisted = new Dictionary<GPSMode, string>();
                    cashedChoseStandaloneOrAssisted.Add(GPSMode.Standalone, Message.Standalone);
                    cashedChoseStandaloneOrAssisted.Add(GPSMode.LTO, Message.LTO);
                    cashedChoseStandaloneOrAssisted.Add(GPSMode.PGPS, Message.PGPS);
                    cashedChoseStandaloneOrAssisted.Add(GPSMode.SUPL, Message.SUPL);
                }
                return cashedChoseStandaloneOrAssisted;
            }
            // The assigned value is ignored, because the map is only ever built from the message
            // strings.
            set
            { }
        }

        int mSelectedGuiTab;
        public int SelectedGuiTab
        {
            get { return mSelectedGuiTab; }
            set
            {
                mSelectedGuiTab = value;
                // The name comes from the lambda, so renaming the property keeps the notification
                // matching. The event is raised even when the value is unchanged.
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedGuiTab));
            }
        }

        int mSelectedPositionsTab;
        public int SelectedPositionsTab
        {
            get { return mSelectedPositionsTab; }
            set
            {
                mSelectedPositionsTab = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedPositionsTab));
            }
        }

        int mSelectedSettingsTab;
        public int SelectedSettingsTab
        {
            get { return mSelectedSettingsTab; }
            set
            {
                mSelectedSettingsTab = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => SelectedSettingsTab));
            }
        }

        bool mShowNotify;

        public bool ShowNotify
        {
            get { return mShowNotify; }
            set
            {
                mShowNotify = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => ShowNotify));
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PositioningUserStateMock"/> class.
        /// </summary>
        public PositioningUserStateMock()
        {
            MbmPresentation.MbmMessage.PositioningMessage.LanguageChanged += delegate()
            {
                // Clearing the cache before raising the change makes a listener that rereads the
                // property get a map built from the new language's strings.
                cashedChoseStandaloneOrAssisted = null;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ChoseStandaloneOrAssisted));
            };
        }

        /// <summary>
        /// Closes the show notify.
        /// </summary>
        public void CloseShowNotify()
        { }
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
