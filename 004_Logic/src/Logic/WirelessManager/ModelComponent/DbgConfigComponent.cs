/*
 * Backs a debug-settings dialog as a singleton. It loads the debug level mask, output mask, log
 * file and module port from the registry into bool and string properties, and writes them back
 * when the "Apply" command arrives. InitializeComponent fills the flags and ComPorts, and commands
 * arrive as strings through HandleCommandExecute. Apply and Cancel both end with a
 * CloseConfiguration model event, and Apply can restart the WMCoreService service.
 */
using System.Collections.Generic;
using System.IO.Ports;

using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Presentation;

namespace Calvalin.Mbm.ModelComponent.Debug
{
    public class DbgConfigComponent : ModelComponentBase
    {
        private static DbgConfigComponent mInstance = null;
        private string mFileName = string.Empty;
        /// <summary>
        /// Level bit mask; ApplyChanges rebuilds it from the flag properties.
        /// </summary>
        private int m_nMask;
        /// <summary>
        /// Output bit mask: 1 is file, 2 is MbmDbg, 4 is WinDbg.
        /// </summary>
        private int m_nOutput;
        private string m_LogFile;
        private string m_modulePort;
        private bool   mAT;


        public static DbgConfigComponent Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new DbgConfigComponent();
                }
                return mInstance;
            }
        }

        public bool Verbose
        {
            get;
            set;
        }

        public bool Memory
        {
            get;
            set;
        }

        /// <summary>
        /// AT and FileName are the only properties here that raise PropertyChanged, so a bound view
        /// sees code-made changes only for these two.
        /// </summary>
        public bool AT
        {
            get
            {
                return mAT;
            }
            set
            {
                mAT = value;
                FirePropertyChanged("AT");
            }
        }

        public bool Info
        {
            get;
            set;
        }

        public bool Warning
        {
            get;
            set;
        }

        public bool Error
        {
            get;
            set;
        }

        public bool Critical
        {
            get;
            set;
        }

        public bool API
        {
            get;
            set;
        }

        public bool APP
        {
            get;
            set;
        }

        public bool MbmDbg
        {
            get;
            set;
        }

        public bool WinDbg
        {
            get;
            set;
        }

        public bool FileOut
        {
            get;
            set;
        }

        public string FileName
        {
            get
            {
                return mFileName;
            }
            set
            {
                mFileName = value;
                FirePropertyChanged("FileName");
            }
        }

        public List<string> ComPorts
        {
            get;
            set;
        }

        public string Port
        {
            get;
            set;
        }

        private DbgConfigComponent()
        {
        
        }

        /// <summary>
        /// A registry read error is shown to the user; later reads are skipped, and their values
        /// stay at 0 or empty. For example, level 44 (4+8+32) sets AT, Info and Error, while bit
        /// 128 has no flag and is lost on the next Apply. ComPorts is replaced with the serial
        /// ports present at this moment.
        /// </summary>
        public override void InitializeComponent()
        {
            int parameter = 0;
            int logEnabled = 0;
            string logFile = "";
            string modulePort = "";

            try
            {
                parameter  = MbmFramework.Registry.MbmDbgLevel;
                logEnabled = MbmFramework.Registry.MbmDbgLogEnabled;
                logFile    = MbmFramework.Registry.MbmDbgLogFile;
                modulePort = MbmFramework.Registry.MbmDbgModulePort;
            }
            catch (Calvalin.Mbm.MbmException E)
            {
                MbmPresentation.UserMessage.ShowBuiltInMsgBox(E.Message);
            }

	        m_nMask		= parameter;
	        m_nOutput	= logEnabled;
	        m_LogFile	= logFile;
	        m_modulePort= modulePort;

            Verbose         = (0 != (m_nMask & 1));
            Memory          = (0 != (m_nMask & 2));
            AT              = (0 != (m_nMask & 4));
            Info            = (0 != (m_nMask & 8));
            Warning         = (0 != (m_nMask & 16));
            Error           = (0 != (m_nMask & 32));
            Critical        = (0 != (m_nMask & 64));
            API             = (0 != (m_nMask & 256));
            APP             = (0 != (m_nMask & 512));

            FileOut	        = (0 != (m_nOutput & 1));
            MbmDbg   		= (0 != (m_nOutput & 2));
            WinDbg   		= (0 != (m_nOutput & 4));
            FileName	    = m_LogFile;
            Port            = m_modulePort;

            ComPorts = new List<string>();

            foreach (string portName in SerialPort.GetPortNames())
            {
                ComPorts.Add(portName);
            }
        }

        /// <summary>
        /// FileName changes only when the user confirms the dialog with OK.
        /// </summary>
        private void SetFileName()
        {
            MbmFileDialogResult dialogResult = MbmPresentation.UserMessage.ShowSaveFileDialog("Save log file", "Text file|*.txt|LOG file|*.log");
            if (dialogResult.DialogResult == MbmDialogResult.OK)
            {
                FileName = dialogResult.FileName;
            }
        }

        /// <summary>
        /// Rebuilds both masks from zero, so bits without a property are dropped. For example, Info
        /// with Critical gives level 72, and FileOut with WinDbg gives output 5. If a registry
        /// write fails no restart is offered, but CloseConfiguration is still fired.
        /// </summary>
        void ApplyChanges()
        { 
            m_nMask = 0;
            m_nOutput = 0;

            m_nMask |= Verbose ? 1 : 0;
            m_nMask |= Memory ? 2 : 0;
            m_nMask |= AT ? 4 : 0;
            m_nMask |= Info ? 8 : 0;
            m_nMask |= Warning ? 16 : 0;
            m_nMask |= Error ? 32 : 0;
            m_nMask |= Critical ? 64 : 0;
            m_nMask |= API ? 256 : 0;
            m_nMask |= APP ? 512 : 0;

            m_nOutput |= FileOut ? 1 : 0;
            m_nOutput |= MbmDbg ? 2 : 0;
            m_nOutput |= WinDbg ? 4 : 0;
            
            m_LogFile = FileName;
            m_modulePort = Port;

            bool registryWriteSuccess = true;

            try
            {
                MbmFramework.Registry.MbmDbgLevel = m_nMask;
                MbmFramework.Registry.MbmDbgLogFile = m_LogFile;
                MbmFramework.Registry.MbmDbgLogEnabled = m_nOutput;
                MbmFramework.Registry.MbmDbgModulePort = m_modulePort;
            }
            catch (MbmException E)
            {
                MbmPresentation.UserMessage.ShowBuiltInMsgBox("Failed to write settings to registry" + E.Message);
                registryWriteSuccess = false;
            }

            if (registryWriteSuccess)
            {
                MbmDialogResult dialogResult = MbmPresentation.UserMessage.ShowBuiltInMsgBox("Debug Settings Are Updated, \r\nDo You want to restart WMCore?", "Settings Saved", MbmMessageBoxButton.YesNo);
                if (dialogResult == MbmDialogResult.Yes)
                {
                    RestartCore();
                }
            }

            FireModelEvent("CloseConfiguration");
        }

        /// <summary>
        /// Restarts WMCoreService with a timeout value of 5000; any exception is shown to the user
        /// instead of propagating.
        /// </summary>
        private void RestartCore()
        {
            try
            {
                MbmFramework.Process.RestartService("WMCoreService", 5000);
            }
            catch (System.Exception ex)
            {
                MbmPresentation.UserMessage.ShowBuiltInMsgBox("Failed to Restart the service " + ex.Message);
            }
        }

        /// <summary>
        /// Commands on this component are always executable.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Messages other than these four are ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "Apply":
                    {
                        ApplyChanges();
                        break;
                    }
                case "Cancel":
                    {
                        FireModelEvent("CloseConfiguration");
                        break;
                    }
                case "SetFileName":
                    {
                        SetFileName();
                        break;
                    }
                case "RestartCore":
                    {
                        RestartCore();
                        break;
                    }
            }
        }

        public override void Dispose()
        {
            
        }
}
}
