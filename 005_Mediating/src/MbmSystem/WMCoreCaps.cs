namespace Calvalin.Mbm.MbmSystem
{
    /// <summary>
    /// Capability of the installed WMCore, read from the registry value WMCoreCapability.
    /// </summary>
    public enum WMCoreCaps
    {
        /// <summary>
        /// NotDefined must stay zero: RegistryManager treats it as the not-yet-read marker for its
        /// cached capability.
        /// </summary>
        NotDefined = 0,
        FullCore,
        CapabilityOnDNSRequest
    }
}
