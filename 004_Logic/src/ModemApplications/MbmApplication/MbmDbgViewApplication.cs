/*
 * A viewer for debug log entries built around an MbmDbgViewModel. The constructor binds the model
 * to MainWindow, routes the Copy and Paste commands, the model's string-keyed events and the
 * static DbgEntryListControl events to local handlers, and reads an optional first argument. That
 * argument may be a log file to open or "Config". With "Config", Run shows only the configuration
 * window, and closing it shuts the application down. In normal mode, opening the configuration
 * starts a second instance of the same executable with "Config". Copy and paste move entries
 * through the clipboard as plain text.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Debug.UserControls;
using Calvalin.Mbm.Debug.Windows;
using Calvalin.Mbm.Model;
using System.IO;
using System.Collections.Generic;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// Application version of MBM DBG View
    /// </summary>
    internal class MbmDbgViewApplication : MbmApplicationBase, IMbmApplication
    {
        #region Members

        private MbmDbgViewModel mModel = null;
        private Window mMainWindow = null;
        /// <summary>
        /// Set only from the first command-line argument. It decides whether OpenConfiguration
        /// opens a window in this process or starts a new one.
        /// </summary>
        private bool mIsConfigMode = false;
        private ConfigurationWindow mConfigWindow = null;

        #endregion        

        /// <summary>
        /// Constructor
        /// </summary>
        public MbmDbgViewApplication(string[] args)
        {
            mModel = ModelFactory.GetInstance<MbmDbgViewModel>();
            mMainWindow = new MainWindow();
            mMainWindow.DataContext = mModel;

            mMainWindow.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, OnCopyExecuted));
            mMainWindow.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, OnPasteExecuted));
            mModel.ModelEvent += new ModelEventHandler(OnModelEvent);
            // These are static events, subscribed through the control type rather than an
            // instance.
            DbgEntryListControl.DbgLogDroped += new DragEventHandler(OnDbgLogDroped);
            DbgEntryListControl.DbgListSelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnDbgListSelectionChanged);

            // With no arguments, no file is opened and mIsConfigMode stays false.
            if (args.Length == 0) return;
            string logFile = args[0];
            // The same first argument is tested as a file path and as the "Config" keyword. So a
            // file named "Config" in the working directory would be opened and would also turn on
            // config mode.
            if (!logFile.Equals(string.Empty) && File.Exists(logFile))
                mModel.DbgFile.OpenFile(logFile);
            mIsConfigMode = args[0].Equals("Config");
        }

        private void OnCopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CopySelectedDbgEntriesToClipboard();
        }

        private void OnPasteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PasteDbgEntries();
        }

        private void PasteDbgEntries()
        {
            // GetData returns null when the clipboard holds no text, and the cast also yields null
            // for non-string data. Either way nothing is loaded.
            string data = Clipboard.GetData(DataFormats.Text) as string;
            if (data == null)
                return; //Not string

            mModel.DbgFile.LoadEvents(data);
        }

        private void OnDbgListSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // A selected item that is not a DbgEvent is added as null. Any exception from
                // building the list or from UpdateTimeDiff is swallowed by the empty catch.
                List<DbgEvent> newEventList = new List<DbgEvent>();
                foreach (object item in DbgEntryListControl.GetSelectedItems())
                {
                    DbgEvent entry = item as DbgEvent;
                    newEventList.Add(entry);
                }

                mModel.DbgEvents.UpdateTimeDiff(newEventList);
            }
            catch { }
        }

        private void OnDbgLogDroped(object sender, DragEventArgs e)
        {
            mModel.DbgFile.OpenFile(e);
        }

        private void OnModelEvent(object sender, ModelEventArgs e)
        {
            // Messages are matched by exact string, and any unrecognised message is ignored.
            switch (e.Message)
            {
                case "Paste":
                    PasteDbgEntries();
                    break;

                case "Copy":
                    CopySelectedDbgEntriesToClipboard();
                    break;

                case "Exit":
                    ModelExit();
                    break;

                case "OpenConfiguration":
                    OpenConfiguration();
                    break;

                case "CloseConfiguration":
                    CloseConfiguration();
                    break;

                case "ScrollToMessage":
                    // e.Param must be a DbgEvent, or this cast throws InvalidCastException.
                    ScrollToMessage((DbgEvent)e.Param);
                    break;
            }
        }

        private void ScrollToMessage(DbgEvent dbgEvent)
        {
            DbgEntryListControl.ScrollToView(dbgEvent);
        }

        private void CloseConfiguration()
        {
            // In config mode this process exists only for the configuration window, so hiding it
            // also ends the application.
            mConfigWindow.Hide();
            if (mIsConfigMode)
                ModelExit();
        }

        private void OpenConfiguration()
        {
            // Outside config mode, no window opens here; a new elevated process is started
            // instead. In config mode, the window is created once and reused by later calls.
            if (!mIsConfigMode)
            {
                StartAsAdminAndConfig();
            }
            else
            {
                if (mConfigWindow == null)
                {
                    mConfigWindow = new ConfigurationWindow();
                    mConfigWindow.DataContext = mModel;
                }
                mConfigWindow.Show();
            }
        }

        /// <summary>
        /// Makes a call to shutdown
        /// </summary>
        private void ModelExit()
        {
            this.Shutdown();
        }

        /// <summary>
        /// For VISTA and WIN7 to make sure that Options window can open the Device Manager
        /// </summary>
        private void StartAsAdminAndConfig()
        {
            Process process = null;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Starts MbmDbgView.exe from this application's base directory. The "runas" verb, set
            // when the OS major version is 6 or higher, asks the shell to run it elevated.
            startInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MbmDbgView.exe");
            if (Environment.OSVersion.Version.Major >= 6)
            {
                startInfo.Verb = "runas";
            }

            startInfo.Arguments = "Config";

            try
            {
                // If the start fails, for example because the user declines the elevation prompt,
                // the exception message is shown instead of being thrown.
                process = Process.Start(startInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Only the handle is released; the started process keeps running on its own.
                if (process != null)
                    process.Dispose();
            }
        }

        /// <summary>
        /// Copies the selected LOG entries to clipboard
        /// </summary>
        private void CopySelectedDbgEntriesToClipboard()
        {
            // Each selected entry becomes one line from ToString. For example, two entries A and B
            // give "A" + NewLine + "B" + NewLine. An empty selection puts an empty string on the
            // clipboard.
            string logText = string.Empty;
            foreach (object item in DbgEntryListControl.GetSelectedItems())
            {
                DbgEvent entry = item as DbgEvent;
                logText += entry.ToString() + Environment.NewLine; ;
            }

            Clipboard.SetData(DataFormats.Text, logText);
        }

        /// <summary>
        /// Main function to run the application
        /// </summary>
        /// <returns>Zero = Success</returns>
        public int Run()
        {
            // In config mode the main window is never shown, only the configuration window.
            if (mIsConfigMode)
                OpenConfiguration();
            else
                mMainWindow.Show();

            return base.Run(mModel);
        }
    }
}
