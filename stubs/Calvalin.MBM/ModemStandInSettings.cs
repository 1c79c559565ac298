// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the values the stand-in modem starts with. This is the one place they are set.

using System.Collections.Generic;
using Calvalin.Mbm.Enums;

namespace Calvalin.MBM
{
    /// <summary>A network the modem can see; the first one of ModemStandInSettings.Networks is the home network.</summary>
    public class StandInNetwork
    {
        public string NetworkCode { get; set; }
        public string Name { get; set; }
        public int Rat { get; set; }
        public Availability Availability { get; set; }
        public ServiceType Service { get; set; }
    }

    public class ModemStandInSettings
    {
        public ModemStandInSettings()
        {
            // Device
            IsDeviceInserted = true;
            IMEI = "354768040123456";
            DeviceType = "F5521gw";
            HardwareVersion = "R1A";
            FirmwareVersion = "R2A07";
            FirmwareBuildDate = "2011-06-17";
            FirmwareCustomization = "Calvalin Standard 1.0";
            DriverVersion = "7.2.1.0";

            // SIM
            IsSimInserted = true;
            ICCID = "89460123456789012345";
            IMSI = "240011234567890";
            MncLength = 2;
            MSISDN = "+46701234567";
            Pin = "1234";
            Puk = "12345678";
            PinAttempts = 3;
            PukAttempts = 10;
            IsPinEnabled = false;
            SimToolkitTitle = "Calvalin Mobile";
            SimToolkitItems = new List<string> { "Services", "Account" };

            // SMS and phone book on the SIM
            SmsCapacity = 20;
            ServiceCenter = "+46701000000";
            SmsSentDelay = 200;
            PhoneBookCapacity = 100;
            PhoneBook = new List<PhoneBookPost>
            {
                new PhoneBookPost { index = 1, name = "Voicemail/M", number = "+46701000123" },
                new PhoneBookPost { index = 2, name = "Customer service/W", number = "+46701000100" },
            };

            // Radio and network
            IsRadioOn = true;
            RadioMode = RadioMode.ThreeGPreferred;
            IsSleepRadioOn = true;
            IsShutdownRadioOn = false;
            IsWirelessDisableActive = false;
            SignalBars = 4;
            IsManualSelectionAllowed = true;
            Networks = new List<StandInNetwork>
            {
                new StandInNetwork { NetworkCode = "24001", Name = "Calvalin Mobile", Rat = 2, Availability = Availability.Home, Service = ServiceType.Hsdpa },
                new StandInNetwork { NetworkCode = "24008", Name = "Nordic Net", Rat = 2, Availability = Availability.Available, Service = ServiceType.Umts },
                new StandInNetwork { NetworkCode = "24002", Name = "Trio Mobil", Rat = 0, Availability = Availability.Forbidden, Service = ServiceType.Edge },
            };
            FrequencyBands = new List<FrequencyBand>
            {
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.Wcdma1, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.Wcdma2, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.Wcdma5, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.Wcdma8, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.GsmGsm850, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.GsmEgsm900, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.GsmDcs1800, isEnabled = true },
                new FrequencyBand { type = Calvalin.MBM.FrequencyBands.GsmPcs1900, isEnabled = true },
            };

            // Connection
            IPAddress = "10.64.12.34";
            Dns1 = "10.11.12.13";
            Dns2 = "10.11.12.14";
            IPv6Address = "2001:db8:40:c::22";
            IPv6Dns1 = "2001:db8:10::53";
            IPv6Dns2 = "2001:db8:10::54";
            IsAutoConnectOn = false;
            IsAutoConnectAfterSleepOn = false;
            AutoConnectionMode = ConnectionMode.NEVER_CONNECT;

            // Profiles: the standard profile of the SIM's operator has id 0 (automatic selection)
            Profiles = new List<Profile>
            {
                new Profile
                {
                    id = 0,
                    profileName = "Calvalin Mobile",
                    apn = "internet.calvalin.se",
                    name = string.Empty,
                    password = string.Empty,
                    apn2 = string.Empty,
                    dns1 = string.Empty,
                    dns2 = string.Empty,
                    staticIP = string.Empty,
                    authenticationProtocols = "00100",
                    country = "Sweden",
                },
            };

            // GPS
            GpsSupport = new GpsSupport { standAlone = true, supl = true, lto = true, pgps = false, singleShot = false };
            GpsPort = 5;
            SuplConfig = new GpsSuplConfig
            {
                enableSupl = false,
                allowNetworkInitiatedSupl = true,
                isAutomaticSuplConfigUsed = true,
                isAutomaticSuplServerUsed = true,
                slpAddress = string.Empty,
                apn = string.Empty,
                userName = string.Empty,
                password = string.Empty,
                authenticationProtocols = "00100",
                selectedIpType = IpType.IPv4,
            };
            AutoSensingConfig = new GpsAutoSensingConfig { isAutoSensingEnabled = false, gpsMode = GPSMode.Standalone, fixInterrval = 1 };

            // Module upgrade
            UpgradeType = ModuleUpgradeType.NoUpgradeNeeded;
        }

        public bool IsDeviceInserted { get; set; }
        public string IMEI { get; set; }
        public string DeviceType { get; set; }
        public string HardwareVersion { get; set; }
        public string FirmwareVersion { get; set; }
        public string FirmwareBuildDate { get; set; }
        public string FirmwareCustomization { get; set; }
        public string DriverVersion { get; set; }

        public bool IsSimInserted { get; set; }
        public string ICCID { get; set; }
        public string IMSI { get; set; }
        public int MncLength { get; set; }
        public string MSISDN { get; set; }
        public string Pin { get; set; }
        public string Puk { get; set; }
        public int PinAttempts { get; set; }
        public int PukAttempts { get; set; }
        public bool IsPinEnabled { get; set; }
        public string SimToolkitTitle { get; set; }
        public List<string> SimToolkitItems { get; set; }

        public int SmsCapacity { get; set; }
        public string ServiceCenter { get; set; }

        /// <summary>Milliseconds from SendSMS to the SMS-sent event.</summary>
        public int SmsSentDelay { get; set; }
        public int PhoneBookCapacity { get; set; }
        public List<PhoneBookPost> PhoneBook { get; set; }

        public bool IsRadioOn { get; set; }
        public RadioMode RadioMode { get; set; }
        public bool IsSleepRadioOn { get; set; }
        public bool IsShutdownRadioOn { get; set; }
        public bool IsWirelessDisableActive { get; set; }
        public int SignalBars { get; set; }
        public bool IsManualSelectionAllowed { get; set; }
        public List<StandInNetwork> Networks { get; set; }
        public List<FrequencyBand> FrequencyBands { get; set; }

        public string IPAddress { get; set; }
        public string Dns1 { get; set; }
        public string Dns2 { get; set; }
        public string IPv6Address { get; set; }
        public string IPv6Dns1 { get; set; }
        public string IPv6Dns2 { get; set; }
        public bool IsAutoConnectOn { get; set; }
        public bool IsAutoConnectAfterSleepOn { get; set; }
        public ConnectionMode AutoConnectionMode { get; set; }

        public List<Profile> Profiles { get; set; }

        public GpsSupport GpsSupport { get; set; }
        public int GpsPort { get; set; }
        public GpsSuplConfig SuplConfig { get; set; }
        public GpsAutoSensingConfig AutoSensingConfig { get; set; }

        public ModuleUpgradeType UpgradeType { get; set; }
    }
}
