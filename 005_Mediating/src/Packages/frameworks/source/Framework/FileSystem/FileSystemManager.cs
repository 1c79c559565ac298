/*
 * Resolves the framework's data folders and files and saves text files. The parameterless
 * constructor puts the user and Norvira folders under the user's application data folder and the
 * default folder under the common one; the other constructor uses one folder for all three. Paths
 * are kept with a trailing separator, and the user and default folders are created whenever their
 * properties are read.
 */
using System;
using System.IO;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.FileSystem
{
    /// <summary>
    /// The file system of the framework. By default the data folders are under the application data
    /// folders of Windows; a data folder given to the constructor takes their place (e.g. a temporary
    /// folder in a test: MbmFramework.FileSystem = new FileSystemManager(folder)).
    /// </summary>
    public class FileSystemManager : IFileSystemManager
    {
        private const string PRODUCT_FOLDER = "WirelessManager";
        private const string NORVIRA_PHONE_BOOK_FILE = "PhoneBook.xml";
        private const string NORVIRA_MESSAGE_STORE_FILE = "MessageCenter.dat";

        /// <summary>
        /// Each of these ends with a directory separator, so file names are appended by plain
        /// concatenation.
        /// </summary>
        private string mUserDataPath;
        private string mDefaultUserDataPath;
        private string mNorviraDataPath;

        public FileSystemManager()
        {
            string userData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string commonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            mUserDataPath = WithSeparator(Path.Combine(userData, "Calvalin", PRODUCT_FOLDER));
            mDefaultUserDataPath = WithSeparator(Path.Combine(commonData, "Calvalin", PRODUCT_FOLDER));
            mNorviraDataPath = WithSeparator(Path.Combine(userData, "Norvira", PRODUCT_FOLDER));
        }

        /// <summary>
        /// All data files (user, default and Norvira) in the given folder.
        /// </summary>
        public FileSystemManager(string dataPath)
        {
            mUserDataPath = WithSeparator(dataPath);
            // The default and Norvira paths share this value, so every data file goes in the one
            // folder.
            mDefaultUserDataPath = mUserDataPath;
            mNorviraDataPath = mUserDataPath;
        }

        public string ApplicationPath
        {
            get { return WithSeparator(AppDomain.CurrentDomain.BaseDirectory); }
        }

        public string UserDataPath
        {
            // Creates the folder on every read if it is missing; the Norvira file paths below
            // create nothing.
            get { return CreateFolder(mUserDataPath); }
        }

        public string DefaultUserDataPath
        {
            get { return CreateFolder(mDefaultUserDataPath); }
        }

        public string NorviraPhoneBookPath
        {
            // With data folder "tmp", this yields "tmp", the separator, then "PhoneBook.xml".
            get { return mNorviraDataPath + NORVIRA_PHONE_BOOK_FILE; }
        }

        public string NorviraMessageStorePath
        {
            get { return mNorviraDataPath + NORVIRA_MESSAGE_STORE_FILE; }
        }

        public bool IsPathValid(string path)
        {
            return Directory.Exists(path);
        }

        public bool SaveTextFile(string fileName, string text)
        {
            try
            {
                // Any write failure is logged and returned as false rather than thrown.
                File.WriteAllText(fileName, text);
                return true;
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.LogException(ex, "Could not save the file {0}", fileName);
                return false;
            }
        }

        private static string WithSeparator(string path)
        {
            // Example: "tmp" gains a trailing separator; a path already ending with one comes back
            // unchanged.
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
            {
                path = path + Path.DirectorySeparatorChar;
            }
            return path;
        }

        private static string CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
