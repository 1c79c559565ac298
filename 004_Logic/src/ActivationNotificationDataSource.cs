namespace Calvalin.Mbm.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Text;

    using Calvalin.Mbm.DataAccess.Interface;

    /// <summary>
    /// Stores per-SIM activation-notification counters in an XML file, with one SIMCard element per
    /// ICCID. Every public method takes mLockObject. That lock is per instance, so it only orders
    /// calls made on the same object, while the file name is static.
    /// </summary>
    public class ActivationNotificationDataSource : DataSourceBase, IActivationNotificationDataSource
            {
        // Activation notification XML file definition
        private const string ACTIVATION_NOTIFICATION_XML_ROOT_NAME = "ActivationNotification";
        private const string ACTIVATION_NOTIFICATION_XML_POST_NAME = "SIMCard";
        private const string ACTIVATION_NOTIFICATION_XML_ICCID = "ICCID";
        private const string ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT = "NbrOfMessagesSent";
        private const string ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS = "NbrOfFailedAttempts";
        private const string ACTIVATION_NOTIFICATION_XML_RANDOM_HEX_NUMBER = "RandomHexNumber";
        private const string ACTIVATION_NOTIFICATION_XML_FIRST_ACTIVATION_NOTIFICATION_DATE = "FirstActivationNotificationDate";

        // Activation notification Source file
        private static string ACTIVATION_NOTIFICATION_FILE_NAME = MbmFramework.FileSystem.DefaultUserDataPath + "ActivationNotification.xml";

        // Activation notification Backup file
        private static string ACTIVATION_NOTIFICATION_BACKUP_FILE_NAME = MbmFramework.FileSystem.DefaultUserDataPath + "ActivationNotification.backup.xml";
        private object mLockObject = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationNotificationDataSource()
        {
            lock (mLockObject)
            {
                InitializeDataSource();
            }
        }

        /// <summary>
        /// Synchronize the data source with the connected SIM card ICCID.
        /// If the SIM card does not exist in the data source it will be added.
        /// </summary>
        public void SyncronizeDataSource(String ICCID)
        {
            // The existence check and the add run under one lock. Otherwise two calls on this
            // instance could both find the ICCID missing and add it twice, and a duplicate makes
            // the other methods throw.
            lock (mLockObject)
            {
                if (!SimCardExistInDataSource(ICCID))
                {
                    AddSimCard(ICCID);
                }
            }
        }

        /// <summary>
        /// Read all information for a specific SIM card
        /// </summary>
        /// <returns>SIM card information</returns>
        public ActivationNotificationData GetActivationNotificationData(String ICCID)
        {
            lock (mLockObject)
            {
                XElement root = LoadDataSource();
                
                // The ICCID is matched by exact, case-sensitive string equality.
                IEnumerable<XElement> posts = from s in root.Elements(ACTIVATION_NOTIFICATION_XML_POST_NAME) where ((string)s.Element(ACTIVATION_NOTIFICATION_XML_ICCID)).Equals(ICCID) select s;



                // An unknown ICCID is not an error. A warning is logged and an
                // ActivationNotificationData with default field values is returned.
                if (posts.Count() == 0)
                {
                    MbmFramework.Debug.Log(Debug.Severity.WARNING, "The SIM card ICCID {0} does not exist in the data source.", ICCID);
                    return new ActivationNotificationData();
                }
                // More than one element for an ICCID breaks the one-post-per-SIM rule, so the
                // method refuses to pick one.
                if (posts.Count() != 1)
                {
                    throw new SystemException("Activation notification data source is corrupted");
                }

                ActivationNotificationData notificationData = new ActivationNotificationData();

                foreach (XElement post in posts)
                {
                    notificationData.ICCID = post.Element(ACTIVATION_NOTIFICATION_XML_ICCID).Value;
                    notificationData.randomHexNumber = post.Element(ACTIVATION_NOTIFICATION_XML_RANDOM_HEX_NUMBER).Value;
                    // Int32.Parse and DateTime.Parse throw if the stored text is not a number or a
                    // date; there is no fallback here.
                    notificationData.nbrOfMessagesSent = Int32.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT).Value);
                    notificationData.nbrOfFailedAttempts = Int32.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS).Value);
                    notificationData.firstActivationNotificationDate = DateTime.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_FIRST_ACTIVATION_NOTIFICATION_DATE).Value);
                }
                return notificationData;
            }
        }

        /// <summary>
        /// Increase the number of activation notifications sent counter
        /// and resets the number of failed attempts.
        /// If the activation notification is sent for the first time
        /// the current time will be stored.
        /// </summary>
        public void IncreaseMessagesSent(String ICCID)
        {
            lock (mLockObject)
            {
                // Write paths load through LoadAndBackupDataSource, and read paths through
                // LoadDataSource.
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> posts = from s in root.Elements(ACTIVATION_NOTIFICATION_XML_POST_NAME) where ((string)s.Element(ACTIVATION_NOTIFICATION_XML_ICCID)).Equals(ICCID) select s;

                // With no match only a warning is logged. The loop then does nothing and the
                // unchanged root is still saved.
                if (posts.Count() == 0)
                {
                    MbmFramework.Debug.Log(Debug.Severity.WARNING, "The SIM card ICCID {0} does not exist in the data source.", ICCID);
                }
                else if (posts.Count() > 1)
                {
                    throw new SystemException("Activation notification data source is corrupted");
                }

                // The first-send check must come before the counter increment, because it
                // recognises the first send by the stored count still being 0. A successful send
                // also resets the failed-attempt count to 0.
                foreach (XElement post in posts)
                {
                    // Set first activation notification date -if first time
                    if (Int32.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT).Value).Equals(0))
                    {
                        // Written in the current culture's format and read back by DateTime.Parse
                        // in GetActivationNotificationData.
                        post.Element(ACTIVATION_NOTIFICATION_XML_FIRST_ACTIVATION_NOTIFICATION_DATE).Value = DateTime.Now.ToString();
                    }
                    // Set number of messages sent
                    post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT).Value = (Int32.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT).Value) + 1).ToString();
                    // Reset attempts
                    post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS).Value = (0).ToString();
                }

                SaveDataSource(root);
            }
        }

        /// <summary>
        /// Increase the number of failed SMS attempts
        /// </summary>
        public void IncreaseFailedAttempts(String ICCID)
        {
            lock (mLockObject)
            {
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> posts = from s in root.Elements(ACTIVATION_NOTIFICATION_XML_POST_NAME) where ((string)s.Element(ACTIVATION_NOTIFICATION_XML_ICCID)).Equals(ICCID) select s;

                // With no match only a warning is logged, and the unchanged root is still saved.
                if (posts.Count() == 0)
                {
                    MbmFramework.Debug.Log(Debug.Severity.WARNING, "The SIM card ICCID {0} does not exist in the data source.", ICCID);
                }
                else if (posts.Count() != 1)
                {
                    throw new SystemException("Activation notification data source is corrupted");
                }

                foreach (XElement post in posts)
                {
                    // Increments the stored text, for example "2" becomes "3". The sent counter
                    // and the first date are left untouched.
                    post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS).Value = (Int32.Parse(post.Element(ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS).Value) + 1).ToString();
                }
                SaveDataSource(root);
            }
        }

        /// <summary>
        /// Get the activation notification data source file name
        /// </summary>
        /// <returns>File name</returns>
        protected override string GetDataSourceFileName()
        {
            return ACTIVATION_NOTIFICATION_FILE_NAME;
        }

        /// <summary>
        /// Get the Backup file name
        /// </summary>
        /// <returns>Backup file name</returns>
        protected override string GetDataSourceBackupFileName()
        {
            return ACTIVATION_NOTIFICATION_BACKUP_FILE_NAME;
        }

        /// <summary>
        /// Get the root element name
        /// </summary>
        /// <returns>XML string</returns>
        protected override string GetDataSourceRootName()
        {
            return ACTIVATION_NOTIFICATION_XML_ROOT_NAME;
        }

        /// <summary>
        /// Search for ICCID in the data source file.
        /// </summary>
        /// <returns>True if the SIM card exist in the data source, otherwise False</returns>
        private Boolean SimCardExistInDataSource(String ICCID)
        {
            // Callers must already hold mLockObject, because this helper and AddSimCard take no
            // lock of their own.
            XElement root = LoadDataSource();

            IEnumerable<XElement> searchResult = from s in root.Elements(ACTIVATION_NOTIFICATION_XML_POST_NAME) select s;
            List<String> ICCIDList = new List<String>();
            
            foreach (XElement post in searchResult)
            {
                ICCIDList.Add(post.Element(ACTIVATION_NOTIFICATION_XML_ICCID).Value);
            }

            return ICCIDList.Contains(ICCID);
        }

        /// <summary>
        /// Add SIM card to the activation notification data source
        /// </summary>
        private void AddSimCard(String ICCID)
        {
            // New posts start with zero counters and default(DateTime) as the first-notification
            // date. IncreaseMessagesSent overwrites that date on the first send.
            XElement root = LoadAndBackupDataSource();

            XElement newPost = new XElement(ACTIVATION_NOTIFICATION_XML_POST_NAME,
                                    new XElement(ACTIVATION_NOTIFICATION_XML_ICCID, ICCID),
                                    new XElement(ACTIVATION_NOTIFICATION_XML_RANDOM_HEX_NUMBER, GenerateRandomHexNumber()),
                                    new XElement(ACTIVATION_NOTIFICATION_XML_NBR_OF_MESSAGES_SENT, 0),
                                    new XElement(ACTIVATION_NOTIFICATION_XML_NBR_OF_FAILED_ATTEMPTS, 0),
                                    new XElement(ACTIVATION_NOTIFICATION_XML_FIRST_ACTIVATION_NOTIFICATION_DATE, new DateTime()));
            
            root.Add(newPost);
            
            SaveDataSource(root);
        }

        /// <summary>
        /// Generate random hex number consisting of four groups of
        /// four characters 0-9 and A-F.
        /// </summary>
        /// <returns>A hexadecimal formated string</returns>
        private String GenerateRandomHexNumber()
        {
            StringBuilder retVal = new StringBuilder();

            Random rand = new Random();

            for (int i = 0; i < 4; i++)
            {
                // rand.Next(0x10000) gives 0 to 65535, and "x4" pads it to four hex digits, so 175
                // becomes "00AF". Four groups are joined without separators into a 16-character
                // uppercase string.
                retVal.Append(rand.Next(0x10000).ToString("x4").ToUpper());
            }
            return retVal.ToString();
        }
    }
}
