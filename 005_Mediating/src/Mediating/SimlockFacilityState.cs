namespace Calvalin.Mbm.Modem.Definitions
{
  public enum SimlockFacilityState
  {
    LockNotActive,
    LockActive,
    LockNotAvailable,
  }
}
