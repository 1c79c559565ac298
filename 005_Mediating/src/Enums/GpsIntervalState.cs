namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// GPS fix intervals the GPS utility offers, in seconds (0: single shot).
    /// </summary>
    public enum GpsIntervalState
    {
        SingleShot = 0,
        FixInterval1 = 1,
        FixInterval2 = 2,
        FixInterval10 = 10,
        FixInterval20 = 20,
        FixInterval40 = 40,
        FixInterval60 = 60,
    }
}
