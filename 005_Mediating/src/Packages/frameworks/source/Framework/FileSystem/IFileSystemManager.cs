namespace Calvalin.Mbm.FileSystem
{
    /// <summary>
    /// Paths and file services of the framework (MbmFramework.FileSystem). Every path ends with a directory separator.
    /// </summary>
    public interface IFileSystemManager
    {
        /// <summary>
        /// The folder of the running program.
        /// </summary>
        string ApplicationPath { get; }

        /// <summary>
        /// The folder where the data files of the current user are kept.
        /// </summary>
        string UserDataPath { get; }

        /// <summary>
        /// The folder for data files that are the same for every user of the computer.
        /// </summary>
        string DefaultUserDataPath { get; }

        /// <summary>
        /// The phone book file of the older Norvira Wireless Manager (WM5), imported once.
        /// </summary>
        string NorviraPhoneBookPath { get; }

        /// <summary>
        /// The message store file of the older Norvira Wireless Manager (WM5), imported once.
        /// </summary>
        string NorviraMessageStorePath { get; }

        /// <summary>
        /// True if the path is an existing folder.
        /// </summary>
        bool IsPathValid(string path);

        /// <summary>
        /// Writes the text to the file; false if it could not be written.
        /// </summary>
        bool SaveTextFile(string fileName, string text);
    }
}
