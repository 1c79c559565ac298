using System;

namespace Calvalin.Mbm.Modem.Definitions
{
  [Serializable]
  public enum ProfileStatus
  {
    NoProfileSet,
    NoAutoProfileMatchFound,
    AutoProfileSet,
    ManualProfileSet,
    MultipleAutoProfilesFound,
    ManualProfileSetProvisioning,
  }
}
