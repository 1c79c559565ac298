namespace Calvalin.Mbm.Modem.Definitions
{
  public enum GPSStatus
  {
    Initializing = -1,
    Off = 0,
    Searching = 1,
    LockedAndTracking = 2,
  }
}
