namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSValidityPeriod
    {
        OneHour = 60 * 60,
        TwelveHour = 60 * 60 * 12,
        OneDay = 60 * 60 * 24,
        OneWeek = 60 * 60 * 24 * 7,
        NetworkMaximum = OneWeek * 63

    }
}
