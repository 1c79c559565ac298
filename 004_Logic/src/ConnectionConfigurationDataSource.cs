/*
 * Stores a single "has already run" flag in an XML file through DataSourceBase, under a
 * ConnectionConfiguration root. GetHasAlreadyRun reads it through LoadDataSource. SetHasAlreadyRun
 * loads through LoadAndBackupDataSource, replaces the HasAlreadyRun element and calls
 * SaveDataSource. Both hold the instance lock while they run.
 */
namespace Calvalin.Mbm.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Calvalin.Mbm.DataAccess.Interface;

    public class ConnectionConfigurationDataSource : DataSourceBase, IConnectionConfigurationDataSource
    {
        private const string CONNECTION_CONFIGURATION_XML_ROOT_NAME = "ConnectionConfiguration";
        private const string CONNECTION_CONFIGURATION_XML_HAS_ALREADY_RUN = "HasAlreadyRun";

        private static String CONNECTION_CONFIGURATION_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "ConnectionConfiguration.xml";
        private static String CONNECTION_CONFIGURATION_BACKUP_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "ConnectionConfiguration.backup.xml";
        /// <summary>
        /// This lock belongs to the instance, so separate instances that use the same file do not
        /// block each other.
        /// </summary>
        private object mLockObject = new object();

        public ConnectionConfigurationDataSource()
        {
            lock (mLockObject)
            {
                InitializeDataSource();
            }
        }
        /// <summary>
        /// Returns true when any HasAlreadyRun element has exactly the text "True". With no such
        /// element, as before SetHasAlreadyRun has run, it returns false.
        /// </summary>
        public Boolean GetHasAlreadyRun()
        {
            lock (mLockObject)
            {
                XElement root = LoadDataSource();

                IEnumerable<XElement> searchResult = from s in root.Elements(CONNECTION_CONFIGURATION_XML_HAS_ALREADY_RUN) where s.Value.Equals(Boolean.TrueString) select s;

                return searchResult.Count() != 0;
            }
        }

        public void SetHasAlreadyRun()
        {
            lock (mLockObject)
            {
                XElement root = LoadAndBackupDataSource();

                IEnumerable<XElement> searchResult = root.Elements(CONNECTION_CONFIGURATION_XML_HAS_ALREADY_RUN);

                //Remove old entries
                foreach (XElement post in searchResult)
                {
                    post.Remove();
                }

                // The flag is written as Boolean.TrueString so the exact comparison in
                // GetHasAlreadyRun matches it. No method in this class sets it back to false.
                root.Add(new XElement(CONNECTION_CONFIGURATION_XML_HAS_ALREADY_RUN, Boolean.TrueString));

                SaveDataSource(root);
            }
        }


        protected override string GetDataSourceFileName()
        {
            return CONNECTION_CONFIGURATION_FILE_NAME;
        }

        protected override string GetDataSourceBackupFileName()
        {
            return CONNECTION_CONFIGURATION_BACKUP_FILE_NAME;
        }

        protected override string GetDataSourceRootName()
        {
            return CONNECTION_CONFIGURATION_XML_ROOT_NAME;
        }
    }
}
