/*
 * Holds one connection profile's editable settings (name, password, APN, DNS, static IP,
 * authentication choice, country) and raises a change notification through FirePropertyChanged
 * when a bound value changes. Most setters fire only on an actual change, while the two "obtain
 * automatically" flags fire on every set and clear the matching address fields when set to true.
 * Those flags are derived once, on first read, from whether the address fields are empty, and then
 * cached. Three lookup tables for selection lists are built lazily from message texts and kept for
 * the life of the object.
 */
using System;
using System.Collections.Generic;
using Calvalin.Mbm.Message;
using Calvalin.Mbm;
using Calvalin.Mbm.Customization;
using Calvalin.MBM;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// CustomProfile.
    /// </summary>
    public class CustomProfile : ModelObjectBase
    {
        /// <summary>
        /// Each authentication code is a five-character string with a single '1' in a distinct
        /// position; the AuthenticationProtocols setter accepts only strings of exactly this
        /// length.
        /// </summary>
        const string AUTH_PROTOCOL_STRING_NONE = "00001";  
        const string AUTH_PROTOCOL_STRING_PAP = "00010";
        const string AUTH_PROTOCOL_STRING_CHAP = "00100";
        const string AUTH_PROTOCOL_STRING_MSCHAPV2 = "10000";  

        /// <summary>
        /// Not referenced inside this class; the constructor and the length check both use
        /// AUTH_PROTOCOL_STRING_CHAP directly.
        /// </summary>
        const string AUTH_PROTOCOL_STRING_DEFAULT = AUTH_PROTOCOL_STRING_CHAP;

        /// <summary>
        /// Starts at -1 from the constructor, so IsCustom is false until an ID is assigned.
        /// </summary>
        private int m_id;
        private string m_name;      
        private string m_password;
        private string m_apn;
        private string m_profileName;
        private string m_dns1;
        private string m_dns2;
        private string m_staticIP;       
        private bool m_obtainDNSAuto;
        private bool m_obtainIPAuto;
        private string m_authenticationProtocols;
        private bool m_askForPassword;
        private string m_country;    

        /// <summary>
        /// One-shot flags: while true, the next read of the matching ObtainXxxAutomatically
        /// property derives its value from the address fields instead of returning the cached one.
        /// </summary>
        private bool m_firstGetObtainDNSAuto = true;
        private bool m_firstGetObtainIPAuto = true;
        /// <summary>
        /// Lazily built tables backing the list properties below; each stays null until its
        /// property is first read.
        /// </summary>
        private Dictionary<string, string> m_authenticationProtocolList;
        private Dictionary<bool, string> m_dnsList;
        private Dictionary<bool, string> m_ipList;

        /// <summary>
        /// ID.
        /// </summary>
        public int ID
        {
            get
            {
                return m_id;
            }
            set
            {
                // Equal values are ignored, so no notification fires when a binding writes back
                // the same ID; the other simple setters follow the same rule.
                if (value != m_id)
                {
                    m_id = value;
                    FirePropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public String Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (value != m_name)
                {
                    m_name = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Password.
        /// </summary>
        public String Password
        {
            get
            {
                return m_password;
            }
            set
            {
                if (value != m_password)
                {
                    m_password = value;
                    FirePropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// APN.
        /// </summary>
        public String APN
        {
            get
            {
                return m_apn;
            }
            set
            {
                if (value != m_apn)
                {
                    m_apn = value;
                    FirePropertyChanged("APN");
                }
            }
        }

        /// <summary>
        /// ProfileName.
        /// </summary>
        public String ProfileName
        {
            get
            {
                return m_profileName;
            }
            set
            {
                if (value != m_profileName)
                {
                    m_profileName = value;
                    FirePropertyChanged("ProfileName");
                }
            }
        }

        /// <summary>
        /// DNS1.
        /// </summary>
        public String DNS1
        {
            get
            {
                return m_dns1;
            }
            set
            {
                if (value != m_dns1)
                {
                    m_dns1 = value;
                    FirePropertyChanged("DNS1");
                }
            }
        }

        /// <summary>
        ///DNS2.
        /// </summary>
        public String DNS2
        {
            get
            {
                return m_dns2;
            }
            set
            {
                if (value != m_dns2)
                {
                    m_dns2 = value;
                    FirePropertyChanged("DNS2");
                }
            }
        }

        /// <summary>
        /// The notification name matches this lowercase property name, so bindings must use
        /// "staticIP" exactly as written.
        /// </summary>
        public String staticIP
        {
            get
            {
                return m_staticIP;
            }
            set
            {
                if (value != m_staticIP)
                {
                    m_staticIP = value;
                    FirePropertyChanged("staticIP");
                }
            }
        }

        /// <summary>
        /// IsCustom.
        /// </summary>
        public bool IsCustom
        {
            get
            {
                // Custom profiles occupy the range from 1 up to, but not including,
                // ImportedProfileStartID; a new profile with ID -1, an ID of 0, or any ID at or
                // above that start reports false.
                return (ID > 0 && ID < MbmFramework.Profile.ImportedProfileStartID);
            }
        }

         /// <summary>
        /// ObtainDNSAutomatically.
        /// </summary>
        public bool ObtainDNSAutomatically
        {
            get
            {
                // Only the first read derives the value: it is true when DNS1 and DNS2 are both
                // empty. Later reads return the cached value even if the DNS fields are edited.
                // DNS1 and DNS2 must be non-null at that moment; the constructor sets both to
                // empty.
                if (m_firstGetObtainDNSAuto)
                {
                    m_firstGetObtainDNSAuto = false;
                    m_obtainDNSAuto = (DNS1.Equals(string.Empty) && DNS2.Equals(string.Empty));
                }


                return m_obtainDNSAuto;
            }
            set
            {
                // The setter leaves m_firstGetObtainDNSAuto untouched, so a value set before the
                // first read is replaced by the derived one on that read.
                m_obtainDNSAuto = value;

                // Choosing automatic DNS wipes both manual servers through their setters, which
                // fire DNS1 and DNS2 notifications if they held text; choosing false keeps
                // whatever servers were entered.
                if (value == true)
                {
                    DNS1 = string.Empty;
                    DNS2 = string.Empty;
                }

                // Fires on every set, even when the value is unchanged.
                FirePropertyChanged("ObtainDNSAutomatically");
            }
        }

        /// <summary>
        /// ObtainIPAutomatically.
        /// </summary>
        public bool ObtainIPAutomatically
        {
            get
            {
                if (m_firstGetObtainIPAuto)
                {
                    m_firstGetObtainIPAuto = false;
                    // Same one-shot derivation as for DNS: true only when staticIP is empty on
                    // first read, and staticIP must not be null then.
                    m_obtainIPAuto = staticIP.Equals(string.Empty);
                }

                return m_obtainIPAuto;
            }
            set
            {
                m_obtainIPAuto = value;

                if (value == true)
                {
                    // Selecting an automatic IP discards the entered static address; false leaves
                    // it in place.
                    staticIP = string.Empty;
                }

                FirePropertyChanged("ObtainIPAutomatically");
            }
        }

        public String AuthenticationProtocols
        {
            get
            {
                return m_authenticationProtocols;
            }
            set
            {
                // Null is ignored and the old value kept. Any other value that is not exactly five
                // characters is replaced by the CHAP code, so "01" becomes "00100", and that
                // replacement still fires the notification.
                if (value != null && value != m_authenticationProtocols)
                {
                    m_authenticationProtocols = value;
                    if (m_authenticationProtocols.Length != 5)
                        m_authenticationProtocols = AUTH_PROTOCOL_STRING_CHAP;

                    FirePropertyChanged("AuthenticationProtocols");
                }
            }
        }

        public bool AskForPassword
        {
            get
            {
                return m_askForPassword;
            }
            set
            {
                if (value != m_askForPassword)
                {
                    m_askForPassword = value;
                    FirePropertyChanged("AskForPassword");
                }
            }
        }

        /// <summary>
        /// Country.
        /// </summary>
        public String Country
        {
            get
            {
                return m_country;
            }
            set
            {
                if (value != m_country)
                {
                    m_country = value;
                    FirePropertyChanged("Country");
                }
            }
        }

        /// <summary>
        /// Source of the display texts for the three list properties; each list reads it only once,
        /// when the list is first built.
        /// </summary>
        WMMessage Message { get { return MbmPresentation.MbmMessage.ModemMessage; } }

        public Dictionary<String, String> AuthenticationProtocolList
        {
            get
            {
                // Built once per instance and then reused, so the texts reflect the messages at
                // the time of first access. The keys are the five-character codes, so a selected
                // key can be assigned straight to AuthenticationProtocols.
                if (m_authenticationProtocolList == null)
                {
                    m_authenticationProtocolList = new Dictionary<String, String>();
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_NONE, Message.ProfileAuthProtNone);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_PAP, Message.ProfileAuthProtPAP);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_CHAP, Message.ProfileAuthProtCHAP);
                    m_authenticationProtocolList.Add(AUTH_PROTOCOL_STRING_MSCHAPV2, Message.ProfileAuthProtMsCHAPv2);

                }

                return m_authenticationProtocolList;
            }
        }

        public Dictionary<bool, String> DNSList
        {
            get
            {
                if (m_dnsList == null)
                {
                    m_dnsList = new Dictionary<bool, string>();
                    // The bool key matches ObtainDNSAutomatically: true pairs with the dynamic-DNS
                    // text, false with the choose-DNS text.
                    m_dnsList.Add(true, Message.ProfilesAdvancedDynamicDNS);
                    m_dnsList.Add(false, Message.ProfilesAdvancedChooseDNS);

                }

                return m_dnsList;
            }

        }

        public Dictionary<bool, String> IPList
        {
            get
            {
                if (m_ipList == null)
                {
                    m_ipList = new Dictionary<bool, string>();
                    // Same pattern as DNSList, keyed by the value of ObtainIPAutomatically.
                    m_ipList.Add(true, Message.ProfilesAdvancedDynamicIP);
                    m_ipList.Add(false, Message.ProfilesAdvancedChooseIP);

                }

                return m_ipList;
            }

        }

        #region Construction
        /// <summary>
        /// CustomProfile.
        /// </summary>
        public CustomProfile()
        {
            // Fields are set directly rather than through the properties, so construction fires no
            // change notifications. Strings start empty rather than null, which the first-read
            // derivations in ObtainDNSAutomatically and ObtainIPAutomatically need, because they
            // call Equals on them.
            m_id = -1;
            m_name = string.Empty;
            m_profileName = string.Empty;
            m_password = string.Empty;
            m_apn = string.Empty;

            // New profiles default to CHAP authentication and no password prompt.
            m_authenticationProtocols = AUTH_PROTOCOL_STRING_CHAP;
            m_askForPassword = false;
            m_dns1 = string.Empty;
            m_dns2 = string.Empty;
            m_staticIP = string.Empty;
            m_country = string.Empty;
           
        }
       
        #endregion

      
        /// <summary>
        /// Overrides the base hook to report that commands can always run.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// No commands are handled for profiles; every message is ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
        }
    }

    
}
