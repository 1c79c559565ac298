/*
 * Supplies the GPS screens' display texts by key from UTF-8 string resources embedded in this
 * assembly. Construction and every UpdateLanguage call pick a primary ResourceReader for the
 * inherited culture name. When no resource exists for that culture, the primary reader falls back
 * to a shared English reader. Each property read goes through getMessage, which tries the primary
 * reader, then the English one, and finally yields a numbered placeholder, swallowing every
 * exception on the way. One instance is created lazily by Instance, so its callers share the same
 * readers.
 */
namespace Calvalin.Mbm.Message
{
    using System;
    using System.Text;
    using System.IO;
    using System.Reflection;
    using Calvalin.Mbm.Enums;
    using System.Resources;

    /// <summary>
    /// Singleton that turns resource keys into strings; the inherited culture must already be set
    /// when the constructor runs UpdateResourceReader, because the resource name is built from it.
    /// </summary>
    public class GpsMessage : Message
    {
        /// <summary>
        /// Reader for the current culture; replaced on each UpdateResourceReader call, and it is
        /// the same object as mAppFallbackReader when the culture has no resource of its own.
        /// </summary>
        private ResourceReader mAppReader;
        /// <summary>
        /// English reader, created on first need and then kept for the life of the instance;
        /// language changes never reset it.
        /// </summary>
        private ResourceReader mAppFallbackReader;
        /// <summary>
        /// Lazily created shared instance handed out by Instance.
        /// </summary>
        static GpsMessage m_instance;
        
        /// <summary>
        /// Every property here is computed on each read by calling getMessage with a fixed key, so
        /// the text follows the reader chosen by the latest UpdateLanguage and nothing is cached; a
        /// key that neither reader holds gives a numbered placeholder rather than an exception.
        /// </summary>
        public string StartStop
        {
            get { return getMessage("StartStop"); }
        }
        public string GpsStatus
        {
            get { return getMessage("GpsStatus"); }
        }
        public string GpsMode
        {
            get { return getMessage("GpsMode"); }
        }
        public string FixInterval
        {
            get { return getMessage("FixInterval"); }
        }
        public string GpsPort
        {
            get { return getMessage("GpsPort"); }
        }
        public string EnableSUPL
        {
            get { return getMessage("EnableSUPL"); }
        }
        public string SLPAddress
        {
            get { return getMessage("SLPAddress"); }
        }
        public string SLPAddressAutoConfig
        {
            get { return getMessage("SLPAddressAutoConfig"); }
        }
        public string Username
        {
            get { return getMessage("Username"); }
        }
        public string Password
        {
            get { return getMessage("Password"); }
        }
        public string Authentication
        {
            get { return getMessage("Authentication"); }
        }
        public string AllowNetworkInitiatedSupl
        {
            get { return getMessage("AllowNetworkInitiatedSupl"); }
        }
        public string Position
        {
            get { return getMessage("Position"); }
        }
        public string Longitude
        {
            get { return getMessage("Longitude"); }
        }
        public string Latitude
        {
            get { return getMessage("Latitude"); }
        }
        public string Altitude
        {
            get { return getMessage("Altitude"); }
        }
        public string Speed
        {
            get { return getMessage("Speed"); }
        }
        public string Course
        {
            get { return getMessage("Course"); }
        }
        public string GPSTime
        {
            get { return getMessage("GPSTime"); }
        }
        public string NumberOfSatellites
        {
            // The lookup key is spelled differently from the property name; it is matched verbatim
            // against the resource entry, so it must stay in step with the resource file, not with
            // the property.
            get { return getMessage("NumberOfSattelites"); }
        }
        public string HorizontalDilutionOfPrecision
        {
            get { return getMessage("HorizontalDilutionOfPrecision"); }
        }
        public string NmeaLog
        {
            get { return getMessage("NmeaLog"); }
        }
        public string Disabled
        {
            get { return getMessage("Disabled"); }
        }
        public string Standalone
        {
            get { return getMessage("Standalone"); }
        }
        public string Assisted
        {
            get { return getMessage("Assisted"); }
        }
        public string LTO
        {
            get { return getMessage("LTO"); }
        }
        public string SUPL
        {
            get { return getMessage("SUPL"); }
        }
        public string PGPS
        {
            get { return getMessage("PGPS"); }
        }
        public string OffOverheated
        {
            get { return getMessage("OffOverheated"); }
        }
        public string Searching
        {
            get { return getMessage("Searching"); }
        }
        public string LockedAndTracking
        {
            get { return getMessage("LockedAndTracking"); }
        }
        public string BtnStart
        {
            get { return getMessage("BtnStart"); }
        }
        public string BtnStop
        {
            get { return getMessage("BtnStop"); }
        }
        public string ModuleLost
        {
            get { return getMessage("ModuleLost"); }
        }
        public string GpsUnsupported
        {
            get { return getMessage("GpsUnsupported"); }
        }
        public string Status
        {
            get { return getMessage("Status"); }
        }
        public string SingleShot
        {
            get { return getMessage("SingleShot"); }
        }
        public string AuthNone
        {
            get { return getMessage("AuthNone"); }
        }
        public string AuthPap
        {
            get { return getMessage("AuthPap"); }
        }
        public string AuthChap
        {
            get { return getMessage("AuthChap"); }
        }
        public string AuthMsChap
        {
            get { return getMessage("AuthMsChap"); }
        }
        public string AuthMsChapv2
        {
            get { return getMessage("AuthMsChapv2"); }
        }
        public string GpsTurnedOff
        {
            get { return getMessage("GpsTurnedOff"); }
        }
        public string NoFix
        {
            get { return getMessage("NoFix"); }
        }
        public string AllowLTOWhenRoaming
        {
            get { return getMessage("AllowLTOWhenRoaming"); }
        }

