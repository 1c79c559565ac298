/*
 * Supplies localized UI strings and a text direction by reading string entries from .resources
 * files embedded in the executing assembly. The constructor picks a language through a static
 * cache. It tries a test override first, then, on Windows with major version 5, the current UI
 * culture, then the Windows MUI preferred-language lists, and finally English. Each candidate is
 * matched against a fixed table of culture names, with a redirect table and a step that strips the
 * region part. Every string property calls getMessage with its own name, which reads the
 * current-language reader and falls back to the embedded English file. SetLanguage switches the
 * culture at runtime, reloads the reader, and raises LanguageChanged and then PropertyChanged for
 * every property so bound views can refresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Text;
using Calvalin.Mbm.Debug;
using SeverityLogLevels = Calvalin.Mbm.Debug.Severity;
using Calvalin.Mbm.Enums;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;


namespace Calvalin.Mbm.Message
{
    /// <summary>
    /// Derived classes must implement UpdateLanguage. The constructor fixes the language, and
    /// SetLanguage can change it later; both go through UpdateResourceReader before any string is
    /// read.
    /// </summary>
    public abstract class Message : INotifyPropertyChanged
    {
        /// <summary>
        /// After construction this holds the culture chosen for messages, not the OS culture. Its
        /// Name builds the embedded resource name and its TextInfo sets the flow direction.
        /// </summary>
        protected CultureInfo m_cultureInfo;
        /// <summary>
        /// Reader for the current language, or the cached English reader when no embedded file
        /// exists for the current culture name.
        /// </summary>
        private ResourceReader mBaseReader;
        /// <summary>
        /// English reader, created on first use by GetFallbackReader and then reused for the life
        /// of the instance.
        /// </summary>
        private ResourceReader mBaseFallbackReader;
        /// <summary>
        /// Only stored by the constructor here; it is protected so derived classes can read it.
        /// </summary>
        protected Customizations m_customisation;
        private FlowDirection m_flowDirection;
        /// <summary>
        /// Maps each language enum value to the culture name used both for matching OS languages
        /// and for building resource file names.
        /// </summary>
        private Dictionary<SupportedLanguages, String> m_languageLookUp;
        /// <summary>
        /// Incremented once for each key that neither reader can supply, so missing messages show
        /// distinct text.
        /// </summary>
        protected int mNoMessageCounter;

        #region Message Properties

        /// <summary>
        /// Each getter does a new lookup on every read, using the property name as the resource
        /// key, so the returned text follows the current language after SetLanguage.
        /// </summary>
        public string Apply { get { return getMessage("Apply"); } }
        public string Cancel { get { return getMessage("Cancel"); } }
        public string Clear { get { return getMessage("Clear"); } }
        public string Close { get { return getMessage("Close"); } }
        public string Delete { get { return getMessage("Delete"); } }
        public string Default { get { return getMessage("Default"); } }
        public string Edit { get { return getMessage("Edit"); } }
        public string Change { get { return getMessage("Change"); } }
        public string Exit { get { return getMessage("Exit"); } }
        public string New { get { return getMessage("New"); } }
        public string No { get { return getMessage("No"); } }
        public string Off { get { return getMessage("Off"); } }
        public string Ok { get { return getMessage("Ok"); } }
        public string On { get { return getMessage("On"); } }
        public string Reset { get { return getMessage("Reset"); } }
        public string Save { get { return getMessage("Save"); } }
        public string Yes { get { return getMessage("Yes"); } }
        public string AdvancedSettings { get { return getMessage("AdvancedSettings"); } }
        public string PIN { get { return getMessage("PIN"); } }
        public string Continue { get { return getMessage("Continue"); } }
        public string EditEllipsis { get { return getMessage("EditEllipsis"); } }
        public string NewEllipsis { get { return getMessage("NewEllipsis"); } }
        public string ImportEllipsis { get { return getMessage("ImportEllipsis"); } }
        public string ExportEllipsis { get { return getMessage("ExportEllipsis"); } }
        public string SettingsButtonAdvanced { get { return getMessage("SettingsButtonAdvanced"); }}
        public string WMMenuHelp { get { return getMessage("WMMenuHelp"); } }
        public string ToolTipWMWindowHelpButton { get { return getMessage("ToolTipWMWindowHelpButton"); } }
        public string AccessPointName { get { return getMessage("AccessPointName"); } }
        public string Settings { get { return getMessage("Settings"); } }
        public string Connection { get { return getMessage("Connection"); } }
        public string LanguageName { get { return getMessage("LanguageName"); } }
        public string ProvisioningMessage { get { return getMessage("ProvisioningMessage"); } }
        public string ProvisioningMessageTitle { get { return getMessage("ProvisioningMessageTitle"); } }
        public string DoNotShowThisWarningAgain {get {return getMessage("DoNotShowThisWarningAgain"); }}
        public string MessageBoxMissingInformationHeader{get {return getMessage("MessageBoxMissingInformationHeader");}}
        public string MessageBoxInvalidOperationHeader{get {return getMessage("MessageBoxInvalidOperationHeader");}}
        public string MessageBoxErrorWhenDeletingHeader{get {return getMessage("MessageBoxErrorWhenDeletingHeader");}}
        public string MessageBoxErrorWhenSavingHeader{get {return getMessage("MessageBoxErrorWhenSavingHeader");}}
        public string MessageBoxFileNotFoundHeader{get {return getMessage("MessageBoxFileNotFoundHeader");}}
        public string MessageBoxChangesMadeHeader{get{return getMessage("MessageBoxChangesMadeHeader");}}
        public string MessageBoxChangesMadeText { get { return getMessage("MessageBoxChangesMadeText");}}
        public string AccessDenied { get { return getMessage("AccessDenied");}}
        public string NotUsedOnGuestAccounts {get {return getMessage("NotUsedOnGuestAccounts");}}
        public string Guest {get {return getMessage("Guest");}}
        public string Initializing {get {return getMessage("Initializing");}} 
        public string DummyStringNumber {get {return getMessage("DummyStringNumber");}}
        public string DummyMyServiceCenterNumber {get {return getMessage("DummyMyServiceCenterNumber");}}
        public string DummyMyPhoneNumber {get {return getMessage("DummyMyPhoneNumber");}}
        public string IPv4 {get {return getMessage("IPv4");}}
        public string IPv6 {get {return getMessage("IPv6");}}
        #endregion

        #region Variables

        /// <summary>
        /// The constructor and SetLanguage write the backing field directly. In SetLanguage the
        /// later loop over all properties still raises the change notification for this one.
        /// </summary>
        public FlowDirection FlowDirection
        {
            get { return m_flowDirection; }
            set
            {
                // Notifies only on a real change, so setting the same direction again raises no
                // event.
                if (m_flowDirection != value)
                {
                    m_flowDirection = value;
                    this.OnPropertyChanged("FlowDirection");
                }
            }
        }

        public string SettingsTypeOfIPUsed { get { return getMessage("SettingsTypeOfIPUsed"); } }

        /* TR HU55548 to identify the correct language in Multilingual WinXP systems */
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool GetThreadPreferredUILanguages(uint dwFlags, ref uint pulNumLanguages, IntPtr pwszLanguagesBuffer, ref uint pcchLanguagesBuffer);
    
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool GetSystemPreferredUILanguages(uint dwFlags, ref uint pulNumLanguages, IntPtr pwszLanguagesBuffer, ref uint pcchLanguagesBuffer);

        /* TR  HU57856, HU57872 */
        static string selectedMUILanguage = "";

        /// <summary>
        /// Raised by SetLanguage after the reader and flow direction are updated and before the
        /// per-property notifications.
        /// </summary>
        public event LanguageChangedEventHandler LanguageChanged;

        /*
         * To enable automatic testing  
         */
        private UserSelectedLanguage userSelectedTestLanguage = new UserSelectedLanguage();
        
        #endregion

        #region Methods

        /// <summary>
        /// Called by SetLanguage after the new reader is loaded, so an override can already read
        /// strings in the new language. The constructor does not call it.
        /// </summary>
        protected abstract void UpdateLanguage();
        
        protected Message(Customizations customization) 
        {
            // Must run first because GetXPLanguage and GetMUILanguage match candidates against the
            // values of this table.
            initLookUp();

            // The starting culture is only logged and used as input for the XP path; it is
            // replaced further down.
            m_cultureInfo = CultureInfo.CurrentUICulture;

            MbmFramework.Debug.Log(Severity.DEBUG, "Current UI Culture = {0}", new object[] { m_cultureInfo.Name });
            
            /* selectedMUILanguage from UserSelectedLanguage.cs if available. Else find it */
            if (selectedMUILanguage == "")
            {
                // The test override is taken only while the static cache is empty. Once it holds a
                // value, detection is skipped for this and every later instance.
                selectedMUILanguage = userSelectedTestLanguage.Language; 
            }
            
            if (IsOsVersionXP())
            { 
                MbmFramework.Debug.Log(SeverityLogLevels.XP_Debuggs, "XP.");
                if (selectedMUILanguage == "")
                {
                    // GetXPLanguage returns an empty string when the culture matches nothing,
                    // which lets the MUI path below run as well.
                    selectedMUILanguage = GetXPLanguage(m_cultureInfo.Name);
                }
            }
            
            if (selectedMUILanguage == "")
            {
                // On failure or exception this also yields an empty string, so the English default
                // below always leaves a non-empty name.
                selectedMUILanguage = GetMUILanguage();
            }

            if (selectedMUILanguage == "")
            {
                selectedMUILanguage = "en";
                MbmFramework.Debug.Log(Severity.WARNING, "Culture not found using English");
            }
            
            // The name comes from the override, the lookup table, the redirect table or the
            // English default. From the last three it is always a table value such as "de" or
            // "zh-Hans".
            m_cultureInfo = new CultureInfo(selectedMUILanguage);
            MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "Saved Culture Used, Culture ={0}", new object[] { m_cultureInfo.Name });

            // A right-to-left culture such as "ar" or "he" gives RightToLeft; all others give
            // LeftToRight.
            m_flowDirection = (m_cultureInfo.TextInfo.IsRightToLeft) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            m_customisation = customization;
            
            /* m_cultureInfo is used in getMessage(), the output message depends on this */
            UpdateResourceReader();
        }

        private void UpdateResourceReader()
        {
            // The name is the prefix joined to the culture name, for example culture "pt-BR" gives
            // "Calvalin.Mbm.Message.GenericLang.Langpt-BR.resources". The lookup has to match the
            // embedded name exactly.
            String fileName = "Calvalin.Mbm.Message.GenericLang.Lang" + m_cultureInfo.Name + ".resources";
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream(fileName);

            // GetManifestResourceStream returns null when no resource has that name. The English
            // reader is then used, so every string shows in English.
            if (stream != null)
            {
                mBaseReader = new ResourceReader(stream);//load message file set selected by user, based on language selection and override generic language
            }
            else
            {
                mBaseReader = GetFallbackReader();
            }
        }

        private ResourceReader GetFallbackReader()
        {
            // Created lazily so the English file is opened only when the current language lacks a
            // file or a key. The same instance then serves both uses.
            if (mBaseFallbackReader == null)
            {
                
                String fileName = "Calvalin.Mbm.Message.GenericLang.Langen.resources"; 
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream(fileName);
                mBaseFallbackReader = new ResourceReader(stream);//load English message file 
            }
            return mBaseFallbackReader;
        }

        /// <summary>
        /// Exact match against table values, so "de" gives true while "de-DE" gives false.
        /// </summary>
        private bool isSupportedCulture(CultureInfo p_cultureInfo)
        {
          return m_languageLookUp.Values.Contains(p_cultureInfo.Name);
        }
        
        private void initLookUp()
        {
            
            m_languageLookUp = new Dictionary<SupportedLanguages, string>();
            m_languageLookUp.Add(SupportedLanguages.AR, "ar");
            m_languageLookUp.Add(SupportedLanguages.CHT, "zh-Hant");
            m_languageLookUp.Add(SupportedLanguages.CHS, "zh-Hans");
            m_languageLookUp.Add(SupportedLanguages.CS, "cs");
            m_languageLookUp.Add(SupportedLanguages.DE, "de");
            m_languageLookUp.Add(SupportedLanguages.DA, "da");
            m_languageLookUp.Add(SupportedLanguages.EN, "en");
            m_languageLookUp.Add(SupportedLanguages.ES, "es");
            m_languageLookUp.Add(SupportedLanguages.FI, "fi");
            m_languageLookUp.Add(SupportedLanguages.FR, "fr");
            m_languageLookUp.Add(SupportedLanguages.EL, "el");
            m_languageLookUp.Add(SupportedLanguages.HR, "hr");
            m_languageLookUp.Add(SupportedLanguages.HU, "hu");
            m_languageLookUp.Add(SupportedLanguages.IT, "it");
            m_languageLookUp.Add(SupportedLanguages.JA, "ja");
            m_languageLookUp.Add(SupportedLanguages.KO, "ko");
            m_languageLookUp.Add(SupportedLanguages.NL, "nl");
            m_languageLookUp.Add(SupportedLanguages.NO, "no");
            m_languageLookUp.Add(SupportedLanguages.PTBR, "pt-BR");
            m_languageLookUp.Add(SupportedLanguages.PL, "pl");
            m_languageLookUp.Add(SupportedLanguages.PT, "pt");
            m_languageLookUp.Add(SupportedLanguages.RO, "ro");
            m_languageLookUp.Add(SupportedLanguages.RU, "ru");
            m_languageLookUp.Add(SupportedLanguages.SK, "sk");
            m_languageLookUp.Add(SupportedLanguages.SV, "sv");
            m_languageLookUp.Add(SupportedLanguages.TH, "th");
            m_languageLookUp.Add(SupportedLanguages.TR, "tr");
            m_languageLookUp.Add(SupportedLanguages.HE, "he");
            m_languageLookUp.Add(SupportedLanguages.SL, "sl");
        }

        /* TR  HU57856, HU57872   START */
        private bool IsOsVersionXP()
        {
            OperatingSystem os = Environment.OSVersion;
            Version v = os.Version;

            // Major version 5 covers Windows XP and also Windows 2000 and Server 2003, so all of
            // them take the XP detection path.
            if (v.Major == 5)
            {
                // is OS version is XP
                return true;
            }
            else
            {
                // OS version is not XP
                return false;
            }

        }

        /* TR  HU57856, HU57872   END */

        public Dictionary<string, SupportedLanguages> GetSupportedLanguages()
        {
            // Keys are the enum names as text (for example "PTBR"), not the culture names held in
            // m_languageLookUp.
            Dictionary<string, SupportedLanguages> temp = new Dictionary<string, SupportedLanguages>();
            foreach (SupportedLanguages item in Enum.GetValues(typeof(SupportedLanguages)))
            {
                string key = item.ToString();
                temp.Add(key, item);
            }
            return temp;
        }

        public SupportedLanguages GetCurrentLanguage()
        {
            // Stays EN when the current culture name equals no table value, for example a test
            // override such as "en-US".
            SupportedLanguages tempLanguage = SupportedLanguages.EN; // english is fallback language
            foreach (SupportedLanguages item in Enum.GetValues(typeof(SupportedLanguages)))
            {//loop all languages
                // Indexes the table with every enum value. The loop does not stop, so if two
                // entries ever matched, the last one would win.
                if (m_languageLookUp[item].Equals(m_cultureInfo.Name))
                {
                    tempLanguage = item;
                }
            }
            return tempLanguage;
        }
        
        public string GetCurrentLanguageName()
        {
            // Returns the culture name for the current language, or "en" when GetCurrentLanguage
            // fell back to EN.
            return m_languageLookUp[GetCurrentLanguage()];
        }

        public void SetLanguage(SupportedLanguages p_lang)
        {
            // The new culture always comes from the table, so a later getMessage reads the file
            // named after that table value.
            m_cultureInfo = new CultureInfo(m_languageLookUp[p_lang]);

            UpdateResourceReader();
            // Runs after UpdateResourceReader so the derived override already sees strings in the
            // new language.
            UpdateLanguage();

            m_flowDirection = (m_cultureInfo.TextInfo.IsRightToLeft) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            OnLanguageChanged();
            
            // Uses each property's DisplayName, which is the property name unless a DisplayName
            // attribute changes it. This covers every string property and FlowDirection, so
            // bindings re-read all of them.
            var properties = from property in TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>()
                             select property.DisplayName;
            foreach (var property in properties)
            {
                OnPropertyChanged(property);
            }
        }

        public string GetLanguageCodeFromSupportedLanguage(SupportedLanguages lang)
        {
            return m_languageLookUp[lang];
        }

        /* TR HU55548 to identify the correct language in Multilingual WinXP systems */
        /* TR HU57856, HU57872   Date site  2010.03.15 Implement a new solution to replace the old one (ResourceManager) */
        private string GetMUILanguage()
        {
            /* TR HU57856, HU57872 start: the following code looks for custom language based on the rule specified by MUI */
            string selectedLanguage = "";

            // Passed as the flags argument of GetSystemPreferredUILanguages.
            const uint MUI_LANGUAGE_NAME = 8;
            // Passed as the flags argument of GetThreadPreferredUILanguages.
            const uint MUI_PREFERRED_UI_LANGUAGES = 32;               
                uint numLanguages = 0;
                // Passed by reference. After a successful call it holds the length the API
                // reports, which is then used as the character count for reading the buffer.
                uint bufferSize = 2048;            
            
                /* TR HU55548 */
                try
                {           
                    // Get system preferred UI language
                    // By this way we are selecting the language that the user chose during OS installation
                    uint sysNumLanguages = 0;
                    uint sysBufferSize = 2048;

                    IntPtr pointerLanguageBuffer = Marshal.AllocCoTaskMem((int)bufferSize);
                    IntPtr pointerSystemLanguageBuffer = Marshal.AllocCoTaskMem((int)bufferSize);
                    String systemPreferredLang = "";
                    
                    // The API fills the buffer with language names separated by null characters,
                    // followed by a final null.
                    bool isSys = GetSystemPreferredUILanguages(MUI_LANGUAGE_NAME, ref sysNumLanguages, pointerSystemLanguageBuffer, ref sysBufferSize);
                   
                    if (isSys)
                    {
                        // Reading the reported length keeps embedded null separators. TrimEnd with
                        // a one-element char array removes the trailing null characters.
                        systemPreferredLang = Marshal.PtrToStringAuto(pointerSystemLanguageBuffer, (int) sysBufferSize);
                        systemPreferredLang = systemPreferredLang.TrimEnd(new char[1]);
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. GetSystemPreferredUILanguages: {0}, numLang: {1}, langBuf: {2}", new object[] { systemPreferredLang, sysNumLanguages, sysBufferSize });                         
                    }
                    else
                    {                        
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_DebugErrors, "MUI. Couldn't get System preferred UI language from GetSystemPreferredUILanguages.");
                    }

                    // to get languages list for Vista/Win7 (xp ERROR_INSUFFICIENT_BUFFER error (122) occurs)
                    string language = "";

                    // If this call fails, language stays empty and only the system language
                    // reaches the list step.
                    bool isPref = GetThreadPreferredUILanguages(MUI_PREFERRED_UI_LANGUAGES, ref numLanguages, pointerLanguageBuffer, ref bufferSize);
                    
                    if (isPref)
                    {
                        // Left untrimmed, so splitting it later yields trailing empty entries,
                        // which GetMUILangugeFromLanguageList skips.
                        language = Marshal.PtrToStringAuto(pointerLanguageBuffer, (int)bufferSize);
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. GetThreadPreferredUILanguages. numLang: {0}, langBuf: {1}.", new object[] { numLanguages, bufferSize });
                    }
                    else
                    {                        
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_DebugErrors, "MUI. Couldn't get languages from GetThreadPreferredUILanguages.");
                    }
                                                       
                    // Returns an empty string when no candidate matches the table, the redirects
                    // or a neutral form.
                    selectedLanguage = GetMUILangugeFromLanguageList(language, systemPreferredLang); 
                    /* TR HU57856, HU57872   END*/
                    
                    Marshal.FreeCoTaskMem(pointerLanguageBuffer);
                    Marshal.FreeCoTaskMem(pointerSystemLanguageBuffer);
                }
                catch (Exception e)
                {                    
                    // An exception anywhere in the block leaves selectedLanguage empty, so the
                    // constructor falls back to English.
                    MbmFramework.Debug.LogException(e, "MUI. Exception when calling GetThreadPreferredUILanguages.");
                }
      
            return selectedLanguage;
        }

        /* TR HU57856, HU57872 */
        private string GetMUILangugeFromLanguageList(string lang, string systemPreferredLang) 
        {
            // Builds a candidate list ordered as: the first thread language, then the system
            // language, then the remaining thread languages, dropping duplicates and empty
            // entries. It returns the first candidate that can be matched.
            string selectedLanguage = "";

            /* language has a list of languages with the separator char.
             * list is started with the language selected by the user that has installed Win7 or Vista.
             * The language selected by the user can be neutral or specific */
            string[] languages = lang.Split(new char[1]);
            
             List<string> orderedLanguageList = new List<string>();

             // An empty input string splits into a single empty entry, so nothing is added here
             // and the system language becomes the first candidate.
             if (languages.Length > 0 && languages[0] != "")
             {
                 orderedLanguageList.Add(languages[0]);
                 MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Adding language item to list: {0}. User preferred UI language.", new object[] { languages[0] });
             }

             if (systemPreferredLang != "" && !orderedLanguageList.Contains(systemPreferredLang))
             {
                 orderedLanguageList.Add(systemPreferredLang);
                 MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Adding language item to list: {0}. System preferred language", new object[] { systemPreferredLang });
             }
             
             for (int i = 1; i < languages.Length; i++)
             {                 
                 string aLang = languages[i];
                 
                 if (aLang != "" && !orderedLanguageList.Contains(aLang))
                 {
                     orderedLanguageList.Add(aLang);
                     MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Adding language item to list: {0}", new object[] { aLang });
                 }
             }
             
            // we are trying to find the user preferred language in the order it comes from OS.
            string redirected = "";
            // Each candidate goes through three checks in turn (exact, redirect, neutral) before
            // the next one is tried. With the list fr-CA, de-DE, en-US, fr-CA fails the first two
            // checks but its neutral form "fr" matches, so de-DE is never looked at.
            foreach (string language in orderedLanguageList)
            {
                // First try to use the specific language with specific region/country. eg) 'zh-CN', 'zh-TW', 'zh-HK', 'fr-BE', 'fr-CA' etc.
                if (m_languageLookUp.ContainsValue(language))
                {
                        selectedLanguage = language;
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Selected language: {0}", new object[] { selectedLanguage });                        
                        break;
                }

                // Some specific languages should be handled not automatically
                // These languages should be handled manually by mapping tables
                if (RedirectLanguage(language, out redirected))
                {
                        selectedLanguage = redirected;
                        MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Selected language: {0}. Redirected.", new object[] { selectedLanguage });                        
                        break;
                }                

                // If any specific language were not found then the user preferred language should be used
                // GUI doesnt have 'Always use this language, and not ask again' selection, so user should be asked,
                // for the language was not specified in the specific language list
                // Then load the neutral language if it exists in the languages list.-
                if (language.Contains("-"))
                {
                    int ix = language.IndexOf("-");
                    string neutralLanguage = language.Remove(ix);
                        if (m_languageLookUp.ContainsValue(neutralLanguage))
                        {
                                       selectedLanguage = neutralLanguage;
                                MbmFramework.Debug.Log(SeverityLogLevels.MUI_Debuggs, "MUI. Selected language: {0}. Neutral language.", new object[] { selectedLanguage });
                                break;
                        }
                }
            }

            return selectedLanguage;
        }

        /* Specific languages should be handled not automatically
         * If any specific language were handled automatically then the user preferred language will be selected */
        private bool RedirectLanguage(string language, out string selectedLanguage) 
        {
            // Maps names that exact or neutral matching would miss onto a supported language. The
            // Chinese variants go to the simplified or traditional entry, Catalan, Basque and
            // Galician go to Spanish, and the Norwegian variants go to "no".
            bool isRedirected = false;
            selectedLanguage = "";
            
            // Only the listed names are redirected. For example "zh-SG" is not listed and stays
            // unmatched here.
            if (language.Equals("zh-CHS") || language.Equals("zh") || language.Equals("zh-CN"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.CHS];
            else if (language.Equals("zh-CHT") || language.Equals("zh-HK"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.CHT];
            else if (language.Equals("ca-ES") || language.Equals("ca"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.ES];
            else if (language.Equals("eu-ES") || language.Equals("eu"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.ES];
            else if (language.Equals("gl-ES") || language.Equals("gl"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.ES];
            else if (language.Equals("nb-NO") || language.Equals("nn-NO"))
                selectedLanguage = m_languageLookUp[SupportedLanguages.NO];
                                                            
            // Every branch above assigns a non-empty table value, so a non-empty result means a
            // redirect happened.
            if (selectedLanguage != "") 
                isRedirected = true;

            return isRedirected;                
        }

        /// <summary>
        /// Applies the same three checks as the list path to one culture name. "fr-BE" gives "fr",
        /// "nn-NO" gives "no", and "en-US" gives "en".
        /// </summary>
        private string GetXPLanguage(string cultureInfoStr) 
        {            
            string selectedLanguage = "";
            string redirected = "";

            if (m_languageLookUp.ContainsValue(cultureInfoStr))
            {
                selectedLanguage = cultureInfoStr;
                MbmFramework.Debug.Log(SeverityLogLevels.XP_Debuggs, "MUI. XP. Selected language: {0}", new object[] { selectedLanguage });                
            }
            else if (RedirectLanguage(cultureInfoStr, out redirected))
            {
                selectedLanguage = redirected;
                MbmFramework.Debug.Log(SeverityLogLevels.XP_Debuggs, "MUI. XP. Selected language: {0}. Redirected.", new object[] { selectedLanguage });                               
            }

            else
            {
                // A name without a hyphen that matched neither check returns an empty string,
                // which leaves the MUI path to try next.
                if (cultureInfoStr.Contains("-")) // if language has a region part (ie 'fr-BE') then cut it off and resend only the language part
                {
                    int ix = cultureInfoStr.IndexOf("-");
                    string neutralLanguage = cultureInfoStr.Remove(ix);
                    if (m_languageLookUp.ContainsValue(neutralLanguage))
                    {
                        selectedLanguage = neutralLanguage;
                        MbmFramework.Debug.Log(SeverityLogLevels.XP_Debuggs, "MUI. XP. Selected language: {0}. Neutral language.", new object[] { selectedLanguage });                        
                    }
                }
            }
                  
            return selectedLanguage;            
        }
        
        private string getMessage(string name)
        {
            // The string holding the char with code 1; every occurrence of it is removed from the
            // decoded text.
            string splitString = ((char)1).ToString();
            string type;
            byte[] value;
            string tempString;
            try
            {//use selected language by user
                // Throws when the key is absent. The catch below then moves on to English, so a
                // missing translation shows the English text.
                mBaseReader.GetResourceData(name, out type, out value);
                // convert from utf8 encoded data to Unicode string and remove extra
                // character at the front of each string
                tempString = UTF8Encoding.UTF8.GetString(value, 1, value.Length - 1).Replace(splitString, "");
            }
            catch
            {//fallback, no entry for message in current language -> try English
                try
                {
                    GetFallbackReader().GetResourceData(name, out type, out value);
                    tempString = UTF8Encoding.UTF8.GetString(value, 1, value.Length - 1).Replace(splitString, "");
                }
                catch
                {//fallback, no entry for message in English
                    // Returned when English also lacks the key. The first miss gives "No Message
                    // 0" and the next "No Message 1", and the counter is kept per instance.
                    return "No Message " + (mNoMessageCounter++);
                }
            }
            return tempString;
            
        }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the event only when someone is subscribed, so it can be called at any time.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The handler takes no arguments, so subscribers must read the new language from this
        /// object, for example via GetCurrentLanguage.
        /// </summary>
        private void OnLanguageChanged()
        {
            if (LanguageChanged != null)
            {
                LanguageChanged();
            }
        } 
        
        #endregion
    }
}
