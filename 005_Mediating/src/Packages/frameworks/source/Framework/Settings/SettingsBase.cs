/*
 * Reads and writes single string settings in an XML file whose name, root tag, defaults and lock
 * object come from a derived class. Get and Set both go through GetSettingsXml, which creates the
 * file from defaults if it is missing and, when it cannot be parsed, restores the backup or the
 * defaults and retries. Set keeps a ".backup" copy while it saves, then deletes the copy on
 * success or copies it back on failure. Loads and saves hold a named system mutex across
 * processes, while the derived lock object serializes threads within this one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Threading;

namespace Calvalin.Mbm.Settings
{
    public abstract class SettingsBase
    {
        /// <summary>
        /// Every subclass uses this one name, so saves of different settings files also wait on
        /// each other.
        /// </summary>
        const string mutexName = "15cd2900-917d-11de-adfa-0002a5d5c51b";

        protected abstract string SettingsFileName { get; }
        protected abstract string SettingsRootTagName { get; }
        protected abstract object LockSettingsObject { get; }
        protected abstract Dictionary<string, object> DefaultValues { get; }

        private string BackupSettingsFileName
        {
            get { return SettingsFileName + ".backup"; }
        }

        /// <summary>
        /// The whole file is loaded, the one tag is changed in memory and the whole document is
        /// saved back. A tag missing from the file is first added with its default, and a tag with
        /// no DefaultValues entry throws KeyNotFoundException before anything is written.
        /// </summary>
        protected void Set(string tag, string value)
        {
            lock (LockSettingsObject)
            {

                XElement settingsXml = GetSettingsXml(tag);

                SaveBackup();
                settingsXml.Element(tag).Value = value;
                bool saved = false;
                bool createdNew;
                // The constructor grants ownership only when it creates the mutex; otherwise
                // WaitOne blocks until the current holder releases it.
                Mutex mutex = new Mutex(true, mutexName, out createdNew);
                if (!createdNew) { mutex.WaitOne(); }
                try
                {
                    settingsXml.Save(SettingsFileName);
                    saved = true;
                }
                catch (Exception)
                {
                    saved = false;
                }
                finally { mutex.ReleaseMutex(); }

                // A failed save is not reported to the caller; the backup is copied back, so the
                // new value is lost.
                if (saved)
                    RemoveBackup();
                else
                    RollbackBackup();
            }

        }

        protected string Get(string tag)
        {

            lock (LockSettingsObject)
            {
                XElement settingsXml = GetSettingsXml(tag);
                string value = settingsXml.Element(tag).Value;
                return value;
            }
        }

        private XElement GetSettingsXml(string tag)
        {
            if (!File.Exists(SettingsFileName))
                CreateDefaultXml();

            XElement xml = null;
            // Retries until the file parses, replacing it with the backup, or with defaults when
            // there is no backup. An exception from CreateDefaultXml leaves the loop.
            // CreateDefaultXml reopens the same mutex while this thread holds it, and a system
            // mutex lets its owner acquire it again without blocking.
            while (xml == null)
            {
                bool createdNew;
                Mutex mutex = new Mutex(true, mutexName, out createdNew);
                if (!createdNew) { mutex.WaitOne(); }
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
                finally { mutex.ReleaseMutex(); }
            }

            if (xml.Element(tag) == null)
            {
                xml.Add(new XElement(tag, DefaultValues[tag]));
            }

            return xml;

        }

        private void CreateDefaultXml()
        {
            var xml = new XElement(SettingsRootTagName);
            foreach (string tag in DefaultValues.Keys)
            {
                xml.Add(new XElement(tag, DefaultValues[tag]));
            }

            bool createdNew;
            Mutex mutex = new Mutex(true, mutexName, out createdNew);
            if (!createdNew) { mutex.WaitOne(); }
            try
            {
                xml.Save(SettingsFileName);
            }
            catch (Exception exception)
            {
                MbmFramework.Debug.LogException(exception, "Could not save: {0}", SettingsFileName);
                throw exception;
            }
            finally { mutex.ReleaseMutex(); }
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
        /// target exists. Failures are only logged, so Set goes on without a fresh backup.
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
        /// the next GetSettingsXml recreates it from defaults.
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
            CreateDefaultXml();
        }
    }
}
