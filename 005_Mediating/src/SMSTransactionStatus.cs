namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSStatus
    {
        New,
        Old,
        Sent,
        Outbox,
        Draft
    };
}
