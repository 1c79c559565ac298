/*
 * Wireless-disable states numbered 0 to 2; MBM_WIRELESS_DISABLE_OFF aliases NotActivated.
 */
namespace Calvalin.MBM
{
    public enum WirelessDisableState
    {
        WirelessDisableNotActivated = 0,
        WirelessDisableActivated,
        WirelessDisableUnknown,
        MBM_WIRELESS_DISABLE_OFF = WirelessDisableNotActivated,
    }
}
