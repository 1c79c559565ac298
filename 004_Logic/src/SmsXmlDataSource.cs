namespace Calvalin.Mbm.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Calvalin.Mbm.ModelComponent;
    using Calvalin.Mbm.ModelObject;

    /// <summary>
    /// The SMS store: every SMS as SMSObject.ToXmlElement writes it, in sms.xml in the user data path,
    /// or in the SMS data path the user has chosen (SMSConfigObject.CustomSmsXmlFile).
    /// </summary>
    public class SmsXmlDataSource : DataSourceBase, ISmsXmlDataSource
    {
        // SMS XML file definition
        private const string SMS_XML_ROOT_NAME = "SMSList";
        private const string SMS_XML_POST_NAME = "SMS";
        private const string SMS_XML_ID = "ID";

        private const string SMS_FILE_NAME = "sms.xml";
        private const string SMS_BACKUP_FILE_NAME = "sms.backup.xml";

        private static object mLockObject = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public SmsXmlDataSource()
        {
            lock (mLockObject)
            {
                InitializeDataSource();
            }
        }

        /// <summary>
        /// Inserts a received SMS in the store (used when the SMS utility is not running).
        /// </summary>
        /// <param name="sms">The SMS</param>
        /// <returns>The ID the SMS got in the store</returns>
        public static int InsertNewSms(SMSObject sms)
        {
            return DataSourceFactory.SmsXmlDataSource.InsertSms(sms).ID;
        }

        /// <summary>
        /// Returns the SMS read from the store.
        /// </summary>
        public List<SMSObject> GetSmsOnDisk()
        {
            lock (mLockObject)
            {
                XElement root = LoadDataSource();
                List<SMSObject> smsList = new List<SMSObject>();

                foreach (XElement post in root.Elements(SMS_XML_POST_NAME))
                {
                    SMSObject sms = ModelObjectFactory.Create<SMSObject>();
                    sms.Init(post);
                    smsList.Add(sms);
                }
                return smsList;
            }
        }

        /// <summary>
        /// Inserts the SMS in the store; it gets the next free ID.
        /// </summary>
        public SMSObject InsertSms(SMSObject p_sms)
        {
            lock (mLockObject)
            {
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> posts = root.Elements(SMS_XML_POST_NAME);
                if (posts.Count() == 0)
                {
                    p_sms.ID = 1;
                }
                else
                {
                    p_sms.ID = posts.Max(p => Int32.Parse(p.Element(SMS_XML_ID).Value)) + 1;
                }

                root.Add(p_sms.ToXmlElement(SMS_XML_POST_NAME));
                SaveDataSource(root);
                return p_sms;
            }
        }

        /// <summary>
        /// Updates the SMS in the store; an SMS that is not in the store is inserted.
        /// </summary>
        public SMSObject UpdateSms(SMSObject p_sms)
        {
            lock (mLockObject)
            {
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> posts = from p in root.Elements(SMS_XML_POST_NAME)
                                              where ((string)p.Element(SMS_XML_ID)).Equals(p_sms.ID.ToString())
                                              select p;

                if (posts.Count() == 0)
                {
                    return InsertSms(p_sms);
                }

                p_sms.UpdateXmlElement(posts.First());
                SaveDataSource(root);
                return p_sms;
            }
        }

        /// <summary>
        /// Deletes the SMS from the store.
        /// </summary>
        /// <returns>1 if the SMS was deleted, 0 if it was not in the store</returns>
        public int DeleteSms(SMSObject p_sms)
        {
            lock (mLockObject)
            {
                XElement root = LoadAndBackupDataSource();

                List<XElement> posts = (from p in root.Elements(SMS_XML_POST_NAME)
                                        where ((string)p.Element(SMS_XML_ID)).Equals(p_sms.ID.ToString())
                                        select p).ToList();

                foreach (XElement post in posts)
                {
                    post.Remove();
                }
                SaveDataSource(root);

                return posts.Count == 0 ? 0 : 1;
            }
        }

        /// <summary>
        /// The SMS data path: the user data path, or the one chosen in the SMS settings.
        /// </summary>
        private static string SmsDataPath
        {
            get
            {
                return SMSConfigObject.UseDefaultSmsXmlFile ? MbmFramework.FileSystem.UserDataPath : SMSConfigObject.CustomSmsXmlFile;
            }
        }

        protected override string GetDataSourceFileName()
        {
            return SmsDataPath + SMS_FILE_NAME;
        }

        protected override string GetDataSourceBackupFileName()
        {
            return SmsDataPath + SMS_BACKUP_FILE_NAME;
        }

        protected override string GetDataSourceRootName()
        {
            return SMS_XML_ROOT_NAME;
        }
    }
}
