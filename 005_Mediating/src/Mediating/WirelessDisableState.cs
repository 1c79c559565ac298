namespace Calvalin.Mbm.Modem.Definitions
{
    public enum WirelessDisableState
    {
        WirelessDisableNotActivated = 0,
        WirelessDisableActivated,
        WirelessDisableUnknown  
    }
}
