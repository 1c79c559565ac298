/*
 * Filters for which stored messages to read, numbered 0 to 4.
 */
namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SMSReadParameter
    {
        Unread,
        Read,
        Unsent,
        Sent,
        All
    }
}
