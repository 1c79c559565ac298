// Stand-in for the modem's device API (Calvalin.MBM, the device's own library, not part of this source):
// the SIM: PIN and PUK with their attempt counters, the PIN request (the SIM lock), ICCID, IMSI and number.

namespace Calvalin.MBM
{
    public partial class ModemStandIn
    {
        #region Private Fields

        private bool mIsSimInserted;
        private string mPin;
        private string mPuk;
        private int mPinAttemptsLeft;
        private int mPukAttemptsLeft;
        private bool mIsPinEnabled;
        private bool mIsPinVerified;

        #endregion

        private void InitializeSim()
        {
            mIsSimInserted = mSettings.IsSimInserted;
            mPin = mSettings.Pin;
            mPuk = mSettings.Puk;
            mPinAttemptsLeft = mSettings.PinAttempts;
            mPukAttemptsLeft = mSettings.PukAttempts;
            mIsPinEnabled = mSettings.IsPinEnabled;
        }

        /// <summary>The lock state of the SIM: NoSim, Pin (PIN required), Puk (PUK required), Blocked or Ready.</summary>
        private LockType CurrentLock
        {
            get
            {
                if (!mIsSimInserted)
                {
                    return LockType.NoSim;
                }

                if (mPukAttemptsLeft == 0)
                {
                    return LockType.Blocked;
                }

                if (mPinAttemptsLeft == 0)
                {
                    return LockType.Puk;
                }

                if (mIsPinEnabled && !mIsPinVerified)
                {
                    return LockType.Pin;
                }

                return LockType.Ready;
            }
        }

        private bool IsSimReady
        {
            get { return mIsDeviceInserted && CurrentLock == LockType.Ready; }
        }

        private void NoteLockStatus(Pending pending)
        {
            pending.Add(EventType.SIMLockStatusEvent, new SIMLockStatusEventArgs { Lock = CurrentLock, ErrorCode = (int)Errors.NO_ERROR });
        }

        /// <summary>Notes the events of a SIM that has just become ready: unlock, lock status, profile and network.</summary>
        private void NoteSimReady(Pending pending, bool isUnlocked)
        {
            if (isUnlocked)
            {
                pending.Add(EventType.SIMUnlockEvent, new SIMUnlockEventArgs { Success = true });
            }

            NoteLockStatus(pending);
            NoteProfileStatus(pending, mCurrentProfileId == 0 ? ProfileStatus.AutoProfileSet : ProfileStatus.ManualProfileSet);
            UpdateRegistration(pending);
        }

        /// <summary>A wrong PIN: counts down; at 0 the SIM wants the PUK. Answers the result code.</summary>
        private int WrongPin(Pending pending)
        {
            mPinAttemptsLeft--;
            if (mPinAttemptsLeft == 0)
            {
                mIsPinVerified = false;
                NoteLockStatus(pending);
                UpdateRegistration(pending);
                return (int)Errors.SIM_PUK_REQUIRED;
            }

            return (int)Errors.INCORRECT_PASSWORD;
        }

        public LockType GetSIMLockState(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                return CurrentLock;
            }
        }

