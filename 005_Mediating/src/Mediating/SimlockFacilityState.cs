/*
 * Lock states numbered 0 to 2; Activated aliases LockActive (1).
 */
namespace Calvalin.MBM
{
  public enum SimlockFacilityState
  {
    LockNotActive,
    LockActive,
    LockNotAvailable,
    Activated = LockActive,
  }
}
