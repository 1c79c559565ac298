/*
 * Checks that the frequency band component writes a disabled band to the modem on Apply and puts
 * an unapplied change back on Cancel, using the first two bands the model lists.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class FrequencyBandTests
    {
        public FrequencyBandTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void ApplyDisablesABandCancelRestoresTheChoice()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            Assert.True(model.FrequencyBand.IsSupported);
            Calvalin.Mbm.ModelObject.FrequencyBand first = model.FrequencyBand.Bands[0];
            Calvalin.Mbm.ModelObject.FrequencyBand second = model.FrequencyBand.Bands[1];
            int error;
            try
            {
                first.IsEnabled = false;
                Assert.True(model.FrequencyBand.HasChanged);
                model.FrequencyBand.Execute("Apply");
                List<Calvalin.MBM.FrequencyBand> bands = modem.GetFrequencyBands(out error);
                Assert.False(bands.Find(b => b.type == first.Type).isEnabled);
                Assert.False(model.FrequencyBand.HasChanged);

                second.IsEnabled = false;
                model.FrequencyBand.Execute("Cancel");
                Assert.True(second.IsEnabled);
                // Cancel restores the model's choice, and the modem's band stays enabled because
                // the change was never applied.
                Assert.True(modem.GetFrequencyBands(out error).Find(b => b.type == second.Type).isEnabled);
            }
            finally
            {
                // Only the first band was applied as disabled, so enabling and applying it again
                // restores the modem.
                first.IsEnabled = true;
                model.FrequencyBand.Execute("Apply");
            }
        }
    }
}
