/*
 * Serializable profile-selection states numbered 0 to 5, with upper-case aliases mapped onto them.
 */
using System;

namespace Calvalin.MBM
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
    /// <summary>
    /// Several aliases share one value, for example STANDARD and MBM_OWD_SIM_PROFILE_READY are both
    /// 2, so they compare equal.
    /// </summary>
    NO_PROFILE = NoProfileSet,
    STANDARD = AutoProfileSet,
    MBM_OWD_SIM_PROFILE_READY = AutoProfileSet,
    CHOSEN_MANUALLY = ManualProfileSet,
    MBM_OWD_SIM_PROFILE_FALLBACK_READY = ManualProfileSet,
    PROFILE_MATCHED = MultipleAutoProfilesFound,
    PROFILE_STATUS_MULTIPLE_PROFILES_FOUND = MultipleAutoProfilesFound,
    PROVISIONING = ManualProfileSetProvisioning,
    MBM_OWD_SIM_PROFILE_FALLBACK_SET = ManualProfileSetProvisioning,
  }
}
