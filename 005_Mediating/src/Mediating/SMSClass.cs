namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSClass
    {
        Screen,
        Module,
        SIM,
        Four
    }
}