        public string MessageBoxDotNetText
        {
            get { return getMessage("MessageBoxDotNetText"); }
        }

        public string MandatoryAttributeMissing
        {
            get { return getMessage("MandatoryAttributeMissing"); }
        }
        public string SaveNMEALogFilter
        {
            get { return getMessage("SaveNMEALogFilter"); }
        }
        public string Error
        {
            get { return getMessage("Error"); }
        }
        public string ErrorSavingGpsSuplConfig
        {
            get { return getMessage("ErrorSavingGpsSuplConfig"); }
        }
        public string History
        {
            get { return getMessage("History"); }
        }
        public string Event
        {
            get { return getMessage("Event"); }
        }
        public string Response
        {
            // As above, the key differs from the property name and is looked up exactly as
            // written.
            get { return getMessage("Respons"); }
        }
        public string AllowServiceToUseCurrentPosition
        {
            get { return getMessage("AllowServiceToUseCurrentPosition"); }
        }
        public string ServiceUsingCurrentPosition
        {
            get { return getMessage("ServiceUsingCurrentPosition"); }
        }
        public string Requester
        {
            get { return getMessage("Requester"); }
        }
        public string ClientName
        {
            get { return getMessage("ClientName"); }
        }
        public string VerificationAllowedOnNoAnswer
        {
            get { return getMessage("VerificationAllowedOnNoAnswer"); }
        }
        public string VerificationDeniedOnNoAnswer
        {
            get { return getMessage("VerificationDeniedOnNoAnswer"); }
        }
        public string SuplServerNotCertified
        {
            get { return getMessage("SuplServerNotCertified"); }
        }
        public string SaveCert
        {
            get { return getMessage("SaveCert"); }
        }
        public string Com
        {
            get { return getMessage("Com"); }
        }
        public string SuplServerNotCertifiedTitle
        {
            get { return getMessage("SuplServerNotCertifiedTitle"); }
        }
        public string SuplEvent
        {
            get { return getMessage("SuplEvent"); }
        }
        public string SuplInternalFailureText
        {
            get { return getMessage("SuplInternalFailureText"); }
        }
        public string SuplConnectionFailureText
        {
            get { return getMessage("SuplConnectionFailureText"); }
        }
        public string SuplCommunicationFailureText
        {
            get { return getMessage("SuplCommunicationFailureText"); }
        }
        public string SuplTlsFailureText
        {
            get { return getMessage("SuplTlsFailureText"); }
        }
        public string SuplCertFailureText
        {
            get { return getMessage("SuplCertFailureText"); }
        }
        public string SuplProtocolFailureText
        {
            get { return getMessage("SuplProtocolFailureText"); }
        }
        public string SuplPositionFailureText
        {
            get { return getMessage("SuplPositionFailureText"); }
        }
        public string LtoInternalFailureText
        {
            get { return getMessage("LtoInternalFailureText"); }
        }
        public string LtoInternetFailureText
        {
            get { return getMessage("LtoInternetFailureText"); }
        }
        public string LtoModuleFailureText
        {
            get { return getMessage("LtoModuleFailureText"); }
        }
        public string AssistedModeFailureHeader
        {
            get { return getMessage("AssistedModeFailureHeader"); }
        }
        public string InternetAssistedFailureText
        {
            get { return getMessage("InternetAssistedFailureText"); }
        }
        public string SUPLFailureText
        {
            get { return getMessage("SUPLFailureText"); }
        }
        public string PositioningData
        {
            get { return getMessage("PositioningData"); }
        }
        public string SaveAs
        {
            get { return getMessage("SaveAs"); }
        }
        public string StandaloneText
        {
            get { return getMessage("StandaloneText"); }
        }
        public string LtoText
        {
            get { return getMessage("LtoText"); }
        }
        public string SuplText
        {
            get { return getMessage("SuplText"); }
        }
        public string AssistedText
        {
            get { return getMessage("AssistedText"); }
        }
        public string SuplSettingsWindow
        {
            get { return getMessage("SuplSettingsWindow"); }
        }
        public string SearchForFix
        {
            get { return getMessage("SearchForFix"); }
        }
        public string SettingsButtonText
        {
            get { return getMessage("SettingsButtonText"); }
        }
        public string AssistedSettings
        {
            get { return getMessage("AssistedSettings"); }
        }
        public string NetworkAssistedProfile
        {
            get { return getMessage("NetworkAssistedProfile"); }
        }
        public string AutoSuplConfig
        {
            get { return getMessage("AutoSuplConfig"); }
        }
        public string FixInterval1
        {
            get { return getMessage("FixInterval1"); }
        }
        public string FixInterval2
        {
            get { return getMessage("FixInterval2"); }
        }
        public string FixInterval10
        {
            get { return getMessage("FixInterval10"); }
        }
        public string FixInterval20
        {
            get { return getMessage("FixInterval20"); }
        }
        public string FixInterval40
        {
            get { return getMessage("FixInterval40"); }
        }
        public string FixInterval60
        {
            get { return getMessage("FixInterval60"); }
        }
        public string AssistedHeader
        {
            get { return getMessage("AssistedHeader"); }
        }
        public string Startup
        {
            get { return getMessage("Startup"); }
        }
        public string AutosensingHeader
        {
            get { return getMessage("AutosensingHeader"); }
        }
        public string EnableAutosensing
        {
            get { return getMessage("EnableAutosensing"); }
        }
        public string EnableAutosensingText
        {
            get { return getMessage("EnableAutosensingText"); }
        }
        public string StartGpsAtStartup
        {
            get { return getMessage("StartGpsAtStartup"); }
        }
        public string Accept
        {
            get { return getMessage("Accept"); }
        }
        public string Decline
        {
            get { return getMessage("Decline"); }
        }
        public string LicenseAgreement
        {
            get { return getMessage("LicenseAgreement"); }
        }
        public string LicenseAgreementLink
        {
            get { return getMessage("LicenseAgreementLink"); }
        }
        public string EndUserLicenseAgreement
        {
            get { return getMessage("EndUserLicenseAgreement"); }
        }
        public string LicenseAgreementInfoText
        {
            get { return getMessage("LicenseAgreementInfoText"); }
        }
        public string ToolTipLTOLicenseAgreementLink
        {
            get { return getMessage("ToolTipLTOLicenseAgreementLink"); }
        }
        public string NoFixMessageTitle
        {
            get { return getMessage("NoFixMessageTitle"); }
        }
        public string NoFixMessage
        {
            get { return getMessage("NoFixMessage"); }
        }
        public string MessageBoxServerAddressMissingText
        {
            get { return getMessage("MessageBoxServerAddressMissingText"); }
        }
        public string MessageBoxAPNMissingText
        {
            get { return getMessage("MessageBoxAPNMissingText"); }
        }
        /// <summary>
        /// The reader is built here so that the very first property read already has a primary
        /// reader to query.
        /// </summary>
        protected GpsMessage(Customizations customization)
            : base(customization)
        {
            UpdateResourceReader();
        }

