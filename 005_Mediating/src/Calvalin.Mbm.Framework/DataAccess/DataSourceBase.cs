using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// Base of the XML data sources: loads, backs up and saves one XML file, as SettingsBase does for the settings.
    /// Before a change the file is copied to the backup file; the backup is removed once the change is saved,
    /// and put back when the save or a later load fails.
    /// </summary>
    public abstract class DataSourceBase
    {
        const string mutexName = "2f0c7c3e-5b1d-4f3e-9a61-0d2c8e4b7a15";

        protected abstract string GetDataSourceFileName();
        protected abstract string GetDataSourceBackupFileName();
        protected abstract string GetDataSourceRootName();

        /// <summary>
        /// Creates the data file with an empty root element if it does not exist.
        /// </summary>
        protected void InitializeDataSource()
        {
            if (!File.Exists(GetDataSourceFileName()))
            {
                CreateDefaultXml();
            }
        }

        /// <summary>
        /// Loads the data file. A file that cannot be read is replaced by its backup, or by an empty file.
        /// </summary>
        /// <returns>The root element</returns>
        protected XElement LoadDataSource()
        {
            InitializeDataSource();

            XElement xml = null;
            while (xml == null)
            {
                bool createdNew;
                Mutex mutex = new Mutex(true, mutexName, out createdNew);
                if (!createdNew) { mutex.WaitOne(); }
                try
                {
                    xml = XElement.Load(GetDataSourceFileName());
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.LogException(e, "Could not load: {0}", GetDataSourceFileName());
                    if (File.Exists(GetDataSourceBackupFileName()))
                        RollbackBackup();
                    else
                        CreateDefaultXml();
                }
                finally { mutex.ReleaseMutex(); }
            }

            return xml;
        }

        /// <summary>
        /// Loads the data file and keeps a copy of it as backup until the change is saved.
        /// </summary>
        /// <returns>The root element</returns>
        protected XElement LoadAndBackupDataSource()
        {
            XElement xml = LoadDataSource();
            SaveBackup();
            return xml;
        }

        /// <summary>
        /// Saves the data file; the backup is removed when saved, otherwise put back.
        /// </summary>
        /// <param name="root">The root element</param>
        protected void SaveDataSource(XElement root)
        {
            bool saved = false;
            bool createdNew;
            Mutex mutex = new Mutex(true, mutexName, out createdNew);
            if (!createdNew) { mutex.WaitOne(); }
            try
            {
                root.Save(GetDataSourceFileName());
                saved = true;
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Could not save: {0}", GetDataSourceFileName());
                saved = false;
            }
            finally { mutex.ReleaseMutex(); }

            if (saved)
                RemoveBackup();
            else
                RollbackBackup();
        }

        private void CreateDefaultXml()
        {
            var xml = new XElement(GetDataSourceRootName());

            bool createdNew;
            Mutex mutex = new Mutex(true, mutexName, out createdNew);
            if (!createdNew) { mutex.WaitOne(); }
            try
            {
                xml.Save(GetDataSourceFileName());
            }
            catch (Exception exception)
            {
                MbmFramework.Debug.LogException(exception, "Could not save: {0}", GetDataSourceFileName());
                throw exception;
            }
            finally { mutex.ReleaseMutex(); }
        }

        private void RemoveBackup()
        {
            try
            {
                if (File.Exists(GetDataSourceBackupFileName()))
                    File.Delete(GetDataSourceBackupFileName());
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to delete backup file: {0}", GetDataSourceBackupFileName());
            }
        }

        private void SaveBackup()
        {
            try
            {
                if (File.Exists(GetDataSourceBackupFileName()))
                    File.Delete(GetDataSourceBackupFileName());

                File.Copy(GetDataSourceFileName(), GetDataSourceBackupFileName());
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to save backup file: {0}", GetDataSourceBackupFileName());
            }
        }

        private void RollbackBackup()
        {
            try
            {
                if (File.Exists(GetDataSourceFileName()))
                    File.Delete(GetDataSourceFileName());

                if (!File.Exists(GetDataSourceBackupFileName()))
                    return;

                File.Copy(GetDataSourceBackupFileName(), GetDataSourceFileName());
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to restore backup file: {0}", GetDataSourceBackupFileName());
            }

            RemoveBackup();
        }
    }
}
