namespace Calvalin.Mbm.ModelComponent.Debug
{
    /// <summary>The view filter of the debug entries: severities, blocks, thread, function and text</summary>
    public class DbgFilterComponent : ModelComponentBase
    {
        #region Singelton
        /// <summary>Debug Filter Component instance</summary>
        private static DbgFilterComponent mInstance;

        /// <summary>Gets the singleton instance of the ModelComponent</summary>
        public static DbgFilterComponent Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new DbgFilterComponent();
                }
                return mInstance;
            }
        }
        #endregion

        #region DbgFilterComponent Private Properties
        bool mFilterVerbose = true;
        bool mFilterMemory = true;
        bool mFilterAT = true;
        bool mFilterInfo = true;
        bool mFilterWarning = true;
        bool mFilterError = true;
        bool mFilterCritical = true;
        bool mFilterGlobal = true;
        bool mFilterTransport = true;
        bool mFilterCore = true;
        bool mFilterCoreApp = true;
        bool mFilterCoreCmd = true;
        bool mFilterCoreAddon = true;
        bool mFilterAPI = true;
        bool mFilterLogic = true;
        bool mFilterGUI = true;
        bool mFilterFwUpdater = true;
        bool mFilterFwAcc = true;
        bool mFilterFwApp = true;
        bool mFilterCustom = true;
        bool mFilterCppApi = true;
        bool mFilterDotNetDevice = true;
        bool mFilterDotNetFramework = true;
        bool mFilterDotNetLogic = true;
        bool mFilterDotNetPresentation = true;
        string mFilterThread = string.Empty;
        string mFilterFunction = string.Empty;
        string mFilterText = string.Empty;
        #endregion

        #region Default Constructor
        /// <summary>Default constructor</summary>
        private DbgFilterComponent()
        {
        }
        #endregion

        #region DbgFilterComponent Public Properties
        /// <summary>Shows entries of severity Verbose</summary>
        public bool FilterVerbose
        {
            get { return mFilterVerbose; }
            set { SetFilter(ref mFilterVerbose, value, "FilterVerbose"); }
        }

        /// <summary>Shows entries of severity Memory</summary>
        public bool FilterMemory
        {
            get { return mFilterMemory; }
            set { SetFilter(ref mFilterMemory, value, "FilterMemory"); }
        }

        /// <summary>Shows entries of severity AT</summary>
        public bool FilterAT
        {
            get { return mFilterAT; }
            set { SetFilter(ref mFilterAT, value, "FilterAT"); }
        }

        /// <summary>Shows entries of severity Info</summary>
        public bool FilterInfo
        {
            get { return mFilterInfo; }
            set { SetFilter(ref mFilterInfo, value, "FilterInfo"); }
        }

        /// <summary>Shows entries of severity Warning</summary>
        public bool FilterWarning
        {
            get { return mFilterWarning; }
            set { SetFilter(ref mFilterWarning, value, "FilterWarning"); }
        }

        /// <summary>Shows entries of severity Error</summary>
        public bool FilterError
        {
            get { return mFilterError; }
            set { SetFilter(ref mFilterError, value, "FilterError"); }
        }

        /// <summary>Shows entries of severity Critical</summary>
        public bool FilterCritical
        {
            get { return mFilterCritical; }
            set { SetFilter(ref mFilterCritical, value, "FilterCritical"); }
        }

        /// <summary>Shows entries of block Global</summary>
        public bool FilterGlobal
        {
            get { return mFilterGlobal; }
            set { SetFilter(ref mFilterGlobal, value, "FilterGlobal"); }
        }

        /// <summary>Shows entries of block Transport</summary>
        public bool FilterTransport
        {
            get { return mFilterTransport; }
            set { SetFilter(ref mFilterTransport, value, "FilterTransport"); }
        }

        /// <summary>Shows entries of block Core</summary>
        public bool FilterCore
        {
            get { return mFilterCore; }
            set { SetFilter(ref mFilterCore, value, "FilterCore"); }
        }

        /// <summary>Shows entries of block CoreApp</summary>
        public bool FilterCoreApp
        {
            get { return mFilterCoreApp; }
            set { SetFilter(ref mFilterCoreApp, value, "FilterCoreApp"); }
        }

        /// <summary>Shows entries of block CoreCmd</summary>
        public bool FilterCoreCmd
        {
            get { return mFilterCoreCmd; }
            set { SetFilter(ref mFilterCoreCmd, value, "FilterCoreCmd"); }
        }

        /// <summary>Shows entries of block CoreAddon</summary>
        public bool FilterCoreAddon
        {
            get { return mFilterCoreAddon; }
            set { SetFilter(ref mFilterCoreAddon, value, "FilterCoreAddon"); }
        }

        /// <summary>Shows entries of block API</summary>
        public bool FilterAPI
        {
            get { return mFilterAPI; }
            set { SetFilter(ref mFilterAPI, value, "FilterAPI"); }
        }

        /// <summary>Shows entries of block Logic</summary>
        public bool FilterLogic
        {
            get { return mFilterLogic; }
            set { SetFilter(ref mFilterLogic, value, "FilterLogic"); }
        }

        /// <summary>Shows entries of block GUI</summary>
        public bool FilterGUI
        {
            get { return mFilterGUI; }
            set { SetFilter(ref mFilterGUI, value, "FilterGUI"); }
        }

        /// <summary>Shows entries of block FwUpdater</summary>
        public bool FilterFwUpdater
        {
            get { return mFilterFwUpdater; }
            set { SetFilter(ref mFilterFwUpdater, value, "FilterFwUpdater"); }
        }

        /// <summary>Shows entries of block FwAcc</summary>
        public bool FilterFwAcc
        {
            get { return mFilterFwAcc; }
            set { SetFilter(ref mFilterFwAcc, value, "FilterFwAcc"); }
        }

        /// <summary>Shows entries of block FwApp</summary>
        public bool FilterFwApp
        {
            get { return mFilterFwApp; }
            set { SetFilter(ref mFilterFwApp, value, "FilterFwApp"); }
        }

        /// <summary>Shows entries of block Custom</summary>
        public bool FilterCustom
        {
            get { return mFilterCustom; }
            set { SetFilter(ref mFilterCustom, value, "FilterCustom"); }
        }

        /// <summary>Shows entries of block CppAPI</summary>
        public bool FilterCppApi
        {
            get { return mFilterCppApi; }
            set { SetFilter(ref mFilterCppApi, value, "FilterCppApi"); }
        }

        /// <summary>Shows entries of block DotNetDevice</summary>
        public bool FilterDotNetDevice
        {
            get { return mFilterDotNetDevice; }
            set { SetFilter(ref mFilterDotNetDevice, value, "FilterDotNetDevice"); }
        }

        /// <summary>Shows entries of block DotNetFramework</summary>
        public bool FilterDotNetFramework
        {
            get { return mFilterDotNetFramework; }
            set { SetFilter(ref mFilterDotNetFramework, value, "FilterDotNetFramework"); }
        }

        /// <summary>Shows entries of block DotNetLogic</summary>
        public bool FilterDotNetLogic
        {
            get { return mFilterDotNetLogic; }
            set { SetFilter(ref mFilterDotNetLogic, value, "FilterDotNetLogic"); }
        }

        /// <summary>Shows entries of block DotNetPresentation</summary>
        public bool FilterDotNetPresentation
        {
            get { return mFilterDotNetPresentation; }
            set { SetFilter(ref mFilterDotNetPresentation, value, "FilterDotNetPresentation"); }
        }

        /// <summary>Shows only entries whose thread id starts with this text</summary>
        public string FilterThread
        {
            get { return mFilterThread; }
            set { SetFilter(ref mFilterThread, value, "FilterThread"); }
        }

        /// <summary>Shows only entries whose function contains this text</summary>
        public string FilterFunction
        {
            get { return mFilterFunction; }
            set { SetFilter(ref mFilterFunction, value, "FilterFunction"); }
        }

        /// <summary>Shows only entries whose text matches this expression: words joined by & (and), | (or), a word led by ! (not)</summary>
        public string FilterText
        {
            get { return mFilterText; }
            set { SetFilter(ref mFilterText, value, "FilterText"); }
        }
        #endregion

        #region Local Functions
        /// <summary>Sets a filter value and tells that the filter has changed</summary>
        private void SetFilter<T>(ref T field, T value, string name)
        {
            field = value;
            FirePropertyChanged(name);
            FireModelEvent("FilterChanged");
        }
        #endregion

        #region Model Component
        /// <summary>Initialzie the ModelComponent</summary>
        public override void InitializeComponent()
        {
        }

        /// <summary>Handles a execute comment pointed to me</summary>
        /// <param name="message">Comment</param>
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>Returns true if this instance can execute a given comment</summary>
        protected override bool mCanExecute { get { return true; } }

        /// <summary>Dispose the ModelComponent for save shutdown (memory etc)</summary>
        public override void Dispose()
        {
        }
        #endregion
    }
}
