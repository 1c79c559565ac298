/*
 * Drives SIM PIN handling through the model. Each test first restarts the module with the PIN
 * request on, using WirelessManagerFixture.RestartWithPinRequest, and ends in RestoreSim, which
 * brings back PIN 1234 with the request off and the module ready. The first test unlocks with the
 * right PIN, changes it and turns the PIN request off. The second enters three wrong PINs,
 * checking the attempt count in each message until the SIM needs the PUK, then unlocks with the
 * PUK and sets a new PIN.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class SimTests
    {
        public SimTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void PinEntryChangeAndPinRequestOff()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            WirelessManagerFixture.RestartWithPinRequest();
            try
            {
                model.SIM.PinCode = "1234";
                // The same PinCode and UnlockPinCode pair serves both PIN and PUK entry. Which
                // lengths are valid depends on the lock state: see the four-digit code rejected in
                // the PUK state below.
                Assert.True(model.SIM.IsPinCodeValid);
                model.SIM.Execute("UnlockPinCode");
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);

                model.SIM.ChangePin.ChangePin = "1234";
                model.SIM.ChangePin.ChangePinNew = "4321";
                model.SIM.ChangePin.ChangePinNewTest = "4321";
                model.SIM.ChangePin.Execute("ChangePinApply");
                // modem.Pin reads the PIN now stored on the modem, so this confirms ChangePinApply
                // reached it.
                Assert.Equal("4321", modem.Pin);

                // GuiSimLockEnabled set to false asks for the PIN request to be turned off. The
                // current PIN, now 4321, confirms the change.
                model.SIM.EnablePin.GuiSimLockEnabled = false;
                model.SIM.EnablePin.EnableDisablePinCode = "4321";
                model.SIM.EnablePin.Execute("EnableDisablePinCode");
                int attempts;
                Assert.Equal(SimlockFacilityState.LockNotActive, modem.GetSIMLock(SimUnlockType.Pin, out attempts));
                // The model learns of the change later than the modem, so the test waits until it
                // shows the lock off with no pending change.
                Assert.True(TestEnvironment.WaitFor(() => !model.SIM.EnablePin.SimLockEnabled && !model.SIM.EnablePin.SimLockHasChanged));
            }
            finally
            {
                WirelessManagerFixture.RestoreSim();
            }
        }

        [Fact]
        public void WrongPinsCountDownToPukThenPukAndNewPin()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            WirelessManagerFixture.RestartWithPinRequest();
            try
            {
                model.SIM.PinCode = "0000";
                model.SIM.Execute("UnlockPinCode");
                // The message is the wrong-PIN text, a newline, the attempts left and then the
                // plural text. After the first wrong PIN this gives "\n2"; after the second it
                // gives "\n1" with the singular SimVerifyAttemptLeft.
                Assert.Equal(model.Message.SimWrongPinCode + "\n2" + model.Message.SimVerifyAttemptsLeft, TestEnvironment.UserMessage.LastMessage);
                model.SIM.PinCode = "0000";
                model.SIM.Execute("UnlockPinCode");
                Assert.Equal(model.Message.SimWrongPinCode + "\n1" + model.Message.SimVerifyAttemptLeft, TestEnvironment.UserMessage.LastMessage);
                model.SIM.PinCode = "0000";
                model.SIM.Execute("UnlockPinCode");
                // No message is asserted for the third wrong PIN. The test only waits for the SIM
                // to need the PUK, and the module must then wait for it.
                Assert.True(TestEnvironment.WaitFor(() => model.Device.SimLockState == LockType.Puk));
                Assert.Equal(ModuleState.WAITING_FOR_SIM_PUK, model.Device.ModuleState);

                model.SIM.PinCode = "1234";
                Assert.False(model.SIM.IsPinCodeValid);
                model.SIM.PinCode = "12345678";
                model.SIM.Execute("UnlockPinCode");
                // An accepted PUK moves the module to CHANGE_SIM_PIN. There,
                // ChangePinApplyAfterPUK sets the new PIN without the old one, which is why
                // ChangePin is left unset.
                WirelessManagerFixture.WaitForModuleState(ModuleState.CHANGE_SIM_PIN);

                model.SIM.ChangePin.ChangePinNew = "2468";
                model.SIM.ChangePin.ChangePinNewTest = "2468";
                model.SIM.ChangePin.Execute("ChangePinApplyAfterPUK");
                Assert.Equal("2468", modem.Pin);
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }
            finally
            {
                WirelessManagerFixture.RestoreSim();
            }
        }
    }
}
