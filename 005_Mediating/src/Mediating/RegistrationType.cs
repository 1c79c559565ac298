/*
 * Serializable network registration states None through Roaming, numbered 0 to 5.
 */
using System;

namespace Calvalin.MBM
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
    /// <summary>
    /// Aliases equal their targets, so a value of 5 may format as Roaming, ROAMING, Roam or another
    /// alias.
    /// </summary>
    NOT_REGISTERED = None,
    NotRegistered = None,
    HOME = Home,
    RegisteredHomeNetwork = Home,
    MBM_NETWORK_REGISTRATION_HOME = Home,
    SEARCHING = Searching,
    MBM_NETWORK_REGISTRATION_SEARCHING = Searching,
    DENIED = Denied,
    UNKNOWN = Unknown,
    RegisteredUnknown = Unknown,
    ROAMING = Roaming,
    RegisteredRoaming = Roaming,
    Roam = Roaming,
    MBM_NETWORK_REGISTRATION_ROAMING = Roaming,
  }
}
