/*
 * Keeps the SIM-related model state for the presentation layer: subscriber identity fields,
 * unlock-code entry, attempt counts and error text. It also reacts to modem lock, unlock and SAT
 * events. InitializeComponent initializes the change-PIN and enable-PIN sub-components, reads SIM
 * data only when the module state is above low-power mode, and then registers device callbacks.
 * Later, a module-state transition from locked to unlocked runs the same synchronization.
 * SyncronizeComponent pulls ICCID, phone number, service center and MNC from the device interface
 * and queues the IMSI read on the main thread, where a changed MCC/MNC prefix refreshes operator
 * customization and profiles. Unlock failures reported by the modem become ErrorText and, for
 * several error codes, a warning message box.
 */
namespace Calvalin.Mbm.ModelComponent
{
    using Calvalin.Mbm.Customization;
    using Calvalin.Mbm.Debug;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.Modem;
    using System;
    using System.Text;
    using System.Windows;

    /// <summary>
    /// Singleton reached through Instance; the private constructor keeps construction inside this
    /// class, and sub-components are looked up through ModelComponentFactory on each access instead
    /// of being stored in fields.
    /// </summary>
    internal class SimComponent : ModelComponentBase, ISimComponent
    {
        /// <summary>
        /// Starts true and is set back to true on every wrong PIN or lock code; the PUK error
        /// branch clears it after showing the PUK login explanation once, so a later report of 10
        /// PUK attempts shows no box.
        /// </summary>
        private bool firstPUKUnlockAttempt = true;
        private string m_errorText;
        /// <summary>
        /// Filled only through the PinAttemptsLeft setter, which OnFacilityLockEvent uses;
        /// GetErrorText reads it to append the attempt count.
        /// </summary>
        private int m_pinAttemptsLeft;
        /// <summary>
        /// Starts as an empty string rather than null, so validation in the PinCode setter and in
        /// CommandUnlockPinCode always has a string to iterate.
        /// </summary>
        private string mPinCode = "";
        private static SimComponent mInstance;
        private bool mIsPinCodeValid;
        /// <summary>
        /// Backs the IMSI property; UpdateImsi fills it through HandleImsiChange.
        /// </summary>
        private string m_subscriberNumber;
        private string m_subscriberVoiceNumber;
        private string m_subscriberSMSServiceCenter;
        private string m_subscriberICCID;
        private string m_subscriberMNC;

        public event SIMComponentChangedEventHandler SIMComponentChanged;

        private SimComponent()
        {
        }

        public IChangePinComponent ChangePin
        {
            // Resolved from the factory on every access; the result is not cached in this class.
            get { return ModelComponentFactory.GetInstance<IChangePinComponent>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IConnectionStatistics Statistics
        {
            get { return ModelComponentFactory.GetInstance<IConnectionStatistics>(); }
        }

        private IProfileComponent Profiles
        {
            get { return ModelComponentFactory.GetInstance<IProfileComponent>(); }
        }

        public IEnablePinComponent EnablePin
        {
            get { return ModelComponentFactory.GetInstance<IEnablePinComponent>(); }
        }

        /// <summary>
        /// Bound error text for the unlock UI; the modem event handlers below write it.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return m_errorText;
            }

            set
            {
                // Only a real change has an effect, so assigning the same text twice raises no
                // second notification.
                if (value != m_errorText)
                {
                    m_errorText = value;
                    // Clearing the SIM error also clears the error texts of the enable-PIN and
                    // change-PIN components, so one reset empties all three.
                    if (value.Equals(string.Empty))
                    {
                        EnablePin.ErrorText = string.Empty;
                        ChangePin.ErrorText = string.Empty;
                    }

                    FirePropertyChanged("ErrorText");
                }
            }
        }

        public bool FirstPUKUnlockAttempt
        {
            get
            {
                return firstPUKUnlockAttempt;
            }

            set
            {
                firstPUKUnlockAttempt = value;
            }
        }

        public int PinAttemptsLeft
        {
            get
            {
                return m_pinAttemptsLeft;
            }

            set
            {
                m_pinAttemptsLeft = value;
            }
        }

        public string PinCode
        {
            get
            {
                return mPinCode;
            }

            set
            {
                // The setter validates the new code before notifying, so IsPinCodeValid raises its
                // notification before PinCode does.
                mPinCode = value;
                ValidateUnlockPinCode();
                FirePropertyChanged("PinCode");
            }
        }

