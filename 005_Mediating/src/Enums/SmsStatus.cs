namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Delivery status of an SMS as the SMS list shows it.
    /// </summary>
    public enum SmsStatus
    {
        NoPDU = 0,
        OK = 1,
        Warning = 2,
        Error = 3,
        Fail = 4,
        Debug = 5,

        DeliveredSuccessfully = OK,
    }
}
