namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Content of the Wireless Manager's tray context menu.
    /// </summary>
    public enum TrayContextMenuState
    {
        SimError = 0,
        RadioStateRadioOff = 1,
        RadioStateRadioOn = 2,
        ConnectionStateDisconnected = 3,
        ConnectionStateConnected = 4,
        ConnectionStateOther = 5,
    }
}
