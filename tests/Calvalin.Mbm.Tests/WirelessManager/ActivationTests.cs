/*
 * Checks the wireless manager's SIM activation features on the shared fixture model and modem: the
 * reminder shown for a SIM the network refuses, and the notification posted after a connection.
 * Each test changes the modem or global settings, then restores them in finally and waits for
 * READY_TO_COMMUNICATE so the next test starts registered.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class ActivationTests
    {
        public ActivationTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void ReminderShownForAnInactiveSimThenRemindLater()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            List<string> events = new List<string>();
            // Records each model event's message so the test can wait for the reminder window to
            // open.
            ModelEventHandler handler = (sender, e) => events.Add(e.Message);
            model.ModelEvent += handler;
            // a user who has not yet seen this SIM active, whose network refuses the SIM
            File.WriteAllText(Path.Combine(MbmFramework.FileSystem.UserDataPath, "ActivationReminder.xml"), "<ActivationReminder />");
            try
            {
                // The window event follows the registration change asynchronously, so the test
                // waits for it.
                modem.ChangeNetwork("24001", RegistrationType.NotRegistered);
                Assert.True(TestEnvironment.WaitFor(() => events.Contains("OpenActivationReminderWindow")));

                ((ActivationReminderComponent)model.ActivationReminder).RemindIn7Days = true;
                model.UserState.Execute("CloseActivationReminderWindow");
                Assert.Contains("CloseActivationReminderWindow", events);
                // Writes the reminder state, which the next lines read back from the data source
                // by the SIM's ICCID.
                model.ActivationReminder.UpdateActivationReminderData();
                ActivationReminderData data;
                DataSourceFactory.ReminderData.GetActivationReminderData(model.SIM.ICCID, out data);
                Assert.True(data.remindIn7Days);
                Assert.Equal(model.SIM.ICCID, data.lastICCIDDisplayed); // kept under the SIM, not under "NoSIM"
            }
            finally
            {
                model.ModelEvent -= handler;
                modem.ChangeNetwork("24001", RegistrationType.Home);
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }
        }

        [Fact]
        public void NotificationPostedAfterConnectingWithAnActivatedModel()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9"); // nothing leaves this machine
            CommFactory.WebComm = new WebCommunicationMock();
            CommFactory.AssemblyComm = new AssemblyCommunicationMock { AssemblyVersion = "7.2.1.0" };
            // The device type is saved for the finally block; removing and reinserting the device
            // makes the model read the changed type, as the wait on Device.Model checks.
            string deviceType = modem.Settings.DeviceType;
            modem.Settings.DeviceType = "D5521gw";
            modem.RemoveDevice();
            modem.InsertDevice();
            try
            {
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
                Assert.True(TestEnvironment.WaitFor(() => model.Device.Model == "D5521gw"));
                model.Connection.Execute("ToggleConnection");
                // Waits up to 20 seconds instead of the default 5, for a notification that only
                // comes after the connection is made.
                Assert.True(TestEnvironment.WaitFor(() => DataSourceFactory.NotificationData.GetActivationNotificationData(model.SIM.ICCID).nbrOfMessagesSent == 1, 20000));
            }
            finally
            {
                // Disconnects first, then restores the device type and reinserts the device so
                // later tests see the original model.
                model.Connection.Execute("ToggleConnection");
                modem.Settings.DeviceType = deviceType;
                modem.RemoveDevice();
                modem.InsertDevice();
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
