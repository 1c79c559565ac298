namespace Calvalin.Mbm.ModelComponent.Customization
{
    using Calvalin.Mbm;
    using Calvalin.Mbm.Customization.Logic;
    using Calvalin.Mbm.Customization.Windows;
    using Calvalin.Mbm.Enums;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.Modem.UserControls;
    using Calvalin.Mbm.Modem.Windows;
    using Calvalin.Mbm.Model;
    using Calvalin.Mbm.ModelComponent;
    using Calvalin.Mbm.ModelObject;
    using Calvalin.Mbm.ModelObject.Customization;
    using Calvalin.MBM;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using FrequencyBand = Calvalin.Mbm.ModelObject.FrequencyBand;

    /// <summary>
    /// This class holds the visualisation and controlling for the Modem.
    /// </summary>
    internal class ModemView : ModelComponentBase
    {
        #region Enumerations
        /// <summary>
        /// This enumeration represents the Window Manager diffent state values
        /// </summary>
        public enum WMGUIState
        {
            /// <summary>
            /// The member names double as string keys in WMStates, so renaming a member changes the
            /// key that callers look up.
            /// </summary>
            ModuleStateWMCoreNotResponding,
            ModuleStateInitialization,
            ModuleStateModuleNotInserted,
            ModuleStateModuleNotResponding,
            ModuleStateW_Disabled,
            ModuleStateNoService,
            ModuleStateRadioOff,

            SIMErrorUnknown,
            SIMErrorNoSim,
            SIMErrorOther,
            SIMErrorBlocked,
            SIMLockedPin,
            SIMLockedPuk,
            SIMLockedPinTwo,
            SIMLockedPukTwo,
            SIMLockedPhone,
            SIMLockedNetwork,
            SIMLockedNetworkSubset,
            SIMLockedServiceProvider,
            SIMLockedCorporate,
            SIMLockedExtended,
            SIMChangePINAfterPUK,

            /// <summary>
            /// The members come in groups: module states, SIM error and lock states, connection
            /// states, then the tab and popup selections handled in updateProperties.
            /// </summary>
            ReadyToCommunicateConnected,
            ReadyToCommunicateDisconnected,

            SettingsSIM,
            SettingsRadio,
            SettingsProfiles,
            SettingsNetwork,
            SettingsConnection,
            SettingsConnectionWin7,
            UsageCurrentSession,
            UsageHistory,
            Settings,
            AboutTab,
            FrequencyBand,
            ActivationReminder
        }
        #endregion Enumerations

        #region Member
        /// <summary>
        /// This member holds the reference to the Window Manager View for this Application.
        /// </summary>
        private WindowView mWMWindow;

        /// <summary>
        /// This member holds the reference to the Window Manager Status Popup View for this Application.
        /// </summary>
        private WindowView mWMStatus;

        /// <summary>
        /// This member holds the reference to the Window Manager About Tab Popup View for this Application.
        /// </summary>
        private WindowView mWMAbout;

        /// <summary>
        /// This member holds the reference to the Window Manager Usage Tab Popup View for this Application.
        /// </summary>
        private WindowView mWMUsageHistoryMore;

        /// <summary>
        /// This member holds the reference to the Window Manager Simple Setting Popup View for this Application.
        /// </summary>
        private WindowView mWMSettings;

        /// <summary>
        /// This member holds the reference to the Window Manager Multiple Profiles Popup View for this Application.
        /// </summary>
        private WindowView mWMMultiple;

        /// <summary>
        /// This member holds the reference to the Window Manager Frequency band Popup View for this Application.
        /// </summary>
        private WindowView mWMFrequencyBand;

        /// <summary>
        /// This member holds the reference to the Window Manager Advanced Setting Popup View for this Application.
        /// </summary>
        private WindowView mWmAdvancedSettings;

        /// <summary>
        /// This member holds the reference to the Tray Context Menu Popup View for this Application.
        /// </summary>
        private WindowView mTrayContextMenu;

        /// <summary>
        /// This member holds the reference to the Activation reminder popup View for this Application.
        /// </summary>
        private WindowView mActivationReminder;

        /// <summary>
        /// This dictionary holds a reference to the genericly written Window manager different states
        /// </summary>
        private Dictionary<string, WMGUIState> mWMStates;

        /// <summary>
        /// This memeber holds the reference to the state of the Window Manager GUI
        /// </summary>
        private WMGUIState m_guiState;

        /// <summary>
        /// This member holds the reference to the instance of this singletone class
        /// </summary>
        private static ModemView mInstance;

        /// <summary>
        /// This member holds the class object for the Tray icon helper such as context menu and double click
        /// </summary>
        public CustTrayIconHelper trayIconHelper;
        #endregion Members

        #region Properties
        /// <summary>
        /// Gets or sets the Window Manager Window View for this Application
        /// </summary>
        public WindowView WMWindow
        {
            get
            {
                return mWMWindow;
            }

            set
            {
                mWMWindow = value;
                // The notification name comes from the property expression rather than a literal,
                // so it follows a rename of the property.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMWindow));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager status popup Window View for this Application
        /// </summary>
        public WindowView WMStatus
        {
            get
            {
                return mWMStatus;
            }

            set
            {
                mWMStatus = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMStatus));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager about popup Window View for this Application
        /// </summary>
        public WindowView WMAbout
        {
            get
            {
                return mWMAbout;
            }

            set
            {
                mWMAbout = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMAbout));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager Usage popup Window View for this Application
        /// </summary>
        public WindowView WMUsageHistoryMore
        {
            get
            {
                return mWMUsageHistoryMore;
            }

            set
            {
                mWMUsageHistoryMore = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMUsageHistoryMore));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager Simple Setting popup Window View for this Application
        /// </summary>
        public WindowView WMSettings
        {
            get
            {
                return mWMSettings;
            }

            set
            {
                mWMSettings = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMSettings));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager Multiple Setting popup Window View for this Application
        /// </summary>
        public WindowView WMMultiple
        {
            get
            {
                return mWMMultiple;
            }

            set
            {
                mWMMultiple = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMMultiple));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager Frequency band popup Window View for this Application
        /// </summary>
        public WindowView WMFrequencyBand
        {
            get
            {
                return mWMFrequencyBand;
            }

            set
            {
                mWMFrequencyBand = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WMFrequencyBand));
            }
        }

        /// <summary>
        /// Gets or sets the Window Manager Advanced Setting popup Window View for this Application
        /// </summary>
        public WindowView WmAdvancedSettings
        {
            get
            {
                return mWmAdvancedSettings;
            }

            set
            {
                mWmAdvancedSettings = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WmAdvancedSettings));
            }
        }

        /// <summary>
        /// Gets or sets the Tray context menu popup Window View for this hApplication
        /// </summary>
        public WindowView TrayContextMenu
        {
            get
            {
                return mTrayContextMenu;
            }

            set
            {
                mTrayContextMenu = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => TrayContextMenu));
            }
        }

        /// <summary>
        /// Gets or sets the ActivationReminder popup Window View for this hApplication
        /// </summary>
        public WindowView ActivationReminder
        {
            get
            {
                return mActivationReminder;
            }

            set
            {
                mActivationReminder = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ActivationReminder));
            }
        }

        /// <summary>
        /// Gets the instance for the Customer Wireless Manager Model object
        /// </summary>
        internal IWirelessManagerModel CustWM
        {
            get
            {
                // The model is requested from the factory on every access; this class keeps no
                // reference of its own.
                return ModelFactory.GetInstance<IWirelessManagerModel>();
            }
        }

        /// <summary>
        /// Gets the instance for the Customization Manager Model object
        /// </summary>
        internal CustomizationManager CustManager
        {
            get
            {
                // Like CustWM, this is fetched from the factory on every access.
                return ModelFactory.GetInstance<CustomizationManager>();
            }
        }

        /// <summary>
        /// Gets the instance for the Modem Resource class for reading messages.
        /// </summary>
        private WMMessage Message
        {
            get
            {
                // The message source is read from MbmPresentation on each access, so the texts
                // always come from whatever it currently holds.
                return MbmPresentation.MbmMessage.ModemMessage;
            }
        }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Gets the different available states that the Window Manager can support
        /// </summary>
        public Dictionary<string, WMGUIState> WMStates
        {
            get
            {
                // The map is built once, on first read, and reused afterwards. Keys are the enum
                // member names, e.g. "SettingsSIM" maps to WMGUIState.SettingsSIM. Because member
                // names are unique, Add cannot hit a duplicate key.
                if (mWMStates == null)
                {
                    mWMStates = new Dictionary<string, WMGUIState>();

                    foreach (WMGUIState state in Enum.GetValues(typeof(WMGUIState)))
                    {
                        mWMStates.Add(state.ToString(), state);
                    }
                }

                // Return the Dictionary
                return mWMStates;
            }
        }

        /// <summary>
        /// Gets or sets the State of the Window Manager, which corresponds to a number of properties
        /// </summary>
        public WMGUIState WMState
        {
            get
            {
                return m_guiState;
            }

            // The new state is stored before updateProperties runs, because the switch there reads
            // WMState. Swapping these two lines would apply the previous state.
            set
            {
                m_guiState = value;
                updateProperties();
                // Unlike the window properties, this notification uses a literal name, which has
                // to be kept equal to the property name by hand.
                FirePropertyChanged("WMState");
            }
        }

        /// <summary>
        /// This method is called when the Window Manager language has been changed
        /// </summary>
        private void WMManager_LanguageChanged()
        {
            // Change the displaying language of available Network Operator
            CustWM.Network.Operator = Message.ToolTipWMWindowOperator + "\n" + Message.SettingsHeaderNetwork;
        }
        #endregion Public Methods

        #region Singleton
        /// <summary>
        /// Gets the instance for this ModemView class
        /// </summary>
        public static ModemView Instance
        {
            // The single instance is created on first access through the private constructor and
            // returned on every later access.
            get { return mInstance ?? (mInstance = new ModemView()); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemView" /> class
        /// </summary>
        private ModemView()
        {
         }
        #endregion Singleton

        #region Override methods
        /// <summary>
        /// Gets a value indicating whether the command can execute.
        /// </summary>
        protected override bool mCanExecute
        {
            // Commands are always allowed here; HandleCommandExecute ignores every message.
            get { return true; }
        }

        /// <summary>
        /// This method is used to handle commands
        /// </summary>
        /// <param name="message">Command to handle</param>
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>
        /// The InitializeComponent Member Method is used to initialise all member variables in class.
        /// </summary>
        public override void InitializeComponent()
        {
            // Event handler when Language is changed
            MbmPresentation.MbmMessage.MessagingMessage.LanguageChanged += HandleLanguageChanged; 
         
            HandleLanguageChanged();

            // Fill the model with sample data
            CustWM.Device.ModuleState = ModuleState.Ok;
            CustWM.Device.SimLockState = LockType.Unlocked;
            CustWM.Connection.Statistics.SessionTime = (ulong)new TimeSpan(1, 27, 18).TotalMilliseconds;
            CustWM.Connection.Statistics.HistoryResetTimeText = "2009-09-09";
            CustWM.Connection.Statistics.HistoryTimeText = "49:12:11";
            CustWM.Connection.Statistics.WeekTimeText = "49:12:11";
            CustWM.Connection.Statistics.MonthTimeText = "49:12:11";
            CustWM.SIM.PhoneNumber = Message.DummyStringNumber;
            CustWM.SIM.ServiceCenter = Message.DummyStringNumber;
            CustWM.Network.SignalStrength = 5;
            CustWM.Connection.Config.IsRadioStateOn = true;
            CustWM.Connection.Config.IsSleepRadioStateOn = false;
            CustWM.Connection.Config.IsAutoConnectOn = false;
            CustWM.Connection.Config.IsAutoConnectAfterSleepOn = false;
            CustWM.Network.IsUpdatingNetworkList = false;
            CustWM.Network.IsManualPLMNSelectionAllowed = true;
            CustWM.Profile.ChoseProfileManual = true;
            CustWM.Profile.NewProfile();

            // Sample frequency bands
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.WcdmaBand1, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.WcdmaBand2, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.WcdmaBand5, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.WcdmaBand6, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.Gsm850, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.Gsm900, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.Gsm1800, IsEnabled = true });
            CustWM.FrequencyBand.Bands.Add(new FrequencyBand() { Type = FrequencyBands.Gsm1900, IsEnabled = true });
            CustWM.FrequencyBand.IsSupported = true;

            // Windows are created on the main thread
            MbmFramework.Thread.ExecuteOnMainThread(new ThreadStart(() =>
            {
                WMWindow = ModelObjectFactory.Create<WindowView>();
                WMWindow.Init(new Calvalin.Mbm.Modem.Windows.MainWindow() { DataContext = CustWM });
                WMWindow.IsVisible = true;

                WMStatus = ModelObjectFactory.Create<WindowView>();
                WMStatus.Init(new StatusWindow() { DataContext = CustWM });
                WMStatus.IsVisible = false;

                // Create a HelpAbout instance
                var AboutWin = new AboutWindow() { DataContext = CustWM, Info = new AboutControl(), Height = 450, Width = 430 };

                // Create a HelpAbout Wrapper instance
                WMAbout = ModelObjectFactory.Create<WindowView>();
                WMAbout.Init(AboutWin);
                WMAbout.IsVisible = false;
                WMAbout.Height = 450;
                WMAbout.Width = 430; 

                //// Create a Usage Wrapper instance
                WMUsageHistoryMore = ModelObjectFactory.Create<WindowView>();
                WMUsageHistoryMore.Init(new AboutWindow() { DataContext = CustWM, Info = new UsageControl() });
                WMUsageHistoryMore.IsVisible = false;
                WMUsageHistoryMore.Height = 255;
                WMUsageHistoryMore.Width = 430;

                //Create a Settings Wrapper instance
                WMSettings = ModelObjectFactory.Create<WindowView>();
                WMSettings.Init(new DialogWindow() { DataContext = CustWM, Info = new SettingsControl() });
                WMSettings.IsVisible = false;

                // Create a Multiple Profiles Wrapper instance
                WMMultiple = ModelObjectFactory.Create<WindowView>();
                WMMultiple.Init(new MultipleProfilesWindow() { DataContext = CustWM });
                WMMultiple.IsVisible = false;
              
                // Create a Frequencey band Wrapper instance
                WMFrequencyBand = ModelObjectFactory.Create<WindowView>();
                WMFrequencyBand.Init(new FrequencyBandWindow() { DataContext = CustWM });
                WMFrequencyBand.IsVisible = false;

                // Create a ModemTrayIconHelper pop up Wrapper instance
                trayIconHelper = new CustTrayIconHelper();
                TrayContextMenu = ModelObjectFactory.Create<WindowView>();
                TrayContextMenu.Init(new TrayMenuWindow() { DataContext = trayIconHelper });
                
                // Advanced setting window create
                WmAdvancedSettings = ModelObjectFactory.Create<WindowView>();
                WmAdvancedSettings.Init(new ManageProfileWindow() { DataContext = CustWM });

                // Create an ActivationReminder window Wrapper instance
                this.ActivationReminder = ModelObjectFactory.Create<WindowView>();
                this.ActivationReminder.Init(new ActivationReminderWindow() { DataContext = CustWM, Info = new ActivationReminderTorritixControl() });
                this.ActivationReminder.IsVisible = false;

                // Event handler when the Window Manger language has changed
                Message.LanguageChanged += WMManager_LanguageChanged;

                // Help file image generation when it is enabled
                if (this.CustManager.HelpFiles.HelpFileImageGenerationEnabled)
                {
                    // Generate help file images
                    this.CustManager.HelpFiles.GenerateHelpFileImages();
                }
            }));
        }

        /// <summary>
        /// This method is called when Language has been changed
        /// </summary>
        private void HandleLanguageChanged()
        {
            // This method is the LanguageChanged handler and is also called directly once at
            // startup, so it must be able to run before any window exists.
            UpdateTexts();       
        }

        /// <summary>
        /// This method is used to update localised texts
        /// </summary>
        private void UpdateTexts()
        {
            // On the first call, made from InitializeComponent, this is still null, because the
            // helper is only created later inside the main-thread delegate. Without this check the
            // startup call would throw.
            if (trayIconHelper != null)
            {
                trayIconHelper.FirePropertyChanged();
            }

            // The numeric parts are fixed literals with a comma as the decimal mark, whatever the
            // language. Only the unit text is localised, e.g. "414,4 " followed by the kilobyte
            // unit.
            var connectionstatisticsKB = "414,4 " + Message.ConnectionStatisticsKiloBytes;
            var connectionstatisticsMB = "5,2 " + Message.ConnectionStatisticsMegaBytes;

            // Display Operator name and NWK on hover
            this.CustWM.Network.Operator = Message.ToolTipWMWindowOperator + "\n" + Message.SettingsHeaderNetwork;
            // History, week and month all show the same two strings: downloads get the kilobyte
            // text and uploads the megabyte text.
            this.CustWM.Connection.Statistics.HistoryDownloadText = connectionstatisticsKB;
            this.CustWM.Connection.Statistics.HistoryUploadText = connectionstatisticsMB;
            this.CustWM.Connection.Statistics.WeekDownloadText = connectionstatisticsKB;
            this.CustWM.Connection.Statistics.WeekUploadText = connectionstatisticsMB;
            this.CustWM.Connection.Statistics.MonthDownloadText = connectionstatisticsKB;
            this.CustWM.Connection.Statistics.MonthUploadText = connectionstatisticsMB;
            // The session counters are zeroed and then set again, so each final assignment differs
            // from the value just before it (0 to 200, 0 to 1000, 0 to 123, 0 to 876).
            this.CustWM.Connection.Statistics.SessionUpload = 0;
            this.CustWM.Connection.Statistics.SessionDownload = 0;
            this.CustWM.Connection.Statistics.SessionDownloadRate = 0;
            this.CustWM.Connection.Statistics.SessionUploadRate = 0;
            this.CustWM.Connection.Statistics.SessionUpload = 200;
            this.CustWM.Connection.Statistics.SessionDownload = 1000;
            this.CustWM.Connection.Statistics.SessionDownloadRate = 123;
            this.CustWM.Connection.Statistics.SessionUploadRate = 876;
            this.CustWM.Device.Model = Message.DummyMyModemModel;
            this.CustWM.Device.Version = Message.DummyMyVersionNumber;
            this.CustWM.Device.FirmwareCustomization = Message.DummyMyCustomizedProduct;
            this.CustWM.Device.SerialNumber = Message.DummyStringNumber;
            this.CustWM.Device.FirmwareVersion = Message.DummyMyFWVersion;
            this.CustWM.Device.DriverPackageVersion = Message.DummyMyDriverPackage;
            this.CustWM.SIM.IMSI = Message.DummyStringNumber;
            this.CustWM.SIM.ICCID = Message.DummyStringNumber;

            // Use main thread as adding this will change GUI i.e. itslefd(tab header)
            MbmFramework.Thread.ExecuteOnMainThread(new ThreadStart(() =>
             {
                 // A new CustomProfile instance is assigned each time the language changes,
                 // replacing the current profile rather than renaming it.
                 this.CustWM.Profile.CurrentProfile = new CustomProfile();
                 this.CustWM.Profile.CurrentProfile.ProfileName = Message.DummyMyConnectionProfile;
                 this.CustWM.Profile.CurrentProfile.APN = Message.DummyMyAPN;
             }));

            // IPv4 and IPv6 fields reuse the same IP and DNS texts, and both DNS entries get the
            // same value.
            this.CustWM.Connection.NetworkIP = Message.DummyMyIP;
            this.CustWM.Connection.NetworkDNS1 = Message.DummyMyDNS;
            this.CustWM.Connection.NetworkDNS2 = Message.DummyMyDNS;
            this.CustWM.Connection.IPv6NetworkIP = Message.DummyMyIP;
            this.CustWM.Connection.IPv6NetworkDNS1 = Message.DummyMyDNS;
            this.CustWM.Connection.IPv6NetworkDNS2 = Message.DummyMyDNS;
            this.CustWM.Network.CurrentPlmnNetworkCode = Message.DummyNetworkCode;
            this.CustWM.Network.CurrentPlmnNetworkName = Message.PlmnName;

            // Each of these properties is assigned its own current value. The values do not
            // change, but any work their setters do on assignment runs again after the localised
            // texts above are in place.
            this.CustWM.Device.SimLockState = this.CustWM.Device.SimLockState;
            this.CustWM.Device.IsRadioOn = this.CustWM.Device.IsRadioOn;
            this.CustWM.Network.Service = this.CustWM.Network.Service;
            this.CustWM.Network.Registration = this.CustWM.Network.Registration;
            this.CustWM.Connection.ConnectionState = this.CustWM.Connection.ConnectionState;
        }

        /// <summary>
        /// This method is used to dispose this class and all member this class own 
        /// </summary>
        public override void Dispose()
        {
            // Every wrapper is dereferenced without a check. This relies on the main-thread
            // delegate in InitializeComponent having created all ten windows first.
            WMWindow.Dispose();
            WMStatus.Dispose();
            WMAbout.Dispose();
            WMUsageHistoryMore.Dispose();
            WMSettings.Dispose();
            WMMultiple.Dispose();
            WMFrequencyBand.Dispose();
            TrayContextMenu.Dispose();
            WmAdvancedSettings.Dispose();
            ActivationReminder.Dispose();
        }
        #endregion Override methods

        #region Delegate and Commands

        /// <summary>
        /// This method is used to update the properties of the class according the Wm states. 
        /// </summary>
        public void updateProperties()
        {
            // Each state maps to fixed tab indexes. SelectedGUITab is 0 for the status states, 1
            // for usage, 2 for settings and 3 for about. SelectedSettingsTab runs from 0 (SIM) to
            // 4 (connection), and SelectedUsageTab is 0 for the current session and 1 for history.
            switch (WMState)
            {
                // FrequencyBand has no case and ends up here, so setting that state only stores it
                // and raises WMState's change.
                default:
                    // Do nothing on default
                    break;

                // ModuleState is stepped through WMCoreNotResponding before its real value, so the
                // final assignment always differs from the value just before it. In this case the
                // final value is NotActivated.
                case WMGUIState.ModuleStateWMCoreNotResponding:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.NotActivated;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ModuleStateInitialization:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.InitModule;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                // The two assignments run in the reverse order from the neighbouring cases, so the
                // state left here is WMCoreNotResponding, not InitModule.
                case WMGUIState.ModuleStateModuleNotInserted:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.InitModule;
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ModuleStateModuleNotResponding:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.ModuleNotResponding;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ModuleStateW_Disabled:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.W_DCSservices;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ModuleStateNoService:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.NoService;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ModuleStateRadioOff:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.ModuleState = ModuleState.RadioOff;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMErrorUnknown:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.Undefined;
                    CustWM.Device.ModuleState = ModuleState.SIMError;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMErrorNoSim:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.NoSIM;
                    CustWM.Device.ModuleState = ModuleState.SIMError;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMErrorOther:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.Invalid;
                    CustWM.Device.ModuleState = ModuleState.SIMError;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMErrorBlocked:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.SIMBlocked;
                    CustWM.Device.ModuleState = ModuleState.SIMError;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                // Unlike the other lock states, PIN and PUK do not step ModuleState through
                // WMCoreNotResponding first; only the lock type and Locked are set.
                case WMGUIState.SIMLockedPin:
                    FireModelEvent("WM;Status");
                    CustWM.Device.SimLockState = LockType.LockedPin;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedPuk:
                    FireModelEvent("WM;Status");
                    CustWM.Device.SimLockState = LockType.LockPuk;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedPinTwo:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedPinTwo;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedPukTwo:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockPukTwo;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedPhone:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedPhoneCode;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedNetwork:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedNetworkPersonal;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedNetworkSubset:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedNetworkSubsetPersonal;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedServiceProvider:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedServiceProviderPersonal;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedCorporate:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedCorporatePersonal;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SIMLockedExtended:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Device.SimLockState = LockType.LockedExtendedPersonal;
                    CustWM.Device.ModuleState = ModuleState.Locked;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                // Here the connection state is set before ModuleState, and ModuleState is not
                // stepped through another value first. The disconnected case below does step it.
                case WMGUIState.ReadyToCommunicateConnected:
                    FireModelEvent("WM;Status");
                    CustWM.Connection.ConnectionState = ConnectionState.Connected;
                    CustWM.Connection.Connected = true;
                    CustWM.Network.SignalStrength = 5;
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.ReadyToCommunicateDisconnected:
                    FireModelEvent("WM;Status");
                    CustWM.Device.ModuleState = ModuleState.WMCoreNotResponding;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.Network.SignalStrength = 5;
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                // The lock type stays LockedPin; only the module state, ChangePINAfterPUK, tells
                // this case apart from SIMLockedPin.
                case WMGUIState.SIMChangePINAfterPUK:
                    FireModelEvent("WM;Status");
                    CustWM.Device.SimLockState = LockType.LockedPin;
                    CustWM.Device.ModuleState = ModuleState.ChangePINAfterPUK;
                    CustWM.UserState.SelectedGUITab = 0;
                    break;

                case WMGUIState.SettingsSIM:
                    FireModelEvent("Settings");
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.UserState.SelectedSettingsTab = 0;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                case WMGUIState.SettingsRadio:
                    FireModelEvent("Settings");
                    CustWM.Device.ModuleState = ModuleState.Ok; // val 14
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.UserState.SelectedSettingsTab = 1;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                case WMGUIState.SettingsProfiles:
                    FireModelEvent("Settings");
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.UserState.SelectedSettingsTab = 2;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                case WMGUIState.SettingsNetwork:
                    FireModelEvent("Settings");
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.UserState.SelectedSettingsTab = 3;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                // This case and the Win7 case below differ only in IsWinSevenApi and in the Win7
                // case forcing automatic connection mode. Both select settings tab 4.
                case WMGUIState.SettingsConnection:
                    FireModelEvent("Settings");
                    CustWM.MbmSystem.IsWinSevenApi = false;
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.Connection.Config.IsAutoConnectAllowed = true;
                    CustWM.UserState.SelectedSettingsTab = 4;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;
                case WMGUIState.SettingsConnectionWin7:
                    FireModelEvent("Settings");
                    CustWM.MbmSystem.IsWinSevenApi = true;
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.Connection.ConnectionState = ConnectionState.Disconnected;
                    CustWM.Connection.Connected = false;
                    CustWM.Connection.Config.IsAutoConnectAllowed = true;
                    CustWM.Connection.Config.AutoConnectionMode = ConnectionMode.Automatic;
                    CustWM.UserState.SelectedSettingsTab = 4;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                // The usage and plain Settings cases fire no model event; they only switch tabs
                // and set ModuleState to Ok.
                case WMGUIState.UsageCurrentSession:
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 1;
                    CustWM.UserState.SelectedUsageTab = 0;
                    break;

                case WMGUIState.UsageHistory:
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 1;
                    CustWM.UserState.SelectedUsageTab = 1;
                    break;

                case WMGUIState.Settings:
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 2;
                    break;

                case WMGUIState.AboutTab:
                    FireModelEvent("About");
                    CustWM.Device.ModuleState = ModuleState.Ok;
                    CustWM.UserState.SelectedGUITab = 3;
                    break;

                // Only the event is fired here. No model property or tab changes for this state.
                case WMGUIState.ActivationReminder:
                    FireModelEvent("ActivationReminder");
                    break;
            }
        }
        #endregion Delegates and Commands
    }
}
