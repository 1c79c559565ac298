/*
 * Reads WMCore settings from the local-machine registry and the per-user Run key, logging and
 * returning a fallback when a value can't be read. Most readers open a WMCore key fresh on every
 * call, trying the SOFTWARE\WMCore path first and then the Wow6432Node copy, so a value is found
 * in either registry view. The debug and path properties instead go through one key cached in
 * mWmCoreKey. That key is opened on first use, is writable only if the process was in admin mode
 * at that moment, and is closed by Dispose. WMCoreCapability and IsWinSevenApi also cache their
 * results, the latter in a static field shared by all instances.
 */
namespace Calvalin.Mbm.MbmSystem
{
    using Calvalin.Mbm;
    using Calvalin.Mbm.Debug;
    using System;
    using System.Linq;
    using System.ServiceProcess;
    using System.Security.AccessControl;
    using System.Security.Principal;

    public class RegistryManager : IRegistryManager, IDisposable
    {
        #region Constants
        private const string REG_KEY_USER_AUTOSTART = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string REG_KEY_WMCORE_32BIT = @"SOFTWARE\WMCore\";
		/// <summary>
		/// Holds the installation defaults that WMCoreDefaultValueExists and GetWMCoreDefaultValue
		/// read, kept apart from the live settings in the parent key.
		/// </summary>
		private const string REG_KEY_WMCORE_DEFAULTS_32BIT = @"SOFTWARE\WMCore\DefaultValues\"; 
        /// <summary>
        /// Tried after the plain SOFTWARE path; on 64-bit Windows this is where entries written by
        /// 32-bit programs under HKLM\SOFTWARE are stored.
        /// </summary>
        private const string REG_KEY_WMCORE_64BIT = @"SOFTWARE\Wow6432Node\WMCore\";
		private const string REG_KEY_WMCORE_DEFAULTS_64BIT = @"SOFTWARE\Wow6432Node\WMCore\DefaultValues\";
        private const string REG_VALUE_SUPPORT_LINK = "SupportLink";
        private const string REG_VALUE_SUPPORT_PHONE = "SupportPhone";
        private const string REG_VALUE_SUPPORT_UPDATE_LINK = "SupportUpdateLink";
        private const string REG_VALUE_NBR_OF_DIGITS_FOR_CONTACT_MATCH = "NbrOfDigitsForContactMatch";
        private const string REG_VALUE_WMCORE_PATH = "WMCorePath";
        private const string REG_VALUE_MUPDATER_PATH = "ModuleUpgradePath";
        private const string REG_VALUE_RESOURCES_PATH = "ResourcesPath";
        private const string REG_VALUE_INSTALLED_WM_VERSION = "InstalledWMVersion";
		
		private const string REG_VALUE_DEFAULT_RAT = "LastKnownRadioState";
		private const string REG_VALUE_SMS_DEFAULT_DELIVERY_REPORT = "SMSStatusReport";
        private const string REG_VALUE_APPLICATION_TITLE = "ApplicationTitle";
		private const string REG_VALUE_HIDE_BAND_SELECTION = "HideBandSelection";
		private const string REG_VALUE_DISABLE_AUTO_CONNECT = "DisableAutoConnect";
        private const string REG_VALUE_MBM_DBG_LEVEL = "MBM_DbgLogLevel";
        private const string REG_VALUE_MBM_DBG_LOG_FILE = "MBM_DbgLogFile";
        private const string REG_VALUE_MBM_DBG_LOG_ENABLED = "MBM_DbgLogEn";
        private const string REG_VALUE_MBM_DBG_MODULE_PORT = "MBM_DbgModulePort";
        private const string REG_VALUE_WMCORE_CAPABILITY = "WMCoreCapability";
        private const string REG_VALUE_ALLOW_AUTOCONNECT_AFTER_SLEEP = "AllowAutoConnectAfterSleep";
        private const string REG_VALUE_AUTOCONNECT_STARTUP = "AutoConnectStartup";
        private const string REG_VALUE_DRIVER_VERSION = "DriverVersion";
		
