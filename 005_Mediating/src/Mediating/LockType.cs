using System;

namespace Calvalin.Mbm.Modem.Definitions
{
  [Serializable]
  public enum LockType
  {
    Unknown = 0,
    NoSim = 1,
    Ready = 2,
    Pin = 3,
    Puk = 4,
    Other = 5,
    PinTwo = 6,
    PukTwo = 7,
    Phone = 8,
    Network = 9,
    NetworkSubset = 10,
    ServiceProvider = 11,
    Corporate = 12,
    Extended=13,
    Blocked = 14,
  }
}
