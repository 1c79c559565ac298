/*
 * Storage bits 30 and 31; Sim, at 2147483648, exceeds int, hence uint.
 */
namespace Calvalin.Mbm.Modem.Definitions
{
    public enum SmsStorage : uint
    {
        Me = 1u << 30,
        Sim = 1u << 31
    }
}
