namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Event on which an open message box is closed (IUserMessage.CloseMessageBoxes).
    /// </summary>
    public enum CloseMessageBoxOnEvent
    {
        None = 0,
        CloseEveryTime = 1,
        StandbyMode = 2,
        ModuleNotCommunicating = 3,

        SUSPEND = StandbyMode,
        OnMessagingSuspendRestore = StandbyMode,
        Disconnect = ModuleNotCommunicating,
    }
}
