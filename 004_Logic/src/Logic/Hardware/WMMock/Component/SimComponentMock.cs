/*
 * Stands in for the SIM model component with no modem behind it. Every SIM value (ICCID, IMSI,
 * MNC, phone number, PIN, service center, PIN validity and attempts left) is a plain field that
 * callers set, and each setter raises a property-change notification so bound views refresh. The
 * PIN change and PIN enable sub-components come from the shared component factory. Unlock codes
 * are always accepted, commands are always executable but do nothing, and initialization and
 * disposal are empty.
 */
using System;

using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Debug;
using Calvalin.MBM;


using System.Windows;


namespace Calvalin.Mbm.ModelComponent.Mock
{
    class SimComponentMock : ModelComponentBase, ISimComponent
    {

        /// <summary>
        /// Handlers added or removed through the SIMComponentChanged accessors are combined into
        /// this delegate.
        /// </summary>
        SIMComponentChangedEventHandler mSIMComponentChanged;
        private string mErrorText;
        private string mICCID;
        private string mIMSI;
        private string mMNC;
        private string mPhoneNumber;
        private string mPinCode;
        private string mServiceCenter;
        private bool mIsPinCodeValid;
        private int mPinAttemptsLeft;
       


        /// <summary>
        /// Explicit accessors route every subscription and unsubscription into
        /// mSIMComponentChanged.
        /// </summary>
        public event SIMComponentChangedEventHandler SIMComponentChanged
        {
            add { mSIMComponentChanged += value; }
            remove { mSIMComponentChanged -= value; }
        }


        #region ISimComponent members

        /// <summary>
        /// Not cached: each read asks ModelComponentFactory again and returns whatever instance it
        /// hands out for IChangePinComponent.
        /// </summary>
        public IChangePinComponent ChangePin
        {
            get
            {
                return ModelComponentFactory.GetInstance<IChangePinComponent>();
            }
        }
        /// <summary>
        /// Same per-read factory lookup as ChangePin, for the PIN enable component.
        /// </summary>
        public IEnablePinComponent EnablePin
        {
            get
            {
                return ModelComponentFactory.GetInstance<IEnablePinComponent>();
            }
        }

        public string ErrorText
        {
            get { return mErrorText; }
            // These setters notify on every assignment, even when the new value equals the one
            // already stored.
            set
            {
                mErrorText = value;
                FirePropertyChanged("ErrorText");
            }
        }
        public string ICCID
        {
            get { return mICCID; }
            set
            {
                mICCID = value;
                FirePropertyChanged("ICCID");
            }
        }
        public string IMSI
        {
            get { return mIMSI; }
            set
            {
                mIMSI = value;
                FirePropertyChanged("IMSI");

            }
        }
        public string MNC
        {
            get { return mMNC; }
            set
            {
                mMNC = value;
                FirePropertyChanged("MNC");

            }
        }
        public string PhoneNumber
        {
            get { return mPhoneNumber; }
            set
            {
                mPhoneNumber = value;
                FirePropertyChanged("PhoneNumber");
            }
        }
        public string PinCode
        {
            get { return mPinCode; }
            set
            {
                mPinCode = value;
                FirePropertyChanged("PinCode");
            }
        }
        public string ServiceCenter
        {
            get { return mServiceCenter; }
            set
            {
                mServiceCenter = value;
                FirePropertyChanged("ServiceCenter");
            }
        }

        public bool IsPinCodeValid
        {
            get { return mIsPinCodeValid; }
            set
            {
                mIsPinCodeValid = value;
                FirePropertyChanged("IsPinCodeValid");

            }
        }
        public int PinAttemptsLeft
        {
            get { return mPinAttemptsLeft; }
            set
            {
                // Stored as given, with no range check, so a negative count is kept and reported
                // as is.
                mPinAttemptsLeft = value;
                FirePropertyChanged("PinAttemptsLeft");
            }
        }

        /// <summary>
        /// Accepts any code for any lock type; neither argument is read.
        /// </summary>
        public bool ValidateUnlockCode(string p, LockType lockType)
        {

            bool flag = true;

            return flag;

        }
        #endregion

        #region ICommand Members
        /// <summary>
        /// Ignores the error code and returns the same literal for every input.
        /// </summary>
        public string GetErrorText(int err)
        {
            string ug = "";
            return ug;
        }
        /// <summary>
        /// Reports the command as executable at all times.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Every command message is accepted and ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
        }

        #endregion

        #region IModelComponent Member

        /// <summary>
        /// Nothing is set up, so every field keeps its default (null, false, 0) until assigned.
        /// </summary>
        public override void InitializeComponent()
        {


            //This method is mocked, so do nothing in here. 

        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public override void Dispose()
        { }

        #endregion
    }
}