        public bool IsPinCodeValid
        {
            get
            {
                return mIsPinCodeValid;
            }

            set
            {
                mIsPinCodeValid = value;
                FirePropertyChanged("IsPinCodeValid");
            }
        }

        public string IMSI
        {
            get
            {
                return m_subscriberNumber;
            }

            set
            {
                if (value != m_subscriberNumber)
                {
                    m_subscriberNumber = value;
                    FirePropertyChanged("IMSI");
                }
            }
        }

        public string PhoneNumber
        {
            get
            {
                return m_subscriberVoiceNumber;
            }

            set
            {
                if (value != m_subscriberVoiceNumber)
                {
                    m_subscriberVoiceNumber = value;
                    FirePropertyChanged("PhoneNumber");
                    // A changed number also raises a notification for IsPhoneNumberAvailable, so
                    // bindings to that name re-read it.
                    FirePropertyChanged("IsPhoneNumberAvailable");
                }
            }
        }

        public string ServiceCenter
        {
            get
            {
                return m_subscriberSMSServiceCenter;
            }

            set
            {
                if (value != m_subscriberSMSServiceCenter)
                {
                    m_subscriberSMSServiceCenter = value;
                    FirePropertyChanged("ServiceCenter");
                }
            }
        }

        public string ICCID
        {
            get
            {
                return m_subscriberICCID;
            }

            set
            {
                if (value != m_subscriberICCID)
                {
                    m_subscriberICCID = value;
                    FirePropertyChanged("ICCID");
                }
            }
        }

        public string MNC
        {
            get
            {
                return m_subscriberMNC;
            }

            set
            {
                if (value != m_subscriberMNC)
                {
                    m_subscriberMNC = value;
                    FirePropertyChanged("MNC");
                }
            }
        }

        public static SimComponent Instance
        {
            get
            {
                // Created lazily on the first access to Instance.
                if (mInstance == null)
                {
                    mInstance = new SimComponent();
                }

                return mInstance;
            }
        }

        private Calvalin.Mbm.Customization.IWMCustomization Customization
        {
            // Modem customization and modem message texts are read through MbmPresentation on
            // every access, so a language switch is picked up the next time a message is built.
            get { return MbmPresentation.Customization.Modem; }
        }

