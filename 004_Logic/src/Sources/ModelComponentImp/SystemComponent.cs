/*
 * Handles application-wide commands for the modem and GPS front ends: starting the SMS and GPS
 * utility programs, opening web links and the support link, and showing help pages. A command
 * arrives as one string whose part before the first underscore selects the action and whose second
 * part, if present, is its argument. Help resolves to an index.html under the application folder
 * for the current language, falling back to English, and a chapter query is appended based on the
 * tab selected in the modem, messaging or positioning user-state component. Failures to start
 * processes are logged rather than thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation;
using System.Globalization;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.ModelComponent
{
    internal class SystemComponent: ModelComponentBase,ISystemComponent
    {
        #region Properties

        /// <summary>
        /// User-state components are looked up on each access; GetHelpFileChapter reads their
        /// selected tab indexes.
        /// </summary>
        private IModemUserStateComponent WmUserState
        {
            get { return ModelComponentFactory.GetInstance<IModemUserStateComponent>(); }
        }

        private IMessagingUserState SmsUserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        private IPositioningUserState GpsUserState
        {
            get { return ModelComponentFactory.GetInstance<IPositioningUserState>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private Calvalin.Mbm.Customization.IWMCustomization Customization
        {
            get { return MbmPresentation.Customization.Modem; }
        }       

        /// <summary>
        /// Read through MbmFramework.Registry on every get. The setter discards the assigned value,
        /// as in the three properties below.
        /// </summary>
        public string Version
        {
            get { return MbmFramework.Registry.InstalledWMVersion; }
            set {; }
        }

        public bool IsWinSevenApi
        {
            get { return MbmFramework.Registry.IsWinSevenApi; }
            set {; }
        }

        /// <summary>
        /// Checked against the file system on every read. The path is built by plain concatenation,
        /// so it names a file inside the application folder only when ApplicationPath ends with a
        /// directory separator.
        /// </summary>
        public bool IsSmsUtilityAviable
        {
            get { return System.IO.File.Exists(MbmFramework.FileSystem.ApplicationPath + "SmsUtility.exe"); }
            set {; }
        }
            
        public bool IsGpsUtilityAviable
        {
            get { return System.IO.File.Exists(MbmFramework.FileSystem.ApplicationPath + "GpsUtility.exe"); }
            set {; }
        }
            
        #endregion

        #region Singleton init

        private static SystemComponent mInstance;

        public static SystemComponent Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new SystemComponent();
                return mInstance;
            }
        }

        private SystemComponent()
        {
        }

        #endregion

        #region Public Methods
        public override void InitializeComponent()
        {
        }

        /// <summary>
        /// Asks the presentation layer to close the help files browser when the component is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            MbmPresentation.UserMessage.CloseHelpFilesBrowser();
        }
        #endregion

        #region ICommand

        protected override bool mCanExecute
        {
            get { return true; }
        }

        #endregion

        #region Command handling

        /// <summary>
        /// Example: "ShowHelp_WmSettings" splits into "ShowHelp" and "WmSettings". Parts after the
        /// second are ignored, so an argument that itself contains an underscore is cut off there,
        /// as in "OpenLink_a_b" passing just "a". Unrecognised first parts are ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            char[] characterToSplit = {'_'};
            var lstRawMessages = message.Split(characterToSplit);

            if (lstRawMessages.Length <= 0) 
                return;

            switch (lstRawMessages[0])
            {
                case "StartGpsUtility":
                    CommandStartGpsUtility();
                    break;
                case "StartSmsUtility":
                    CommandStartSmsUtility();
                    break;
                case "OpenSupportLink":
                    CommandOpenSupportLink();
                    break;
                case "OpenLink":
                    {
                        // A missing argument becomes an empty string, which CommandOpenLink then
                        // ignores.
                        var link = lstRawMessages.Length >= 2 ? lstRawMessages[1] : "";
                        CommandOpenLink(link);
                        break;
                    }                
                case "ShowHelp":
                    {
                        // An empty application part opens the help index without a chapter.
                        var applicationPart = lstRawMessages.Length >= 2 ? lstRawMessages[1] : "";
                        CommandShowHelp(applicationPart);
                        break;
                    }
            }
        }

        #region Open Link 

        /// <summary>
        /// Tar strängen link och öppnar dess i defaultsidan i defaultwebbläsaren
        /// </summary>
        /// <param name="str">tex en webbadress</param>
        private void CommandOpenLink(string str)
        {
            // Null or empty links are ignored; any exception from starting the link is logged with
            // the link text and swallowed.
            if (str == null || str == string.Empty) 
                return;

            try
            {
                System.Diagnostics.Process.Start(ToUrl(str));
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.Log(Severity.Error, "Failed to open link {0}. {1}", str, ex.Message);
            }
        }

        /// <summary>
        /// The support address comes from the modem customization; an empty value means nothing is
        /// opened.
        /// </summary>
        private void CommandOpenSupportLink()
        {
            if (Customization.AboutSupportText.Equals(string.Empty)) 
                return;

            try
            {
                System.Diagnostics.Process.Start(ToUrl(Customization.AboutSupportText));
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.Log(Severity.Error, "Failed to open the support link: " + ex.Message);
            }
        }

        private string ToUrl(string p)
        {
            String urlLink = p;
            if (urlLink.StartsWith("http://") || urlLink.StartsWith("https://")) 
                return urlLink;
            urlLink = "http://" + urlLink;

            return urlLink;
        }

        #endregion      

        #region Utility

        // Start sequence
        private void CommandStartSmsUtility()
        {
            OpenNewInstanceOfSMSUtility();
        }

        private void CommandStartGpsUtility()
        {
            OpenNewInstanceOfGPSUtility();
        }

        /// <summary>
        /// Starts the utility from the application folder by its name without an extension; a
        /// failure is logged with the exception and not rethrown.
        /// </summary>
        public void OpenNewInstanceOfSMSUtility()
        {
            try
            {
                System.Diagnostics.Process.Start(MbmFramework.FileSystem.ApplicationPath + "SmsUtility");
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.LogException(ex, "Could not open the SMS Utility");
            }   
        }

        public void OpenNewInstanceOfGPSUtility()
        {
            try
            {
                System.Diagnostics.Process.Start(MbmFramework.FileSystem.ApplicationPath + "GpsUtility");
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.LogException(ex, "Could not open the GPS Utility");
            }            
        }
        #endregion

        #region Help

        /// <summary>
        /// Opens the index.html of the current language help files directory in the browser. 
        /// Falls back to english if no help files exists in the current language.
        /// Opens the specific chapter if it is provided in the messages sent from the model (parameter: applicationPart).
        /// Indentical to OpenLink but more specific due to that it has the current language and application embedded in the function.
        /// </summary>
        private void CommandShowHelp(string applicationPart)
        {
            // The language name selects the help folder, and the process type decides between the
            // GPS folder variant and the plain one.
            string language = ((Message.Message)MbmPresentation.MbmMessage.ModemMessage).GetCurrentLanguageName();
            // Any process other than GPS is treated as WM.
            string application = (MbmFramework.Process.CurrentProcess == MbmSystem.MbmProcesses.GPS) ? "GPS" : "WM";
            string filePath = GetHelpFilePath(language, application);

            // The lookup tries the current language first and then the English folder; if neither
            // index.html exists only a warning is logged and no help is shown.
            if (File.Exists(filePath))
            {
                string pathAndChapter = GetHelpFileChapter(applicationPart, filePath);
                MbmPresentation.UserMessage.ShowHelpFiles(pathAndChapter);
            }
            else
            {
                MbmFramework.Debug.Log(Severity.Warning, "Current Windows UI Culture = {0}. WM culture = {1}. " +
                    "Could not locate the helpfiles at: " + filePath + ". Falling back to english.",
                    CultureInfo.CurrentUICulture.Name, language);

                //If the language of the culture is english ((en-us,en-au,en-uk and so on) but there exists no corresponding 
                // folder for the current culture (that is us lg for example) then...
                // Fall back to the english help files which should always exist in home diretory.
                language = ((Message.Message)MbmPresentation.MbmMessage.ModemMessage).GetLanguageCodeFromSupportedLanguage(Enums.SupportedLanguages.English);
                // The chapter is computed only after the file check succeeds, so a missing folder
                // never leads to a chapter being opened.
                filePath = GetHelpFilePath(language, application);

                if (File.Exists(filePath))
                {
                    string pathAndChapter = GetHelpFileChapter(applicationPart, filePath);
                    MbmPresentation.UserMessage.ShowHelpFiles(pathAndChapter);
                }
                else
                {
                    MbmFramework.Debug.Log(Severity.Warning, "Could not locate the english helpfiles at: " + filePath);
                }
            }
        }

        /// <summary>
        /// Example: for a language name &lt;lang&gt;, "GPS" gives ApplicationPath +
        /// "&lt;lang&gt;_GPS\index.html" and any other application gives ApplicationPath +
        /// "&lt;lang&gt;\index.html". Only the exact string "GPS" takes the first form.
        /// </summary>
        private string GetHelpFilePath(string language, string application)
        {            
            string helpIndexHtmlPath = string.Empty;
            if (application.Equals("GPS"))
            {
                helpIndexHtmlPath = MbmFramework.FileSystem.ApplicationPath + language + "_GPS\\index.html";
                MbmFramework.Debug.Log(Severity.Debug, "Application and path to help files: " + application + ": " + helpIndexHtmlPath);
            }
            else
            {
                helpIndexHtmlPath = MbmFramework.FileSystem.ApplicationPath + language + "\\index.html";
                MbmFramework.Debug.Log(Severity.Debug, "Application and path to help files: " + application + ": " + helpIndexHtmlPath);
            }
            return helpIndexHtmlPath;
        }

        /// <summary>
        /// Returns the specific chapter that belongs to the tab which user has pressed help button on, concat to helpfile path.
        /// Returns only helpfile path if there is no specific chapter to open.
        /// </summary>
        /// <param name="applicationPart">In html-stream, which WM/GPS/SMS application, to the helpfile</param>
        /// <param name="filePath">In html-stream, the path to the file that contains the chapters</param>
        /// <returns>In html-stream, full path and specific chapter as string </returns>
        private string GetHelpFileChapter(string applicationPart, string filePath)
        {
            // The outer switch picks which user-state component's tab is read; the inner switches
            // map its tab index to a chapter query.
            string chapter = string.Empty;

            switch (applicationPart)
            {
                case "":
                    chapter = string.Empty;
                    break;

                case "WirelessManager":
                    switch (WmUserState.SelectedGUITab)
                    {
                        case (int)Enums.WMGuiTabs.Network:
                            // On the Network tab the chapter depends on the module state:
                            // CommunicatingWithPin selects a different page than every other
                            // state.
                            if (Device.ModuleState == Enums.ModuleState.CommunicatingWithPin)
                            {
                                chapter = "?page=D003189"; //chapter network selection (locked)                                
                            }
                            else
                            {
                                chapter = "?page=D003210"; //chapter network selection
                            }
                            break;
                        case (int)Enums.WMGuiTabs.Connect:
                            chapter = "?page=D003191"; //chapter connect
                            break;
                        case (int)Enums.WMGuiTabs.Usage:
                            chapter = "?page=D003192"; //chapter usage
                            break;
                        case (int)Enums.WMGuiTabs.About:
                            chapter = "?page=D003198"; //chapter about
                            break;
                    }
                    break;

                case "WmSettings":
                    switch (WmUserState.SelectedSettingsTab)
                    {
                        case (int)Enums.SettingTabs.Sim:
                            chapter = "?page=D003193"; //chapter sim setting
                            break;
                        case (int)Enums.SettingTabs.Profiles:
                            chapter = "?page=D003194"; //chapter profiles
                            break;
                        case (int)Enums.SettingTabs.License:
                            chapter = "?page=D003195"; //chapter license setting
                            break;
                        case (int)Enums.SettingTabs.Network:
                            chapter = "?page=D003196"; //chapter network setting
                            break;
                        case (int)Enums.SettingTabs.Activation:
                            chapter = "?page=D003197"; //chapter activation
                            break;
                        // Only the settings view has a default: an unmatched tab index there falls
                        // back to the same page as the Usage tab.
                        default:
                            chapter = "?page=D003192";
                            break;
                    }
                    break;

                // Fixed pages that do not depend on any selected tab.
                case "WmMultipleProfiles":
                        chapter = "?page=D003190"; //chapter multiple profiles
                    break;

                case "WmAbout":
                    chapter = "?page=D003198"; //chapter about
                    break;

                // The SMS and GPS views read their own user-state components; tab values outside
                // the listed cases leave the chapter empty.
                case "SmsManager":
                    switch (SmsUserState.SelectedTab)
                    {
                        case (int)Enums.SMSGuiTabs.Inbox:
                            chapter = "?page=D003202"; //chapter inbox
                            break;
                        case (int)Enums.SMSGuiTabs.New:
                            chapter = "?page=D003203"; //chapter new message
                            break;
                        case (int)Enums.SMSGuiTabs.Settings:
                            chapter = "?page=D003204"; //chapter message settings
                            break;
                        case (int)Enums.SMSGuiTabs.History:
                            chapter = "?page=D003205"; //chapter history
                            break;
                        case (int)Enums.SMSGuiTabs.Statistic:
                            chapter = "?page=D003206"; //chapter statistic
                            break;
                    }
                    break;

                case "GpsManager":
                    switch (GpsUserState.SelectedGuiTab)
                    {
                        case (int)Enums.GPSGuiTabs.Gps:
                            chapter = "?page=D003221"; //chapter gps
                            break;
                        case (int)Enums.GPSGuiTabs.Settings:
                            chapter = "?page=D003222"; //chapter gps settings
                            break;
                        case (int)Enums.GPSGuiTabs.About:
                            chapter = "?page=D003223"; //chapter gps about
                            break;
                    }
                    break;

                default:
                    chapter = string.Empty;
                    break;
            }

            // An empty chapter, from an empty or unknown application part or an unmatched tab,
            // returns the bare index path; otherwise the result is the path followed directly by
            // the chapter query.
            if (chapter.Equals(string.Empty))
                return filePath;

            MbmFramework.Debug.Log(Severity.Debug, "Path to help files and specific chapter: " + filePath + chapter);

            filePath = filePath + chapter;
            return filePath;
        }
        #endregion

        #endregion Command handling

    }
}
