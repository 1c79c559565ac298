/*
 * Stores activation-reminder state as XML through DataSourceBase, under the ActivationReminder
 * root: a SIMCard element (ICCID, RemindIn7Days, LastTimeDisplayed) and a SIMOnceActivated flag.
 * Each public method takes the instance lock first. Reads go through LoadDataSource. Writes load
 * through LoadAndBackupDataSource, edit the tree in memory and pass it to SaveDataSource. The
 * three protected overrides give the base class the file, backup file and root names it works
 * with.
 */
namespace Calvalin.Mbm.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Calvalin.Mbm.DataAccess.Interface;

    public class ActivationReminderDataSource : DataSourceBase, IActivationReminderDataSource
    {
        // Activation reminder XML file definition
        private const string ACTIVATION_REMINDER_XML_ROOT_NAME = "ActivationReminder";
        /// <summary>
        /// This flag element holds "True" once a message has been shown for an active SIM.
        /// SetAlreadyDisplayedActiveSIM writes it and HasAlreadyDisplayedActiveSIM reads it.
        /// </summary>
        private const string ACTIVATION_REMINDER_XML_SIMACTIVE_POST_NAME = "SIMOnceActivated";
        
        private const string ACTIVATION_REMINDER_XML_POST_NAME = "SIMCard";
        private const string ACTIVATION_REMINDER_XML_ICCID = "ICCID";
        private const string ACTIVATION_REMINDER_XML_LASTIME_DISPLAYED = "LastTimeDisplayed";
        private const string ACTIVATION_REMINDER_XML_REMIND_IN_7_DAYS = "RemindIn7Days";
        /// <summary>
        /// This text is stored as the ICCID when SetActivationReminderData receives a null or empty
        /// ICCID, so the saved element is never blank.
        /// </summary>
        private const string ACTIVATION_REMINDER_XML_NO_SIM = "NoSIM";

        // Activation reminder Source file
        private string ACTIVATION_REMINDER_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "ActivationReminder.xml";

        // Activation reminder Backup file
        private string ACTIVATION_REMINDER_BACKUP_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "ActivationReminder.backup.xml";
        /// <summary>
        /// This lock belongs to the instance, so it only serializes calls on this object. Separate
        /// instances that use the same file do not block each other.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivationReminderDataSource()
        {
            lock (m_lock)
            {
                InitializeDataSource();
            }
        }

        /// <summary>
        /// Get the activation reminder data source file name
        /// </summary>
        /// <returns>File name</returns>
        protected override String GetDataSourceFileName()
        {
            return ACTIVATION_REMINDER_FILE_NAME;
        }

        /// <summary>
        /// Get the activation reminder data backup file name
        /// </summary>
        /// <returns>Backup file name</returns>
        protected override String GetDataSourceBackupFileName()
        {
            return ACTIVATION_REMINDER_BACKUP_FILE_NAME;
        }

        /// <summary>
        /// Get the root element name
        /// </summary>
        /// <returns>XML string</returns>
        protected override String GetDataSourceRootName()
        {
            return ACTIVATION_REMINDER_XML_ROOT_NAME;
        }

        /// <summary>
        /// Retrieve the activation reminder data
        /// </summary>
        /// <param name="data">Activation Reminder Data</param>
        public void GetActivationReminderData(String iccid, out ActivationReminderData data)
        {
            // Defaults are set before the lock. The caller gets them when there is no SIMCard
            // element or parsing fails: an empty ICCID, DateTime.MinValue and no 7-day reminder.
            data = new ActivationReminderData();
            data.lastICCIDDisplayed = "";
            data.lastTimeDisplayed = DateTime.MinValue;
            data.remindIn7Days = false;

            lock (m_lock)
            {
                if ((null == iccid)||(iccid == ""))
                {
                    iccid = ACTIVATION_REMINDER_XML_NO_SIM;
                }
                
                XElement root = LoadDataSource();

                IEnumerable<XElement> posts = root.Elements(ACTIVATION_REMINDER_XML_POST_NAME);

                if (posts.Count() == 0)
                {
                    return;
                }
                
                try
                {
                    // The values are taken from the first SIMCard element under the root.
                    XElement post = posts.First();
                
                    // The values are parsed into a separate object and copied into data only after
                    // all three parses succeed. A missing element or a bad date or boolean is
                    // logged and leaves the defaults in place.
                    ActivationReminderData retVal = new ActivationReminderData();
                    retVal.lastICCIDDisplayed = post.Element(ACTIVATION_REMINDER_XML_ICCID).Value;
                    retVal.lastTimeDisplayed = DateTime.Parse(post.Element(ACTIVATION_REMINDER_XML_LASTIME_DISPLAYED).Value);
                    retVal.remindIn7Days = Boolean.Parse(post.Element(ACTIVATION_REMINDER_XML_REMIND_IN_7_DAYS).Value);

                    data = retVal;
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.WARNING, "Unable to correctly parse {0}. {1}", GetDataSourceFileName(), e.Message);
                }
            }
        }

        /// <summary>
        /// Set the activation reminder data
        /// </summary>
        /// <param name="data">Activation Reminder Data</param>
        public void SetActivationReminderData(ActivationReminderData data)
        {
            lock (m_lock)
            {
                if ((null == data.lastICCIDDisplayed)||(data.lastICCIDDisplayed == ""))
                {
                    data.lastICCIDDisplayed = ACTIVATION_REMINDER_XML_NO_SIM;
                }

                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> searchResult = root.Elements(ACTIVATION_REMINDER_XML_POST_NAME);
            
                //Remove the old SIM card post
                foreach (XElement post in searchResult)
                {
                    post.Remove();
                }

                // RemindIn7Days is written as "True" or "False", and LastTimeDisplayed as an XML
                // date-time. GetActivationReminderData reads these forms back with Boolean.Parse
                // and DateTime.Parse.
                XElement newPost = new XElement(ACTIVATION_REMINDER_XML_POST_NAME,
                                        new XElement(ACTIVATION_REMINDER_XML_ICCID, data.lastICCIDDisplayed),
                                        new XElement(ACTIVATION_REMINDER_XML_REMIND_IN_7_DAYS, data.remindIn7Days == true ? Boolean.TrueString : Boolean.FalseString),
                                        new XElement(ACTIVATION_REMINDER_XML_LASTIME_DISPLAYED, data.lastTimeDisplayed));
            
                root.Add(newPost);
                
                SaveDataSource(root);
            }
        }

        /// <summary>
        /// Check if a message has previously has been displayed for an active SIM card
        /// </summary>
        public Boolean HasAlreadyDisplayedActiveSIM()
        {
            lock (m_lock)
            {
                XElement root = LoadDataSource();

                // The element text is compared case-sensitively with "True". A missing flag
                // element, or one with any other text, makes this return false.
                IEnumerable<XElement> searchResult = from s in root.Elements(ACTIVATION_REMINDER_XML_SIMACTIVE_POST_NAME) where s.Value.Equals(Boolean.TrueString) select s;
                
                return searchResult.Count() != 0;
            }
        }

        /// <summary>
        /// Set that a message has been displayed for an ACTIVE SIM i.e. no reminders should be shown
        /// </summary>
        public void SetAlreadyDisplayedActiveSIM()
        {
            lock (m_lock)
            {
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> searchResult = root.Elements(ACTIVATION_REMINDER_XML_SIMACTIVE_POST_NAME);
            
                //Remove the SIM active post
                foreach (XElement post in searchResult)
                {
                    post.Remove();
                }

                // The flag is written as Boolean.TrueString so the exact string comparison in
                // HasAlreadyDisplayedActiveSIM matches it.
                XElement newPost = new XElement(ACTIVATION_REMINDER_XML_SIMACTIVE_POST_NAME,
                                        Boolean.TrueString);
            
                root.Add(newPost);
                
                SaveDataSource(root);
            }
        }

    }
}
