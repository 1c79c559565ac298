 /*
  * Captures screenshots of the customization UI views in every supported language and writes them
  * as PNG files into per-language folders. A "OnPrintScreen" command queues the work on a thread
  * pool thread, which derives an image root from the project's root path, creates WM and GPS
  * folders per language, then walks a fixed list of WM, SMS and GPS states for each language after
  * setting ViewHandler.Language. Each state optionally sets a view state on ViewHandler, captures
  * one view through CaptureScreen and hands the bitmap to SaveImageOnDisc, which encodes and
  * writes it on the WPF dispatcher thread. The languageMapper dictionary, filled once in the
  * constructor, turns language codes into folder names. Progress goes out through
  * SnapshotStatusText, which raises a property change notification on every set.
  */
 using System;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Customization;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Calvalin.Mbm.ModelComponent.Customization
{

    /// <summary>
    /// This class is used for generating CUST images.
    /// </summary>
    class SnapshotGenerator : ModelComponentBase
    {
        /// <summary>
        /// The single shared instance; it is created lazily by Instance, and the constructor is
        /// private, so every caller reaches the same object through that property.
        /// </summary>
        private static SnapshotGenerator mInstance;

        /// <summary>
        /// Holds both directions in one dictionary: codes such as "de" map to names such as
        /// "German", and those names map back to codes. A code that
        /// GetLanguageCodeFromSupportedLanguage returns but that is not a key here makes the
        /// indexer throw KeyNotFoundException in the folder and capture loops.
        /// </summary>
        private Dictionary<string, string> languageMapper = new Dictionary<string, string>();

        /// <summary>
        /// Each of these three properties asks ModelComponentFactory for the component on every
        /// access instead of caching it, so they reflect whatever instance the factory returns at
        /// that moment.
        /// </summary>
        private CustomizationProject Project { get { return ModelComponentFactory.GetInstance<CustomizationProject>(); } }
        private ViewHandler ViewHandler { get { return ModelComponentFactory.GetInstance<ViewHandler>(); } }
        private CustomizationUserState UserState { get { return ModelComponentFactory.GetInstance<CustomizationUserState>(); } }

        /// <summary>
        /// The first read creates the generator, which also fills languageMapper; every later read
        /// returns that same object.
        /// </summary>
        public static SnapshotGenerator Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SnapshotGenerator();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Filling languageMapper here guarantees the mapping exists before SetUpImageFolders or
        /// CreateCustImages index it.
        /// </summary>
        private SnapshotGenerator()
        {
            InitializeLanguageMapper();
        }

        /// <summary>
        /// Reports this component as able to execute commands at all times, with no condition
        /// checked.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Only the "OnPrintScreen" message starts any work; every other message falls through to
        /// the default branch and is ignored without logging.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "OnPrintScreen":
                    OnPrintScreen();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the GUI language once from the modem data and falls back to English when the modem
        /// reports NotSupported. CreateCustImages later overwrites ViewHandler.Language for each
        /// language and does not restore it, so after a snapshot run the last enumerated language
        /// is still set.
        /// </summary>
        public override void InitializeComponent()
        {
            // Set default GUI Language
            Calvalin.Mbm.Enums.SupportedLanguages GuiLanguage = MbmFramework.Data.ModemData.GetLanguage();
            if (GuiLanguage == SupportedLanguages.NotSupported)
            {
                MbmFramework.Debug.Log(Severity.WARN, "Culture not found using English");
                GuiLanguage = SupportedLanguages.English;
            }

            this.ViewHandler.Language = GuiLanguage;
        }

        /// <summary>
        /// Holds no resources that need releasing; languageMapper and the singleton stay alive for
        /// the life of the process.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// True only while a specific configuration XML file exists at a fixed location under the
        /// image root; its content is not read here. The check runs on every get, so creating or
        /// deleting the file takes effect without restarting.
        /// </summary>
        public bool SnapshotGenerationEnabled
        {
            get {
                if (File.Exists("C:\\Temp\\CustomizationImages\\ChmConfiguration.xml"))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Backing field for the status text; it starts empty, and CreateCustImages sets it back to
        /// empty after each language.
        /// </summary>
        private string snapshotStatusText = "";
        /// <summary>
        /// The setter raises PropertyChanged even when the new value equals the old one. When the
        /// work comes through OnPrintScreen, these sets happen on a thread pool thread, so the
        /// notifications are raised from that thread.
        /// </summary>
        public string SnapshotStatusText {
            get {
                return snapshotStatusText;
            }
            set {
                snapshotStatusText = value;
                FirePropertyChanged("SnapshotStatusText");
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so callers see and can change the same mapping this
        /// class uses to build folder names.
        /// </summary>
        public Dictionary<string, string> LanguageMapper
        {
            get { return languageMapper; }
        }

        /// <summary>
        /// For each SupportedLanguages value, converts it to a language code and then the code to a
        /// folder name through languageMapper, and makes sure ImageFolderPath\WM\name and
        /// ImageFolderPath\GPS\name exist. For example, a value whose code is "de" gives folders
        /// ending in WM\German and GPS\German. Enum.GetValues visits every enum value, NotSupported
        /// included, so the code returned for each one must be a key in languageMapper, or the
        /// indexer throws before any image is taken. ImageFolderPath must already be set, which
        /// CreateCustImages(object) does first.
        /// </summary>
        private void SetUpImageFolders()
        {
            // Set up folders for all languages
            foreach (SupportedLanguages lang in Enum.GetValues(typeof(SupportedLanguages)))
            {
                string langAbbrevation = MbmPresentation.MbmMessage.ModemMessage.GetLanguageCodeFromSupportedLanguage(lang);
                // WM
                string fileNameWm = ImageCaptureCotopaxiConfig.ImageFolderPath + "\\WM\\" + languageMapper[langAbbrevation];
                // Directory.CreateDirectory also creates any missing parent folders, so the image
                // root and the WM level appear on first use; the Exists test only skips the call
                // when the folder is already there.
                if (!Directory.Exists(fileNameWm))
                {
                    Directory.CreateDirectory(fileNameWm);
                }

                // GPS
                string fileNameGps = ImageCaptureCotopaxiConfig.ImageFolderPath + "\\GPS\\" + languageMapper[langAbbrevation];
                if (!Directory.Exists(fileNameGps))
                {
                    Directory.CreateDirectory(fileNameGps);
                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the calling worker thread waits until the file is
        /// written or the attempt fails, and each image is finished before the next view state is
        /// set. Background priority lets the delegate run only after higher-priority dispatcher
        /// work, such as pending layout and rendering, has been processed. Exceptions thrown inside
        /// the delegate come back to the caller through Invoke.
        /// </summary>
        private void SaveImageOnDisc(BitmapSource bmp, string fileName)
        {
            // Note that bmp can be null when the given view is not available.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(
                delegate
                {
                    // The ".png" extension is added here, so callers pass names without one; path
                    // + "G003260" becomes path + "G003260.png".
                    string fullpath = fileName+".png"; 
                    // A null bitmap only logs a notification naming the intended file and the
                    // current ViewHandler.Language; no file is written and no exception is raised,
                    // so the capture run continues.
                    if (bmp != null)
                    {
                        CroppedBitmap cbb = new CroppedBitmap();
                        cbb.Source = bmp;
                        
                        // Wraps the bitmap in a single frame and encodes it as PNG.
                        PngBitmapEncoder enc = new PngBitmapEncoder();
                        enc.Frames.Add(BitmapFrame.Create(bmp));

                        // File.Create overwrites an existing file of the same name, so running the
                        // snapshot again replaces earlier images. The using block closes the
                        // stream even when Save throws.
                        using (Stream stm = File.Create(fullpath))
                        {
                            enc.Save(stm);
                        }
                    }
                    else
                    {
                        MbmFramework.Debug.Log(Severity.NOTIFICATION, "Could not save image. Image null. File: {0}, language: {1}", 
                            fullpath, ViewHandler.Language);
                    }
                }
            ));
        }

        /// <summary>
        /// Returns immediately after queuing, so the UI thread stays free to render the views that
        /// the worker then captures; the object passed to CreateCustImages is null.
        /// </summary>
        internal void OnPrintScreen()
        {
            // The ui thread should be unblocked
            System.Threading.ThreadPool.QueueUserWorkItem(CreateCustImages);
        }

        /// <summary>
        /// Derives the image folder from the project path by splitting Project.RootPath on
        /// backslashes and taking the second-to-last segment, then appending it to a fixed root.
        /// For example, "D:\Work\Alpha\" splits into D:, Work, Alpha and an empty string, 4 parts,
        /// so index 2 gives "Alpha"; "D:\Work\Alpha\Cfg" also gives "Alpha". The result therefore
        /// depends on whether RootPath ends with a separator. A path with no backslash gives index
        /// -1, and ElementAt throws ArgumentOutOfRangeException.
        /// </summary>
        internal void CreateCustImages(object eventArgs)
        {
            string root = "C:\\Temp\\CustomizationImages\\";
            string[] impath = Project.RootPath.Split('\\');

            // ImageFolderPath is read through the type name and shared by everything using it; it
            // must be set here before the parameterless overload reads it. The second Split yields
            // the same parts as impath.
            ImageCaptureCotopaxiConfig.ImageFolderPath = root + impath.ElementAt(Project.RootPath.Split('\\').Length - 2);           
            CreateCustImages();
        }

        /// <summary>
        /// Uses whatever ImageFolderPath holds at the time of the call, so calling this overload
        /// directly skips the project-derived folder. Folders are created first, then each language
        /// is handled in turn: the language is set on ViewHandler before its captures, the status
        /// text is updated before each group, and the groups run in the order WM, SMS, GPS.
        /// </summary>
        internal void CreateCustImages()
        {
            SetUpImageFolders();

            // Check if image folder path ends with directory seperator, if not add it
            string imageFilePath = ImageCaptureCotopaxiConfig.ImageFolderPath;
            // Makes sure folder names can be appended directly; for example "...\Alpha" becomes
            // "...\Alpha\". On Windows Path.DirectorySeparatorChar is the backslash, which matches
            // the literal separators used in the rest of the path.
            if (!imageFilePath.EndsWith("\\")) imageFilePath += Path.DirectorySeparatorChar;

            // Loop through all languages
            foreach (SupportedLanguages lang in Enum.GetValues(typeof(SupportedLanguages)))
            {
                // These paths must match the folders created by SetUpImageFolders, and each ends
                // with a separator because CreateCustomizationImages appends file names directly
                // to it.
                string langAbbrevation = MbmPresentation.MbmMessage.ModemMessage.GetLanguageCodeFromSupportedLanguage(lang);
                string pathWm = imageFilePath + "WM\\" + languageMapper[langAbbrevation] + "\\";
                string pathGps = imageFilePath + "GPS\\" + languageMapper[langAbbrevation] + "\\";
                
                // Set Language in Viewhandler
                this.ViewHandler.Language = lang;

                // Create WM images
                SnapshotStatusText = "Creating WM images, " + languageMapper[langAbbrevation];
                // The status text is set before each group, so a UI bound to SnapshotStatusText
                // shows the group and language in progress while the captures block this thread.
                CreateWmCustImages(pathWm);

                // Create SMS images
                SnapshotStatusText = "Creating SMS images, " + languageMapper[langAbbrevation];
                // SMS captures are written into the WM folder; SetUpImageFolders creates only WM
                // and GPS folders for each language.
                CreateSmsCustImages(pathWm);

                // Create Positioning images
                SnapshotStatusText = "Creating GPS images, " + languageMapper[langAbbrevation];
                // GPS captures go into the language's GPS folder.
                CreateGpsCustImages(pathGps);

                // Reset SnapshotGui
                SnapshotStatusText = "";
            }
        }

        /// <summary>
        /// The order of these calls matters. Several states (FrequencyBandDialog, MultipleProfiles,
        /// Advanced, AboutExtended, UsageHistoryDetails and SideTrayMenu) do not set WMState
        /// themselves, so their views are captured in whatever WMState the call just before them
        /// left.
        /// </summary>
        private void CreateWmCustImages(string path)
        {
            CreateCustomizationImages(CustImageState.WM_DialPanel, path);
            CreateCustomizationImages(CustImageState.WM_DialPanelAsIcon, path);
            CreateCustomizationImages(CustImageState.WM_Connected, path);
            CreateCustomizationImages(CustImageState.WM_UsageCurrentSession, path);
            CreateCustomizationImages(CustImageState.WM_Settings, path);
            CreateCustomizationImages(CustImageState.WM_PUK, path);
            CreateCustomizationImages(CustImageState.WM_SIM, path);
            CreateCustomizationImages(CustImageState.WM_FrequencyBand, path);
            CreateCustomizationImages(CustImageState.WM_FrequencyBandDialog, path);
            CreateCustomizationImages(CustImageState.WM_PIN, path);
            CreateCustomizationImages(CustImageState.WM_Network, path);
            CreateCustomizationImages(CustImageState.WM_MultipleProfiles, path);
            CreateCustomizationImages(CustImageState.WM_Profiles, path);
            CreateCustomizationImages(CustImageState.WM_Connection, path);
            CreateCustomizationImages(CustImageState.WM_Advanced, path);
            CreateCustomizationImages(CustImageState.WM_About, path);
            CreateCustomizationImages(CustImageState.WM_AboutExtended, path);
            CreateCustomizationImages(CustImageState.WM_UsageHistoryDetails, path);

            // This second block adds the tray menu, the PIN and PUK unlock screens, the activation
            // reminder and the Windows 7 connection settings. Of these, only SideTrayMenu relies
            // on the state left by UsageHistoryDetails.
            CreateCustomizationImages(CustImageState.WM_SideTrayMenu, path);
            CreateCustomizationImages(CustImageState.WM_PIN_UnlockSim, path);
            CreateCustomizationImages(CustImageState.WM_PUK_UnlockSim, path);
            CreateCustomizationImages(CustImageState.WM_ActivationReminder,path);
            CreateCustomizationImages(CustImageState.WM_Windows7ConnectionSettings,path);
        }

        /// <summary>
        /// Captures the SMS views in this fixed order. SelectRecipient sets no SMSState, so the
        /// phone book view is captured while the state is still OpenSMSSent from the call before
        /// it.
        /// </summary>
        private void CreateSmsCustImages(string path)
        {
            CreateCustomizationImages(CustImageState.SMS_Inbox, path);
            CreateCustomizationImages(CustImageState.SMS_New, path);
            CreateCustomizationImages(CustImageState.SMS_OpenSent, path);
            CreateCustomizationImages(CustImageState.SMS_SelectRecipient, path);
            CreateCustomizationImages(CustImageState.SMS_PhoneBook, path);
            CreateCustomizationImages(CustImageState.SMS_PhoneBookGroups, path);
            CreateCustomizationImages(CustImageState.SMS_SettingsNumber, path);
            CreateCustomizationImages(CustImageState.SMS_SettingsSimMemory, path);
            CreateCustomizationImages(CustImageState.SMS_SettingsConfiguration, path);            
            CreateCustomizationImages(CustImageState.SMS_SettingsReceive, path);            
            CreateCustomizationImages(CustImageState.SMS_SettingsSend, path);            

            // Every search variant sets its own SMSState before capturing, so the order inside
            // this block does not affect the images.
            CreateCustomizationImages(CustImageState.SMS_Search, path);
            CreateCustomizationImages( CustImageState.SMS_Search_AllHit, path );
            CreateCustomizationImages( CustImageState.SMS_Search_Messages, path );
            CreateCustomizationImages( CustImageState.SMS_Search_Contacts, path );
            CreateCustomizationImages( CustImageState.SMS_Search_Groups, path );
            CreateCustomizationImages( CustImageState.SMS_Search_NoHit, path );

            // Runs last in the SMS group and leaves SMSState at PhoneBookImportExport; the next
            // language's SMS group starts with Inbox, which sets its own state.
            CreateCustomizationImages(CustImageState.SMS_PhoneBookImportExportDialog, path);

        }



        /// <summary>
        /// Every GPS state sets GPSState before capturing, so this group does not depend on state
        /// left by earlier calls.
        /// </summary>
        private void CreateGpsCustImages(string path)
        {
            CreateCustomizationImages(CustImageState.GPS_StatusNotStarted, path);
            CreateCustomizationImages(CustImageState.GPS_StatusFixed, path);
            CreateCustomizationImages(CustImageState.GPS_StatusPositionFix, path);
            CreateCustomizationImages(CustImageState.GPS_StatusPositionNmeaLog, path);
            CreateCustomizationImages(CustImageState.GPS_SettingsModeStandAlone, path);
            CreateCustomizationImages(CustImageState.GPS_SettingsModeAssisted, path );
            CreateCustomizationImages(CustImageState.GPS_SettingsFixIntervall, path);
            CreateCustomizationImages(CustImageState.GPS_SettingsStartup, path);

            // The internet-assisted and network-assisted modes each set their own GPSState and
            // capture the GPS view.
            CreateCustomizationImages(CustImageState.GPS_SettingsModeInternetAssisted, path);
            CreateCustomizationImages(CustImageState.GPS_SettingsModeNetworkAssisted, path);
        }

        /// <summary>
        /// Maps one CustImageState to a file name, an optional view-state change and the view to
        /// capture, then saves the result. Each case appends a fixed code directly to path, so path
        /// must end with a separator. A state with no matching case writes nothing and logs
        /// nothing. Because SaveImageOnDisc waits for the dispatcher, the file is written before
        /// this method returns.
        /// </summary>
        public void CreateCustomizationImages(CustImageState state, string path)
        {
            // fileName stays empty only when no case matches, and in that case nothing is saved.
            string fileName = "";

            BitmapSource bmp = null;

            switch (state)
            {
                // The GPS status and settings cases set GPSState and capture the GPS view; whether
                // fileName is assigned before or after the state change makes no difference to the
                // output.
                case CustImageState.GPS_StatusNotStarted:
                    fileName = path + "G003260";
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.StatusStart;
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_StatusFixed:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.StatusFixed;
                    fileName = path + "G003261";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_StatusPositionFix:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.PositionFix;
                    fileName = path + "G003262";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_StatusPositionNmeaLog:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.PositionNmeaLog;
                    fileName = path + "G003263";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_SettingsModeStandAlone:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsModeStandAlone;
                    fileName = path + "G003264";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case sets the assisted-mode state but captures the separate
                // GpsAssistedModeSettings view instead of the GPS view.
                case CustImageState.GPS_SettingsModeAssisted :
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsModeAssisted ;
                    fileName = path + "G003265";
                    bmp = ViewHandler.Positioning.GpsAssistedModeSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_SettingsFixIntervall:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsFixIntervall;
                    fileName = path + "G003266";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.GPS_SettingsStartup:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsStartup;
                    fileName = path + "G003267";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // DialPanel and DialPanelAsIcon set the same ReadyToCommunicateConnected state but
                // capture different views, WMStatus here and WMWindow in the next case, so they
                // produce two different images.
                case CustImageState.WM_DialPanel:
                    fileName = path + "G003231";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.ReadyToCommunicateConnected;
                    bmp = ViewHandler.Modem.WMStatus.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_DialPanelAsIcon:
                    fileName = path + "G003230";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.ReadyToCommunicateConnected;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Connected:
                    fileName = path + "G003232";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.UsageCurrentSession;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_UsageCurrentSession:
                    fileName = path + "G003233";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.UsageHistory;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Settings:
                    fileName = path + "G003235";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.Settings;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_PUK:
                    fileName = path + "G003240";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SIMChangePINAfterPUK;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // The SIM, radio, network, connection, profiles and Windows 7 connection cases
                // capture the WMSettings view after setting the matching WMState.
                case CustImageState.WM_SIM:
                    fileName = path + "G003238";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsSIM;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_FrequencyBand:
                    fileName = path + "G003241";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsRadio;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case does not set WMState; in the WM sequence it runs right after
                // WM_FrequencyBand, so the dialog is captured while the state is SettingsRadio.
                case CustImageState.WM_FrequencyBandDialog:
                    fileName = path + "G003242";
                    bmp = ViewHandler.Modem.WMFrequencyBand.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_PIN:
                    fileName = path + "G003239";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SIMLockedPuk;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Network:
                    fileName = path + "G003246";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsNetwork;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Connection:
                    fileName = path + "G003247";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsConnection;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case does not set WMState; in the WM sequence it follows WM_Network, so the
                // multiple-profiles view is captured with the state still at SettingsNetwork.
                case CustImageState.WM_MultipleProfiles :
                    fileName = path + "G003244";
                    bmp = ViewHandler.Modem.WMMultiple.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Profiles:
                    fileName = path + "G003243";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsProfiles ;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case does not set WMState; it follows WM_Connection in the sequence, so the
                // advanced settings view is captured in the SettingsConnection state.
                case CustImageState.WM_Advanced:
                    fileName = path + "G003245";
                    bmp = ViewHandler.Modem.WmAdvancedSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);       
                    break;
                case CustImageState.WM_About:
                    fileName = path + "G003236";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.AboutTab ;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case does not set WMState; it runs after WM_About, so the extended about
                // view is captured in the AboutTab state.
                case CustImageState.WM_AboutExtended:
                    fileName = path + "G003237";
                    bmp = ViewHandler.Modem.WMAbout.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName); 
                    break;

                // This case does not set WMState; it follows WM_AboutExtended, so the state is
                // still AboutTab when the usage history details are captured.
                case CustImageState.WM_UsageHistoryDetails:
                    fileName = path + "G003234";
                    bmp = ViewHandler.Modem.WMUsageHistoryMore.CaptureScreen() ;
                    SaveImageOnDisc(bmp, fileName); 
                    break;

                // This case does not set WMState and captures the tray context menu; it follows
                // WM_UsageHistoryDetails, so the state is still AboutTab.
                case CustImageState.WM_SideTrayMenu:
                    fileName = path + "G003275";
                    bmp = ViewHandler.Modem.TrayContextMenu.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // Most SMS cases capture the SMS view; the number, SIM memory, receive and send
                // settings cases capture SmsSettings instead, while SettingsConfiguration uses the
                // SMS view.
                case CustImageState.SMS_Inbox:
                    fileName = path + "G003248";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.Inbox ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_New:
                    fileName = path + "G003249";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.NewSMS ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;

                case CustImageState.SMS_OpenSent:
                    fileName = path + "G003251";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.OpenSMSSent ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;

                // This case does not set SMSState and captures the SmsPhoneBook view; in the SMS
                // sequence it follows SMS_OpenSent.
                case CustImageState.SMS_SelectRecipient:
                    fileName = path + "G003250";
                    bmp = ViewHandler.Messaging.SmsPhoneBook.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_PhoneBook:
                    fileName = path + "G003252";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.PhoneBook ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_PhoneBookGroups:
                    fileName = path + "G003253";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.PhoneBookGroups ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_SettingsNumber:
                    fileName = path + "G003257";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SettingsNumber ;
                    bmp = ViewHandler.Messaging.SmsSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_SettingsSimMemory:
                    fileName = path + "G003258";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SettingsSimMemory ;
                    bmp = ViewHandler.Messaging.SmsSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_SettingsConfiguration:
                    fileName = path + "G003254";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SettingsConfiguration ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;

                case CustImageState.SMS_SettingsReceive:
                    fileName = path + "G003256";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SettingsReceive;
                    bmp = ViewHandler.Messaging.SmsSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_SettingsSend:
                    fileName = path + "G003255";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SettingsSend;
                    bmp = ViewHandler.Messaging.SmsSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // This case sets the same WMState as WM_PUK and captures the same WMWindow view,
                // but it saves the image under its own file name.
                case CustImageState.WM_PUK_UnlockSim:
                    fileName = path + "G003335";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SIMChangePINAfterPUK;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_PIN_UnlockSim:
                    fileName = path + "G003334";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SIMLockedPin;
                    bmp = ViewHandler.Modem.WMWindow.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search:
                    fileName = path + "G003259";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.Search ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search_AllHit:
                    fileName = path + "G003346";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SearchAllHit;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search_Messages:
                    fileName = path + "G003336";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SearchMessages;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search_Contacts:
                    fileName = path + "G003337";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SearchContacts;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search_Groups:
                    fileName = path + "G003338";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SearchGroups;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.SMS_Search_NoHit:
                    fileName = path + "G003339";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.SearchAllNoHit;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                // The activation reminder is captured from its own view after the
                // ActivationReminder state is set.
                case CustImageState.WM_ActivationReminder:
                    fileName = path + "G003356";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.ActivationReminder;
                    bmp = ViewHandler.Modem.ActivationReminder.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
                case CustImageState.WM_Windows7ConnectionSettings:
                    fileName = path + "G003358";
                    ViewHandler.Modem.WMState = ModemView.WMGUIState.SettingsConnectionWin7;
                    bmp = ViewHandler.Modem.WMSettings.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
               case CustImageState.SMS_PhoneBookImportExportDialog:
                    fileName = path + "G003362";
                    ViewHandler.Messaging.SMSState = MessagingView.SMSGUIState.PhoneBookImportExport ;
                    bmp = ViewHandler.Messaging.SMS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;

               case CustImageState.GPS_SettingsModeInternetAssisted:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsModeInternetAssisted;
                    fileName = path + "G003363";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
               case CustImageState.GPS_SettingsModeNetworkAssisted:
                    ViewHandler.Positioning.GPSState = PositioningView.GPSGUIState.SettingsModeNetworkAssisted;
                    fileName = path + "G003364";
                    bmp = ViewHandler.Positioning.GPS.CaptureScreen();
                    SaveImageOnDisc(bmp, fileName);
                    break;
            }
        }

        /// <summary>
        /// Adds 29 code-to-name pairs and then the same 29 pairs reversed, which gives 58 distinct
        /// keys. Dictionary.Add throws ArgumentException on a duplicate key, so adding an entry
        /// that repeats an existing code or name would make the constructor, and with it the
        /// Instance getter, throw.
        /// </summary>
        private void InitializeLanguageMapper()
        {
            languageMapper.Add("ar", "Arabic");
            languageMapper.Add("zh-Hant", "ChineseTraditional");
            languageMapper.Add("zh-Hans", "ChineseSimplified");
            languageMapper.Add("cs", "Czech");
            languageMapper.Add("de", "German");
            languageMapper.Add("da", "Danish");
            languageMapper.Add("en", "English");
            languageMapper.Add("es", "Spanish");
            languageMapper.Add("fi", "Finnish");
            languageMapper.Add("fr", "French");
            languageMapper.Add("el", "Greece");
            languageMapper.Add("hr", "Croatian");
            languageMapper.Add("hu", "Hungarian");
            languageMapper.Add("it", "Italian");
            languageMapper.Add("ja", "Japanese");
            languageMapper.Add("ko", "Korean");
            languageMapper.Add("nl", "Netherlands");
            languageMapper.Add("no", "Norwegian");
            languageMapper.Add("pt-BR", "PortugueseBrazil");
            languageMapper.Add("pl", "Polish");
            languageMapper.Add("pt", "Portuguese");
            languageMapper.Add("ro", "Rumanian");
            languageMapper.Add("ru", "Russian");
            languageMapper.Add("sk", "Slovakian");
            languageMapper.Add("sv", "Swedish");
            languageMapper.Add("th", "Thai");
            languageMapper.Add("tr", "Turkish");
            languageMapper.Add("he", "Hebrew");
            languageMapper.Add("sl", "Slovenian");

            // With the reversed half, a folder name looks up its code, so LanguageMapper["German"]
            // gives "de"; this class itself only indexes by code.
            languageMapper.Add("Arabic", "ar");
            languageMapper.Add("ChineseTraditional", "zh-Hant");
            languageMapper.Add("ChineseSimplified", "zh-Hans");
            languageMapper.Add("Czech", "cs");
            languageMapper.Add("German", "de");
            languageMapper.Add("Danish", "da");
            languageMapper.Add("English", "en");
            languageMapper.Add("Spanish", "es");
            languageMapper.Add("Finnish", "fi");
            languageMapper.Add("French", "fr");
            languageMapper.Add("Greece", "el");
            languageMapper.Add("Croatian", "hr");
            languageMapper.Add("Hungarian", "hu");
            languageMapper.Add("Italian", "it");
            languageMapper.Add("Japanese", "ja");
            languageMapper.Add("Korean", "ko");
            languageMapper.Add("Netherlands", "nl");
            languageMapper.Add("Norwegian", "no");
            languageMapper.Add("PortugueseBrazil", "pt-BR");
            languageMapper.Add("Polish", "pl");
            languageMapper.Add("Portuguese", "pt");
            languageMapper.Add("Rumanian", "ro");
            languageMapper.Add("Russian", "ru");
            languageMapper.Add("Slovakian", "sk");
            languageMapper.Add("Swedish", "sv");
            languageMapper.Add("Thai", "th");
            languageMapper.Add("Turkish", "tr");
            languageMapper.Add("Hebrew", "he");
            languageMapper.Add("Slovenian", "sl");
        }
    }
}
