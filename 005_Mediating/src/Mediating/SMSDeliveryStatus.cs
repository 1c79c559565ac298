namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSDeliveryStatus
    {
        Ok,
        TemporaryErrorIsRetrying,
        PermanemtError,
        TemporaryErrorIsNotRetrying,
    }
}
