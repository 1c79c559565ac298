/*
 * Serializable lock code kinds numbered 1 to 8; no member is 0, so default(SimUnlockType) has no
 * name.
 */
using System;

namespace Calvalin.MBM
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
    CODE_PIN = Pin,
    /// <summary>
    /// NW aliases Pin, with value 1.
    /// </summary>
    NW = Pin,
    CODE_PUK = Puk,
    CODE_TERMINAL_SIM_LOCK = Phone,
    CODE_NETWORK_LOCK = Network,
    CODE_NETWORK_SUBSET_LOCK = NetworkSubset,
    CODE_SERVICEPROVIDER_LOCK = ServiceProvider,
    CODE_CORPORATE_LOCK = Corporate,
    CODE_HP = Extended,
  }
}
