namespace Calvalin.Mbm.Modem.Definitions
{
    public enum GPSMode
    {
        Disabled = 0,
        Standalone = 1,
        LTO,
        Supl,
        Pgps
    }
}
