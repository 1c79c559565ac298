using System;

namespace Calvalin.Mbm.Modem.Definitions
{
  [Serializable]
  public enum RegistrationType
  {
    None,
    Home,
    Searching,
    Denied,
    Unknown,
    Roaming,
  }
}
