/*
 * SUPL network-initiated message kinds numbered -1 to 3, plus aliases.
 */
namespace Calvalin.MBM
{
    public enum GPSSuplNIMessageType
    {
        Unknown = -1,
        VerificationAllowedOnNoAnswer = 0,
        VerificationDeniedOnNoAnswer = 1,
        NotificationAllowed = 2,
        NotificationDenied = 3,
        GPS_SUPL_NI_VERIFY = VerificationAllowedOnNoAnswer,
        GPS_SUPL_NI_VERIFY_USER_HAS_MORE_TIME = VerificationDeniedOnNoAnswer,
        GPS_SUPL_NI_PRIVACY_OVERRIDE = NotificationAllowed,
        /// <summary>
        /// This alias maps to Unknown (-1); NotificationDenied has no alias.
        /// </summary>
        GPS_SUPL_NI_INDICATION = Unknown,
    }
}
