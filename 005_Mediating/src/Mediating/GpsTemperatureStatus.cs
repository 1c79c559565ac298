namespace Calvalin.Mbm.Modem.Definitions
{
  public enum GpsTemperatureStatus
  {
    Unknown = -1,
    Normal,
    Warning,
    Overheated,
  }
}
