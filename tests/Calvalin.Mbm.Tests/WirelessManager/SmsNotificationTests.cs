/*
 * Checks how received SMS reach the user. A normal SMS raises SynchronizeSmsNotification and stays
 * unacknowledged until CloseSmsNotification runs. A class zero SMS raises ShowClassZeroSms, which
 * carries the message as an SMSObject. The event list is locked because the class zero event is
 * waited for and may be added from another thread while the test reads the list.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class SmsNotificationTests
    {
        public SmsNotificationTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void NewSmsPopsUpAndClassZeroSmsIsShown()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            List<ModelEventArgs> events = new List<ModelEventArgs>();
            ModelEventHandler handler = (sender, e) => { lock (events) events.Add(e); };
            model.ModelEvent += handler;
            try
            {
                int index = modem.ReceiveSms("+46701111111", "See you at eight");
                // The notification event is checked without waiting, so it must be raised while
                // ReceiveSms runs.
                Assert.Contains(events, e => e.Message == "SynchronizeSmsNotification");
                int error = 0;
                // After the notification, the index ReceiveSms returned must no longer appear in
                // the modem's SMS list.
                Assert.DoesNotContain(modem.GetSMSList(ref error), s => s.index == index);
                Assert.True(model.SmsNotification.IsEnabled());
                Assert.True(model.SmsNotification.HasUnacknowledgedSMS());
                model.SmsNotification.Execute(CommandConstants.CloseSmsNotification);
                Assert.False(model.SmsNotification.HasUnacknowledgedSMS());

                modem.ReceiveClassZeroSms("+46702222222", "Flash message");
                Assert.True(TestEnvironment.WaitFor(() => { lock (events) return events.Exists(e => e.Message == "ShowClassZeroSms"); }));
                // Param of the ShowClassZeroSms event holds the received message as an SMSObject.
                SMSObject sms = (SMSObject)events.Find(e => e.Message == "ShowClassZeroSms").Param;
                Assert.Equal("Flash message", sms.Text);
            }
            finally
            {
                model.ModelEvent -= handler;
            }
        }
    }
}
