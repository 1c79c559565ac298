/*
 * Drives the model's network selection against the modem shared through WirelessManagerFixture.
 * SelectManually refreshes the network list, switches automatic selection off, picks a network by
 * its code and saves, then waits until the model reports that network with no list update running.
 * Both tests start from that manual choice and check the two ways back to automatic selection: the
 * user turning it on again, and the modem withdrawing permission for manual selection while a
 * connection is up. Each test ends by waiting for READY_TO_COMMUNICATE, so the next test starts
 * from a settled module.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class NetworkTests
    {
        public NetworkTests()
        {
            TestEnvironment.Use();
        }

        /// <summary>
        /// The modem is expected to report exactly three networks. IsAutomaticSelectedGui and
        /// SelectedNetwork only edit the GUI side, and SaveSelection applies them. After that,
        /// IsAutomaticSelected, the applied state, must read false.
        /// </summary>
        private static void SelectManually(IWirelessManagerModel model, string networkCode)
        {
            model.Network.Execute("UpdateNetworkList");
            Assert.Equal(3, model.Network.NetworkList.Count);
            model.Network.IsAutomaticSelectedGui = false;
            model.Network.SelectedNetwork = model.Network.NetworkList.Find(n => n.NetworkCode == networkCode);
            model.Network.Execute("SaveSelection");
            // The selection finishes on another thread, so the test waits for it. Both conditions
            // are needed, because the network code can already match while the list update is
            // still running.
            Assert.True(TestEnvironment.WaitFor(() => model.Network.CurrentPlmnNetworkCode == networkCode && !model.Network.IsUpdatingNetworkList));
            Assert.False(model.Network.IsAutomaticSelected);
        }

        [Fact]
        public void ChooseANetworkThenAutomaticAgain()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            int error = 0;

            SelectManually(model, "24008");
            Assert.True(model.Network.IsRoaming);

            model.Network.IsAutomaticSelectedGui = true;
            model.Network.Execute("SaveSelection");
            // A selection mode of 0 read from the modem is what this test takes as automatic, and
            // the model must then report 24001 again.
            Assert.True(TestEnvironment.WaitFor(() => modem.GetPLMNSelectionMode(ref error) == 0 && model.Network.CurrentPlmnNetworkCode == "24001"));
            // The selection's own thread (its events, then a 30 s pause) ends here; left running, its module-state update can
            // meet the next test's start on the main thread (DeviceComponent.setModuleState waits on both: a deadlock).
            Assert.True(TestEnvironment.WaitFor(() => !model.Network.IsUpdatingNetworkList, 40000));
            WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
        }

        [Fact]
        public void ManualSelectionNoLongerAllowedDisconnectsAndGoesAutomatic()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            int error = 0;
            SelectManually(model, "24008");
            // Any dialog that ToggleConnection shows is answered Yes, so the connection is made
            // without user input.
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            model.Connection.Execute("ToggleConnection");
            Assert.True(model.Connection.Connected);
            try
            {
                // Withdrawing manual selection is checked right away for the disconnect, the flag
                // and mode 0 on the modem, but the move back to 24001 is waited for.
                modem.SetManualSelectionAllowed(false);
                Assert.False(model.Network.IsManualPLMNSelectionAllowed);
                Assert.False(model.Connection.Connected);
                Assert.Equal(0, modem.GetPLMNSelectionMode(ref error));
                Assert.True(TestEnvironment.WaitFor(() => model.Network.IsAutomaticSelected && model.Network.CurrentPlmnNetworkCode == "24001"));
            }
            finally
            {
                // Manual selection is allowed again even if an assert failed, so later tests are
                // not left with it forbidden.
                modem.SetManualSelectionAllowed(true);
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }
        }
    }
}
