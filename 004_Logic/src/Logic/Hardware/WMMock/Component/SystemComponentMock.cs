/*
 * Mock of the system component. It reports both the GPS and SMS utilities as present and exposes
 * the version and Windows 7 API flags as settable, notified fields. The open-utility calls and all
 * commands are no-ops.
 */
using System;

using Calvalin.Mbm.ModelComponent;



namespace Calvalin.Mbm.ModelComponent.Mock
{
    class SystemComponentMock : ModelComponentBase, ISystemComponent
    {

        /// <summary>
        /// Always reads as true whatever was assigned; an assignment still stores the value and
        /// raises a notification.
        /// </summary>
        public bool IsGpsUtilityAviable
        {
            get
            {
                return true;
            }
            set
            {
                mIsGpsUtilityAviable = value;
                FirePropertyChanged("IsGpsUtilityAviable");
            }
        }


        /// <summary>
        /// Always true, and assignments are discarded without any notification.
        /// </summary>
        public bool IsSmsUtilityAviable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        private bool mIsGpsUtilityAviable;
        private bool mIsWinSevenApi;

        /// <summary>
        /// Plain flag, false until set; the setter notifies on every assignment.
        /// </summary>
        public bool IsWinSevenApi
        {
            get
            {
                return mIsWinSevenApi;
            }
            set
            {
                mIsWinSevenApi = value;
                FirePropertyChanged("IsWinSevenApi");
            }
        }

        /// <summary>
        /// Opens nothing and returns at once, as does the SMS counterpart below.
        /// </summary>
        public void OpenNewInstanceOfGPSUtility()
        {
        }
        public void OpenNewInstanceOfSMSUtility()
        {
        }
        private string mVersion;
        #region ISystemComponent members

        public string Version
        {
            get { return mVersion; }
            set
            {
                mVersion = value;
                FirePropertyChanged("Version");
            }
        }


        #endregion

        #region ICommand Members

        /// <summary>
        /// Always executable; HandleCommandExecute below ignores every message.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }

        #endregion

        #region IModelComponent Member

        public override void InitializeComponent()
        {


            //This method is mocked, so do nothing in here. 

        }

        #endregion

        #region IDisposable Member

        public override void Dispose()
        { }

        #endregion
    }
}
