/*
 * Message validity periods whose values are in seconds, for example OneHour is 60*60 = 3600 and
 * OneDay is 86400, plus aliases.
 */
namespace Calvalin.MBM
{
    public enum SMSValidityPeriod
    {
        OneHour = 60 * 60,
        TwelveHour = 60 * 60 * 12,
        OneDay = 60 * 60 * 24,
        OneWeek = 60 * 60 * 24 * 7,
        /// <summary>
        /// 63 weeks is 604800*63 = 38102400, well within int range.
        /// </summary>
        NetworkMaximum = OneWeek * 63,
        SMS_VALIDITY_PERIOD_1_HOUR = OneHour,
        Hour_1 = OneHour,
        SMS_VALIDITY_PERIOD_12_HOURS = TwelveHour,
        Hours_12 = TwelveHour,
        SMS_VALIDITY_PERIOD_1_DAY = OneDay,
        Hours_24 = OneDay,
        SMS_VALIDITY_PERIOD_1_WEEK = OneWeek,
        Hours_168 = OneWeek,
        SMS_VALIDITY_PERIOD_NETWORK_MAX = NetworkMaximum,
        Hours_635 = NetworkMaximum,
        EVERYTHING = NetworkMaximum,

    }
}
