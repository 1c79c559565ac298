namespace Calvalin.Mbm.Modem.Definitions
{  
    /// <summary>
    /// Confirmed is 0 and Notified is 1, so the default is Confirmed.
    /// </summary>
    public enum ModuleUpgradeNDFUType
    {
        /// <summary>
        /// The user and module has confirmed an upgrade.
        /// </summary>
        Confirmed,
        /// <summary>
        /// The user has been notified of an upgrade but the module has not 
        /// confirmed the upgrade.
        /// </summary>
        Notified        
    }
}
