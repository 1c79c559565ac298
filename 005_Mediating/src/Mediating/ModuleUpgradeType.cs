namespace Calvalin.Mbm.Modem.Definitions
{  
    public enum ModuleUpgradeType
    {
        Unknown,
        /// <summary>
        /// User has been notified about the upgrade and accepted it
        /// </summary>
        Confirmed,
        /// <summary>
        /// The module informs the application about the upgrade
        /// </summary>
        Notified,
        Silent,
        InvalidPackage,
        NoPackage,
        NoUpgradeNeeded
    }
}
