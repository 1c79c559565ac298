/*
 * A plain data holder with public fields and no logic, for one profile's network codes and its
 * APN, login, DNS and address settings.
 */
using System.Collections.Generic;

namespace Calvalin.Mbm.Profile
{
    /// <summary>
    /// A connection profile read from ConnectionProfiles.csv (see MbmProfile.GetMbnApnList).
    /// </summary>
    public class CsvProfile
    {
        public int ID;
        public int MCC;
        public bool HasThreeDigitMNC;
        /// <summary>
        /// There is no initializer, so the list stays null until the code filling the profile
        /// assigns it.
        /// </summary>
        public List<int> MNCs;
        public string ProfileName;
        public string APN;
        public string UserName;
        public string Password;
        public string DNS;
        public int AutoLoad;
        public string APN2;
        public string DNS2;
        public string AuthProtocol;
        public string StaticIP;
        public string Country;
    }
}
