/*
 * Declares a disposable set of values read from the registry for the applications and WMCore. Only
 * autostart and the debug level, log file, log switch and module port can also be written.
 */
using System;

namespace Calvalin.Mbm.MbmSystem
{
    /// <summary>
    /// Settings the applications read from the registry (MbmFramework.Registry).
    /// </summary>
    public interface IRegistryManager : IDisposable
    {
        bool GetHideBandSelection();

        bool DefaultIsSMSDeliveryReportEnabled { get; }

        int DefaultRadioAccessTecno { get; }

        int NbrOfDigitsForContactMatch { get; }

        string InstalledWMVersion { get; }

        bool AutoStartSetting { get; }

        void SetAutoStartSetting(bool shouldAutostart);

        bool WMCoreDefaultValueExists(string ValueName);

        /// <summary>
        /// Returns the value as object, so callers cast it; WMCoreDefaultValueExists lets them test
        /// for it first.
        /// </summary>
        object GetWMCoreDefaultValue(string ValueName);

        bool IsSystemOkToStartApplication { get; }

        int MbmDbgLevel { get; set; }

        string MbmDbgLogFile { get; set; }

        bool IsWinSevenApi { get; }

        WMCoreCaps WMCoreCapability { get; }

        int MbmDbgLogEnabled { get; set; }

        string MbmDbgModulePort { get; set; }

        string MUpdaterPath { get; }

        string WMCorePath { get; }
    }
}
