using System;

namespace Calvalin.Mbm.Modem.Definitions
{
  [Serializable]
  public enum SimUnlockType
  {
    Pin = 1,
    Puk = 2,
    Phone = 3,
    Network = 4,
    NetworkSubset = 5,
    ServiceProvider = 6,
    Corporate = 7,
    Extended = 8,
  }
}
