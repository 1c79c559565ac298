/*
 * Loads debug log text from a chosen file, a drag-and-drop payload or a string, parses it line by
 * line into DbgEvent objects and reports the result through model events. File and stream loading
 * sets IsReadingFile, raises "FileOpening", reads and parses on a worker thread, and then raises
 * "FileOpened" with the parsed list as payload. EntriesInFile and EntriesParsed are updated during
 * parsing to report progress. A live session can also be saved to a file chosen through a save
 * dialog, with one line per event.
 */
namespace Calvalin.Mbm.ModelComponent.Debug
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;

    using Calvalin.Mbm.Debug;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.Model;
    using Calvalin.Mbm.Presentation;
    using Calvalin.Mbm.Utility;


    public class DbgFileComponent : ModelComponentBase
    {
        #region Singelton
        /// <summary>Debug File Component instance</summary>
        private static DbgFileComponent mInstance;
        #endregion

        #region Properties
        /// <summary>Gets the singleton instance of the ModelComponent</summary>
        public static DbgFileComponent Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new DbgFileComponent();
                }
                return mInstance;
            }
        }
        #endregion

        #region DbgFileComponent Private Properties
        /// <summary>States if we read a  file</summary>
        bool mIsReadingFile;

        /// <summary>Number of entries in the file</summary>
        int mEntriesInFile;

        /// <summary>Number of entries parsed</summary>
        int mEntriesParsed;
        #endregion

        #region Default Constructor
        /// <summary>Default constructor</summary>
        private DbgFileComponent()
        {
        }
        #endregion

        #region Model Component
        /// <summary>Initialzie the ModelComponent</summary>
        public override void InitializeComponent()
        {
        }
        #endregion

        #region DbgFileComponent Public Properties
        /// <summary>Gets or sets if the logfile is read or not</summary>
        public bool IsReadingFile
        {
            get { return mIsReadingFile; }
            // Every assignment raises the change notification, including from the worker thread in
            // OpenFile.
            set
            {
                mIsReadingFile = value;
                FirePropertyChanged("IsReadingFile");
            }
        }

        /// <summary>Gets or sets the number of entries in the log</summary>
        public int EntriesInFile
        {
            get { return mEntriesInFile; }
            set 
            {
                mEntriesInFile = value;
                FirePropertyChanged("EntriesInFile");
            }
        }

        /// <summary>Gets or sets the number of entries parsed in the log</summary>
        public int EntriesParsed
        {
            get { return mEntriesParsed; }
            set 
            { 
                mEntriesParsed = value;
                FirePropertyChanged("EntriesParsed");
            }
        }
        #endregion

        #region Print Function

        /// <summary>Handles a execute comment pointed to me</summary>
        /// <param name="message">Comment</param>
        protected override void HandleCommandExecute(string message)
        {
            // Only OpenFile is handled; other commands are ignored.
            switch (message)
            {
                case Comment.OpenFile:
                    CommandOpenFile();
                    break;
            }
        }

        /// <summary>Returns true if this instance can execute a given comment</summary>
        protected override bool mCanExecute { get { return true; } }

        #endregion

        #region Local Functions
        /// <summary>Opens a debug log file chosen by the user</summary>
        private void CommandOpenFile()
        {
            OpenFile();
        }

        /// <summary>Open a Debug Log File</summary>
        internal void OpenFile()
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog()
            {
            };

            // The dialog result is not checked; a cancel leaves FileName empty, and File.Exists
            // then returns false, so nothing is opened.
            fileDialog.ShowDialog();

            OpenFile(fileDialog.FileName);
        }

        /// <summary>Opens a Debug Log File</summary>
        /// <param name="fileName">File Name</param>
        internal void OpenFile(string fileName)
        {
            // A path that does not exist is ignored without a message or event.
            if (File.Exists(fileName))
            {
                // FileShare.ReadWrite allows opening a log that another process still holds open
                // for writing.
                var fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Reduces the path to its last segment, so "C:\logs\run.MbmDbg" becomes
                // "run.MbmDbg" before it is passed on.
                string[] filenames = fileName.Split(System.IO.Path.DirectorySeparatorChar);
                fileName = filenames[filenames.Length - 1];
                OpenFile(fileName, fs);
            }
        }
        
        /// <summary>Opens a Debug Log File</summary>
        /// <param name="fileName">File Name</param>
        /// <param name="fs">Filestream</param>
        internal void OpenFile(string fileName, Stream fs)
        {
            // The stream is owned from here on; the reader and the stream are both disposed on the
            // worker thread after reading.
            StreamReader sr = new StreamReader(fs);

            // IsReadingFile is set and "FileOpening" raised on the caller's thread before any
            // reading starts.
            IsReadingFile = true;
            FireModelEvent("FileOpening");

            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnNewThread("ReadDbgLog", () =>
            {
                // The whole stream is read into one string before parsing begins.
                string strTest = sr.ReadToEnd();
                List<DbgEvent> hs = ParseDbgEvents(strTest);
                sr.Dispose();
                fs.Dispose();

                // Replaces the line count set during parsing with the number of events actually
                // parsed, so blank or unparseable lines are not counted.
                this.EntriesInFile = hs.Count;
                IsReadingFile = false;
                FireModelEvent("FileOpened", hs);
            });
        }

        private List<DbgEvent> ParseDbgEvents(string strTest)
        {
            string[] seperator = new string[] { "\r\n", "\n" }; 
            // "\r\n" and "\n" both end a line, and empty entries are kept, so "a\r\nb\n" gives
            // three lines with the last one empty.
            string[] lines = strTest.Split(seperator, StringSplitOptions.None);
            EntriesInFile = lines.Length;
            EntriesParsed = 0;

            List<DbgEvent> parsedEvents = new List<DbgEvent>();

            foreach (string line in lines)
            {
                // Lines for which DbgEvent.Parse returns null are skipped.
                var e = DbgEvent.Parse(line);
                if (null != e)
                {
                    parsedEvents.Add(e);
                }
                // Counts every line, parsed or not, so EntriesParsed reaches EntriesInFile when
                // the loop ends.
                EntriesParsed++;
            }
            return parsedEvents;
        }

        /// <summary>Saves the live session to a specified file</summary>
        /// <param name="logg">The logg</param>
        internal void SaveLiveLogg(List<DbgEvent> logg)
        {
            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog()
            {
            };

            fileDialog.Filter = "Logg file|*.MbmDbg";
            fileDialog.Title = "Save log file";

            // Anything other than OK leaves the method without writing.
            if (System.Windows.Forms.DialogResult.OK != fileDialog.ShowDialog())
            {
                return;
            }

            if (fileDialog.FileName == "")
            {
                return;
            }

            try
            {                
                TextWriter sw = new StreamWriter(fileDialog.FileName);
                // The first line of the file is the current time, followed by each event's
                // ToString output in list order.
                sw.WriteLine(System.DateTime.Now);
                foreach (DbgEvent row in logg)
                {
                    sw.WriteLine(row.ToString());
                }

                sw.Close();
            }
            catch (SystemException)
            {
                // Failures while creating or writing the file show a message box.
                MbmPresentation.UserMessage.ShowBuiltInMsgBox("Failed to save Log file");
            }
        }

        /// <summary>Dispose the ModelComponent for save shutdown (memory etc)</summary>
        public override void Dispose()
        {
        }

        #endregion

        internal void OpenFile(DragEventArgs e)
        {
            // File-drop data carries an array of paths; only the first one is opened.
            if (e.Data.GetDataPresent("FileDrop"))
            {
                var filePath = ((System.Array)e.Data.GetData("FileDrop")).GetValue(0).ToString();
                OpenFile(filePath);
            }
            else if (e.Data.GetDataPresent("FileContents"))
            {    
                // Virtual-file drops supply the content as a stream, and the name comes from the
                // FileGroupDescriptor data.
                System.IO.Stream fs = (System.IO.Stream)e.Data.GetData("FileContents");
                System.IO.StreamReader sr = new System.IO.StreamReader(
                    (System.IO.Stream)e.Data.GetData("FileGroupDescriptor"));
                // NUL characters are removed and 0x01 characters are dropped through the '|'
                // replacement.
                string fileName = sr.ReadLine().Replace("\0", "").Replace('\x01', '|').Replace("|","");

                OpenFile(fileName, fs);
            }
            else if (e.Data.GetDataPresent("Text"))
            {
                // Dropped text is opened as log content with an empty file name.
                string inputData = (string)e.Data.GetData("Text");
                char[] chars = inputData.ToCharArray();
                byte[] bytes = new byte[chars.Length];
                int i;
                for (i = 0; i < chars.Length; ++i)
                {
                    // Each character is cut to its low byte, so 'A' (65) stays 65 while U+0141
                    // (321) also becomes 65.
                    bytes[i] = (byte)chars[i];
                }

                System.IO.Stream fs = new MemoryStream(bytes);
                OpenFile("", fs);
            }
        }

        /// <summary>
        /// Parses synchronously on the caller's thread without touching IsReadingFile or raising
        /// "FileOpening", then raises "FileOpened" with the events as payload.
        /// </summary>
        internal void LoadEvents(string text)
        {
            var debugEvents = ParseDbgEvents(text);
            this.EntriesInFile = debugEvents.Count;
            FireModelEvent("FileOpened", debugEvents);
        }
    }
}
