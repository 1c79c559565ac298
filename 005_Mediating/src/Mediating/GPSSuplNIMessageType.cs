namespace Calvalin.Mbm.Modem.Definitions
{
    public enum GPSSuplNIMessageType
    {
        Unknown = -1,
        VerificationAllowedOnNoAnswer = 0,
        VerificationDeniedOnNoAnswer = 1,
        NotificationAllowed = 2,
        NotificationDenied = 3,
    }
}
