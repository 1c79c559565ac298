namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSAttachment
    {
        None, 
        vCard
    }
}
