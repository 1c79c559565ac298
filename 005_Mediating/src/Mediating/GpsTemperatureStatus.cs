/*
 * GPS temperature levels: Unknown is -1, then Normal, Warning and Overheated are 0 to 2.
 */
namespace Calvalin.MBM
{
  public enum GpsTemperatureStatus
  {
    Unknown = -1,
    Normal,
    Warning,
    Overheated,
    T_GPS_TEMP_CRITICAL = Overheated,
  }
}
