/*
 * Supplies localized user-interface strings for an updater screen, read from resource files
 * embedded in the executing assembly and exposed as one read-only property per message. A single
 * shared instance is built on first request. Its constructor picks a reader for the inherited
 * culture and falls back to an English resource file when no embedded file matches that culture's
 * name. Every property funnels into getMessage, which tries the culture reader, then the English
 * reader, and finally returns a numbered placeholder. UpdateLanguage rebuilds the culture reader
 * so later reads use the new culture, while the English reader is created once and reused.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Message
{
    public class UpdaterMessage : Message
    {
        /// <summary>
        /// Shared instance returned by Instance; it stays null until the first call creates it.
        /// </summary>
        private static UpdaterMessage m_instance = null;
        /// <summary>
        /// Reader for the current culture's embedded resources. It is replaced on each
        /// UpdateResourceReader call and may be the very same object as the English fallback reader
        /// when no culture file exists.
        /// </summary>
        private System.Resources.ResourceReader mAppReader;
        /// <summary>
        /// English reader, created lazily by GetFallbackReader and kept for the life of the
        /// instance. It serves both as the primary reader for cultures without a file and as the
        /// second lookup in getMessage.
        /// </summary>
        private System.Resources.ResourceReader mAppFallbackReader;

        /// <summary>
        /// Each string property passes a key identical to its own name and reads it fresh on every
        /// access. A key renamed in the resource files must therefore be renamed here too, and the
        /// text comes from whichever reader is current at the moment of the read.
        /// </summary>
        public string About
        {
            get { return getMessage("About"); }
        }

        public string Update
        {
            get { return getMessage("Update"); }
        }

        public string Close
        {
            get { return getMessage("Close"); }
        }

        public string NewConfiguration
        {
            get { return getMessage("NewConfiguration"); }
        }

        public string CurrentConfiguration
        {
            get { return getMessage("CurrentConfiguration"); }
        }

        public string MobileBroadbandUpdater
        {

            get { return getMessage("MobileBroadbandUpdater"); }
        }

        public string ConfigSetVersionNew
        {
            get { return getMessage("ConfigSetVersionNew"); }
        }

        public string ConfigSetVersionCurrent
        {
            get { return getMessage("ConfigSetVersionCurrent"); }
        }

        public string BuildDate
        {
            get { return getMessage("BuildDate"); }
        }

        public string Model
        {
            get { return getMessage("Model"); }
        }

        public string HardwareRevision
        {
            get { return getMessage("HardwareRevision"); }
        }

        public string IMEIData
        {
            get { return getMessage("IMEIData"); }
        }

        public string CheckUpdatePackage
        {

            get { return getMessage("CheckUpdatePackage"); }
        }

        public string ConnectingDevice
        {

            get { return getMessage("ConnectingDevice"); }
        }

        public string Error
        {

            get { return getMessage("Error"); }
        }

        public string ErrorUknownSerialPort
        {

            get { return getMessage("ErrorUknownSerialPort"); }
        }

        public string FaildSendOptionalAss
        {

            get { return getMessage("FaildSendOptionalAss"); }
        }

        public string Failed
        {

            get { return getMessage("Failed"); }
        }

        public string Finish
        {

            get { return getMessage("Finish"); }
        }

        public string HeaderNewUpdates
        {

            get { return getMessage("HeaderNewUpdates"); }
        }

        public string HeaderUpdateComplete
        {

            get { return getMessage("HeaderUpdateComplete"); }
        }

        public string HeaderUpdating
        {

            get { return getMessage("HeaderUpdating"); }
        }

        public string HeaderNDFUInfo
        {

            get { return getMessage("HeaderNDFUInfo"); }
        }

        public string HplmnNotaValid
        {

            get { return getMessage("HplmnNotaValid"); }
        }

        public string InitializeDevice
        {

            get { return getMessage("InitializeDevice"); }
        }

        public string InvalidUpdatePackage
        {

            get { return getMessage("InvalidUpdatePackage"); }
        }

        /// <summary>
        /// A key found in neither the culture file nor the English file does not throw; the getter
        /// returns a placeholder made of "No Message " and a counter, so a key mismatch only shows
        /// up as that text at run time.
        /// </summary>
        public string NoNewUpdatesFound
        {
            get { return getMessage("NoNewUpdatesFound"); }
        }

        public string Status3Passed
        {

            get { return getMessage("Status3Passed"); }
        }

        public string TotalPercentComplete
        {

            get { return getMessage("TotalPercentComplete"); }
        }

        public string TryConnectModule
        {

            get { return getMessage("TryConnectModule"); }
        }

        public string WrongPin
        {

            get { return getMessage("WrongPin"); }
        }

        public string Usage
        {

            get { return getMessage("Usage"); }
        }

        public string OptionalAssNotAuthorized
        {

            get { return getMessage("OptionalAssNotAuthorized"); }
        }

        public string OptionalAssNotFound
        {

            get { return getMessage("OptionalAssNotFound"); }
        }

        public string PIN
        {

            get { return getMessage("PIN"); }
        }

        public string PUK
        {

            get { return getMessage("PUK"); }
        }

        public string SendUpdatePackage
        {

            get { return getMessage("SendUpdatePackage"); }
        }

        public string SendUpdatePackageDone
        {

            get { return getMessage("SendUpdatePackageDone"); }
        }

        public string SendUpdatePackageSpeed
        {

            get { return getMessage("SendUpdatePackageSpeed"); }
        }

        public string StatusAvailableUpdates
        {

            get { return getMessage("StatusAvailableUpdates"); }
        }

        public string StatusUpdateComplete
        {

            get { return getMessage("StatusUpdateComplete"); }
        }

        public string StatusUpdating
        {

            get { return getMessage("StatusUpdating"); }
        }

        public string StatusDownloadingUpdates
        {

            get { return getMessage("StatusDownloadingUpdates"); }
        }

        public string StatusActivationNeeded
        {

            get { return getMessage("StatusActivationNeeded"); }
        }

        public string StatusActivationStarted
        {

            get { return getMessage("StatusActivationStarted"); }
        }

        public string StatusNDFUActivationNeeded
        {

            get { return getMessage("StatusNDFUActivationNeeded"); }
        }

        public string StatusNDFUActivationStarted
        {

            get { return getMessage("StatusNDFUActivationStarted"); }
        }

        public string TextNewUpdates
        {

            get { return getMessage("TextNewUpdates"); }
        }

        public string TextUpdating
        {

            get { return getMessage("TextUpdating"); }
        }

        public string TextUpdatingInfo
        {

            get { return getMessage("TextUpdatingInfo"); }
        }

        public string TextUpdateComplete
        {

            get { return getMessage("TextUpdateComplete"); }
        }

        public string TextActivationNeeded
        {

            get { return getMessage("TextActivationNeeded"); }
        }

        public string TextNDFUInfo
        {

            get { return getMessage("TextNDFUInfo"); }
        }

        public string TextActivationConfirmation
        {

            get { return getMessage("TextActivationConfirmation"); }
        }

        public string TimeOutBackupFilsystem
        {

            get { return getMessage("TimeOutBackupFilsystem"); }
        }

        public string TimeOutDeviceReboot
        {

            get { return getMessage("TimeOutDeviceReboot"); }
        }

        public string TimeOutUpdateFirmware
        {

            get { return getMessage("TimeOutUpdateFirmware"); }
        }

        public string UnableCheckPin
        {

            get { return getMessage("UnableCheckPin"); }
        }

        public string UnableInitializeUpdate
        {

            get { return getMessage("UnableInitializeUpdate"); }
        }

        public string UnableRetrieveDeviceInfo
        {

            get { return getMessage("UnableRetrieveDeviceInfo"); }
        }

        public string UnableUpdate
        {

            get { return getMessage("UnableUpdate"); }
        }

        public string UnableUpdateSession
        {

            get { return getMessage("UnableUpdateSession"); }
        }

        public string UpdateComplete
        {

            get { return getMessage("UpdateComplete"); }
        }

        public string UpdateProcATError
        {

            get { return getMessage("UpdateProcATError"); }
        }

        public string UpdateProcUnkownError
        {

            get { return getMessage("UpdateProcUnkownError"); }
        }

        public string UpgradingFlash
        {

            get { return getMessage("UpgradingFlash"); }
        }

        public string WaitBackupFilesystem
        {

            get { return getMessage("WaitBackupFilesystem"); }
        }

        public string WaitReboot
        {

            get { return getMessage("WaitReboot"); }
        }

        public string WaitRebootSystem
        {

            get { return getMessage("WaitRebootSystem"); }
        }

        public string WaitUpdateFirmware
        {

            get { return getMessage("WaitUpdateFirmware"); }
        }

        public string WarningTextNewUpdates
        {

            get { return getMessage("WarningTextNewUpdates"); }
        }

        public string WarningTextUpdating
        {

            get { return getMessage("WarningTextUpdating"); }
        }

        public string WarningHeader
        {

            get { return getMessage("WarningHeader"); }
        }

        public string NetworkList
        {

            get { return getMessage("NetworkList"); }
        }

        public string NetworkCust
        {

            get { return getMessage("NetworkCust"); }
        }

        public string Patch
        {

            get { return getMessage("Patch"); }
        }

        public string Action
        {

            get { return getMessage("Action"); }
        }

        public string Exit
        {

            get { return getMessage("Exit"); }
        }



        public FlowDirection FlowDirection
        {
            get
            {
                // Uses the culture's TextInfo, so right-to-left cultures such as Arabic or Hebrew
                // switch WPF layout to RightToLeft and every other culture gets LeftToRight.
                if (!m_cultureInfo.TextInfo.IsRightToLeft)
                {
                    return FlowDirection.LeftToRight;
                }
                else
                {
                    return FlowDirection.RightToLeft;
                }
            }
        }

        /// <summary>
        /// Protected, so outside code obtains the object through Instance. The reader is chosen
        /// only after the base constructor has run, because the resource name is built from the
        /// inherited culture field.
        /// </summary>
        protected UpdaterMessage(Customizations customization)
            : base(customization)
        {
            UpdateResourceReader();
        }

        /// <summary>
        /// Creates the instance with the Standard customization on the first call and returns that
        /// same object afterwards; callers cannot pick another customization.
        /// </summary>
        internal static UpdaterMessage Instance()
        {
            if (m_instance == null)
            {
                m_instance = new UpdaterMessage(Customizations.Standard);
            }
            return m_instance;
        }

        /// <summary>
        /// Builds the embedded resource name from the full culture name, so culture "sv-SE" gives
        /// "Calvalin.Mbm.Message.LanguageUpdater.FwuLangsv-SE.resources". When the assembly has no
        /// resource by that exact name the stream is null and the English fallback reader is used.
        /// There is no intermediate attempt with a neutral culture such as "sv".
        /// </summary>
        void UpdateResourceReader()
        {

            //Find the filename for the resource
            string resFilename = "Calvalin.Mbm.Message.LanguageUpdater.FwuLang" + m_cultureInfo.Name + ".resources";
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream stream = thisExe.GetManifestResourceStream(resFilename);
            if (stream != null)
            {
                mAppReader = new System.Resources.ResourceReader(stream);
            }
            else
            {
                mAppReader = GetFallbackReader();
            }
        }

        /// <summary>
        /// Loads the English file on the first call only and returns the cached reader afterwards.
        /// The name follows the same pattern with culture name "en", so an "en" culture reaches
        /// this same file through the primary path.
        /// </summary>
        System.Resources.ResourceReader GetFallbackReader()
        {
            if (mAppFallbackReader == null)
            {
                // Fallback to default language locale
                string resFilename = "Calvalin.Mbm.Message.LanguageUpdater.FwuLangen.resources";
                Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream stream = thisExe.GetManifestResourceStream(resFilename);
                mAppFallbackReader = new System.Resources.ResourceReader(stream);
            }
            return mAppFallbackReader;
        }

        private string getMessage(string name)
        {
            // A one-character string holding code point U+0001; every occurrence is stripped from
            // the decoded text.
            string unicodeRemoveString = char.ConvertFromUtf32(1);

            string resType;
            byte[] data;

            string s;

            try
            {
                // GetResourceData yields the raw serialized bytes of the entry. A key absent from
                // this reader throws, which sends control to the English lookup below.
                mAppReader.GetResourceData(name, out resType, out data);
                // Skips the leading byte of the data and decodes the rest as UTF-8; for example, a
                // 6-byte entry decodes the 5 bytes starting at index 1.
                s = Encoding.UTF8.GetString(data, 1, (data.Length - 1)).Replace(unicodeRemoveString, "");
            }
            catch
            {
                // Any failure in the primary lookup, including a missing key or a missing reader,
                // retries the same key against the English reader.
                try
                {
                    GetFallbackReader().GetResourceData(name, out resType, out data);
                    s = Encoding.UTF8.GetString(data, 1, (data.Length - 1)).Replace(unicodeRemoveString, "");

                }
                catch
                {
                    // When both lookups fail, the inherited counter is appended and then
                    // post-incremented, so consecutive misses get different numbers.
                    return ("No Message " + mNoMessageCounter++);
                }
            }
            return s;

        }

        /// <summary>
        /// Overrides the base hook by rebuilding only the culture reader; the English fallback does
        /// not depend on the culture and stays cached.
        /// </summary>
        protected override void UpdateLanguage()
        {
            UpdateResourceReader();
        }

    }
}
