/*
 * Bearers for sending messages: packet, circuit, or either with a preference, numbered 0 to 3,
 * plus aliases.
 */
namespace Calvalin.MBM
{
    public enum SMSConnectionType
    {
        PacketSwitch,
        CircuitSwitch,
        PSPrefered,
        CSPrefered,
        SMS_CON_PS = PacketSwitch,
        Packet = PacketSwitch,
        SMS_CON_CS = CircuitSwitch,
        Circuit = CircuitSwitch,
        SMS_CON_PS_AUTOMATIC = PSPrefered,
        PacketAuto = PSPrefered,
        SMS_CON_AUTOMATIC = CSPrefered,
        CircuitAuto = CSPrefered,
        /// <summary>
        /// NOT_USE_WAP also equals 3, the value of CSPrefered.
        /// </summary>
        NOT_USE_WAP = CSPrefered,
    }
}
