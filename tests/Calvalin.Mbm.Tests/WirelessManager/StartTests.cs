/*
 * Covers starting the program. The first single-instance check allows the start, and a second call
 * refuses it and raises ShowGUI so the first instance's window is shown. Unblocker.Unblock is then
 * run with a PUK and a new PIN on a SIM blocked by three wrong PINs; the module is restored in
 * finally.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.MbmApplication;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class StartTests
    {
        public StartTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void SecondStartShowsTheFirstInstancesWindow()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            string shown = null;
            ModelEventHandler handler = (sender, e) => { if (e.Message == "ShowGUI") shown = e.Message; };
            model.ModelEvent += handler;
            try
            {
                // The first call registers this instance and returns true; the second sees it
                // running and returns false. ShowGUI can arrive after the call, hence the wait.
                Assert.True(model.CheckIfTheApplicationShouldStart());
                Assert.False(model.CheckIfTheApplicationShouldStart());
                Assert.True(TestEnvironment.WaitFor(() => shown != null));
            }
            finally
            {
                model.ModelEvent -= handler;
            }
        }

        [Fact]
        public void UnblockVerifiesThePukAndSetsTheNewPin()
        {
            WirelessManagerFixture.RestartWithPinRequest();
            try
            {
                ModemStandIn modem = WirelessManagerFixture.Modem;
                for (int i = 0; i < 3; i++)
                {
                    // Three wrong PIN verifications block the SIM, so it needs the PUK, as in
                    // SimTests.
                    modem.SIMVerify(SimUnlockType.Pin, "0000", "");
                }

                // A return of 0 is taken as success: the PUK is verified and the new PIN set.
                Assert.Equal(0, Unblocker.Unblock("12345678", "4321"));
                modem.Open(); // the unblocking process closed its connection to the (here shared) modem
                Assert.Equal("4321", modem.Pin);
            }
            finally
            {
                WirelessManagerFixture.RestoreSim();
            }
        }
    }
}
