namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSMode
    {
        Off,
        PDU,
        MSG
    }
}
