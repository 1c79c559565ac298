/*
 * Checks that the fixture model's module state follows the modem's device and SIM being removed
 * and inserted, ending with the device restarted so later tests find it ready.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class ModuleStateTests
    {
        public ModuleStateTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void ModuleStateFollowsDeviceAndSim()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;

            modem.RemoveDevice();
            WirelessManagerFixture.WaitForModuleState(ModuleState.NOT_ATTACHED);
            modem.InsertDevice();
            WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            Assert.Equal("F5521gw", model.Device.Model);

            modem.RemoveSim();
            WirelessManagerFixture.WaitForModuleState(ModuleState.SIM_REMOVED);
            // Reinserting the SIM alone stops at SIM_INSERTED; removing and reinserting the device
            // brings the module back to READY_TO_COMMUNICATE.
            modem.InsertSim();
            WirelessManagerFixture.WaitForModuleState(ModuleState.SIM_INSERTED);
            modem.RemoveDevice();
            modem.InsertDevice();
            WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
        }
    }
}
