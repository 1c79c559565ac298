/*
 * Checks that a provisioning document received by the modem is put to the user and that the answer
 * reaches the modem: answered No, it is rejected; in the second case it is accepted, and the PIN
 * given at the PIN request is passed on.
 */
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class ProvisioningTests
    {
        public ProvisioningTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void ProvisioningDocumentIsAcceptedOrRejected()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;

            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.No;
            // ReceiveProvisioningDocument returns an id, which GetAnswer and GetProvisioningPin
            // use to look up that document's outcome.
            int rejected = modem.ReceiveProvisioningDocument(false);
            Assert.Equal(model.Message.ProvisioningMessage, TestEnvironment.UserMessage.LastMessage);
            Assert.False(modem.GetAnswer(rejected));

            // ShowReturnValue is still No here, yet the document is accepted. The only new answer
            // the test supplies is the PIN request's return value.
            TestEnvironment.UserMessage.PinRequestReturnValue = "1234";
            int accepted = modem.ReceiveProvisioningDocument(true);
            Assert.True(modem.GetAnswer(accepted));
            Assert.Equal("1234", modem.GetProvisioningPin(accepted));
        }
    }
}
