/*
 * SUPL network-initiated text formats numbered 0 to 7, with Unknown as -1.
 */
namespace Calvalin.Mbm.Modem.Definitions
{
    public enum GPSSuplNITextType
    {
        Unknown = -1,
        LogicalName = 0,
        MSISDN = 1,
        EmailAddress = 2,
        URL = 3,
        SIPURL = 4,
        IMSPublicID = 5,
        MIN = 6,
        MDN = 7,
        
    }
}
