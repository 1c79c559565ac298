namespace Calvalin.Mbm.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    using Calvalin.Mbm.Debug;
    using Calvalin.Mbm.Debug.Style;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.ModelComponent;
    using Calvalin.Mbm.ModelComponent.Debug;

    /// <summary>
    /// The model of MBM DBG View: the opened log, its filtered entries and the WMCore log configuration.
    /// It is also the command of the view's menu ("Paste", "Copy", "OpenConfiguration", "Exit").
    /// </summary>
    internal class MbmDbgViewModel : ModelBase, ICommand
    {
        #region Singelton
        /// <summary>The single instance of the model</summary>
        private static MbmDbgViewModel mInstance;

        /// <summary>Gets the single instance of the model; creates the model on first use</summary>
        public static MbmDbgViewModel Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new MbmDbgViewModel();
                }
                return mInstance;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>Gets the debug log file</summary>
        public DbgFileComponent DbgFile
        {
            get { return ModelComponentFactory.GetInstance<DbgFileComponent>(); }
        }

        /// <summary>Gets the debug entries and their filter</summary>
        public DbgEntryCollectionComponent DbgEvents
        {
            get { return ModelComponentFactory.GetInstance<DbgEntryCollectionComponent>(); }
        }

        /// <summary>Gets the WMCore log configuration</summary>
        public DbgConfigComponent DbgConfig
        {
            get { return ModelComponentFactory.GetInstance<DbgConfigComponent>(); }
        }

        /// <summary>Gets the listener of the live session</summary>
        public DbgListenerComponent DbgListener
        {
            get { return ModelComponentFactory.GetInstance<DbgListenerComponent>(); }
        }

        /// <summary>Gets the texts of the view</summary>
        public DbgMessage Message
        {
            get { return MbmPresentation.MbmMessage.DbgMessage; }
        }

        /// <summary>Gets the style of the view</summary>
        public DbgStyle Style
        {
            get { return MbmPresentation.MbmStyle.DbgStyle; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the model. The application opens the log file of its argument and, in Config mode,
        /// shows the configuration before the background initialization: so the events are joined and
        /// the configuration is read here.
        /// </summary>
        private MbmDbgViewModel()
        {
            DbgFile.ModelEvent += OnDbgFileModelEvent;
            DbgEvents.ModelEvent += OnDbgEventsModelEvent;
            DbgConfig.ModelEvent += OnComponentModelEvent;
            DbgConfig.InitializeComponent();
        }
        #endregion

        #region ModelBase
        /// <summary>The viewer may run in several instances (and beside its Config mode)</summary>
        public override bool CheckIfTheApplicationShouldStart()
        {
            return true;
        }

        /// <summary>Initializes the components</summary>
        public override void InitializeBackground()
        {
            DbgFile.InitializeComponent();
            DbgEvents.InitializeComponent();
            DbgListener.InitializeComponent();
        }

        /// <summary>Called when the application has run</summary>
        public override void PostRun()
        {
        }

        /// <summary>Disposes the components</summary>
        public override void Dispose()
        {
            DbgFile.Dispose();
            DbgEvents.Dispose();
            DbgConfig.Dispose();
            DbgListener.Dispose();
        }
        #endregion

        #region Component Events
        /// <summary>An opened file replaces the entries; pasted entries are added</summary>
        private void OnDbgFileModelEvent(object sender, ModelEventArgs e)
        {
            switch (e.Message)
            {
                case "FileOpening":
                    DbgEvents.Clear();
                    break;

                case "FileOpened":
                    DbgEvents.AddRange((List<DbgEvent>)e.Param);
                    break;
            }
            FireModelEvent(sender, e);
        }

        /// <summary>Keeps the selected entry in view when the filter changes</summary>
        private void OnDbgEventsModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
            if (e.Message == "FilterUpdated" && null != DbgEvents.SelectedPost)
            {
                FireModelEvent("ScrollToMessage", DbgEvents.SelectedPost);
            }
        }

        /// <summary>Passes the events of a component on to the application</summary>
        private void OnComponentModelEvent(object sender, ModelEventArgs e)
        {
            FireModelEvent(sender, e);
        }
        #endregion

        #region ICommand Members
        /// <summary>The model always takes its commands</summary>
        public event EventHandler CanExecuteChanged;

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter)
        {
            switch (parameter as string)
            {
                case "Paste":
                case "Copy":
                case "OpenConfiguration":
                case "Exit":
                    FireModelEvent((string)parameter);
                    break;
            }
        }
        #endregion
    }
}
