namespace Calvalin.MBM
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
        NoUpgradeNeeded,
        /// <summary>
        /// Explicit 7 to 9 continue the implicit run 0 to 6 with no gap.
        /// </summary>
        Profile = 7,
        FirmWare = 8,
        POSITIONING_SYSTEM_UPGRADE = 9,
        /// <summary>
        /// Aliases follow; OptionalUpgrade equals Confirmed and MandatoryUpgrade equals Notified,
        /// so each pair compares equal.
        /// </summary>
        None = Unknown,
        UpdateAvailable = Confirmed,
        Update = Confirmed,
        OptionalUpgrade = Confirmed,
        SelfActivation = Notified,
        MandatoryUpgrade = Notified,
        Reset = Silent,
        InvalidUpdate = InvalidPackage,
        Inconsistent = NoPackage,
        NoUpdate = NoUpgradeNeeded,
        MODEM_UPGRADE = FirmWare,
    }
}
