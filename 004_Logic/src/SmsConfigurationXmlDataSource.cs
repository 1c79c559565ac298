namespace Calvalin.Mbm.Settings
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The SMS settings file (SmsConfiguration.xml in the user data path), a flat list of key and value as
    /// GpsConfigurationXmlDataSource keeps the GPS settings; read and written through SettingsStorage.
    /// A new file holds the settings SMSConfigObject reads, marked as factory default settings,
    /// so that SMSConfigObject puts its own default values in place.
    /// </summary>
    public class SmsConfigurationXmlDataSource
    {
        private const string CONFIG_XML_ROOT_NAME = "SmsConfiguration";

        private static string CONFIG_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "SmsConfiguration.xml";

        private static object mLockObject = new object();

        private SettingsStorage mStorage;

        public SmsConfigurationXmlDataSource()
        {
            mStorage = new SettingsStorage();
            mStorage.DefaultValues = new Dictionary<string, string>();
            mStorage.LockSettingsObject = mLockObject;
            mStorage.SettingsFileName = CONFIG_FILE_NAME;
            mStorage.SettingsRootTagName = CONFIG_XML_ROOT_NAME;

            lock (mLockObject)
            {
                if (!File.Exists(CONFIG_FILE_NAME))
                {
                    mStorage.Write(new Dictionary<string, string>
                        {
                            { "ServiceCenter", String.Empty },
                            { "ValidityPeriod", ((int)Calvalin.MBM.SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_WEEK).ToString() },
                            { "DeliveryReport", Boolean.FalseString },
                            { "RequestReply", Boolean.FalseString },
                            { "ConnectionType", ((int)Calvalin.MBM.SMSConnectionType.SMS_CON_AUTOMATIC).ToString() },
                            { "MaxConcatenated", "1" },
                            { "AutoRetrySending", Boolean.FalseString },
                            { "ShowClassZeroSMS", Boolean.TrueString },
                            { "IncludeSMSBodyInReply", Boolean.FalseString },
                            { "PlaySoundOnNewSMS", Boolean.FalseString },
                            { "ShowAnimationOnNewSMS", Boolean.FalseString },
                            { "FactoryDefaultSettings", Boolean.TrueString }
                        });
                }
            }
        }

        public Dictionary<string, string> ReadConfiguration()
        {
            return mStorage.Read();
        }

        public void WriteConfiguration(Dictionary<string, string> values)
        {
            mStorage.Write(values);
        }
    }
}
