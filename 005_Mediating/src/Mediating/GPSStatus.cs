/*
 * GPS receiver states from Initializing (-1) through LockedAndTracking (2); every other member is
 * an alias sharing one of these four values.
 */
namespace Calvalin.MBM
{
  public enum GPSStatus
  {
    Initializing = -1,
    Off = 0,
    Searching = 1,
    LockedAndTracking = 2,
    T_GPS_STATUS_ON = Initializing,
    GPS_OPEN = Initializing,
    T_GPS_STATUS_OFF = Off,
    GpsOff = Off,
    T_GPS_STATUS_SEARCHING = Searching,
    GPS_STARTED = Searching,
    GpsOnNoFix = Searching,
    Active = Searching,
    T_GPS_STATUS_TRACKING = LockedAndTracking,
    GPS_RUNNING = LockedAndTracking,
    GpsOnPosFix = LockedAndTracking,
  }
}
