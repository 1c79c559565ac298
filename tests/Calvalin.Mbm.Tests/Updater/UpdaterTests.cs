/*
 * Drives the module updater's model the way its dialog does, then checks the events, state and
 * firmware that follow. The first constructor sets up the model on the main thread, subscribes one
 * recorder of model events into the shared static list and stores the module's firmware. Every
 * constructor then resets the upgrade state, progress and event list. Tests offer upgrades through
 * ModemStandIn and press buttons by sending Display.String verbs to the UpgradeComponent as an
 * ICommand; Dispose installs and activates the stored firmware again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Calvalin.MBM;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Modem.Interface;
using Xunit;

namespace Calvalin.Mbm.Tests.Updater
{
    /// <summary>
    /// The module updater as its program drives it: the model set up on the main thread, the commands of the
    /// update dialog's buttons sent to the UpgradeComponent, the module-upgrade events of the modem stand-in.
    /// Each upgrade starts a new updater: a test starts from a component with no upgrade in progress, and
    /// puts the module's firmware back afterwards.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Shared by every instance because the recorder is subscribed only once; tests compare its
        /// order, so it is cleared per test and sometimes again mid-test.
        /// </summary>
        private static readonly List<MUpdaterModel.ModelEvents> sEvents = new List<MUpdaterModel.ModelEvents>();
        /// <summary>
        /// Non-null marks that the one-time setup has run; it also holds the version Dispose
        /// restores and the tests compare against.
        /// </summary>
        private static string sFirmware;

        private MUpdaterModel Model
        {
            get { return MUpdaterModel.Instance; }
        }

        private UpgradeComponent Upgrade
        {
            get { return Model.Upgrade; }
        }

        private ModemStandIn Modem
        {
            get { return (ModemStandIn)Model.Device.Interface; }
        }

        public UpdaterTests()
        {
            TestEnvironment.Use();
            if (sFirmware == null)
            {
                MbmFramework.Thread.ExecuteOnMainThread(() =>
                {
                    Model.SetupTheApplication();
                    Model.InitializeBackground();
                });
                // Casts the event's Param to ModelEvents; an event whose Param is not that enum
                // would throw inside the handler.
                Model.ModelEvent += (o, e) => sEvents.Add((MUpdaterModel.ModelEvents)e.Param);
                sFirmware = Firmware();
            }

            // Resets the component so that a test that installed earlier does not leave it at
            // UpgradeComplete, where GoToUpdateClick activates instead of installing.
            Upgrade.UpgradeState = ModuleUpgradeState.NotStarted;
            Upgrade.UpdateProgress = 0;
            sEvents.Clear();
        }

        public void Dispose()
        {
            // The module back on its first firmware, through an upgrade to it.
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, sFirmware);
            // Accepting the install and then its activation is what changes the version: a test
            // that installs but cancels the activation still reads the old firmware.
            Modem.ModuleUpgrade.VerifyUpgrade(true);
            Modem.ModuleUpgrade.VerifyUpgradeActivation(true);
        }

        [Fact]
        public void StartsForTheModuleOnlyOnce()
        {
            // Only this test calls CheckIfTheApplicationShouldStart, so the first call returns
            // true whatever order the tests run in.
            Assert.True(Model.CheckIfTheApplicationShouldStart());

            // A second updater finds the first one's mutex.
            Assert.False(Model.CheckIfTheApplicationShouldStart());
        }

        [Fact]
        public void AnnouncesAnOfferedUpdate()
        {
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");

            // An offer alone opens the notify icon, the popup and the dialog, in that order.
            Assert.Equal("ShowNotifyIcon, ShowPopup, ShowDialogWindow", Events());
            Assert.Equal("F5521gw", Upgrade.Model);
            Assert.Equal(sFirmware, Upgrade.CurrentConfig);
            Assert.Equal("R3A01", Upgrade.TargetConfig);
        }

        [Fact]
        public void UserDeclinesOrAcceptsAndPostponesTheActivation()
        {
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");
            // Cancel before installing drops the offer: the modem reports NoUpdate and the dialog
            // closes.
            Execute(Display.String.CancelUpdateClick);

            Assert.Equal(ModuleUpgradeType.NoUpdate, UpgradeInfo().Type);
            Assert.Equal(MUpdaterModel.ModelEvents.HideDialogWindow, sEvents.Last());

            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");
            // The asserts that follow read the state without WaitFor, so the install must finish
            // within Execute and leave the module expecting a reboot.
            Execute(Display.String.GoToUpdateClick);

            Assert.Equal(ModuleUpgradeState.UpgradeComplete, Upgrade.UpgradeState);
            Assert.Equal(ModuleUpgradeResultType.RebootExpected, Upgrade.ResultType);

            // Cancel now only postpones the activation: the dialog closes, the updater keeps
            // running and the firmware is unchanged.
            Execute(Display.String.CancelUpdateClick);

            Assert.Equal(MUpdaterModel.ModelEvents.HideDialogWindow, sEvents.Last());
            Assert.DoesNotContain(MUpdaterModel.ModelEvents.ExitApplication, sEvents);
            Assert.Equal(sFirmware, Firmware());
        }

        [Fact]
        public void FollowsTheProgressOfTheInstallation()
        {
            List<int> progress = new List<int>();
            PropertyChangedEventHandler record = (o, e) =>
            {
                if (e.PropertyName == "UpdateProgress")
                {
                    progress.Add(Upgrade.UpdateProgress);
                }
            };
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");

            // The recorder is attached only around the install click, so the list holds that
            // install's progress steps alone.
            Upgrade.PropertyChanged += record;
            Execute(Display.String.GoToUpdateClick);
            Upgrade.PropertyChanged -= record;

            Assert.Equal(new[] { 25, 50, 75, 100 }, progress);
            Assert.Equal("100", Upgrade.UpdateProgressText);
        }

        [Fact]
        public void ActivatesTheInstalledUpdateReportsItAndExits()
        {
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");
            Execute(Display.String.GoToUpdateClick);
            sEvents.Clear();

            // With the state at UpgradeComplete, the same button activates the installed update.
            Execute(Display.String.GoToUpdateClick);

            Assert.Equal("R3A01", Firmware());
            Assert.Equal("Update complete", TestEnvironment.UserMessage.LastMessage);
            Assert.Equal(MUpdaterModel.ModelEvents.HideDialogWindow, sEvents.First());
            Assert.Equal(MUpdaterModel.ModelEvents.ExitApplication, sEvents.Last());
        }

        [Fact]
        public void ProgressNeverGoesBack()
        {
            // Both values of the second report lie below 60, so whichever one the component reads
            // as progress, the later, lower report must leave the value at 60.
            Modem.RaiseUpgradeStatus(40, 60);
            Modem.RaiseUpgradeStatus(10, 50);

            Assert.Equal(60, Upgrade.UpdateProgress);
            Assert.Equal("60", Upgrade.UpdateProgressText);
        }

        [Fact]
        public void FailedInstallationEndsTheUpdaterWithTheOldFirmware()
        {
            // Armed before the offer so the install the click starts is the one that fails; the
            // events are cleared after the offer so only the click's events are compared.
            Modem.FailNextUpgrade();
            Modem.OfferUpgrade(ModuleUpgradeType.UpdateAvailable, "R3A01");
            sEvents.Clear();

            Execute(Display.String.GoToUpdateClick);

            Assert.Equal(ModuleUpgradeResultType.GenericError, Upgrade.ResultType);
            Assert.Equal("ShowPopup, HideDialogWindow, ExitApplication", Events());
            Assert.Equal(sFirmware, Firmware());
        }

        [Fact]
        public void InvalidPackageIsReportedForTheModelAndEndsTheUpdater()
        {
            // An invalid package never opens the dialog: the message names the model and the
            // updater exits at once.
            Modem.OfferUpgrade(ModuleUpgradeType.InvalidUpdate, "R3A01");

            Assert.Equal("The update package is not valid for F5521gw.", TestEnvironment.UserMessage.LastMessage);
            Assert.Equal("ExitApplication", Events());
        }

        private void Execute(string command)
        {
            ((ICommand)Upgrade).Execute(command);
        }

        private static string Events()
        {
            return string.Join(", ", sEvents);
        }

        private string Firmware()
        {
            int error = 0;
            return Modem.GetFirmwareVersion(ref error);
        }

        private UpgradeInfo UpgradeInfo()
        {
            int error = 0;
            return Modem.ModuleUpgrade.GetUpgradeInfo(ref error);
        }
    }
}
