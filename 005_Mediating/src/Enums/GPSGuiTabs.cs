namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Main tabs of the GPS utility (index of the positioning user state's SelectedGuiTab).
    /// </summary>
    public enum GPSGuiTabs
    {
        Gps = 0,
        Settings = 2,
        About = 3,
    }
}
