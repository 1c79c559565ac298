using System;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.MBM;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    /// <summary>
    /// The Wireless Manager's model, started once for the test run as the program starts it (InitializeBackground
    /// on the main thread), on the modem stand-in in its first state (SIM ready, registered at home, idle).
    /// </summary>
    internal static class WirelessManagerFixture
    {
        /// <summary>
        /// The lock keeps test classes that run in parallel from creating two models.
        /// </summary>
        private static readonly object mLock = new object();
        private static IWirelessManagerModel mModel;

        public static IWirelessManagerModel Model
        {
            get
            {
                lock (mLock)
                {
                    if (mModel == null)
                    {
                        // WMCore's folder (its history.dat); the customizations without their loader (it needs WPF),
                        // with the Wireless Manager's optional features on
                        TestEnvironment.Registry.WMCorePath = TestEnvironment.DataPath;
                        // These are set before the model is built, so it starts with them.
                        MbmPresentation.Customization.Modem = new PlainWmCustomization();
                        MbmPresentation.Customization.Messaging = new PlainSmsCustomization();
                        IWirelessManagerModel model = ModelFactory.GetInstance<IWirelessManagerModel>();
                        // InitializeBackground is run on the main thread, as the program starts
                        // it.
                        MbmFramework.Thread.ExecuteOnMainThread(model.InitializeBackground);
                        mModel = model;
                    }
                }
                // This runs outside the lock on every get, so each test starts with the module
                // ready or gets a TimeoutException.
                WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
                return mModel;
            }
        }

        public static ModemStandIn Modem
        {
            // This is the same modem object the model talks to, so state set here is what the
            // model sees.
            get { return Calvalin.MBM.Device.StandIn; }
        }

        public static void WaitForModuleState(ModuleState state)
        {
            // The wait gives up after 10000 ms, that is 10 s.
            if (!TestEnvironment.WaitFor(() => mModel.Device.ModuleState == state, 10000))
            {
                throw new TimeoutException("Module state " + mModel.Device.ModuleState + ", expected " + state);
            }
        }

        /// <summary>
        /// Turns the PIN request on and restarts the module: it then asks for the PIN (1234).
        /// </summary>
        public static void RestartWithPinRequest()
        {
            IWirelessManagerModel model = Model;
            // 0 means the modem accepted the lock. The assert stops the test before a restart that
            // would not ask for the PIN.
            Xunit.Assert.Equal(0, Modem.SetSIMLock(SimUnlockType.Pin, true, "1234"));
            TestEnvironment.WaitFor(() => model.SIM.EnablePin.SimLockEnabled);
            // Removing and inserting the device restarts the module, so it goes through SIM
            // checking again.
            Modem.RemoveDevice();
            Modem.InsertDevice();
            WaitForModuleState(ModuleState.WAITING_FOR_SIM_PUK);
        }

        /// <summary>
        /// Brings the SIM back to PIN 1234, PIN request off, and the module to ready.
        /// </summary>
        public static void RestoreSim()
        {
            int error = 0;
            // The order matters, because each step needs the SIM in the state the previous one
            // left. The PUK unblock comes first, then PIN entry, then the PIN change, then the
            // lock off.
            if (Modem.GetSIMLockState(ref error) == LockType.Puk)
            {
                Modem.SIMVerify(SimUnlockType.Puk, "1234", "12345678");
            }
            if (Modem.GetSIMLockState(ref error) == LockType.Pin)
            {
                Modem.SIMVerify(SimUnlockType.Pin, Modem.Pin, "");
            }
            if (Modem.Pin != "1234")
            {
                // The current PIN is needed as the old password to set 1234 again.
                Modem.SetSIMPassword(Modem.Pin, "1234");
            }
            // The lock is turned off with 1234, which holds only after the change above.
            Modem.SetSIMLock(SimUnlockType.Pin, false, "1234");
            TestEnvironment.WaitFor(() => !mModel.SIM.EnablePin.SimLockEnabled);
            // The restart makes the module start again without the PIN request and reach ready.
            Modem.RemoveDevice();
            Modem.InsertDevice();
            WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
        }

        /// <summary>
        /// The Wireless Manager customization with the optional features on: SIM toolkit, HP CASL, activation
        /// reminder and notification, MAAA SIM activation.
        /// </summary>
        private class PlainWmCustomization : WMCustomization
        {
            public PlainWmCustomization()
            {
                WMShowSimToolkitSettings = true;
                WMIsHpCaslEnabled = true;
                ActivationReminderSupported = true;
                ActivationNotificationSupported = true;
                MaaaIXNOTIASimActivation = true;
            }
        }

        /// <summary>
        /// The SMS customization with the generic values the SMS logic reads (as the SMS tests have it).
        /// </summary>
        private class PlainSmsCustomization : SMSCustomization
        {
            public PlainSmsCustomization()
            {
                SmsDefaultConcatNumber = 1;
                SmsLongSmsSupportOperator = string.Empty;
            }
        }
    }
}
