/*
 * Exercises the wireless manager model's connection command against the shared ModemStandIn from
 * WirelessManagerFixture: each test toggles the connection through model.Connection.Execute and
 * checks the resulting state, addresses, statistics or user message. The model and modem are
 * shared fixture state, so tests that change registration or customization restore it in a finally
 * block and wait for READY_TO_COMMUNICATE before later tests rely on it.
 */
using System;
using System.ComponentModel;
using System.IO;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Input;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class ConnectionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestEnvironment.Use() runs before every
        /// test in the class.
        /// </summary>
        public ConnectionTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void ConnectStatisticsUsageHistoryAndDisconnect()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            // Seconds since the Unix epoch, used to date the seeded history record one hour (3600
            // seconds) before now.
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            // Seeds the usage history read by the model; the week download text checked after
            // disconnecting is expected to read 500.
            File.WriteAllText(Path.Combine(TestEnvironment.DataPath, "history.dat"), "0\n" + (now - 3600) + ";60000;300;500\n");
            try
            {
                // The same command connects here and disconnects further down.
                model.Connection.Execute("ToggleConnection");
                Assert.Equal(ConnectionState.Connected, model.Connection.ConnectionState);
                Assert.Equal("10.64.12.34", model.Connection.NetworkIP);
                Assert.Equal(modem.Settings.IPv6Address, model.Connection.IPv6NetworkIP);
                Assert.Equal(modem.Settings.IPv6Dns1, model.Connection.IPv6NetworkDNS1);

                // Only the first argument, 2000, is expected to show up as the session download.
                modem.Transfer(2000, 1000, 1000);
                Assert.Equal(2000UL, model.Connection.Statistics.SessionDownload);

                // The reset reaches the modem itself, so its accumulated receive counter is
                // checked rather than the model's.
                model.Connection.Statistics.Execute(Commands.ResetConnectionStatistics);
                Assert.Equal(0UL, modem.AccumulatedRxBytes);

                model.Connection.Execute("ToggleConnection");
                Assert.Equal(ConnectionState.NoCallActive, model.Connection.ConnectionState);
                Assert.Equal(string.Empty, model.Connection.IPv6NetworkIP);
                Assert.Equal("500 " + model.Message.ConnectionStatisticsBytes, model.Connection.Statistics.WeekDownloadText);
            }
            finally
            {
                // Deleted even on failure so the seeded history cannot leak into other tests.
                File.Delete(Path.Combine(TestEnvironment.DataPath, "history.dat"));
            }
        }

        [Fact]
        public void ConnectWhileRoamingAsksFirst()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            // The customization flag is global, so its value is saved here and restored in the
            // finally block.
            bool askRoaming = MbmPresentation.Customization.Messaging.WMShowRoamingAgreed;
            MbmPresentation.Customization.Messaging.WMShowRoamingAgreed = true;
            bool roamingAnnounced = false;
            // The |= keeps the flag set once IsRoaming has been announced, even if other
            // properties change later.
            PropertyChangedEventHandler onNetworkChanged = (sender, e) => roamingAnnounced |= e.PropertyName == "IsRoaming";
            model.Network.PropertyChanged += onNetworkChanged;
            modem.ChangeNetwork("24008", RegistrationType.Roaming);
            try
            {
                // Registration changes arrive asynchronously, so the test polls instead of reading
                // once.
                Assert.True(TestEnvironment.WaitFor(() => model.Network.IsRoaming));
                Assert.True(TestEnvironment.WaitFor(() => roamingAnnounced)); // the roaming indicator is told
                // Declining the roaming prompt must leave no call active.
                TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.No;
                model.Connection.Execute("ToggleConnection");
                Assert.Equal(model.Message.WMRoamingMessage, TestEnvironment.UserMessage.LastMessage);
                Assert.Equal(ConnectionState.NoCallActive, model.Connection.ConnectionState);

                TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
                model.Connection.Execute("ToggleConnection");
                Assert.Equal(ConnectionState.Connected, model.Connection.ConnectionState);
                // Disconnects so the next test starts without an active call.
                model.Connection.Execute("ToggleConnection");
            }
            finally
            {
                model.Network.PropertyChanged -= onNetworkChanged;
                MbmPresentation.Customization.Messaging.WMShowRoamingAgreed = askRoaming;
                modem.ChangeNetwork("24001", RegistrationType.Home);
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }
        }

        [Fact]
        public void ConnectRefusedByTheModemShowsAnError()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            // With no registered network the connect fails at once and shows the core error.
            modem.ChangeNetwork(null, RegistrationType.NotRegistered);
            try
            {
                model.Connection.Execute("ToggleConnection");
                Assert.Equal(model.Message.ConnectionConnectWMCoreError, TestEnvironment.UserMessage.LastMessage);
                Assert.False(model.Connection.Connected);
            }
            finally
            {
                modem.ChangeNetwork("24001", RegistrationType.Home);
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }

            // the network refuses the APN after the modem has reported Connecting
            Assert.True(TestEnvironment.WaitFor(() => model.Connection.ConnectionState == ConnectionState.NoCallActive));
            // Arms a refusal for the next attempt only; the APN error arrives asynchronously, so
            // the message is awaited.
            modem.RefuseNextConnection();
            model.Connection.Execute("ToggleConnection");
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.UserMessage.LastMessage == model.Message.MessageBoxConnectionErrorAPN));
            Assert.False(model.Connection.Connected);
        }
    }
}