        private WMMessage Message
        {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        /// <summary>
        /// Order matters: the sub-components are initialized first, SIM data is read only when the
        /// module state is above LowPowerMode, and callbacks are registered last, so a later
        /// lock-to-unlock transition repeats the synchronization.
        /// </summary>
        public override void InitializeComponent()
        {
            //Init EnablePin component
            ChangePin.InitializeComponent();
            EnablePin.InitializeComponent();

            //only sync when Modul is ready.
            if (Device.ModuleState > Calvalin.Mbm.Enums.ModuleState.LowPowerMode)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }

        #region Private methods

        /// <summary>
        /// Init Events
        /// </summary>
        private void InitEvents()
        {
            // Language changes only re-raise notifications for localized text names; no SIM data
            // is re-read.
            Message.LanguageChanged += OnLanguageChanged;
            // Module state updates drive the resync after a SIM unlock (see
            // OnDeviceModuleStateUpdated).
            Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;

            //Register for Callbacks from Device.Interface
            // - The EVENT_LOCK_RESULT (7) event 
            // - The EVENT_LOCK_STATUS (4), and 
            // - The Sat event set
            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVENT_LOCK_RESULT, OnFacilityLockEvent);
            // Each event from here on is registered with a callback and then started with
            // StartNotify.
            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVENT_LOCK_STATUS, OnSIMLockStatusEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.EVENT_LOCK_STATUS);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVENT_SIM_UNLOCK, OnSIMUnlockEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.EVENT_SIM_UNLOCK);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVENT_SIM_UNLOCK_RETRY, OnSIMUnlockRetryEvent);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.EVENT_SIM_UNLOCK_RETRY);

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVENT_SAT_UPDATED_NOTIFICATION, OnSATUpdatedNotification);
            Device.Interface.StartNotify(Calvalin.MBM.EventType.EVENT_SAT_UPDATED_NOTIFICATION);
        }

        /// <summary>
        /// Returns at once while any SIM lock is active; the next call comes from
        /// OnDeviceModuleStateUpdated after the module reports the lock was lifted.
        /// </summary>
        internal void SyncronizeComponent()
        {
            if (Device.SimLockState != Calvalin.MBM.LockType.LOCK_NONE)
            {
                return;
            }
            
            // The same result variable is passed by ref to each device call and overwritten each
            // time.
            int result = 0;

            //Get the ICCID from modem, prepare it for easy display
            ICCID = Device.Interface.GetICCID(ref result);
            
            //Get the phone number
            PhoneNumber = Device.Interface.GetMSISDN(ref result);

            //Get the Service Center.
            ServiceCenter = Device.Interface.GetSMSConfig(ref result).serviceCenter;
            // UpdateMnc runs synchronously, but UpdateImsi only queues work on the main thread, so
            // IMSI and the customization that depends on it may change after this method has
            // returned.
            UpdateMnc();
            UpdateImsi();
        }
        #endregion
        #region IDisposable Members

        public override void Dispose()
        {
            // Only the two sub-components are disposed here, followed by a trace log entry.
            ChangePin.Dispose();
            EnablePin.Dispose();

            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Trace, "SimComponent Disposed");
        }
        #endregion


        #region Eventhandlers

        private void FireSIMComponentChanged()
        {
            // Copies the delegate into a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            SIMComponentChangedEventHandler simComponentChangedHandler = SIMComponentChanged;
            if (simComponentChangedHandler != null)
            {
                simComponentChangedHandler();
            }
        }

        /// <summary>
        /// The device state has changed
        /// </summary>
        private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            // Resynchronizes only on the transition Device.IsModuleStateFromLockedToUnlocked
            // reports, not on every state change.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))//was not sim lock state up until now
            {
                SyncronizeComponent();
            }
        }

        private void OnLanguageChanged()
        {
            // Raises notifications for the localized text property names so bound views re-read
            // them in the new language.
            FirePropertyChanged("InfoText");
            FirePropertyChanged("SimLockedInfoText");
            FirePropertyChanged("SimInsertedText");
            FirePropertyChanged("SimUnlockText");
        }

        /// <summary>
        /// Callback from Device.Interface Event_Lock_Status
        /// </summary>
        /// <param name="e"> Event_Lock_status event arg</param>
        private void OnSIMLockStatusEvent(object sender, Calvalin.MBM.SIMLockStatusEventArgs e)
        {
            // Any lock status change clears the previous SIM error text, which through the
            // ErrorText setter also clears the enable-PIN and change-PIN errors.
            ErrorText = string.Empty;
            // When the modem now needs a PUK, a model event asks the UI to close all open dialogs.
            if (e.Lock == Calvalin.MBM.LockType.SIM_PUK_REQUIRED)
            {
                FireModelEvent("CloseAllDialogWindows");
            }
        }

        /// <summary>
        /// Callback from Device.Interface Event_SIM_Unlock
        /// </summary>
        /// <param name="e"> EventSIM_Unlock event arg</param>
        internal void OnSIMUnlockEvent(object sender, Calvalin.MBM.SIMUnlockEventArgs e)
        {
            // Only a successful unlock clears the error; failures are reported through the retry
            // event handled in OnSIMUnlockRetryEvent.
            if (e.Success)
            {
                ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// Callback from Device.Interface Event_SIM_Unlock_Retry
        /// </summary>
        /// <param name="e"> Event_SIM_Unlock_Retry event arg</param>
        internal void OnSIMUnlockRetryEvent(object sender, Calvalin.MBM.SIMUnlockRetryEventArgs e)
        {
            // Converts the raw event code to the Errors enum so the switch below can choose the
            // message.
            Calvalin.MBM.Errors error = (Calvalin.MBM.Errors)e.ErrorCode;
            int attemptsLeft = 0;
            // The lock state is read once, before the switch, and selects the texts in the
            // wrong-code branch.
            Calvalin.MBM.LockType simLockState = this.Device.SimLockState;
            bool showmsgbox = false;
            string msgHeader = string.Empty, msgText = string.Empty;
            int errorattempt, pin1attemptsshifted;
            // Each case sets showmsgbox, the header and body for the optional message box, and
            // ErrorText for inline display; the message box itself is shown once after the switch.
            switch (error)
            {
                case Calvalin.MBM.Errors.NO_ERROR:
                    {
                        showmsgbox = false;
                        break;
                    }
                case Calvalin.MBM.Errors.SIMLOCKPINERR:
                    {
                        showmsgbox = true;
                        // A wrong PIN or lock code re-arms the one-time PUK explanation used in
                        // the SIM_PUKPINERR case.
                        FirstPUKUnlockAttempt = true;
                        // Any lock state not listed here leaves attemptsLeft at 0 and the texts
                        // empty, so the check below picks the module-blocked header and text.
                        switch (simLockState)
                        {
                            case Calvalin.MBM.LockType.SIM_PIN_REQUIRED:
                            {
                                attemptsLeft = e.Pin1Attempts;
                                msgHeader = Message.SimWrongPinCode;
                                msgText = Message.SimWrongPinCode + "\n";
                                break;
                            }
                            case Calvalin.MBM.LockType.NET_LOCK_REQUIRED:
                            {
                                attemptsLeft = e.Pin1Attempts;
                                msgHeader = Message.SimNetworkLock;
                                msgText = Message.SimWrongNetworkLockCode + "\n"; 
                                break;
                            }
                            case Calvalin.MBM.LockType.NET_SUB_LOCK_REQUIRED:
                            {
                                attemptsLeft = e.Pin1Attempts;
                                msgHeader = Message.SimWrongNetworkSubsetLockCode;
                                msgText = Message.SimWrongNetworkSubsetLockCode + "\n"; 
                                break;
                            }
                            case Calvalin.MBM.LockType.SVC_PROV_LOCK_REQUIRED:
                            {
                                attemptsLeft = e.Pin1Attempts;
                                msgHeader = Message.SimWrongServiceProviderLockCode;
                                msgText = Message.SimWrongServiceProviderLockCode + "\n"; 
                                break;
                            }
                            case Calvalin.MBM.LockType.CP_LOCK_REQUIRED:
                            {
                                attemptsLeft = e.Pin1Attempts;
                                msgHeader = Message.SimWrongCorporateLockCode;
                                msgText = Message.SimWrongCorporateLockCode + "\n"; 
                                break;
                            }
                        }

                        // Body text by count: 0 gives the blocked text, 1 the singular suffix, 2
                        // to 5 the plural suffix (3 gives the wrong-PIN text, a newline, "3" and
                        // SimVerifyAttemptsLeft), and 6 to 255 the network-lock timer text.
                        if (attemptsLeft == 0)
                        {
                            msgHeader = Message.SimModuleBlocked;
                            msgText = Message.SimModuleBlockedError;
                        }
                        else if (attemptsLeft == 1)
                        {
                            msgText = msgText + attemptsLeft + Message.SimVerifyAttemptLeft;
                        }
                        else if (attemptsLeft > 1 && attemptsLeft < 6)
                        {
                            msgText = msgText + attemptsLeft + Message.SimVerifyAttemptsLeft;
                        }
                        else if (attemptsLeft > 5 && attemptsLeft <= 255)
                        {
                            msgText = Message.SimNetworkLockTimer;
                            msgHeader = Message.SimNetworkLock;
                        }
                        // The count is taken modulo 255 for ErrorText: 255 gives 0 and an empty
                        // text, 256 gives 1 and the singular suffix, 3 stays 3 with the plural
                        // suffix, and 51 to 254 give an empty text.
                        errorattempt = attemptsLeft % 255;
                        if (errorattempt == 0)
                        {
                            ErrorText = string.Empty;
                        }
                        else if (errorattempt == 1)
                        {
                            ErrorText = errorattempt + Message.SimVerifyAttemptLeft;
                        }
                        else if (errorattempt > 1 && errorattempt < 51)
                        {
                            ErrorText = errorattempt + Message.SimVerifyAttemptsLeft;
                        }
                        else if (errorattempt > 50 && errorattempt < 255)
                        {
                            ErrorText = string.Empty;
                        }
                        else
                        {
                            ErrorText = string.Empty;
                        }
                        break;
                    }
                case Calvalin.MBM.Errors.SIM_PUKPINERR:
                    {
                        showmsgbox = true;
                        // PUK errors use the PUK1 attempt count instead of the PIN1 count.
                        attemptsLeft = e.PUK1Attempts;
                        // Count 1 gives the wrong-PUK message; a count of 10 with the
                        // first-attempt flag set shows the PUK login explanation once and clears
                        // the flag; a later 10 shows no box and keeps ErrorText; any other count,
                        // for example 7, gives the wrong-PUK text and "7" with
                        // SimVerifyAttemptsLeft.
                        if (attemptsLeft == 1)
                        {
                            msgHeader = Message.SimWrongPukCode;
                            msgText = Message.SimWrongPukCode + "\n" + attemptsLeft + Message.SimVerifyAttemptsLeft;
                            ErrorText = attemptsLeft + Message.SimVerifyAttemptLeft;
                        }
                        else if (attemptsLeft == 10 && FirstPUKUnlockAttempt)
                        {
                            FirstPUKUnlockAttempt = false;
                            msgHeader = Message.SimWrongPinCode;
                            msgText = Message.SimPukLoginInfoText + "\n" + Message.SimPukLoginText;
                            ErrorText = attemptsLeft + Message.SimVerifyAttemptsLeft;
                        }
                        else if (attemptsLeft == 10)
                        {
                            showmsgbox = false;
                        }
                        else
                        {
                            msgHeader = Message.SimWrongPukCode;
                            msgText = Message.SimWrongPukCode + "\n" + attemptsLeft + Message.SimVerifyAttemptsLeft;
                            ErrorText = attemptsLeft + Message.SimVerifyAttemptsLeft;
                        }
                        break;
                    }
                case Calvalin.MBM.Errors.SIM_INVALIDSTATEERR:
                    {
                        // This case and the next show no message box and only set ErrorText.
                        showmsgbox = false;
                        ErrorText = Message.SimPukAdminRequired;
                        break;
                    }
                case Calvalin.MBM.Errors.SIM_ADMINBLOCKED:
                    {
                        showmsgbox = false;
                        ErrorText = Message.SimPukAdminDenied;
                        break;
                    }
                case Calvalin.MBM.Errors.SIM_LOCK_OPERATION_FAILED:
                    {
                        showmsgbox = true;
                        attemptsLeft = e.Pin1Attempts;
                        // Counts 51 to 255 show the timer text with an empty ErrorText; 2 to 50
                        // add the plural count to ErrorText; 1 adds the singular count; 0 shows
                        // the module-blocked texts.
                        if (attemptsLeft <= 255 && attemptsLeft > 50)
                        {
                            msgHeader = Message.SimNetworkLock;
                            msgText = Message.SimNetworkLockTimer;
                            ErrorText = string.Empty;
                        }
                        else if (attemptsLeft < 51 && attemptsLeft > 1)
                        {
                            msgHeader = Message.SimNetworkLock;
                            msgText = Message.SimNetworkLockTimer;
                            ErrorText = e.Pin1Attempts + Message.SimVerifyAttemptsLeft;
                        }
                        else if (attemptsLeft == 1)
                        {
                            msgHeader = Message.SimNetworkLock;
                            msgText = Message.SimNetworkLockTimer;
                            ErrorText = e.Pin1Attempts + Message.SimVerifyAttemptLeft;
                        }
                        else if (attemptsLeft == 0)
                        {
                            msgHeader = Message.SimModuleBlocked;
                            msgText = Message.SimModuleBlockedError;
                            ErrorText = string.Empty;
                        }
                        break;
                    }
                case Calvalin.MBM.Errors.SIM_NETWORK_LOCKED:
                    {
                        attemptsLeft = e.Pin1Attempts;

                        // Change texts for Wrong SIM/Network Lock code to more specific lock texts.
                        if (attemptsLeft >= 2)
                        {
                            msgHeader = Message.SimNetworkLock;
                            msgText = Message.SimNetworkUnlockError + "\n" + attemptsLeft + Message.SimVerifyAttemptsLeft;
                        }
                        else if (attemptsLeft == 1)
                        {
                            msgHeader = Message.SimNetworkLock;
                            msgText = Message.SimNetworkUnlockError + "\n" + attemptsLeft + Message.SimVerifyAttemptLeft;
                        }
                        else
                        {
                            msgHeader = Message.SimModuleBlocked;
                            msgText = Message.SimModuleBlockedError;
                        }
                        ErrorText = string.Empty;
                        showmsgbox = true;
                        break;
                    }
                default:
                    {
                        // show some error message in popup box.
                        pin1attemptsshifted = 0;
                        msgHeader = Message.SimInfoTextOther;
                        msgText = Message.SimInfoTextOther;
                        // ErrorText comes from the device interface's message for the raw error
                        // code, while the box shows the generic SimInfoTextOther text.
                        ErrorText = this.Device.Interface.GetErrorMessage(e.ErrorCode, ref pin1attemptsshifted);
                        showmsgbox = true;
                        break;
                    }
            }

            // Shown once for the whole event with an OK button and a warning icon.
            if (showmsgbox == true)
            {
                MbmPresentation.UserMessage.Show(msgText, 
                                                 msgHeader,
                                                 Calvalin.Mbm.MbmMessageBoxButton.OK, 
                                                 Calvalin.Mbm.MbmMessageBoxImage.Warning); 
            }
        }

        /// <summary>
        /// Callback from Device.Interface Event_Lock_Result
        /// </summary>
        /// <param name="e"> Event_Lock_Result event arg</param>
        internal void OnFacilityLockEvent(object sender, Calvalin.MBM.FacilityLockEventArgs e)
        {
            // Stored only for GetErrorText, which appends it to the message for a failed PIN
            // operation.
            PinAttemptsLeft = e.PinAttemptsLeft;
        }

        internal void OnSATUpdatedNotification(object sender, Calvalin.MBM.SATUpdatedNotificationEventArgs e)
        {               
            // A SAT update runs the same queued IMSI read as synchronization, which can switch
            // operator customization and profiles when the MCC/MNC prefix differs.
            UpdateImsi();
        }
        #endregion

        /// <summary>
        /// Codes 1207 and 1010 map to the wrong-PIN text, 1209 to the current-PIN-wrong text, and
        /// others except 1208 to the device's message. With PinAttemptsLeft above 0 the count is
        /// appended; for example, 1207 with 2 left gives the wrong-PIN text, a newline, "2" and
        /// SimVerifyAttemptsLeft. Code 1208, or any code with no attempts left, returns the
        /// wrong-PIN text followed by the PUK login info.
        /// </summary>
        public string GetErrorText(int err)
        {
            string str = string.Empty;

            if (err != 1208)
            {
                if (err == 1207)
                {
                    str = Message.SimWrongPinCode;
                }
                else if (err == 1010)
                {
                    str = Message.SimWrongPinCode;
                }
                else if (err == 1209)
                {
                    str = Message.MessageBoxCurrentPinWrongText;
                }
                else
                {
                    str = Device.Interface.GetErrorMessage(err, ref err);
                }

                if (PinAttemptsLeft > 0)
                {
                    // The singular suffix is used for exactly one attempt and the plural for all
                    // higher counts.
                    if (PinAttemptsLeft == 1)
                    {
                        return str + "\n" + PinAttemptsLeft + Message.SimVerifyAttemptLeft;  
                    }

                    return str + "\n" + PinAttemptsLeft + Message.SimVerifyAttemptsLeft;
                }
            }

            return Message.SimWrongPinCode + "\n" + Message.SimPukLoginInfoText;
        }

        /// <summary>
        /// Validates that the unlock code looks valid based on selected 
        /// sim lock type.
        /// </summary>
        /// <param name="p">The fed code.</param>
        public bool ValidateUnlockCode(string p)
        {
            // Validates against the lock state the device reports right now.
            return ValidateUnlockCode(p, Device.SimLockState);
        }

        /// <summary>
        /// Validates that the unlock code looks valid based on given 
        /// sim lock type.
        /// </summary>
        /// <param name="p">The fed code.</param>
        /// <param name="lockType">The sim lock type.</param>
        public bool ValidateUnlockCode(string p, Calvalin.MBM.LockType lockType)
        {
            // PIN-style codes need 4 to 8 digits, PUK-style codes exactly 8, and network, subset,
            // provider, corporate and terminated locks 8 to 16. For example, "12345" passes
            // SIM_PIN_REQUIRED but fails SIM_PUK_REQUIRED. An empty string passes IsDigits but
            // fails every length check listed here.
            switch (lockType)
            {
                case  Calvalin.MBM.LockType.SIM_PIN_REQUIRED:
                    return IsDigits(p) && p.Length >= 4 && p.Length <= 8;

                case  Calvalin.MBM.LockType.SIM_PUK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 8;

                case  Calvalin.MBM.LockType.PH_LOCK_REQUIRED:
                    return IsDigits(p) && p.Length >= 4 && p.Length <= 8;

                case  Calvalin.MBM.LockType.PH_PUK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 8;

                case  Calvalin.MBM.LockType.HIDDEN_KEY_REQUIRED:
                    return IsDigits(p) && p.Length >= 4 && p.Length <= 8;

                case  Calvalin.MBM.LockType.NET_LOCK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 16;

                case  Calvalin.MBM.LockType.NET_SUB_LOCK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 16;

                case  Calvalin.MBM.LockType.SVC_PROV_LOCK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 16;

                case  Calvalin.MBM.LockType.CP_LOCK_REQUIRED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 16;

                case  Calvalin.MBM.LockType.SIM_TERMINATED:
                    return IsDigits(p) && p.Length >= 8 && p.Length <= 16;
            }

            // Don't know what to do, just return true
            return true;
        }

        /// <summary>
        /// Updates the Mobile Network Code for the current IMSI if set.
        /// </summary>
        private void UpdateMnc()
        {
            int result = 0;
            // The MNC arrives as a number, so leading zeros are lost by ToString and restored by
            // the padding loop below.
            StringBuilder mnc = new StringBuilder(Device.Interface.GetMNC(ref result).ToString());
            
            //Get the mnc length.
            int mncLength = Device.Interface.GetMNCLength(ref result);

            //Only acceptable mnc lenghts are 2 or 3. Other values are set to 2.
            if (result != 0 || (mncLength != 2 && mncLength != 3))
            {
                // The result variable is reused, so this check only reflects the GetMNCLength
                // call; an error or any length other than 2 or 3 falls back to 2.
                mncLength = 2; // Default length. 
            }

            //Pad the MNC with leading zeros to the expected length.
            while (mnc.Length < mncLength)
            {
                // For example, a numeric MNC of 1 becomes "01" with length 2 and "001" with length
                // 3; longer values are left as they are.
                mnc.Insert(0, "0");
            }

            MNC = mnc.ToString();
        }

        private void UpdateImsi()
        {
            // The IMSI handling runs through the framework's main-thread helper, so the profile
            // and customization changes it makes happen on that thread.
            MbmFramework.Thread.ExecuteOnMainThread(HandleImsiChange);
        }

        private void HandleImsiChange()
        {
            int result = 0;
            try
            {
                // The prefix length is 3 MCC digits plus the MNC length, so valid values are 5 or
                // 6 and anything else falls back to 5.
                int mncLength = 3 + Device.Interface.GetMNCLength(ref result);

                //Only acceptable mnc lenghts are 5 or 6. Other values are set to 5.
                if (result != 0 || (mncLength != 5 && mncLength != 6))
                {
                    mncLength = 5; // Default length. 
                }

                //Get IMSI
                IMSI = Device.Interface.GetIMSI(ref result);

                //turn off datarates for special SIM card
                if (IMSI.StartsWith("50501"))
                {
                    MbmFramework.Debug.Log(Severity.Trace, "IMSI: {0}. ShowDataRates: Hidden", IMSI);
                    Statistics.ShowDataRates = Visibility.Hidden;
                }
                
                // Continues only when the IMSI is non-empty and GetIMSI reported success in
                // result.
                if (IMSI != null && !IMSI.Equals(string.Empty) && result == 0)
                {
                    //part of IMSI
                    string imsiMNC = IMSI.Substring(0, mncLength);

                    // The profile framework may rewrite the prefix through the ref argument, using
                    // the ICCID read during synchronization.
                    Calvalin.Mbm.MbmFramework.Profile.AutomaticProfileSpecialCase(ref imsiMNC, ICCID);

                    //Check if imsi has changed
                    string lastMccAndMnc = Calvalin.Mbm.MbmFramework.Data.ModemData.GetLastMccAndMnc();
                    bool haveImsiChanged;
                    // An empty stored value counts as a change; otherwise the shorter string must
                    // be a prefix of the longer one, so "12345" against a stored "123456" counts
                    // as unchanged.
                    if (lastMccAndMnc.Equals(""))
                    {
                        haveImsiChanged = true;
                    }
                    else if (imsiMNC.Length >= lastMccAndMnc.Length)
                    {
                        haveImsiChanged = !imsiMNC.StartsWith(Calvalin.Mbm.MbmFramework.Data.ModemData.GetLastMccAndMnc());
                    }
                    else
                    {
                        haveImsiChanged = !lastMccAndMnc.StartsWith(imsiMNC);
                    }

                    // On a change, customization is updated and the new prefix stored before
                    // SIMComponentChanged fires. Profiles are then refreshed, and a non-zero
                    // current profile is reset to profile 0 with the manual-choice flag cleared.
                    // Without a change, only the custom profiles are refreshed.
                    if (haveImsiChanged)
                    {
                        //Update Customization
                        Customization.UpdateOperatorCustomization(imsiMNC, Customization);
                        Calvalin.Mbm.MbmFramework.Data.ModemData.SetLastMccAndMnc(imsiMNC);
                        MbmPresentation.Customization.Messaging.UpdateMessagingCustomization();

                        //Fire event
                        FireSIMComponentChanged();

                        Profiles.UpdateCustomProfilesFromConnectionProfiles(imsiMNC);
                        if (Profiles.CurrentProfile.ID != 0)
                        {
                            Profiles.ChoseProfileManual = false;
                            Profiles.SetProfile(0);
                        }
                    }
                    else
                    {
                        Profiles.UpdateCustomProfilesFromConnectionProfiles(imsiMNC);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and not rethrown, so a failed read leaves the values set
                // before the failure in place.
                MbmFramework.Debug.LogException(exception, "Exception when updating IMSI: {0}", IMSI);
            }
        }

        /// <summary>
        /// Returns true for an empty string; char.IsDigit also accepts Unicode decimal digits
        /// outside ASCII 0 to 9.
        /// </summary>
        private bool IsDigits(string p)
        {
            foreach (char c in p)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        private bool UnlockSim(string code)
        {
            // Maps the device lock state to the unlock type SIMVerify expects; states not listed
            // keep CODE_PIN.
            Calvalin.MBM.SimUnlockType lockType = Calvalin.MBM.SimUnlockType.CODE_PIN;

            switch (this.Device.SimLockState)
            {
                case Calvalin.MBM.LockType.SIM_PIN_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_PIN; break;
                case Calvalin.MBM.LockType.SIM_PUK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_PUK; break;
                case Calvalin.MBM.LockType.PH_LOCK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_PIN; break;
                case Calvalin.MBM.LockType.PH_PUK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_PUK; break;
                case Calvalin.MBM.LockType.HIDDEN_KEY_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_HP; break;
                case Calvalin.MBM.LockType.NET_LOCK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_NETWORK_LOCK; break;
                case Calvalin.MBM.LockType.NET_SUB_LOCK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_NETWORK_SUBSET_LOCK; break;
                case Calvalin.MBM.LockType.SVC_PROV_LOCK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_SERVICEPROVIDER_LOCK; break;
                case Calvalin.MBM.LockType.CP_LOCK_REQUIRED: lockType = Calvalin.MBM.SimUnlockType.CODE_CORPORATE_LOCK; break;
                case Calvalin.MBM.LockType.SIM_TERMINATED: lockType = Calvalin.MBM.SimUnlockType.CODE_TERMINAL_SIM_LOCK; break;
            }

            int res;

            // For PUK unlocks the entered code is the third argument with a fixed string in the
            // second; for all other types the code is the second argument and the third is empty.
            if (lockType == Calvalin.MBM.SimUnlockType.CODE_PUK)
            {
                res = this.Device.Interface.SIMVerify(lockType, "1234", code);
            }
            else
            {
                res = this.Device.Interface.SIMVerify(lockType, code, "");
            }

            // Only a return value of 0 from SIMVerify counts as success.
            if (res != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate pin code entered.
        /// </summary>
        private void ValidateUnlockPinCode()
        {
            // Always assigns IsPinCodeValid, so its notification fires even when validity does not
            // change.
            if (ValidateUnlockCode(PinCode))
            {
                IsPinCodeValid = true;
            }
            else
            {
                IsPinCodeValid = false;
            }
        }

        protected override bool mCanExecute
        {
            get
            {
                // Commands on this component are always executable.
                return true;
            }
        }

        /// <summary>
        /// If unlocking a sim, the PinCode field will contain the user input.
        /// </summary>
        /// <param name="message">Should always be "UnlockPinCode".</param>
        protected override void HandleCommandExecute(string message)
        {
            // Any command name other than "UnlockPinCode" is ignored.
            switch (message)
            {
                case "UnlockPinCode":
                    CommandUnlockPinCode();
                    break;
            }

        }

        /// <summary>
        /// The unlock outcome reaches the UI through the modem's unlock and retry events, not
        /// through this method.
        /// </summary>
        private void CommandUnlockPinCode()
        {
            // Unlock the sim.
            UnlockSim(PinCode);

            // Clearing PinCode re-runs validation, and an empty string still counts as valid for
            // lock states not listed in ValidateUnlockCode, so the next line forces IsPinCodeValid
            // to false.
            PinCode = string.Empty;
            IsPinCodeValid = false;
        }
    }
}
