namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Main tabs of the Wireless Manager (index of the modem user state's SelectedGUITab).
    /// </summary>
    public enum WMGuiTabs
    {
        Connect = 0,
        Usage = 1,
        Network = 2,
        About = 3,
    }
}
