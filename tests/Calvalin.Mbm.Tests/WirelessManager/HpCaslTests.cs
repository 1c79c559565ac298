/*
 * Checks that the CASL component applies the WWAN radio switch through hpCasl, reverts an
 * unapplied choice on reject, and follows a state change made through CASL itself.
 */
using System.Xml;
using Calvalin.Mbm.Model;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class HpCaslTests
    {
        public HpCaslTests()
        {
            TestEnvironment.Use();
        }

        /// <summary>
        /// Reads the global wireless state from CASL as XML and looks for the on state in its text.
        /// </summary>
        private static bool IsCaslWwanOn()
        {
            object info = null;
            hpCasl.Command.Get("Wireless.GlobalChanged", ref info);
            return ((XmlDocument)info).OuterXml.Contains("<CurrentState>on</CurrentState>");
        }

        [Fact]
        public void RadioSwitchStateAppliedRejectedAndFollowed()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            Assert.True(model.CaslComponent.IsCaslSupported);
            Assert.True(model.CaslComponent.IsWwanControllable);
            Assert.True(model.CaslComponent.IsWwanRadioOnGui);

            model.CaslComponent.IsWwanRadioOnGui = false;
            Assert.True(model.CaslComponent.HasChanged);
            model.CaslComponent.Execute("Apply");
            Assert.False(IsCaslWwanOn());
            Assert.False(model.CaslComponent.HasChanged);

            model.CaslComponent.IsWwanRadioOnGui = true;
            // Rejecting drops the unapplied true and goes back to the applied off state.
            model.CaslComponent.RejectHpCaslConfig();
            Assert.False(model.CaslComponent.IsWwanRadioOnGui);

            // switched on elsewhere (e.g. the keyboard's wireless button): CASL tells the component
            XmlDocument on = new XmlDocument();
            on.LoadXml("<SetWirelessStateInput xmlns=\"schemas-hp-com.casl\"><Input><Data><PowerSource>AC</PowerSource><RequestedState>on</RequestedState></Data></Input></SetWirelessStateInput>");
            hpCasl.Command.Set("Wireless.SetDeviceState", on);
            // The component follows the CASL change without an Apply, so nothing is left pending.
            Assert.True(model.CaslComponent.IsWwanRadioOnGui);
            Assert.False(model.CaslComponent.HasChanged);
        }
    }
}