        #endregion

        #region Private members
        /// <summary>
        /// Boxed bool cache for IsWinSevenApi, where null means not computed yet. Being static, the
        /// first instance to compute it fixes the value for every later instance in the process.
        /// </summary>
        private static object cashedIsWinSevenApi ;
        /// <summary>
        /// Cache for WMCoreCapability; the getter treats NotDefined as not read yet.
        /// </summary>
        WMCoreCaps m_WMCoreCapability;

		/// <summary>
		/// Key handed out by GetWmCoreRegistryKey and closed in Dispose; it stays null after a
		/// search that found neither path.
		/// </summary>
		private Microsoft.Win32.RegistryKey mWmCoreKey;
		/// <summary>
		/// Lets GetWmCoreRegistryKey tell "not searched yet" from "searched and found nothing" when
		/// mWmCoreKey is null.
		/// </summary>
		private bool mHasSearchedForWmCoreKey = false;

        private object mWmCoreRegKeyLock = new object();
        #endregion

        #region Constructor
        internal RegistryManager() { }

        /// <summary>
        /// Closes only the cached key, since the keys opened by the other readers are not kept in
        /// fields.
        /// </summary>
        public void Dispose()
        {
            if( mWmCoreKey != null )
                mWmCoreKey.Close();

            MbmFramework.Debug.Log( Calvalin.Mbm.Debug.Severity.Info, "RegistryManager Disposed" );
        }
        #endregion

		/// <summary>
		/// Indicates if Band Selection should be hidden in settings pages or not (set in system provisioning)
		/// </summary>
		/// <returns></returns>
		public bool GetHideBandSelection()
		{
			try
			{
				// Any nonzero value counts as true, so 2 gives true. A missing key (null from
				// OpenSubKey) or a missing value (null unboxed to int) throws here, and the read
				// moves on to the Wow6432Node path.
				return (((int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_HIDE_BAND_SELECTION)) != 0) ? true : false;
			}
			catch { }
			try
			{
				return (((int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_HIDE_BAND_SELECTION)) != 0) ? true : false;
			}
			catch { }

			MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read Hide Band Selection Registry key: " );

			 return false;
		}		

		/// <summary>
        /// Default setting for SMS Delivery Report
        /// </summary>
        public bool DefaultIsSMSDeliveryReportEnabled
        {
            get
            {
				try
				{
					// Only exactly 1 enables the report; 0, 2 or any other number gives false,
					// unlike GetHideBandSelection, which accepts any nonzero value.
					return ((int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_SMS_DEFAULT_DELIVERY_REPORT)) == 1 ? true : false;
				}
				catch { }
				try
				{
					return ((int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_SMS_DEFAULT_DELIVERY_REPORT)) == 1 ? true : false;
				}
				catch { }

				MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: ");

                return false;
            }
        }
		/// <summary>
        /// Default Radio Access Technology(GSM, WCDMA or AUTOMATIC)
        /// </summary>
        public int DefaultRadioAccessTecno
        {
			get
			{
				int defaultRAT = 1; // GSM
				try
				{
					// The stored int is returned as is, with no range check; the default below is
					// used only when neither path yields an int.
					return (int) Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_DEFAULT_RAT);
				}
				catch { }
				try
				{
					return (int) Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_DEFAULT_RAT);
				}
				catch { }

				MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: " + REG_VALUE_DEFAULT_RAT);
				