        internal static GpsMessage Instance()
        {
            // Created on first call with UnknownCustomization; later calls return the same object
            // whatever culture is active, and language changes reach it through UpdateLanguage.
            if (m_instance == null)
            {
                m_instance = new GpsMessage(Customizations.UnknownCustomization);
            }
            return m_instance;
        }
        private void UpdateResourceReader()
        {
            // For a culture name such as de-DE this builds
            // Calvalin.Mbm.Message.LanguageGPS.GPSLangde-DE.resources; the name is appended with
            // no separator, so localized files must be embedded under exactly that pattern.
            string resName = "Calvalin.Mbm.Message.LanguageGPS.GPSLang" + m_cultureInfo.Name + ".resources";
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when no embedded resource has that name, and
            // that null is what selects the English fallback below.
            Stream customStream = executingAssembly.GetManifestResourceStream(resName);
            if (customStream != null)
            {
                mAppReader = new ResourceReader(customStream);
            }
            else
            {
                // The primary reader then is the cached English reader, so both lookups in
                // getMessage read the same data.
                mAppReader = GetFallbackReader();
            }
        }
        private ResourceReader GetFallbackReader()
        {
            // Built only once and cached afterwards; if the English resource is missing, the
            // stream is null and the ResourceReader constructor throws, leaving the field null so
            // the next call tries again.
            if (mAppFallbackReader == null)
            {
                string resNameFallback = "Calvalin.Mbm.Message.LanguageGPS.GPSLangen.resources";
                Assembly executingAssemblyFallback = Assembly.GetExecutingAssembly();
                Stream fallbackStream = executingAssemblyFallback.GetManifestResourceStream(resNameFallback);
                mAppFallbackReader = new ResourceReader(fallbackStream);
            }
            return mAppFallbackReader;
        }
        /// <summary>
        /// Resolves a key in three steps: primary reader, English reader, placeholder.
        /// GetResourceData returns the raw stored bytes, which for a string resource start with a
        /// length prefix before the UTF-8 text, so the decode starts past the leading bytes instead
        /// of at index 0.
        /// </summary>
        private string getMessage(string name)
        {
            // Strip away Ascii char 1
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            // ASCII decoding of the single byte 1 yields a one-character string holding U+0001,
            // used as the search value in the Replace calls.
            string strAscii1 = asciiEncoding.GetString(new byte[] { 1 });

            string type;
            byte[] bytes;
            // Count of leading bytes skipped before decoding; stays 1 unless the primary entry is
            // large.
            int indexNoMessage = 1;

            // Customization specific primary resource
            try
            {
                // Throws when the key is absent or the reader is null; the empty catch below turns
                // either case into a move to the fallback.
                mAppReader.GetResourceData(name, out type, out bytes);
                // Payloads over 256 bytes skip two leading bytes instead of one; for example, a
                // 10-byte entry decodes bytes 1 to 9 (9 bytes), while a 300-byte entry decodes
                // bytes 2 to 299 (298 bytes).
                if (bytes.Length > 256)
                {
                    indexNoMessage = 2;
                }
                // Every U+0001 in the decoded text is removed before the string is returned.
                return System.Text.Encoding.UTF8.GetString(bytes, indexNoMessage, bytes.Length - indexNoMessage).Replace(strAscii1, "");
            }
            catch { }

            // Customization specific fallback resource
            try
            {
                // Reached only when the primary lookup threw; it repeats the lookup against the
                // English reader, which may be the very same reader when the culture had no
                // resource.
                GetFallbackReader().GetResourceData(name, out type, out bytes);
                // Decodes bytes.Length - 1 bytes starting at the current offset, which is 1 unless
                // the primary lookup got past its size check before failing.
                return System.Text.Encoding.UTF8.GetString(bytes, indexNoMessage, bytes.Length - 1).Replace(strAscii1, "");
            }
            catch { }             

            // Each miss returns a distinct text such as No Message 0, then No Message 1, built
            // from the inherited counter, which is post-incremented so the next miss gets the next
            // number.
            return "No Message " + mNoMessageCounter++;
        }

        /// <summary>
        /// Only the primary reader is rebuilt for the new culture; the cached English reader is
        /// kept as is.
        /// </summary>
        protected override void UpdateLanguage()
        {
            UpdateResourceReader();
        }
    }
}
