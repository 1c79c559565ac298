/*
 * Checks that the connection configuration's Apply, Reject and SetDefault commands reach the
 * modem. Property setters only edit pending values, and the Execute commands apply them. Radio
 * changes finish in the background, so that test waits on IsApplyingRadioConfig and on module
 * states. Its finally block reapplies radio on, WCDMA preferred, sleep radio on and shutdown-keep
 * off, and waits for ready. Connection, auto-connection mode and auto-start settings are asserted
 * right after Execute; auto start is switched off again at the end.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.MBM;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class SettingsTests
    {
        public SettingsTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void RadioSettingsApplyAndSetDefault()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            IConnectionConfiguration config = model.Connection.Config;
            int error = 0;
            try
            {
                config.IsRadioStateOn = false;
                config.RAT = RadioMode.RADIO_TECHNO_GSM;
                config.IsKeepRadioStateDuringShutdownOn = true;
                config.Execute("ApplyRadioConfig");
                // Switching the radio off moves the module to SW_RADIO_SWITCH_OFF, and the test
                // waits for that before reading IsRadioOn.
                WirelessManagerFixture.WaitForModuleState(ModuleState.SW_RADIO_SWITCH_OFF);
                Assert.False(model.Device.IsRadioOn);
                // The apply can still be running after the module state changes, so the modem's
                // radio mode is only read once IsApplyingRadioConfig is false.
                Assert.True(TestEnvironment.WaitFor(() => !config.IsApplyingRadioConfig));
                Assert.Equal(RadioMode.RADIO_TECHNO_GSM, modem.GetRadioMode(ref error));
                Assert.True(modem.GetShutdownRadioState(ref error)); // changed in the same Apply as the radio

                config.IsKeepRadioStateDuringShutdownOn = false;
                // RejectRadioConfig drops the unapplied edit and returns to the last applied
                // value, true. HasRadioChanged then reports no pending change.
                config.RejectRadioConfig();
                Assert.True(config.IsKeepRadioStateDuringShutdownOn);
                Assert.False(config.HasRadioChanged);

                config.IsSleepRadioStateOn = false;
                config.IsKeepRadioStateDuringShutdownOn = false;
                config.Execute("ApplyRadioConfig");
                // Only the shutdown state is waited for. The sleep state, set in the same apply,
                // is then read once without waiting.
                Assert.True(TestEnvironment.WaitFor(() => !modem.GetShutdownRadioState(ref error)));
                Assert.False(modem.GetSleepRadioState(ref error));

                // The defaults turn the radio back on, so the module returns to
                // READY_TO_COMMUNICATE, and the radio mode becomes WCDMA preferred.
                config.Execute("SetRadioDefaultConfig");
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
                Assert.True(TestEnvironment.WaitFor(() => !config.IsApplyingRadioConfig));
                Assert.Equal(RadioMode.RADIO_TECHNO_WCDMA_PREFERRED, modem.GetRadioMode(ref error));
                Assert.False(config.IsRadioNotDefault);
            }
            finally
            {
                config.IsRadioStateOn = true;
                config.RAT = RadioMode.RADIO_TECHNO_WCDMA_PREFERRED;
                config.IsSleepRadioStateOn = true;
                config.IsKeepRadioStateDuringShutdownOn = false;
                config.Execute("ApplyRadioConfig");
                // The sleep state is part of the wait, because it is the last value this test
                // changed away from its starting setting.
                Assert.True(TestEnvironment.WaitFor(() => !config.IsApplyingRadioConfig && modem.GetSleepRadioState(ref error)));
                WirelessManagerFixture.WaitForModuleState(ModuleState.READY_TO_COMMUNICATE);
            }
        }

        [Fact]
        public void AutoConnectAndStartWithWindowsApplyRejectAndSetDefault()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            ModemStandIn modem = WirelessManagerFixture.Modem;
            IConnectionConfiguration config = model.Connection.Config;
            int error = 0;

            config.IsAutoConnectOn = true;
            config.IsAutoConnectAfterSleepOn = true;
            config.Execute("ApplyConnectionConfig");
            Assert.True(modem.GetAutoConnect(ref error));
            Assert.True(modem.GetAutoconnectAfterSleep(ref error));
            // Once applied, the edits match the stored values, so HasConnectionChanged is false.
            Assert.False(config.HasConnectionChanged);

            config.IsAutoConnectAfterSleepOn = false;
            config.RejectConnectionConfig();
            // The rejected edit is undone back to the applied value, true.
            Assert.True(config.IsAutoConnectAfterSleepOn);

            // The connection defaults switch both auto-connect flags off on the modem. The default
            // auto-connection mode, checked below, is NEVER_CONNECT.
            config.Execute("SetConnectionDefaultConfig");
            Assert.False(modem.GetAutoConnect(ref error));
            Assert.False(modem.GetAutoconnectAfterSleep(ref error));

            config.AutoConnectionMode = ConnectionMode.HOME_ONLY;
            config.Execute("ApplyAutoConnectionModeConfig");
            Assert.Equal(ConnectionMode.HOME_ONLY, modem.GetAutoConnectionMode(ref error));
            config.Execute("SetAutoConnectionModeDefaultConfig");
            Assert.Equal(ConnectionMode.NEVER_CONNECT, modem.GetAutoConnectionMode(ref error));

            config.IsAutoStart = true;
            config.Execute("SaveBasicSettings");
            // SaveBasicSettings writes the auto-start flag to the test registry. The second save
            // turns it off again and is not asserted.
            Assert.True(TestEnvironment.Registry.AutoStartSetting);
            config.IsAutoStart = false;
            config.Execute("SaveBasicSettings");
        }
    }
}
