using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.ModelObject;


namespace Calvalin.Mbm.ModelComponent.Mock
{
    ///<summary>
    /// A model component that encloses SMSFromGSMModem object to receive new SMS.
    ///</summary>
    internal class ReciveMessageComponentMock : ModelComponentBase, IReciveMessageComponent
    {
        public ReciveMessageComponentMock()
        {
        }

        private bool mNewSmsFlag;

        /// <summary>
        /// Set a event that can be taken care of in the UI. 
        /// </summary>
        public bool NewSmsFlag
        {
            get
            {
                return mNewSmsFlag;
            }
            // The change notification fires on every set, even when the value is unchanged.
            set
            {
                mNewSmsFlag = value;
                FirePropertyChanged("NewSmsFlag");
            }
        }

        /// <summary>
        /// Both calls return without effect in this mock.
        /// </summary>
        public void InvokeNewSmsAnimation()
        {
        }

        public void PlayNewSmsSound()
        {

        }

        #region ModelComponentBase Impl
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {

        }

        #endregion

        #region IModelComponent Impl
        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {

        }
        #endregion
    }
}
