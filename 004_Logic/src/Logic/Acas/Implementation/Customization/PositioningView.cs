namespace Calvalin.Mbm.ModelComponent.Customization
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using Calvalin.MBM;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.ModelObject;
    using Calvalin.Mbm.ModelObject.Customization;
    using Calvalin.Mbm.Model;
    using Calvalin.Mbm.Enums;
    using Calvalin.Mbm.Positioning.Windows;

    /// <summary>
    /// Represents the PositioningView.
    /// </summary>
    internal class PositioningView : ModelComponentBase
    {
        /// <summary>
        /// Used to dispose the WindowView.
        /// </summary>
        private WindowView mGPS;

        /// <summary>
        /// Used to dispose the WindowView.
        /// </summary>
        private WindowView mGpsAssistedModeSettings;

        /// <summary>
        /// The GPS texts.
        /// </summary>
        private Dictionary<string, GPSGUIState> mGPSStates;

        /// <summary>
        /// The GPS status
        /// </summary>
        private GPSGUIState m_gpsGuiState;

        /// <summary>
        /// Singleton instance of this class.
        /// </summary>
        private static PositioningView mInstance;

        /// <summary>
        /// Holds the GPS window view.
        /// </summary>
        public WindowView GPS
        {
            get
            {
                return this.mGPS;
            }

            set
            {
                this.mGPS = value;
                // The name comes from the property expression, so renaming the property keeps the
                // notification name in step.
                this.FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => this.GPS));
            }
        }

        /// <summary>
        /// Holds the GPS assisted mode settings window view.
        /// </summary>
        public WindowView GpsAssistedModeSettings
        {
            get
            {
                return this.mGpsAssistedModeSettings;
            }

            set
            {
                this.mGpsAssistedModeSettings = value;
                this.FirePropertyChanged(Calvalin.Mbm.MbmFramework.Text.String.GetName(() => this.GpsAssistedModeSettings));
            }
        }

        /// <summary>
        /// Specifies the different GPS states.
        /// </summary>
        public enum GPSGUIState
        {
            /// <summary>
            /// State indicating that the GPS module is missing.
            /// </summary>
            NoModule,

            /// <summary>
            /// State indicating that the GPS is unsupported.
            /// </summary>
            Unsuported,

            /// <summary>
            /// State indicating that the GPS is in Off/Status mode.
            /// </summary>
            StatusStart,

            /// <summary>
            /// State indicating that the GPS has a fix.
            /// </summary>
            PositionFix,

            /// <summary>
            /// State indicating that the GPS has an NMEA logg displayed.
            /// </summary>
            PositionNmeaLog,

            /// <summary>
            /// State indicating that SUPL client Notifies Verifies the network of an event.
            /// </summary>
            SuplNotify,

            /// <summary>
            /// State indicating that set certificate are expired.
            /// </summary>
            CertEvent,

            /// <summary>
            /// State indicating that set certificate are expired and SUPL client Notifies Verifies the network of an event.
            /// </summary>
            SuplAndCertAvents,

            /// <summary>
            /// State indicating that the GPS mode is Standalone.
            /// </summary>
            SettingsModeStandAlone,

            /// <summary>
            /// State indicating that the GPS mode is MS-Based.
            /// (Settings Tab)
            /// </summary>
            SettingsModeAssisted,

            /// <summary>
            /// State indicating that the GPS FixIntervall is set.
            /// </summary>
            SettingsFixIntervall,

            /// <summary>
            /// State indicating that the GPS Startup is diabled.
            /// </summary>
            SettingsStartup,

            /// <summary>
            /// State indicating that the GPS Start Fix mode.
            /// </summary>
            StatusFixed,

            /// <summary>
            /// State indicating that the GPS mode is Internet Assisted.
            /// (Status Tab)
            /// </summary>
            SettingsModeInternetAssisted,

            /// <summary>
            /// State indicating that the GPS mode is Network Assisted.
            /// (Status Tab)
            /// </summary>
            SettingsModeNetworkAssisted,
        }

        /// <summary>
        /// Resolved through ModelFactory on every access. This class keeps no reference to the
        /// model.
        /// </summary>
        internal IPositioningModel CustGPS
        {
            get { return ModelFactory.GetInstance<IPositioningModel>(); }  
        } 

        /// <summary>
        /// The message instance.
        /// </summary>
        private GpsMessage Message
        {
            // Read from MbmPresentation on every access.
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        /// <summary>
        /// Dictionary with states.
        /// </summary>
        /// <value>The dictionary with states.</value>
        public Dictionary<string, GPSGUIState> GPSStates
        {
            get
            {
                // Built once on first read and reused afterwards. Members added to the enum later
                // appear here automatically.
                if (this.mGPSStates == null)
                {
                    this.mGPSStates = new Dictionary<string, GPSGUIState>();

                    // Keys are the member names as returned by ToString. If two members ever share
                    // one numeric value, GetValues yields that value twice, its name repeats, and
                    // Add throws ArgumentException.
                    foreach (GPSGUIState gpsState in Enum.GetValues(typeof(GPSGUIState)))
                    {
                        this.mGPSStates.Add(gpsState.ToString(), gpsState);
                    }               
                }

                return this.mGPSStates;
            }
        }

        /// <summary>
        /// Handler for GPS state.
        /// </summary>
        public GPSGUIState GPSState
        {
            get
            {
                return m_gpsGuiState;
            }
            set
            {
                m_gpsGuiState = value;
                // The model is updated before PropertyChanged is raised, so listeners already see
                // the new model values. There is no equality check, so assigning the current state
                // again reruns every assignment for that state.
                this.updateGPSProperties();
                this.FirePropertyChanged("GPSState");
            }
        }

        /// <summary>
        /// Gets the singleton instance of the PositioningView class.
        /// </summary>
        public static PositioningView Instance
        {
            get
            {
                // The instance is created lazily on first access, and this check has no locking.
                if (mInstance == null)
                {
                    mInstance = new PositioningView();
                }

                return mInstance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="PositioningView"/> class from being created.
        /// </summary>
        private PositioningView()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance can execute.
        /// </summary>
        /// <returns>
        /// true if this instance can execute; otherwise, false.
        /// </returns>
        protected override bool mCanExecute
        {
            // Commands are always accepted, and HandleCommandExecute ignores the message.
            get { return true; }
        }

        /// <summary> 
        /// Handles the execution of input parameter.
        /// </summary>
        /// <param name="message">The message with which the function is supposed to execute.</param> 
        protected override void HandleCommandExecute(string message)
        {
            
        }

        /// <summary>
        /// Handle change of language.
        /// </summary>
        private void HandleLanguageChanged()
        {
            this.UpdateTexts();
        }

        /// <summary>
        /// Update texts.
        /// </summary>
        private void UpdateTexts()
        {
            // Despite the method name, every language change resets both the active and the
            // configured mode to Autonomous and the fix interval to 2, discarding whatever was
            // selected.
            this.CustGPS.Control.GpsMode = GPSMode.Autonomous; 
            this.CustGPS.Configuration.Mode.SelectedGpsMode = GPSMode.Autonomous; 
            this.CustGPS.Configuration.FixInterval.GpsFixInterval = 2;
        }
        
        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent()
        {
            this.Message.LanguageChanged += this.HandleLanguageChanged;

            this.UpdateTexts();

            // Initial/default GUI state   
            this.CustGPS.Device.ModuleState = ModuleState.Ready;
            this.CustGPS.Control.GpsMode = GPSMode.Autonomous; 
            this.CustGPS.Configuration.Mode.SelectedGpsMode = GPSMode.Autonomous; 
            this.CustGPS.Configuration.SuplConfig.SelectedIpType = IpType.IPv4;
            this.CustGPS.Configuration.SuplConfig.IsSlpAddressAutoConfig = true;
            this.CustGPS.Configuration.SuplConfig.IsAutoConfig = true; 

            // Create the windows and set their data context

            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                this.GPS = ModelObjectFactory.Create<WindowView>();
                this.GPS.Init(new MainWindow { DataContext = this.CustGPS });
                this.GPS.IsVisible = true;
               

                this.GpsAssistedModeSettings = ModelObjectFactory.Create<WindowView>();
                this.GpsAssistedModeSettings.Init(new AdvancedSettingsWindow { DataContext = this.CustGPS});
                this.GpsAssistedModeSettings.IsVisible = false;
            });

            this.Message.LanguageChanged += this.HandleLanguageChanged;
        }

        /// <summary>
        /// Disposes the component.
        /// </summary>
        public override void Dispose()
        {
            // Both views exist only after the main-thread block in InitializeComponent has run.
            // The settings window is disposed before the main window.
            this.GpsAssistedModeSettings.Dispose();
            this.GPS.Dispose();
        }

        /// <summary>
        /// Update the GPS properties based on selected state.
        /// </summary>
        public void updateGPSProperties()
        {
            // SettingsModeAssisted has no case, so selecting it leaves the model unchanged. Each
            // case sets only the fields it names, and everything else keeps its value from earlier
            // states.
            switch (GPSState)
            {
                case GPSGUIState.NoModule:
                    {
                        this.CustGPS.Device.ModuleState = ModuleState.Off;
                        this.CustGPS.Support.IsGpsSupported = false;
                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;                     
                    }

                    break;
                // Differs from NoModule only in ModuleState: the module is reported Ready but
                // unsupported, rather than Off.
                case GPSGUIState.Unsuported:
                    {
                        this.CustGPS.Device.ModuleState = ModuleState.Ready;
                        this.CustGPS.Support.IsGpsSupported = false;
                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;  
                    }

                    break;
                case GPSGUIState.StatusStart:
                    {
                        this.CustGPS.Device.ModuleState = ModuleState.Ready;
                        this.CustGPS.Support.IsGpsSupported = true;

                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;
                        // The Off/Status state clears the mode to None, while StatusFixed sets
                        // Autonomous.
                        this.CustGPS.Control.GpsMode = GPSMode.None;

                        // Raised explicitly because the button text depends on GpsStatus, which
                        // was just changed on the model rather than on this class.
                        this.FirePropertyChanged("StartStopGpsButtonText");


                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 0; 
                    }

                    break;
                case GPSGUIState.StatusFixed:
                    {
                        this.CustGPS.Device.ModuleState = ModuleState.Ready;
                        this.CustGPS.Support.IsGpsSupported = true;

                        this.CustGPS.Control.GpsStatus = GPSStatus.Active;
                        this.CustGPS.Control.GpsMode = GPSMode.Autonomous;
                        this.FirePropertyChanged("StartStopGpsButtonText");

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 0;
                    }

                    break;
                case GPSGUIState.PositionNmeaLog:
                    {
                        this.CustGPS.Device.ModuleState = ModuleState.Ready;
                        this.CustGPS.Support.IsGpsSupported = true;

                        this.CustGPS.Control.GpsStatus = GPSStatus.Active;

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;

                        // Setting GPSState here re-enters the setter and runs the PositionFix case
                        // first, which sets SelectedPositionsTab to 0. The two tab assignments
                        // below must stay after this line so they override it. The stored state
                        // ends as PositionFix, and "GPSState" change is raised twice.
                        this.GPSState = GPSGUIState.PositionFix;
                        this.CustGPS.UserState.SelectedGuiTab = 1;
                        this.CustGPS.UserState.SelectedPositionsTab = 1;
                    }

                    break;
                // Unlike the status cases, this leaves ModuleState, support and GpsStatus as they
                // were.
                case GPSGUIState.PositionFix:
                    {
                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;

                        this.CustGPS.UserState.SelectedGuiTab = 1;
                        this.CustGPS.UserState.SelectedPositionsTab = 0;
                    }

                    break;
                // The three event cases touch only the notification flags. ShowNotify is true
                // whenever at least one event handler is visible, and device, mode and tab state
                // stay as they were.
                case GPSGUIState.SuplNotify:
                    {
                        this.CustGPS.UserState.ShowNotify = true;
                        this.CustGPS.NotificationEventHandler.IsVisible = true;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                    }

                    break;
                case GPSGUIState.CertEvent:
                    {
                        this.CustGPS.UserState.ShowNotify = true;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = true;

                    }

                    break;
                case GPSGUIState.SuplAndCertAvents:
                    {
                        this.CustGPS.UserState.ShowNotify = true;
                        this.CustGPS.NotificationEventHandler.IsVisible = true;
                        this.CustGPS.CertificatEventHandler.IsVisible = true;
                    }

                    break;
                case GPSGUIState.SettingsModeStandAlone:
                    {
                        // The settings cases stop the GPS, since GpsStatus goes Off, and do not
                        // touch ModuleState or IsGpsSupported.
                        this.CustGPS.Control.GpsMode = GPSMode.Autonomous;
                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;

                        this.CustGPS.Configuration.Mode.SelectedGpsMode = GPSMode.Autonomous; 

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        // All settings states select GUI tab 2. The sub-tab index is 0 for mode, 1
                        // for fix interval and 2 for startup.
                        this.CustGPS.UserState.SelectedGuiTab = 2;
                        this.CustGPS.UserState.SelectedSettingsTab = 0;
                    }

                    break;
                case GPSGUIState.SettingsModeInternetAssisted:
                    {
                        // Internet-assisted maps to MsAssisted and network-assisted maps to
                        // MsBased. Control and Configuration always receive the same mode, so the
                        // active and selected modes agree.
                        this.CustGPS.Control.GpsMode = GPSMode.MsAssisted;
                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;

                        this.CustGPS.Configuration.Mode.SelectedGpsMode = GPSMode.MsAssisted; 

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 2;
                        this.CustGPS.UserState.SelectedSettingsTab = 0;
                    }

                    break;
                case GPSGUIState.SettingsModeNetworkAssisted:
                    {
                        this.CustGPS.Control.GpsMode = GPSMode.MsBased;
                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;

                        this.CustGPS.Configuration.Mode.SelectedGpsMode = GPSMode.MsBased;

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 2;
                        this.CustGPS.UserState.SelectedSettingsTab = 0;
                    }

                    break;
                case GPSGUIState.SettingsFixIntervall:
                    {
                        // Uses the same interval of 2 that UpdateTexts applies.
                        this.CustGPS.Configuration.FixInterval.GpsFixInterval = 2;
                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;
                        
                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 2;
                        this.CustGPS.UserState.SelectedSettingsTab = 1;
                    }

                    break;
                case GPSGUIState.SettingsStartup:
                    {
                        this.CustGPS.Control.GpsStatus = GPSStatus.Off;

                        // No case here sets this back to false, so it stays true after leaving
                        // this state.
                        this.CustGPS.Support.IsAutoSensingSupported = true;

                        this.CustGPS.UserState.ShowNotify = false;
                        this.CustGPS.NotificationEventHandler.IsVisible = false;
                        this.CustGPS.CertificatEventHandler.IsVisible = false;
                        this.CustGPS.UserState.SelectedGuiTab = 2;
                        this.CustGPS.UserState.SelectedSettingsTab = 2;
                    }

                    break;
            }
        }
    }
}
