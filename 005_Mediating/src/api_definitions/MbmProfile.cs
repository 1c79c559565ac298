using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace Calvalin.Mbm.Profile
{
    public class MbmProfile
    {
        public int ImportedProfileStartID = 30000; // The higher we go, the more flexible we are when adding new profiles at a later date
        /// <summary>
        /// Evaluated once, when the type is first used, by plain concatenation. WMCorePath must
        /// already end with a path separator, and later changes to WMCorePath are not seen.
        /// </summary>
        private static string PROFILE_LIST_FILE_PATH = MbmFramework.Registry.WMCorePath + @"ConnectionProfiles.csv";

        /* Connection Profiles CSV structure
         * Array Position 
         * 0	: Profile MCC 
         * 1	: Has three digit MNC
         * 2	: All MNC
         * 3	: Profile Name 
         * 4	: APN 
         * 5	: Username 
         * 6	: Password
         * 7	: DNS 
         * 8	: AutoLoad 
         * 9	: APN 2
         * 10   : DNS 2
         * 11   : Auth Protocol
         * 12   : StaticIP
         * 16   : Country
         */
        private const int CONNECTION_PROFILE_CSV_POS_MCC = 0;
        private const int CONNECTION_PROFILE_CSV_POS_HAS_THREE_DIGITS_MNC = 1;
        private const int CONNECTION_PROFILE_CSV_POS_MNCs = 2;
        private const int CONNECTION_PROFILE_CSV_POS_PROFILE_NAME = 3;
        private const int CONNECTION_PROFILE_CSV_POS_APN = 4;
        private const int CONNECTION_PROFILE_CSV_POS_USERNAME = 5;
        private const int CONNECTION_PROFILE_CSV_POS_PASSWORD = 6;
        private const int CONNECTION_PROFILE_CSV_POS_DNS = 7;
        private const int CONNECTION_PROFILE_CSV_POS_AUTOLOAD = 8;
        private const int CONNECTION_PROFILE_CSV_POS_APN2 = 9;
        private const int CONNECTION_PROFILE_CSV_POS_DNS2 = 10;
        private const int CONNECTION_PROFILE_CSV_POS_AUTH_PROTOCOL = 11;
        private const int CONNECTION_PROFILE_CSV_POS_STATICIP = 12;
        private const int CONNECTION_PROFILE_CSV_POS_COUNTRY = 16;

        /* Custom Profiles CSV structure
          * Array Position 
          * 0	: Profile ID 
          * 1	: Profile Name 
          * 2	: APN 
          * 3	: Username 
          * 4	: Password
          * 5	: DNS 
          * 6	: AutoLoad 
          * 7	: APN 2
          * 8  : DNS 2
          * 9  : Auth Protocol
          */
        private const int CUSTOM_PROFILE_CSV_POS_ID = 0;
        private const int CUSTOM_PROFILE_CSV_POS_PROFILE_NAME = 1;
        private const int CUSTOM_PROFILE_CSV_POS_APN = 2;
        private const int CUSTOM_PROFILE_CSV_POS_USERNAME = 3;
        private const int CUSTOM_PROFILE_CSV_POS_PASSWORD = 4;
        private const int CUSTOM_PROFILE_CSV_POS_DNS = 5;
        private const int CUSTOM_PROFILE_CSV_POS_AUTOLOAD = 6;
        private const int CUSTOM_PROFILE_CSV_POS_APN2 = 7;
        private const int CUSTOM_PROFILE_CSV_POS_DNS2 = 8;
        private const int CUSTOM_PROFILE_CSV_POS_AUTH_PROTOCOL = 9;

        /// <summary>
        /// Class constructor
        /// </summary>
        internal MbmProfile()
        {
        }

        /// <summary>
        /// Reads one CsvProfile per data line. A missing file gives an empty list, never null.
        /// </summary>
        public List<CsvProfile> GetMbnApnList()
        {
            string file = PROFILE_LIST_FILE_PATH;

            List<CsvProfile> list = new List<CsvProfile>();

            if (!File.Exists(file))
            {
                MbmFramework.Debug.Log(Debug.Severity.Warning, "Couldn't find: " + file);
                return list;
            }

            StreamReader sR = new StreamReader(file);

            while (!sR.EndOfStream)
            {
                string line = sR.ReadLine();
                // Lines starting with ';' are comments, and empty lines are skipped before
                // splitting.
                if (line.StartsWith(";") || line.Equals(String.Empty))
                {
                    // This is a comment, don't include it
                    continue;
                }
                // The split on ',' does not handle quoting, so a comma inside a field shifts every
                // later column.
                string[] profileContent = line.Split(',');
                // Any exception on a line drops that line only. A line with fewer than four fields
                // throws at the profile name, which is read without a length check.
                try
                {
                    CsvProfile connectionProfile = new CsvProfile();
                    // If the MCC does not parse, TryParse leaves 0 and the row is still kept.
                    Int32.TryParse(profileContent[CONNECTION_PROFILE_CSV_POS_MCC], out connectionProfile.MCC);
                    // True only for an exact, case-sensitive "T".
                    connectionProfile.HasThreeDigitMNC = profileContent[CONNECTION_PROFILE_CSV_POS_HAS_THREE_DIGITS_MNC].Equals("T");
                    // MNCs are ';'-separated inside one CSV field. For example, "01;1x;20" yields
                    // [1, 20], because entries that do not parse are dropped.
                    string[] mccs = profileContent[CONNECTION_PROFILE_CSV_POS_MNCs].Split(';');
                    connectionProfile.MNCs = new List<int>();
                    int tmpInt = 0;
                    foreach (string mnc in mccs)
                    {
                        if (Int32.TryParse(mnc, out tmpInt) == true)                        
                            connectionProfile.MNCs.Add(tmpInt);
                    }
                    connectionProfile.ProfileName = profileContent[CONNECTION_PROFILE_CSV_POS_PROFILE_NAME];
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_APN)
                    {
                        connectionProfile.APN = profileContent[CONNECTION_PROFILE_CSV_POS_APN];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_USERNAME)
                    {
                        connectionProfile.UserName = profileContent[CONNECTION_PROFILE_CSV_POS_USERNAME];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_PASSWORD)
                    {
                        connectionProfile.Password = profileContent[CONNECTION_PROFILE_CSV_POS_PASSWORD];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_DNS)
                    {
                        connectionProfile.DNS = profileContent[CONNECTION_PROFILE_CSV_POS_DNS];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_AUTOLOAD)
                    {
                        // If the value does not parse, AutoLoad is set to 0.
                        Int32.TryParse(profileContent[CONNECTION_PROFILE_CSV_POS_AUTOLOAD], out connectionProfile.AutoLoad);
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_APN2)
                    {
                        connectionProfile.APN2 = profileContent[CONNECTION_PROFILE_CSV_POS_APN2];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_DNS2)
                    {
                        connectionProfile.DNS2 = profileContent[CONNECTION_PROFILE_CSV_POS_DNS2];
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_AUTH_PROTOCOL)
                    {
                        connectionProfile.AuthProtocol = GetAuthProtocol(profileContent[CONNECTION_PROFILE_CSV_POS_AUTH_PROTOCOL]);
                    }
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_STATICIP)
                    {
                        connectionProfile.StaticIP = profileContent[CONNECTION_PROFILE_CSV_POS_STATICIP];
                    }
                    // Columns 13 to 15 are never read. Country needs at least 17 fields.
                    if (profileContent.Length > CONNECTION_PROFILE_CSV_POS_COUNTRY)
                    {
                        connectionProfile.Country = profileContent[CONNECTION_PROFILE_CSV_POS_COUNTRY];
                    }
                    list.Add(connectionProfile);
                }
                catch
                {
                }
            }
            sR.Close();
            sR.Dispose();
            return list;
        }

        /// <summary>
        /// Returns the the 5 bit string per W-CDMA spec "3GPP TS 27.007 V8.15.0 (2011-06)". 
        /// Highest priority is the first position from the LEFT side with a value of '1'. 
        /// Multiple '1' may be used, which means any of the authentication protocols can be used.
        /// 0: MS-CHAPv2, 2: CHAP, 3: PAP, 4: NONE
        /// Is used for Dynamic IP (matchedProfile has no StaticIP defined) and has no effect if
        /// static IP is entered, which instead uses PAP (CID command)
        /// </summary>
        /// <param name="authProtocolStrings">authentication string for the network</param>
        /// <returns></returns>
        public string GetAuthProtocol(string authProtocolStrings)
        {
            // Legacy settings is just the priority listing, a 5 bit binary describing the priority chain.
            const string AUTH_PROTOCOL_STRING_DEFAULT = "00100";
            // Null gives the default. Input is either a legacy 5-character 0/1 mask or
            // ';'-separated names such as "PAP;CHAP".
            if (authProtocolStrings == null)
            {
                return AUTH_PROTOCOL_STRING_DEFAULT;
            }
            // A string of exactly five '0'/'1' characters is treated as a mask, not as names.
            if (authProtocolStrings.Length == 5 && authProtocolStrings.Replace("0", string.Empty).Replace("1", string.Empty) == string.Empty)
            {
                // Legacy settings, just convert to the highest order
                return GetHighestOrderAuthProtocol(authProtocolStrings);
            }
            // Each known name sets one slot: ms-chapv2 slot 0, chap 2, pap 3, none 4. For example,
            // "pap;chap" gives "00110". Name order does not matter.
            string authProtocol = "00000";
            if (!authProtocolStrings.Equals(string.Empty))
            {
                string[] authProtocolStringArray = authProtocolStrings.Split(';');
                foreach (string protocol in authProtocolStringArray)
                {
                    // Matching ignores case. Unknown names are ignored, and empty input leaves
                    // "00000", which falls back to the default.
                    switch (protocol.ToLower())
                    {                            
                        case "none":
                            // Insert followed by Remove at the next index replaces the single
                            // character at that index.
                            authProtocol = authProtocol.Insert(4, "1").Remove(5, 1);
                            break;
                        case "pap":
                            authProtocol = authProtocol.Insert(3, "1").Remove(4, 1);
                            break;
                        case "chap":
                            authProtocol = authProtocol.Insert(2, "1").Remove(3, 1);
                            break;
                        case "ms-chapv2":
                            authProtocol = authProtocol.Insert(0, "1").Remove(1, 1);
                            break;
                        default:
                            break;
                    }
                }
            }
            return GetHighestOrderAuthProtocol(authProtocol);
        }

        /// <summary>
        /// Always returns a 5-character mask with exactly one '1'. Malformed input, or input with
        /// no '1', gives "00100".
        /// </summary>
        private string GetHighestOrderAuthProtocol(string authProtocols)
        {
            const string AUTH_PROTOCOL_STRING_DEFAULT = "00100";
            // Legacy code or error in protocol syntax, default to CHAP. 
            if (authProtocols.Length != 5 || authProtocols.Replace("0", string.Empty).Replace("1", string.Empty) != string.Empty)
            {
                return AUTH_PROTOCOL_STRING_DEFAULT;
            }

            // FIRST - always clear the protocol at position 1, since CHAP provides a wider range of compatibility.
            if (authProtocols.Substring(1, 1).Equals("1"))
            {
                // This runs before the highest-order pick, so slot 1 can never be the one kept.
                authProtocols = authProtocols.Insert(1, "0").Remove(2, 1);
            }

            // THEN find highest order protocol
            if (!authProtocols.Contains("1"))
            {
                return AUTH_PROTOCOL_STRING_DEFAULT; // NONE are set - which is wrong, default to CHAP
            }
            else if (authProtocols.Replace("0", string.Empty).Length == 1) // Only one protocol set
            {
                return authProtocols;
            }
            else
            {
                // More than one protocol has been set
                bool isFirstProtocolSet = false;
                // Keeps the leftmost '1' and clears every later one. For example, legacy "11010"
                // becomes "10010" after the slot-1 clear, then "10000".
                for (int index = 0; index < authProtocols.Length; index++)
                {
                    if (authProtocols.Substring(index, 1).Equals("1"))
                    {
                        if (!isFirstProtocolSet)
                            isFirstProtocolSet = true;
                        else
                        {
                            authProtocols = authProtocols.Insert(index, "0").Remove(index + 1, 1);
                        }
                    }
                }
                return authProtocols;
            }
        }

        /// <summary>
        /// When the ICCID matches a known prefix, this overwrites mccAndMnc and returns true. For
        /// null, empty or unmatched ICCIDs it returns false and leaves mccAndMnc unchanged.
        /// </summary>
        public bool AutomaticProfileSpecialCase(ref string mccAndMnc, string iccid)
        {
            // Telecom NZ SIM, we should always use their MCC/MCN to let them connect to other networks abroad
            if (iccid == null || iccid.Equals(String.Empty))
                return false;
            // Prefixes are tested in this order and the first match wins.
            if (iccid.StartsWith("896405"))
            {
                mccAndMnc = "53005";
                MbmFramework.Debug.Log(Debug.Severity.Info, "We have a Telecom NZ SIM (ICCID starting with 896405), we should always use the Telecom NZ MCC/MNC 53005");
                return true;
            }
            // Telus SIM is very similar
            if (iccid.StartsWith("89122"))
            {
                mccAndMnc = "302220";
                MbmFramework.Debug.Log(Debug.Severity.Info, "We have a Telus SIM (ICCID starting with 89122), we should always use the Telus MCC/MNC 302220");
                return true;
            }
            // Pelephone SIM is similar to the Telecom NZ SIM with a special MCC/MNC in a specific country
            if (iccid.StartsWith("89972502"))
            {
                mccAndMnc = "42503";
                MbmFramework.Debug.Log(Debug.Severity.Info, "We have a Pelephone SIM (ICCID starting with 89972502), we should always use the Pelephone MCC/MNC 42503");
                return true;
            }
            return false;
        }
    }
}
