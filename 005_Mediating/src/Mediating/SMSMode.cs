/*
 * Message modes Off, PDU and MSG are 0 to 2; Auto aliases Off.
 */
namespace Calvalin.MBM
{
    public enum SMSMode
    {
        Off,
        PDU,
        MSG,
        SMS_MODE_OFF = Off,
        Auto = Off,
        Real = MSG,
        SMS_MODE_CMT_AND_CBM_IND = MSG,
        MBM_SMS_TEXT = MSG,
    }
}