        /// <summary>
        /// Unlocks the SIM: with SimUnlockType.Pin the pin is checked against the PIN; with SimUnlockType.Puk
        /// the puk is checked against the PUK and pin becomes the new PIN. A wrong code counts down and raises
        /// the unlock-retry event; the last wrong PIN asks for the PUK, the last wrong PUK blocks the SIM.
        /// </summary>
        public int SIMVerify(SimUnlockType type, string pin, string puk)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = DeviceError();
                if (result == (int)Errors.NO_ERROR)
                {
                    result = Verify(pending, type, pin, puk);
                }
            }

            Raise(pending);
            return result;
        }

        private int Verify(Pending pending, SimUnlockType type, string pin, string puk)
        {
            LockType lockType = CurrentLock;
            if (lockType == LockType.NoSim)
            {
                return (int)Errors.SIM_NOT_INSERTED;
            }

            if (lockType == LockType.Blocked)
            {
                return (int)Errors.SIM_LOCKED;
            }

            if (type == SimUnlockType.Pin)
            {
                if (lockType == LockType.Ready)
                {
                    return (int)Errors.SIM_ALREADY_UNLOCKED;
                }

                if (lockType == LockType.Puk)
                {
                    return (int)Errors.SIM_PUK_REQUIRED;
                }

                if (pin == mPin)
                {
                    mPinAttemptsLeft = mSettings.PinAttempts;
                    mIsPinVerified = true;
                    NoteSimReady(pending, true);
                    return (int)Errors.NO_ERROR;
                }

                int result = WrongPin(pending);
                pending.AddFirst(EventType.SIMUnlockRetryEvent, new SIMUnlockRetryEventArgs
                {
                    Pin1Attempts = mPinAttemptsLeft,
                    PUK1Attempts = mPukAttemptsLeft,
                    ErrorCode = mPinAttemptsLeft == 0 ? (int)Errors.SIM_PUKPINERR : (int)Errors.SIMLOCKPINERR,
                });
                return result == (int)Errors.INCORRECT_PASSWORD ? (int)Errors.SIMLOCKPINERR : result;
            }

            if (type == SimUnlockType.Puk)
            {
                if (lockType != LockType.Puk)
                {
                    return (int)Errors.SIM_ALREADY_UNLOCKED;
                }

                if (puk == mPuk)
                {
                    mPin = pin;
                    mPinAttemptsLeft = mSettings.PinAttempts;
                    mPukAttemptsLeft = mSettings.PukAttempts;
                    mIsPinVerified = true;

                    // The PIN the PUK set is to be replaced: the SIM says so before it is ready.
                    pending.Add(EventType.SIMLockStatusEvent, new SIMLockStatusEventArgs { Lock = LockType.MBM_SIM_RETRY_FAILED_PUK, ErrorCode = (int)Errors.NO_ERROR });
                    NoteSimReady(pending, true);
                    return (int)Errors.NO_ERROR;
                }

                mPukAttemptsLeft--;
                pending.Add(EventType.SIMUnlockRetryEvent, new SIMUnlockRetryEventArgs
                {
                    Pin1Attempts = mPinAttemptsLeft,
                    PUK1Attempts = mPukAttemptsLeft,
                    ErrorCode = (int)Errors.SIM_PUKPINERR,
                });
                if (mPukAttemptsLeft == 0)
                {
                    NoteLockStatus(pending);
                    return (int)Errors.SIM_LOCKED;
                }

                return (int)Errors.INCORRECT_PASSWORD;
            }

            return (int)Errors.FUNCTION_NOT_SUPPORTED;
        }

        /// <summary>Changes the PIN; a wrong old PIN counts down and raises the facility-lock event.</summary>
        public int SetSIMPassword(string oldPin, string newPin)
        {
            Pending pending = new Pending();
            int result;
            lock (mSync)
            {
                result = SimError();
                if (result == (int)Errors.NO_ERROR)
                {
                    if (oldPin == mPin)
                    {
                        mPin = newPin;
                        mPinAttemptsLeft = mSettings.PinAttempts;
                        pending.Add(EventType.FacilityLockEvent, new FacilityLockEventArgs { ErrorCode = result, SIMLockEnabled = mIsPinEnabled, PinAttemptsLeft = mPinAttemptsLeft });
                    }
                    else
                    {
                        result = WrongPin(pending);
                        pending.AddFirst(EventType.FacilityLockEvent, new FacilityLockEventArgs { ErrorCode = result, SIMLockEnabled = mIsPinEnabled, PinAttemptsLeft = mPinAttemptsLeft });
                    }
                }
            }

            Raise(pending);
            return result;
        }

        /// <summary>
        /// Turns the PIN request on or off (SimUnlockType.Pin; the other facilities are not on this SIM).
        /// The pin is checked against the PIN; the facility-lock event tells the outcome and the attempts left.
        /// </summary>
        public int SetSIMLock(SimUnlockType type, bool enable, string pin)
        {
            Pending pending = new Pending();
            Pending outcome = new Pending();
            int result;
            lock (mSync)
            {
                result = SimError();
                if (result == (int)Errors.NO_ERROR)
                {
                    if (type != SimUnlockType.Pin)
                    {
                        result = (int)Errors.OPERATION_NOT_SUPPORTED;
                    }
                    else if (pin == mPin)
                    {
                        mIsPinEnabled = enable;
                        mIsPinVerified = true;
                        mPinAttemptsLeft = mSettings.PinAttempts;
                        outcome.Add(EventType.FacilityLockEvent, new FacilityLockEventArgs { ErrorCode = result, SIMLockEnabled = mIsPinEnabled, PinAttemptsLeft = mPinAttemptsLeft });
                    }
                    else
                    {
                        result = WrongPin(pending);
                        outcome.Add(EventType.FacilityLockEvent, new FacilityLockEventArgs { ErrorCode = result, SIMLockEnabled = mIsPinEnabled, PinAttemptsLeft = mPinAttemptsLeft });
                    }
                }
            }

            Raise(pending);

            // The outcome comes as the modem's answer to the lock command.
            RaiseLater(outcome);
            return result;
        }

        public SimlockFacilityState GetSIMLock(SimUnlockType type, out int attemptsLeft)
        {
            lock (mSync)
            {
                attemptsLeft = 0;
                if (type != SimUnlockType.Pin || !mIsDeviceInserted || !mIsSimInserted)
                {
                    return SimlockFacilityState.LockNotAvailable;
                }

                attemptsLeft = mPinAttemptsLeft;
                return mIsPinEnabled ? SimlockFacilityState.LockActive : SimlockFacilityState.LockNotActive;
            }
        }

        public string GetICCID(ref int error)
        {
            lock (mSync)
            {
                error = DeviceError();
                if (error == (int)Errors.NO_ERROR && !mIsSimInserted)
                {
                    error = (int)Errors.SIM_NOT_INSERTED;
                }

                return error == (int)Errors.NO_ERROR ? mSettings.ICCID : string.Empty;
            }
        }

        public string GetIMSI(ref int error)
        {
            return SimAnswer(ref error, mSettings.IMSI);
        }

        public string GetMSISDN(ref int error)
        {
            return SimAnswer(ref error, mSettings.MSISDN);
        }

        /// <summary>The mobile network code of the SIM: the digits after the MCC in the IMSI.</summary>
        public int GetMNC(ref int error)
        {
            string imsi = SimAnswer(ref error, mSettings.IMSI);
            return error == (int)Errors.NO_ERROR ? int.Parse(imsi.Substring(3, mSettings.MncLength)) : 0;
        }

        public int GetMNCLength(ref int error)
        {
            SimAnswer(ref error, mSettings.IMSI);
            return error == (int)Errors.NO_ERROR ? mSettings.MncLength : 0;
        }

        private string SimAnswer(ref int error, string value)
        {
            lock (mSync)
            {
                error = SimError();
                return error == (int)Errors.NO_ERROR ? value : string.Empty;
            }
        }

        /// <summary>The MCC and MNC of the SIM (its home network code), from the IMSI.</summary>
        private string HomeNetworkCode
        {
            get { return mSettings.IMSI.Substring(0, 3 + mSettings.MncLength); }
        }

        #region Stand-in only: the SIM comes and goes

        /// <summary>Stand-in only: the SIM is put in; raises the SIM-inserted and lock-status events.</summary>
        public void InsertSim()
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (mIsSimInserted)
                {
                    return;
                }

                mIsSimInserted = true;
                mIsPinVerified = false;
                pending.Add(EventType.SIMInsertedEvent, new SIMInsertedEventArgs { IsInserted = true, ErrorCode = (int)Errors.NO_ERROR });
                pending.Add(EventType.SATUpdatedNotification, new SATUpdatedNotificationEventArgs());
                if (IsSimReady)
                {
                    NoteSimReady(pending, false);
                }
                else
                {
                    NoteLockStatus(pending);
                }
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the SIM is taken out; the modem loses the network.</summary>
        public void RemoveSim()
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (!mIsSimInserted)
                {
                    return;
                }

                mIsSimInserted = false;
                mIsPinVerified = false;
                pending.Add(EventType.SIMInsertedEvent, new SIMInsertedEventArgs { IsInserted = false, ErrorCode = (int)Errors.NO_ERROR });
                NoteLockStatus(pending);
                UpdateRegistration(pending);
            }

            Raise(pending);
        }

        /// <summary>
        /// Stand-in only: the SIM toolkit sends a menu of items (as after a selection in its menu): the unsolicited
        /// lines *ESTKITEM: title,0,count and id,name, each as a generic-updater event UnsolicitedAtCommand.
        /// </summary>
        public void SendSimToolkitItems(string title, params string[] items)
        {
            Pending pending = new Pending();
            lock (mSync)
            {
                if (!IsSimReady)
                {
                    return;
                }

                pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.UnsolicitedAtCommand, Data = "*ESTKITEM: " + title + ",0," + items.Length });
                for (int i = 0; i < items.Length; i++)
                {
                    pending.Add(EventType.GenericUpdaterEvent, new GenericUpdaterEventArgs { Type = GenericUpdaterEventType.UnsolicitedAtCommand, Data = (i + 1) + "," + items[i] });
                }
            }

            Raise(pending);
        }

        /// <summary>Stand-in only: the PIN the SIM holds now (it changes with SetSIMPassword and a PUK unlock).</summary>
        public string Pin
        {
            get { lock (mSync) { return mPin; } }
        }

        #endregion
    }
}
