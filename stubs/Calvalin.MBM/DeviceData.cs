// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the data structures the device API takes and answers. They are value types, copied on every call.

using System;
using Calvalin.Mbm.Enums;

namespace Calvalin.MBM
{
    public struct Diagnosis
    {
        public DeviceState deviceState;
    }

    public struct SMSContent
    {
        public int index;
        public bool isOnSIM;
        public string phoneNumber;
        public string text;
        public DateTime dateTime;
        public SMSStatus smsStatus;
        public SMSClass smsClass;
        public SMSAttachment smsAttachment;
        public SMSValidityPeriod validityPeriod;
        public bool deliveryReport;
        public bool replyRequest;
    }

    public struct SMSConfig
    {
        public string serviceCenter;
        public SMSValidityPeriod validityPeriod;
        public bool deliveryReport;
        public bool requestReply;
        public SMSConnectionType connectionType;
    }

    public struct SMSStorageStatus
    {
        public int nbrOfSMSOnSIM;
        public int spaceOnSIM;
        public bool simFull;
    }

    public struct PhoneBookPost
    {
        public int index;
        public string name;
        public string number;
    }

    public struct PhoneBookStorageStatus
    {
        public int nbrOfPostsOnSIM;
        public int spaceOnSIM;
    }

    public struct NetworkStatus
    {
        public bool hasService;
        public RegistrationType registration;
        public ServiceType service;
        public string networkCode;
        public string OperatorName;
    }

    /// <summary>A network found by a PLMN search.</summary>
    public struct NetworkData
    {
        public string name;
        public string networkCode;
        public int rat;
        public int availability;
    }

    public struct PLMNData
    {
        public string networkCode;
        public int rat;
    }

    public struct Profile
    {
        public int id;
        public string profileName;
        public string name;
        public string password;
        public bool askForPwd;
        public string apn;
        public string apn2;
        public string dns1;
        public string dns2;
        public string staticIP;
        public string authenticationProtocols;
        public string country;
    }

    public struct CurrentProfile
    {
        public int id;
        public string profileName;
        public string apn;
    }

    public struct FrequencyBand
    {
        public FrequencyBands type;
        public bool isEnabled;
    }

    public struct GpsState
    {
        public GPSStatus gpsStatus;
        public GPSMode gpsMode;
        public GPSAgpsStatus gpsAgpsStatus;
        public GpsTemperatureStatus gpsTemperature;
        public int fixInterval;
    }

    public struct GpsSupport
    {
        public bool standAlone;
        public bool supl;
        public bool lto;
        public bool pgps;
        public bool singleShot;
    }

    public struct GpsSuplConfig
    {
        public bool enableSupl;
        public bool allowNetworkInitiatedSupl;
        public bool isAutomaticSuplConfigUsed;
        public bool isAutomaticSuplServerUsed;
        public string slpAddress;
        public string apn;
        public string userName;
        public string password;
        public string authenticationProtocols;
        public IpType selectedIpType;
    }

    public struct GpsAutoSensingConfig
    {
        public bool isAutoSensingEnabled;
        public GPSMode gpsMode;
        public int fixInterrval;
    }

    public struct UpgradeInfo
    {
        public ModuleUpgradeType Type;
        public string Model;
        public string CurrentConfig;
        public string TargetConfig;
    }

    public struct UpgradeEventInfo
    {
        public ModuleUpgradeType Type;
        public string Model;
        public string CurrentConfig;
        public string TargetConfig;
    }

    public struct UpgradeResult
    {
        public ModuleUpgradeResultType Type;
    }
}
