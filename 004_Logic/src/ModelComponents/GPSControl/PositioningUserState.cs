/*
 * Holds UI-facing positioning state: the selected tabs, notification visibility and the list of
 * GPS modes the user can choose. The mode list is rebuilt from PositioningSupport's flags on every
 * read, and it is refreshed whenever PositioningSupport raises "GpsSupportUpdated", together with
 * a request to the mode settings to raise their selected-mode change. Leaving GUI tab 2 rejects
 * any configuration edits that were not applied. The only command, "OpenAdvancedSettings", is
 * passed on as a model event. The single instance is created lazily through Instance.
 */
using System;
using System.Collections.Generic;
using Calvalin.Mbm.Model;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    internal class PositioningUserState : ModelComponentBase, IPositioningUserState
    {
        #region Properties...

        int m_selectedSettingsTab;
        int selectedPositionsTab;

        /// <summary>
        /// Public field, replaced with a new dictionary each time ChoseStandaloneOrAssisted is
        /// read.
        /// </summary>
        public Dictionary<MBM.GPSMode, string> cashedChoseStandaloneOrAssisted = null;
        
        int m_selectedGuiTab;
        bool mShowNotify = false;

        #region Shortcuts...

        private Calvalin.Mbm.Message.GpsMessage Message
        {
            get
            {
                return Mbm.MbmPresentation.MbmMessage.PositioningMessage;
            }
        }
        private IGpsConfigObject Configuration
        {
            get
            {
                return ModelComponentFactory.GetInstance<IGpsConfigObject>();
            }
        }
        private IPositioningSupport Support
        {
            get
            {
                return ModelComponentFactory.GetInstance<IPositioningSupport>();
            }
        }
        private IDeviceCertification CertificatEventHandler
        {
            get { return ModelComponentFactory.GetInstance<IDeviceCertification>(); }
        }
        private ISuplEventHandler SuplEventHandler
        {
            get { return ModelComponentFactory.GetInstance<ISuplEventHandler>(); }
        }
        private IPositioningModeSettings Mode
        {
            get { return ModelComponentFactory.GetInstance<IPositioningModeSettings>(); }
        }

        #endregion

        #endregion

        #region Handled properties...

        public int SelectedSettingsTab
        {
            // Also written by PositioningSupport.IsSupportingAssistedGps whenever that flag is
            // read.
            get { return m_selectedSettingsTab; }
            set 
            {
                m_selectedSettingsTab = value;
                FirePropertyChanged("SelectedSettingsTab");
            }
        }

        public int SelectedPositionsTab
        {
            get { return selectedPositionsTab; }
            set
            {
                selectedPositionsTab = value;
                FirePropertyChanged("SelectedPositionsTab");
            }
        }

        public Dictionary<MBM.GPSMode, string> ChoseStandaloneOrAssisted
        {
            get
            {
                // Builds a new dictionary on every read in the fixed order standalone, LTO, PGPS,
                // SUPL. Each key is added at most once, so Add cannot throw. Example: with
                // standalone and SUPL supported, the result holds two entries; with nothing
                // supported, it is empty.
                cashedChoseStandaloneOrAssisted = new Dictionary<MBM.GPSMode, string>();
                if(Support.IsGpsSupported)
                {
                    cashedChoseStandaloneOrAssisted.Add(MBM.GPSMode.T_GPS_STANDALONE, this.Message.Standalone);
                }
                if(Support.IsLtoSupported)
                {
                    cashedChoseStandaloneOrAssisted.Add(MBM.GPSMode.T_GPS_LTO, this.Message.LTO);
                }
                if (Support.IsPgpsSupported)
                {
                    cashedChoseStandaloneOrAssisted.Add(MBM.GPSMode.T_GPS_PGPS, this.Message.PGPS);
                }
                if(Support.IsSuplSupported)
                {
                    cashedChoseStandaloneOrAssisted.Add(MBM.GPSMode.T_GPS_SUPL, this.Message.SUPL);
                }

                return cashedChoseStandaloneOrAssisted;
            }
            // Empty setter: the list is always rebuilt from the support flags, so assignments are
            // discarded.
            set { }
        }

        public int SelectedGuiTab
        {
            get { return m_selectedGuiTab; }
            set 
            {
                //Handle Advanced Configuration Tab LostFocus - Reset if changed but not applied
                if(this.m_selectedGuiTab == 2 && value != 2)
                {
                    Configuration.RejectAllChanges();
                }
                //Update ConfigPresentation
                if (value == 2)
                {
                    Mode.RaiseSelectedGpsModeChanged();
                }
                m_selectedGuiTab = value;
                FirePropertyChanged("SelectedGuiTab");
            }
        }

        public bool ShowNotify
        {
            get { return mShowNotify; }
            set
            {
                mShowNotify = value;
                FirePropertyChanged("ShowNotify");
            }
        }

        #endregion

        #region Constructor...
        
        private PositioningUserState()
        {}
        
        private static PositioningUserState mInstance;
        public static PositioningUserState Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance  = new PositioningUserState();
                }
                return mInstance;
            }
        }

        #endregion

        #region Command
        protected override bool mCanExecute
        {
            get { return true; }
        }
        protected override void HandleCommandExecute(string message)
        {
            // Only "OpenAdvancedSettings" is handled; other messages are ignored.
            switch (message)
            {
                case "OpenAdvancedSettings":
                    this.CommandOpenAdvancedSettings();
                    break;
                default:
                    break;
            }
        }

        private void CommandOpenAdvancedSettings()
        {
            FireModelEvent("OpenAdvancedSettings");
        }

        #endregion


        #region IModelComponet facilities...

        /// <summary>
        /// Subscribes first, then pushes the current mode list and selected mode right away instead
        /// of waiting for a support update.
        /// </summary>
        public override void InitializeComponent()
        {
            InitEvents();
            FirePropertyChanged("ChoseStandaloneOrAssisted");
            Mode.RaiseSelectedGpsModeChanged();
        }

        #endregion

        #region Private methods

        private void InitEvents()
        {
            this.Support.ModelEvent += OnSupportModelEvent;
        }

        private void SyncronizeComponent()
        {
        }

        public override void Dispose()
        {
        }

        private void OnSupportModelEvent(object sender, ModelEventArgs e)
        {
            if (e.Message.Equals("GpsSupportUpdated"))
            {
                FirePropertyChanged("ChoseStandaloneOrAssisted");
                Mode.RaiseSelectedGpsModeChanged();
            }
        }

        #endregion

        #region Public methods
        public void CloseShowNotify()
        {
            // ShowNotify stays true while either the SUPL or the certification handler is visible,
            // and becomes false only when both are hidden.
            this.ShowNotify = (this.SuplEventHandler.IsVisible || this.CertificatEventHandler.IsVisible);
        }
        #endregion

    }
}