				return defaultRAT;
			}
        }
		
        /// <summary>
        /// Used when matching incoming numbers with those in contacts. Number of last digits in number to use for the matching query
        /// </summary>
        public int NbrOfDigitsForContactMatch
        {
			get
            {
				try
				{
					// The stored count is returned unchanged. Both a missing key and a missing
					// value throw while being unboxed to int, so either one leads to the
					// Wow6432Node attempt.
					return (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_NBR_OF_DIGITS_FOR_CONTACT_MATCH);
				}
				catch { }
				try
				{
					return (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_NBR_OF_DIGITS_FOR_CONTACT_MATCH);
				}
				catch { }

				MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: ");

                // Fallback count used when neither path holds a readable int.
                return 7;
            }
        }

        public string ApplicationTitle 
        {
            get
            {
                string path;
                try
                {
					// Casting null to string doesn't throw. If the 32-bit key exists but lacks the
					// value, this returns an empty string without trying the Wow6432Node path;
					// only a missing key falls through to the second try. The other string readers
					// here follow the same rule.
					path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_APPLICATION_TITLE);
                    return (path == null) ? string.Empty : path;
                }
                catch { }
				try
				{
					path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_APPLICATION_TITLE);
					return (path == null) ? string.Empty : path;
				}
				catch { }

				MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: ");

                // Empty rather than null, so callers can use the title without a null check even
                // when both keys are missing.
                return string.Empty; 
            }
        }

        public string SupportUpdateLink 
        {
            get 
            {
                string path;
                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_SUPPORT_UPDATE_LINK);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_SUPPORT_UPDATE_LINK);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                MbmFramework.Debug.Log( Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: " );

                return string.Empty;
            }
        }

        public string InstalledWMVersion
        {
            get
            {
                string version;
                try
                {
                    version = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_INSTALLED_WM_VERSION);
                    return (version == null) ? string.Empty : version;
                }
                catch { }

                try
                {
                    version = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_INSTALLED_WM_VERSION);
                    return (version == null) ? string.Empty : version;
                }
                catch { }

                MbmFramework.Debug.Log( Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key: " );

                return string.Empty;
            }
        }

        public string SupportLink
        {
            get
            {
                string path;
                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_SUPPORT_LINK);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_SUPPORT_LINK);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                // Logged as an error, unlike the Info level most other readers use.
                MbmFramework.Debug.Log( Calvalin.Mbm.Debug.Severity.Error, "Failed to read WMCore Registry key: " );

                return string.Empty;
            }
        }

        public string SupportPhone
        {
            get
            {
                string path;
                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_SUPPORT_PHONE);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                try
                {
                    path = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_SUPPORT_PHONE);
                    return (path == null) ? string.Empty : path;
                }
                catch { }

                MbmFramework.Debug.Log( Calvalin.Mbm.Debug.Severity.Error, "Failed to read WMCore Registry key: " );

                return string.Empty;
            }
        }

        /// <summary>
        /// is the WM Set to autostart
        /// </summary>
        public bool AutoStartSetting
        {
            get
            {
                try
                {
                    // If the Run key is missing, OpenSubKey returns null and GetValueNames throws,
                    // so the catch below logs the failure and the getter returns false.
                    var autostartKeys = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_KEY_USER_AUTOSTART).GetValueNames();
                    bool ret = false;
                    foreach (string key in autostartKeys)
                    {
                        // Exact, case-sensitive match on the value name, which is the same name
                        // SetAutoStartSetting writes and deletes.
                        if (key.Equals("WirelessManager"))
                        {
                            ret = true;
                            break;
                        }
                    }

                    return ret;
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Error, "Failed to read CurrentUser Autostart Registry key: " + e.Message);             
                }
                return false;
            }
        }

        /// <summary>
        /// SetAutoStartSetting
        /// Set if the WM should be activated on power up or not
        /// </summary>
        /// <param name="shouldAutostart"></param>
        public void SetAutoStartSetting(bool shouldAutostart)
        {
            try
            {
                // The current state is read first, so the Run key is written only when the
                // requested state differs. DeleteValue without a throw flag throws if the name is
                // absent, so this check also guards the delete.
                bool autoStart = this.AutoStartSetting;

                if (shouldAutostart)
                {
                    if (!autoStart)
                    {
                        // ApplicationPath is joined directly to the file name, so it must end in a
                        // separator. For example, C:\Apps\WM\ yields
                        // "C:\Apps\WM\WirelessManager.exe". The quotes keep a path with spaces as
                        // one command.
                        string applicationPath = String.Format("\"{0}WirelessManager.exe\"", Calvalin.Mbm.MbmFramework.FileSystem.ApplicationPath);

                        // Opened writable for SetValue. Failures such as denied access end up in
                        // the catch below and are only logged.
                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_KEY_USER_AUTOSTART, true)
                            .SetValue("WirelessManager", applicationPath);
                    }
                }
                else
                {
                    if (autoStart)
                        Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_KEY_USER_AUTOSTART, true)
                            .DeleteValue("WirelessManager");
                }
            }
            catch (Exception e)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Error, "Failed to write to CurrentUser Autostart Registry key: " + e.Message);
            }
        }

        public bool WMCoreDefaultValueExists( string ValueName )
        {
            object resultValue = null;

            try
            {
                // Returns true only for a non-null value. A missing 32-bit DefaultValues key or
                // value moves the check on to the Wow6432Node key.
                resultValue = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( REG_KEY_WMCORE_DEFAULTS_32BIT ).GetValue( ValueName );

                if( resultValue != null )
                    return true;
            }
            catch { }

            try
            {
                resultValue = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( REG_KEY_WMCORE_DEFAULTS_64BIT ).GetValue( ValueName );

                if( resultValue != null )
                    return true;
            }
            catch { }

            MbmFramework.Debug.Log( Severity.Verbose, "Could not find WMCore Default Registry {0} key!", ValueName );

            return false;
        }

        public object GetWMCoreDefaultValue( string ValueName )
        {
            try
            {                
                // Unlike WMCoreDefaultValueExists, this returns null when the 32-bit key exists
                // but lacks the value, without trying the Wow6432Node key. Only a missing key
                // throws and falls through.
                return Microsoft.Win32.Registry.LocalMachine.OpenSubKey( REG_KEY_WMCORE_DEFAULTS_32BIT ).GetValue( ValueName );
            }
            catch { }

            try
            {                
                return Microsoft.Win32.Registry.LocalMachine.OpenSubKey( REG_KEY_WMCORE_DEFAULTS_64BIT ).GetValue( ValueName );
            }
            catch { }

            MbmFramework.Debug.Log( Severity.Warning, "Failed to read WMCore Default Registry key!" );

            // Boxed int 0 is returned only when neither DefaultValues key can be opened, so
            // callers can get null, 0 or the stored object.
            return 0;
        }

        /// <summary>
        /// Returns true when NDP\v3.5 exists with an SP value of 1 or more, or when DotNetClient
        /// has a v3.5 subkey. The client check runs even after the NDP check fails, so a
        /// client-only install also passes. An exception in the NDP part, such as a missing SP
        /// value failing the unboxing, skips the client check and returns false.
        /// </summary>
        private bool HasDotNetThreeDotFive()
        {
            bool hasDotNetThreeDotFive = false;

            try
            {
                Microsoft.Win32.RegistryKey netKeyHive = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\NET Framework Setup\NDP");

                if (netKeyHive != null)
                {
                    string[] myKeys = netKeyHive.GetSubKeyNames();

                    foreach (string keyName in myKeys)
                    {
                        if (keyName.Equals("v3.5"))
                        {
                            Microsoft.Win32.RegistryKey netKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5");

                            if (netKey == null)
                                break;

                            // With SP 0 the loop breaks and the flag stays false; with SP 1 or
                            // more it becomes true.
                            int SP = (int)netKey.GetValue("SP");

                            if (SP < 1)
                                break;

                            hasDotNetThreeDotFive = true;
                            break;
                        }
                    }
                }

                Microsoft.Win32.RegistryKey netClientKeyHive = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\NET Framework Setup\DotNetClient");

                if (netClientKeyHive != null)
                {
                    string[] myKeys = netClientKeyHive.GetSubKeyNames();

                    foreach (string keyName in myKeys)
                    {
                        if (keyName.Equals("v3.5"))
                        {
                            hasDotNetThreeDotFive = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to lookup .net version " + e.Message);
            }
            return hasDotNetThreeDotFive;
        }

      
        public bool IsSystemOkToStartApplication
        {
            get
            {
                // Nothing is cached, so each access walks the .NET setup keys again.
                return HasDotNetThreeDotFive();
            }
        }

        /// <summary>
        /// The debug level that the WMCore Diplomat Server logging is using.
        /// </summary>
        public int MbmDbgLevel
        {
            get
            {
                // This getter has no catch, so a missing value or a missing WMCore key reaches the
                // caller as an MbmException.
                return (int)this.GetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LEVEL);
            }
            set
            {
                // This can only overwrite a value that already exists, and only in admin mode;
                // otherwise SetRegistryValueInWmCorePath throws an MbmException.
                this.SetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LEVEL, value);
            }
        }
        /// <summary>
        /// The debug log file that the WMCore Diplomat Server logging is using.
        /// </summary>
        public string MbmDbgLogFile
        {
            get
            {
                return (string)this.GetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LOG_FILE);
            }

            set
            {
                this.SetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LOG_FILE, value);
            }
        }

        public bool IsWinSevenApi
        {
            get
            {
                if (cashedIsWinSevenApi == null)
                {
                    // Short-circuit evaluation means WMCoreCapability is read, and its cache
                    // filled, only when the build number is at least 7000. For example, build 7600
                    // with capability FullCore gives false.
                    cashedIsWinSevenApi = System.Environment.OSVersion.Version.Build >= 7000 && WMCoreCapability != WMCoreCaps.FullCore;
                }
                return (bool)cashedIsWinSevenApi;
            }
        }

        public bool DisableAutoConnect
        {
            get
            {
                try
                {
                    // Exactly 1 disables auto-connect. Unboxing a missing value throws, which
                    // moves the read on to the Wow6432Node key.
                    int disableAutoConnect = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_DISABLE_AUTO_CONNECT);
                    return disableAutoConnect == 1;
                }
                catch { }
                try
                {
                    int disableAutoConnect = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_DISABLE_AUTO_CONNECT);
                    return disableAutoConnect == 1;
                }
                catch { }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key DisableAutoConnect");

                return false;
            }
        }
	
        public WMCoreCaps WMCoreCapability
        {
            get
            {
                // Cashe the value since it can not change during runtime.

                if(m_WMCoreCapability != WMCoreCaps.NotDefined)
                    return m_WMCoreCapability;

                // Parsing ignores case, so "fullcore" matches FullCore. A missing value gives a
                // null string that makes Enum.Parse throw, which moves on to the Wow6432Node path.
                // A parsed NotDefined doesn't count as cached and is read again on the next call.
                try
                {
                    string wmCoreCapability = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_WMCORE_CAPABILITY);

                    m_WMCoreCapability = (WMCoreCaps)Enum.Parse(typeof(WMCoreCaps), wmCoreCapability, true);

                    MbmFramework.Debug.Log(Severity.Info, "Found WMCore capability: " + m_WMCoreCapability);

                    return m_WMCoreCapability;
                }
                catch { }

                try
                {
                    string wmCoreCapability = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_WMCORE_CAPABILITY);

                    m_WMCoreCapability = (WMCoreCaps)Enum.Parse(typeof(WMCoreCaps), wmCoreCapability, true);

                    MbmFramework.Debug.Log(Severity.Info, "Found WMCore capability: " + m_WMCoreCapability);

                    return m_WMCoreCapability;
                }
                catch { }

                // The fallback is stored in the same cache field as a parsed value.
                m_WMCoreCapability = WMCoreCaps.FullCore;

                MbmFramework.Debug.Log(Severity.Info, "Failed to read WMCore Registry key, defaulting to " + m_WMCoreCapability );                

                return m_WMCoreCapability;
            }
        }

        public bool AllowAutoConnectAfterSleep
        {
            get
            {
                try
                {
                    // Uses the same rule as DisableAutoConnect: 1 means true, and any other value,
                    // or no readable int, gives false.
                    int currentIsAllowed = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_ALLOW_AUTOCONNECT_AFTER_SLEEP);
                    return currentIsAllowed == 1;
                }
                catch { }
                try
                {
                    int currentIsAllowed = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_ALLOW_AUTOCONNECT_AFTER_SLEEP);
                    return currentIsAllowed == 1;
                }
                catch { }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key");

                return false;
            }
        }

        public bool AutoConnectStartup
        {
            get
            {
                try
                {
                    int currentIsAllowed = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_AUTOCONNECT_STARTUP);
                    return currentIsAllowed == 1;
                }
                catch { }
                try
                {
                    int currentIsAllowed = (int)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_AUTOCONNECT_STARTUP);
                    return currentIsAllowed == 1;
                }
                catch { }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key");

                return false;
            }
        }

        public string DriverVersion
        {
            get
            {
                try
                {
                    // A missing value in an existing 32-bit key returns empty here; only a missing
                    // key reaches the Wow6432Node attempt.
                    var currentDriverVersion = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT).GetValue(REG_VALUE_DRIVER_VERSION);
                    return currentDriverVersion == null ? string.Empty : currentDriverVersion;
                }
                catch { }
                try
                {
                    var currentDriverVersion = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT).GetValue(REG_VALUE_DRIVER_VERSION);
                    return currentDriverVersion == null ? string.Empty : currentDriverVersion;
                }
                catch { }

                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Info, "Failed to read WMCore Registry key");

                return string.Empty;
            }
        }
	
        public int MbmDbgLogEnabled
        {
            get
            {
                // Returns the raw stored int; it is not mapped to a bool here.
                return (int)this.GetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LOG_ENABLED);
            }
            set
            {
                this.SetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_LOG_ENABLED, value);
            }
        }

        /// <summary>
        /// The module's debug port that the live session of MBM DBG View listens to.
        /// </summary>
        public string MbmDbgModulePort
        {
            get
            {
                return (string)this.GetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_MODULE_PORT);
            }
            set
            {
                // RegistryKey.SetValue picks the registry kind from the runtime type, so a string
                // here is written as a string value.
                this.SetRegistryValueInWmCorePath(REG_VALUE_MBM_DBG_MODULE_PORT, value);
            }
        }
		
        #region Public methods
        /// <summary>
        /// Get ModuleUpgradePath with File Delimiter at the end of the path
        /// </summary>
        public string MUpdaterPath
        {
            get
            {
                try
                {
                    string directorySeparatorChar = System.IO.Path.DirectorySeparatorChar.ToString();

                    // A missing value throws an MbmException, which is caught below. A value that
                    // is present gets a trailing separator added: C:\Updater becomes C:\Updater\,
                    // and C:\Updater\ stays unchanged.
                    string path = (string)this.GetRegistryValueInWmCorePath(REG_VALUE_MUPDATER_PATH);

                    if(path != null && path.EndsWith(directorySeparatorChar) == false)
                        path = path + directorySeparatorChar;

                    return (path == null) ? string.Empty : path;
                }
                catch(MbmException e)
                {
                    // Only MbmException is caught, so other failures, such as a value that isn't a
                    // string failing the cast, reach the caller.
                    MbmFramework.Debug.LogToDebug("Failed to read MUpdaterPath Registry key: " + e.Message);
                }
                return string.Empty;
            }
        }
	
        /// <summary>
        /// Get WMCore Path with File Delimiter at the end of the path
        /// </summary>
        public string WMCorePath
        {
            get
            {
                try
                {
                    string directorySeparatorChar = System.IO.Path.DirectorySeparatorChar.ToString();

                    string path = (string)this.GetRegistryValueInWmCorePath(REG_VALUE_WMCORE_PATH);

                    // The append is skipped for null, so a null value returns an empty string
                    // rather than a lone separator.
                    if (path != null && path.EndsWith(directorySeparatorChar) == false)
                        path = path + directorySeparatorChar;

                    return (path == null) ? string.Empty : path;
                }
                catch (MbmException e)
                {
                    MbmFramework.Debug.LogToDebug("Failed to read WMCore Registry key: " + e.Message);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Get Resources Path with File Delimiter at the end of the path
        /// </summary>
        public string ResourcesPath
        {
            get
            {
                try
                {
                    string directorySeparatorChar = System.IO.Path.DirectorySeparatorChar.ToString();

                    string path = (string)this.GetRegistryValueInWmCorePath(REG_VALUE_RESOURCES_PATH);

                    if (path != null && path.EndsWith(directorySeparatorChar) == false)
                        path = path + directorySeparatorChar;

                    return (path == null) ? string.Empty : path;
                }
                catch (MbmException e)
                {
                    MbmFramework.Debug.LogToDebug("Failed to read ResourcesPath Registry key: " + e.Message);
                }
                return string.Empty;
            }
        }
        
        #endregion

        #region Private methods

        /// <summary>
        /// Get a value in the WMCorePath
        /// </summary>
        /// <param name="ValueName"></param>
        /// <returns></returns>
        private object GetRegistryValueInWmCorePath(string ValueName)
        {
            // Uses the cached key, so the key is opened only once per instance, while
            // GetValueNames still lists the values present now.
            Microsoft.Win32.RegistryKey WmCoreKey = GetWmCoreRegistryKey();
            // Checking the name list first turns a missing value into an MbmException instead of a
            // null return.
            if(!WmCoreKey.GetValueNames().Contains(ValueName))
                throw new MbmException("The Registry value: " + ValueName + " Does not exist under the WM Core Path");

            return WmCoreKey.GetValue(ValueName);
        }

        /// <summary>
        /// Set a value in the WMCorePath
        /// </summary>
        /// <param name="ValueName"></param>
        /// <param name="value"></param>
        private void SetRegistryValueInWmCorePath(string ValueName, object value)
        {
            // Checked before the key lookup because the cached key is writable only when it was
            // opened in admin mode.
            if (MbmFramework.Process.AdminMode == false)
            {
                throw new MbmException("The Process must have admin to change the WMCore registry.");
            }

            Microsoft.Win32.RegistryKey WmCoreKey = GetWmCoreRegistryKey();
            // Only existing values can be overwritten; a name that isn't already present throws
            // instead of being created.
            if(!WmCoreKey.GetValueNames().Contains(ValueName))
                throw new MbmException("The Registry value: " + ValueName + " Does not exist under the WM Core Path");

            WmCoreKey.SetValue(ValueName,value);
        }

        private Microsoft.Win32.RegistryKey GetWmCoreRegistryKey()
        {
			// The Key HKEY_LOCAL_MACHINE\Software\WMCore can't change during runtime, so cache it...

			if (mHasSearchedForWmCoreKey)
			{
				if (mWmCoreKey == null)
				{
					throw new MbmException("The WMCore RegistryKey does not exist.");
				}
				return mWmCoreKey;
			}

			// Set before the search so that a failed search is remembered. Later calls then throw
			// at once instead of searching again.
			mHasSearchedForWmCoreKey = true;

			// Find WMCore key
			if (MbmFramework.Process.AdminMode)
			{
				// ReadWriteSubTree gives the writable key that SetRegistryValueInWmCorePath needs.
				// When both paths exist, the 32-bit path wins.
				mWmCoreKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (mWmCoreKey == null)
				{
					mWmCoreKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);							
				}
			}
			else
			{
				// Read-only open. If the first lookup happens outside admin mode, the cached key
				// stays read-only for the life of the instance.
				mWmCoreKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_32BIT);
				if (mWmCoreKey == null)
				{
					mWmCoreKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_KEY_WMCORE_64BIT);					
				}
			}
			if (mWmCoreKey == null)
			{
				throw new MbmException("The WMCore RegistryKey does not exist.");
			}
			return mWmCoreKey;
        }


        #endregion
    }
}
