/*
 * Implements IRegistryManager purely in memory: every property is an auto-property that returns
 * whatever was last assigned, and the query methods return fixed answers. Callers configure it by
 * setting properties before use. SetAutoStartSetting is the one method that changes state, and it
 * writes through to AutoStartSetting.
 */
using System;

namespace Calvalin.Mbm.MbmSystem.Mock
{
    class RegistryManagerMock : IRegistryManager,IDisposable
    {

        public bool IsWinSevenApi { get; set; }

        public string WMCorePath { get; set; }

        public string ResourcesPath { get; set; }

        public string ApplicationTitle { get; set; }

        /// <summary>
        /// Returns false for any name, so callers always treat the default value as absent, which
        /// matches GetWMCoreDefaultValue returning null.
        /// </summary>
        public bool WMCoreDefaultValueExists(string ValueName)
        {
            return false;
        }

        public object GetWMCoreDefaultValue(string ValueName)
        {
            return null;
        }

        public bool IsSystemOkToStartApplication { get; set; }

        public int MbmDbgLevel { get; set; }

        public int MbmDbgLogEnabled { get; set; }

        public string MbmDbgLogFile { get; set; }

        public string MbmDbgModulePort { get; set; }

        public int DefaultRadioAccessTecno { get; set; }

        public WMCoreCaps WMCoreCapability { get; set; }

        public bool DefaultIsSMSDeliveryReportEnabled { get; set; }

        public int NbrOfDigitsForContactMatch { get; set; }

        public bool DisableAutoConnect { get; set; }

        public bool AllowAutoConnectAfterSleep { get; set; }

        public string InstalledWMVersion { get; set; }

        public string DriverVersion { get; set; }

        public string MUpdaterPath { get; set; }

        public string SupportLink { get; set; }

        public string SupportPhone { get; set; }

        public string SupportUpdateLink { get; set; }

        /// <summary>
        /// Fixed at false whatever the other properties hold.
        /// </summary>
        public bool GetHideBandSelection()
        {
            return false;
        }
        
        public bool AutoConnectStartup 
        {
            get;
            set;
        }

        public bool AutoStartSetting { get; set; }
        /// <summary>
        /// Assigns AutoStartSetting directly, so a later read of that property returns
        /// shouldAutostart.
        /// </summary>
        public void SetAutoStartSetting(bool shouldAutostart)
        {
            AutoStartSetting = shouldAutostart;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
           
        }
    }
}
