namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSConnectionType
    {
        PacketSwitch,
        CircuitSwitch,
        PSPrefered,
        CSPrefered
    }
}
