/*
 * Stores a flat set of string settings as children of a Configuration element in an XML file and
 * exposes them as ISettingsStorage Read and Write. The file name, root tag, lock object and
 * defaults are plain properties that must be set before the first call; a null lock object makes
 * lock throw ArgumentNullException. Write merges the given keys into the file, keeping a ".backup"
 * copy during the save and copying it back if the save fails. Loading recreates a missing file
 * from defaults, and an unparsable one from the backup or defaults. The lock object is the only
 * synchronization; no system mutex is used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

namespace Calvalin.Mbm.Settings
{
    public class SettingsStorage : ISettingsStorage
    {
        /// <summary>
        /// This value is built once, on first use of the type, by plain concatenation, so it points
        /// inside UserDataPath only when that path ends with a separator. Building it creates the
        /// framework file system manager.
        /// </summary>
        internal static string PositioningFilePath = MbmFramework.FileSystem.UserDataPath + "GpsConfiguration.xml";
        internal static string PositioningRoot = "GpsConfiguration";
        internal static string ConfigurationRoot = "Configuration";

        internal string SettingsFileName { get; set; }
        internal string SettingsRootTagName { get; set; }
        internal object LockSettingsObject { get; set; }
        internal Dictionary<string, string> DefaultValues { get; set; }

        private string BackupSettingsFileName
        {
            get { return SettingsFileName + ".backup"; }
        }

        public Dictionary<string, string> Read()
        {
            return Get();
        }

        public void Write(Dictionary<string, string> values)
        {
            Set(values);
        }

        /// <summary>
        /// Keys not in values are left untouched. For example, a file holding A=1 and B=2 written
        /// with B=3 and C=4 ends with A=1, B=3 and C=4.
        /// </summary>
        protected void Set(Dictionary<string, string> values)
        {

            lock (LockSettingsObject)
            {

                XElement settingsXml = GetSettingsXml();
                XElement configuration = settingsXml.Element(ConfigurationRoot);

                SaveBackup();

                foreach (String key in values.Keys)
                {
                    XElement element = configuration.Element(key);
                    if (element != null)
                        element.Value = values[key];
                    else
                        configuration.Add(new XElement(key, values[key]));
                }

                bool saved = false;
                try
                {
                    settingsXml.Save(SettingsFileName);
                    saved = true;
                }
                catch (Exception)
                {
                    // A failed save is not reported; the backup is copied back, so every value in
                    // this call is lost.
                    saved = false;
                }

                if (saved)
                    RemoveBackup();
                else
                    RollbackBackup();

            }

        }
        /// <summary>
        /// Only the direct children of Configuration are returned, keyed by local name. A name that
        /// appears twice makes Add throw ArgumentException.
        /// </summary>
        protected Dictionary<string, string> Get()
        {

            lock (LockSettingsObject)
            {
                XElement settingsXml = GetSettingsXml().Element(ConfigurationRoot);
                Dictionary<string, string> keyValues = new Dictionary<string, string>();

                foreach (XElement element in settingsXml.Elements())
                {
                    keyValues.Add(element.Name.LocalName, element.Value);
                }
                return keyValues;
            }
        }

        private XElement GetSettingsXml()
        {
            if (!File.Exists(SettingsFileName))
                CreateDefaultXml();

            XElement xml = null;
            // Each parse failure replaces the file with the backup, or with defaults when there is
            // no backup, and then retries. An exception from CreateDefaultXml leaves the loop.
            while (xml == null)
            {
                try
                {
                    xml = XElement.Load(SettingsFileName);
                }
                catch (Exception)
                {
                    if (File.Exists(BackupSettingsFileName))
                        RollbackBackup();
                    else
                        CreateDefaultXml();
                }
            }

            return xml;

        }

        /// <summary>
        /// Default elements go under the root, beside an empty Configuration element, so Get on a
        /// freshly created file returns an empty dictionary. A SettingsComponentBase reading
        /// through this storage then finds each persisted key missing, uses its default and writes
        /// it under Configuration.
        /// </summary>
        private void CreateDefaultXml()
        {
            var defaultXml = new XElement(SettingsRootTagName, new XElement(ConfigurationRoot));
            foreach (string tag in DefaultValues.Keys)
            {
                defaultXml.Add(new XElement(tag, DefaultValues[tag]));
            }

            try
            {
                defaultXml.Save(SettingsFileName);
            }
            catch (Exception exception)
            {
                MbmFramework.Debug.LogException(exception, "Could not save: {0}", SettingsFileName);
                throw exception;
            }

        }

        private void RemoveBackup()
        {
            try
            {
                File.Delete(BackupSettingsFileName);
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to delete backup file: {0}", BackupSettingsFileName);
            }

        }

        /// <summary>
        /// The old backup is deleted first because File.Copy without overwrite throws when the
        /// target exists. Failures are only logged.
        /// </summary>
        private void SaveBackup()
        {
            try
            {
                if (File.Exists(BackupSettingsFileName))
                    File.Delete(BackupSettingsFileName);

                File.Copy(SettingsFileName, BackupSettingsFileName);
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to delete backup file: {0}", BackupSettingsFileName);
            }
        }

        /// <summary>
        /// With no backup, the method returns before RemoveBackup and leaves no settings file, so
        /// the next load recreates it from defaults.
        /// </summary>
        private void RollbackBackup()
        {
            try
            {
                if (File.Exists(SettingsFileName))
                    File.Delete(SettingsFileName);

                if (!File.Exists(BackupSettingsFileName))
                    return;

                File.Copy(BackupSettingsFileName, SettingsFileName);
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Exception when trying to delete backup file: {0}", BackupSettingsFileName);
            }

            RemoveBackup();
        }

        /// <summary>
        /// Resets the values since earlier settings messed up
        /// </summary>
        public void ResetToDefaultSettings()
        {
            // Overwrites the file with defaults without taking the lock and leaves any backup file
            // in place.
            CreateDefaultXml();
        }
    }
}
