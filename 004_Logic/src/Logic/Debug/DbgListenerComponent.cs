namespace Calvalin.Mbm.ModelComponent.Debug
{
    /// <summary>The listener of the live debug session</summary>
    public class DbgListenerComponent : ModelComponentBase
    {
        #region Singelton
        /// <summary>Debug Listener Component instance</summary>
        private static DbgListenerComponent mInstance;

        /// <summary>The listener of the module's debug port</summary>
        private DebugMuxListener mListener;

        /// <summary>Gets the singleton instance of the ModelComponent</summary>
        public static DbgListenerComponent Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new DbgListenerComponent();
                }
                return mInstance;
            }
        }
        #endregion

        #region Default Constructor
        /// <summary>Default constructor</summary>
        private DbgListenerComponent()
        {
        }
        #endregion

        #region Model Component
        /// <summary>Initialzie the ModelComponent</summary>
        public override void InitializeComponent()
        {
            mListener = new DebugMuxListener();
            mListener.Start();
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
            if (null != mListener)
            {
                mListener.Stop();
            }
        }
        #endregion
    }
}
