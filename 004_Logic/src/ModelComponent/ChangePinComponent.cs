/*
 * Backs a change-PIN form with three string fields: old PIN, new PIN and repeated new PIN. Each
 * setter re-runs VerifyChangePin, which updates the IsOkToChangePin and IsOkToCleanPin flags.
 * Commands arrive through HandleCommandExecute and call ChangePinCode, which checks that the two
 * new entries match, sets the SIM password with SIM status notifications paused, and reports the
 * outcome in message boxes; the fields are cleared afterwards. A module state change to SimBlocked
 * pre-fills the old PIN field, while the sync, language, facility-lock and dispose hooks have
 * empty bodies.
 */
using System;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Enums;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    class ChangePinComponent : ModelComponentBase, IChangePinComponent
    {

        /// <summary>
        /// The error text and header notify only when the value differs; ChangePinCode clears both
        /// on a mismatch or on success.
        /// </summary>
        private string m_errorText;
        public string ErrorText
        {
            get
            {
                return this.m_errorText;
            }
            set
            {
                if (value != m_errorText)
                {
                    this.m_errorText = value;
                    this.FirePropertyChanged("ErrorText");
                }
            }
        }

        private string m_errorHeader;
        public string ErrorHeader
        {
            get
            {
                return this.m_errorHeader;
            }
            set
            {
                if (value != m_errorHeader)
                {
                    this.m_errorHeader = value;
                    this.FirePropertyChanged("ErrorHeader");
                }
            }
        }

        #region IChangePinComponent Members

        private string mChangePin = string.Empty;
        /// <summary>
        /// Old PIN entry. A change revalidates before notifying, so IsOkToChangePin and
        /// IsOkToCleanPin are already updated when listeners see the new value.
        /// </summary>
        public string ChangePin
        {
            get
            {
                return mChangePin;
            }
            set
            {
                if (value != mChangePin)
                {
                    mChangePin = value;
                    this.VerifyChangePin();
                    this.FirePropertyChanged("ChangePin");
                }
            }
        }

        private string mChangePinNew = string.Empty;
        public string ChangePinNew
        {
            get
            {
                return mChangePinNew;
            }
            set
            {
                if (value != mChangePinNew)
                {
                    mChangePinNew = value;
                    this.VerifyChangePin();
                    this.FirePropertyChanged("ChangePinNew");
                }
            }
        }

        private string mChangePinNewTest = string.Empty;
        /// <summary>
        /// Unlike the other two entries, this setter revalidates and notifies even when the value
        /// is unchanged.
        /// </summary>
        public string ChangePinNewTest
        {
            get
            {
                return mChangePinNewTest;
            }
            set
            {
                mChangePinNewTest = value;
                this.VerifyChangePin();
                this.FirePropertyChanged("ChangePinNewTest");
            }
        }

        private bool mIsOkToChangePin = false;
        /// <summary>
        /// True only when all three entries pass Sim.ValidateUnlockCode; whether the two new PINs
        /// match is checked later, in ChangePinCode.
        /// </summary>
        public bool IsOkToChangePin
        {
            get
            {
                return mIsOkToChangePin;
            }
            set
            {
                if (value != mIsOkToChangePin)
                {
                    mIsOkToChangePin = value;
                    this.FirePropertyChanged("IsOkToChangePin");
                }
            }
        }
        private bool mIsOkToCleanPin = false;
        /// <summary>
        /// The setter notifies even when the value is the same.
        /// </summary>
        public bool IsOkToCleanPin
        {
            get
            {
                return mIsOkToCleanPin;
            }
            set
            {

                mIsOkToCleanPin = value;
                this.FirePropertyChanged("IsOkToCleanPin");
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Device and Sim are both looked up from ModelComponentFactory on every access.
        /// </summary>
        private IDeviceComponent Device
        {
            get
            {
                return ModelComponentFactory.GetInstance<IDeviceComponent>();
            }
        }
        private ISimComponent Sim
        {
            get
            {
                return ModelComponentFactory.GetInstance<ISimComponent>();
            }
        }

        private Calvalin.Mbm.Customization.IWMCustomization Customization
        {
            get
            {
                return MbmPresentation.Customization.Modem;
            }
              
        }

        private WMMessage Message
        {
            get
            {
                return MbmPresentation.MbmMessage.ModemMessage;
            }


        }



        #endregion
        /// <summary>
        /// The constructor is private; the single instance comes from Instance, which creates it on
        /// first access.
        /// </summary>
        private ChangePinComponent()
        {
        }
        private static ChangePinComponent mInstance = null;
        /// <summary>
        /// Singleton pattern, according to the Gang of Four design pattern Singleton
        /// </summary>
        /// <value>The instance.</value>
        public static ChangePinComponent Instance
        {
            get
            {
                if (mInstance == null) mInstance = new ChangePinComponent();
                return mInstance;
            }
        }

        /// <summary>
        /// The sync runs only for module states ordered after SimNotInserted in the enum; events
        /// are hooked in every case.
        /// </summary>
        public override void InitializeComponent()
        {
            if (Device.ModuleState > ModuleState.SimNotInserted)
            {
                this.SyncronizeComponent();
            }

            this.InitEvents();
        }


        private void InitEvents()
        {
            this.Message.LanguageChanged += new LanguageChangedEventHandler(OnLanguageChanged);
            Device.ModuleStateUpdated += new Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler(OnDeviceModuleStateUpdated);

            // The facility lock callback is registered, but its handler has an empty body.
            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.FacilityLock, new FacilityLockEventhandler(OnFacilityLockEvent));
        }
        /// <summary>
        /// Syncronize the component with the actual status of the Device
        /// </summary>
        private void SyncronizeComponent()
        {
           
        }

        #region event handlers

        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
           
            // Re-syncs on a locked-to-unlocked change. The SimBlocked check below is separate and
            // can also run for the same event.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                this.SyncronizeComponent();
            }

            //Hardcode PIN to module default 1234 if SIM is blocked.
            if (e.NewValue == ModuleState.SimBlocked)
            {
                // Setting the property rather than the field runs VerifyChangePin and notifies the
                // view.
                this.ChangePin = "1234";
            }
        }

        void OnLanguageChanged()
        {
        }

        internal void OnFacilityLockEvent(object sender, FacilityLockEventArgs e)
        {
        }
        #endregion

        #region IDisposable implementation

        public override void Dispose()
        {
        }

        #endregion



        #region IChangePinComponent Members

        /// <summary>
        /// Returns true only when SetSIMPassword reports SUCCESS. p_newPin must not be null, since
        /// Equals is called on it. If the two new entries differ, it returns false before the
        /// device is touched.
        /// </summary>
        public bool ChangePinCode(string p_oldPin, string p_newPin, string p_newPinTest)
        {
            if (p_newPin.Equals(p_newPinTest) == false)
            {
                this.ErrorText = string.Empty;
                this.ErrorHeader = string.Empty;

                MbmPresentation.UserMessage.Show(this.Message.MessageBoxPinsDontMatchText,this.Message.MessageBoxPinsDontMatchHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning);
                return false;
            }

            // SIM status notifications stop while SetSIMPassword runs and restart right after,
            // whatever the result.
            this.Device.Interface.StopNotify(EventType.SIMStatus);

            int error = this.Device.Interface.SetSIMPassword(p_oldPin, p_newPin);

            this.Device.Interface.StartNotify(EventType.SIMStatus);

          
               if (error == (int)Errors.SUCCESS)
                {

                   this.ErrorText = string.Empty;
                   this.ErrorHeader = string.Empty;
                    MbmPresentation.UserMessage.Show(this.Message.MessageBoxPinChangedText,this.Message.MessageBoxPinChangedHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                    return true;
                }
                else if (error != 1208)
                {
                    if (Sim.PinAttemptsLeft != 0) //don't show error message to the user if the PIN is blocked. Only the PUK field will be shown
                    {
                        MbmPresentation.UserMessage.Show(Sim.GetErrorText(error),this.Message.SimWrongPinCode, MbmMessageBoxButton.OK, MbmMessageBoxImage.Warning);
                    }
                }
                return false;
            }
            
        

        /// <summary>
        /// Validates the values enetered in the change PIN fields
        /// </summary>
        /// 
        private void VerifyChangePin()
        {
            // Clears the shared SIM component's error text before revalidating.
            Sim.ErrorText = "";
            // Check if ok to change
            if (Sim.ValidateUnlockCode(ChangePin, LockType.SimCard) &&
                Sim.ValidateUnlockCode(ChangePinNew, LockType.SimCard) &&
                Sim.ValidateUnlockCode(ChangePinNewTest, LockType.SimCard))
            {
                this.IsOkToChangePin = true;
            }
            else
            {
                this.IsOkToChangePin = false;
            }
            // Check if anything to clear
            if ((this.ChangePin.Length > 0) || (this.ChangePinNew.Length > 0) || (this.ChangePinNewTest.Length > 0))
            {
                this.IsOkToCleanPin = true;
            }
            else
            {
                this.IsOkToCleanPin = false;
            }
        }

        #endregion
        #region Command

        protected override bool mCanExecute
        {

            get
            {
                return true;
            }

        }

        protected override void HandleCommandExecute(string message)
        {
            // Unknown command strings are ignored.
            switch (message)
            {
                case "ChangePinApply":
                    this.CommandChangePinApply();
                    break;
                case "ChangePinApplyAfterPUK":
                    this.CommandChangePinApplyAfterPUK();
                    break;
                case "ChangePinCancel":
                    this.CommandChangePinCancel();
                    break;
            }
        }

        /// <summary>
        /// Clearing each field through its property re-runs validation; IsOkToCleanPin is then set
        /// false explicitly.
        /// </summary>
        private void CommandChangePinCancel()
        {
            this.ChangePin = string.Empty;
            this.ChangePinNew = string.Empty;
            this.ChangePinNewTest = string.Empty;
            this.IsOkToCleanPin = false;
        }

        /// <summary>
        /// All three fields are cleared whether or not the change succeeded; the return value of
        /// ChangePinCode is not used.
        /// </summary>
        private void CommandChangePinApply()
        {            

            this.ChangePinCode(ChangePin, ChangePinNew, ChangePinNewTest);
            // ErrorText and ErrorHeader are copied before the fields are reset and written back
            // afterwards, so they end as ChangePinCode left them.
            string errorText = ErrorText;
            string errorHeader = ErrorHeader;
            this.ChangePin = string.Empty;
            this.ChangePinNew = string.Empty;
            this.ChangePinNewTest = string.Empty;
            ErrorText = errorText;
            ErrorHeader = errorHeader;
            this.IsOkToChangePin = false;
            this.IsOkToCleanPin = false;

            
        }

        /// <summary>
        /// Used after a PUK unlock. The old PIN entry is cleared only on success, so a failed
        /// attempt keeps it, such as the pre-filled value, for another try; the new PIN entries are
        /// always cleared.
        /// </summary>
        private void CommandChangePinApplyAfterPUK()
        {
            if (this.ChangePinCode(ChangePin, ChangePinNew, ChangePinNewTest))
            {
                this.ChangePin = string.Empty;
            }
            string errorText = ErrorText;
            string errorHeader = ErrorHeader;
            this.ChangePinNew = string.Empty;
            this.ChangePinNewTest = string.Empty;
            ErrorText = errorText;
            ErrorHeader = errorHeader;
            // Both flags are forced false, and stay so until the next entry revalidates.
            this.IsOkToChangePin = false;
            this.IsOkToCleanPin = false;
        }

        #endregion

    }
}
