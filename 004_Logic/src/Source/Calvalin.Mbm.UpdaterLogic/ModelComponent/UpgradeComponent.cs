/*
 * Tracks a modem firmware upgrade for the updater and turns device upgrade callbacks into model
 * events that the UI reacts to, with MUpdaterModel forwarding them onward. In InitializeComponent
 * the single shared instance subscribes to three ModuleUpgrade events. Notifications store the
 * model and config details and raise events to show the icon, popup and dialog, or to exit. Status
 * changes update the progress values, and results record the outcome and choose between keeping
 * the dialog, showing a message, or exiting. UpgradeState and ResultType, set by these handlers,
 * decide what HandleCommandExecute does when the user clicks to go on with or cancel the update.
 */
using System;
using System.Linq.Expressions;
using Calvalin.Mbm.Message;
using Calvalin.MBM;
using Calvalin.Mbm.Modem.Interface;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Model;
using System.Threading;
using Calvalin.Mbm.Enums;


namespace Calvalin.Mbm.ModelComponent
{
    internal class UpgradeComponent : ModelComponentBase, IUpgradeComponent
    {
        #region Private Properties

        /// <summary>
        /// Provides functionality for the modem device.
        /// </summary>
        private IDeviceComponent Device
        {
            // Looked up from the factory on every access; no field holds the device component.
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        #endregion

        #region Public Properties

        public string Model
        {
            get { return mModel; }
            set
            {
                mModel = value;
                // The name passed to FirePropertyChanged is read from the lambda rather than
                // written as a literal, so it follows the property's name.
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => Model));
            }             
        }

        public string CurrentConfig
        {
            get { return mCurrentConfig; }
            set
            {
                mCurrentConfig = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => CurrentConfig));
            }
        }

        public string TargetConfig
        {
            get { return mTargetConfig; }
            set
            {
                mTargetConfig = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => TargetConfig));
            }
        }

        private int mUpdateProgress;
        public int UpdateProgress
        {
            get 
            {
                return mUpdateProgress;
            }
            set
            {
                // Progress may only move forward, except that 0 is always accepted as a reset. For
                // example, at 40 a value of 35 is dropped and logged, while 50 is stored. After a
                // 0, a following 10 is stored again. An equal value is accepted and notifies
                // again.
                if (value >= mUpdateProgress || value == 0 )
                {
                    mUpdateProgress = value;
                    // The text is refreshed only here, because UpdateProgressText has no setter;
                    // both notifications are raised together.
                    mUpdateProgressText = value.ToString();
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => UpdateProgress));
                    FirePropertyChanged(MbmFramework.Text.String.GetName(() => UpdateProgressText));
                }
                else
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Warning, "Progress time moving backwards");
            }
        }

        private string mUpdateProgressText;
        public string UpdateProgressText
        {
            get
            {
                return mUpdateProgressText;
            }
        }

        private int mFileProgress;
        public int FileProgress
        {
            get { return mFileProgress; }
            set
            {
                // Unlike UpdateProgress, any value is stored, including a lower one.
                mFileProgress = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => FileProgress));
            }
        }

        private string mModel = string.Empty;
        private string mCurrentConfig = string.Empty;
        private string mTargetConfig = string.Empty;

        /// <summary>
        /// The single instance of the component.
        /// </summary>
        private static UpgradeComponent mInstance;
        /// <summary>
        /// Stays None until the first notification sets it. The result handler branches on it.
        /// </summary>
        private ModuleUpgradeType mUpgradeType = Calvalin.MBM.ModuleUpgradeType.None;
        /// <summary>
        /// NotStarted is what lets the first GoToUpdateClick start the upgrade in
        /// HandleCommandExecute.
        /// </summary>
        private Calvalin.Mbm.Enums.ModuleUpgradeState mUpgradeState = Calvalin.Mbm.Enums.ModuleUpgradeState.NotStarted;
        private Calvalin.MBM.ModuleUpgradeResultType mResultType;

        internal static UpgradeComponent Instance
        {
            get
            {
                // Created on first access; MUpdaterModel reaches the component only through this
                // property.
                if (mInstance == null)
                { mInstance = new UpgradeComponent(); }

                return mInstance;
            }
        }

        #endregion


        #region Member Methods

        private UpgradeComponent()
        { 
        }

        public ModuleUpgradeType UpgradeType
        {
            get { return mUpgradeType; }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                mUpgradeType = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => UpgradeType));
            }
        }

        public Calvalin.Mbm.Enums.ModuleUpgradeState UpgradeState
        {
            get { return mUpgradeState; }
            set
            {
                mUpgradeState = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => UpgradeState));
            }
        }
        public ModuleUpgradeResultType ResultType
        {
            get { return mResultType; }
            set
            {
                mResultType = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => ResultType));
            }
        }

        #endregion
        #region Base Class Implementation

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent()
        {
            Device.Interface.ModuleUpgrade.UpgradeNotification += HandleModuleUpgradeUpgradeNotification;
            Device.Interface.ModuleUpgrade.UpgradeResult += HandleModuleUpgradeUpgradeResult;
            Device.Interface.ModuleUpgrade.UpgradeStatusChange += HandleModuleUpgradeUpgradeStatusChange;

            if (Device.ModuleState > ModuleState.NoAccess)
            {
                SyncronizeComponent();
            }

            Device.ModuleStateUpdated += (o,e)=>
                {
                    if (e.OldValue <= ModuleState.NoAccess && e.NewValue > ModuleState.NoAccess)
                    {
                        SyncronizeComponent();
                    }
                };
        }

        /// <summary>
        /// Both values come from the same status event; UpdateProgress still applies its
        /// forward-only check, so a stale lower value is logged rather than shown.
        /// </summary>
        private void HandleModuleUpgradeUpgradeStatusChange(object sender, MBM.UpgradeStatusChangeEventArgs e)
        {
            FileProgress = e.FileProgress;
            UpdateProgress = e.UpdateProgress;
        }

        private void HandleModuleUpgradeUpgradeResult(object sender, MBM.UpgradeResultEventArgs e)
        {
            // ResultType and UpgradeComplete are set before branching, so any later click is
            // handled by the UpgradeComplete cases in HandleCommandExecute.
            ResultType = e.UpgradeResult.Type;
            UpgradeState = Calvalin.Mbm.Enums.ModuleUpgradeState.UpgradeComplete;

            // Branches on the type from the latest notification, not on anything carried by the
            // result event.
            switch (UpgradeType)
            {
                case Calvalin.MBM.ModuleUpgradeType.Update:

                    // Result types other than these three raise no events. Only the state and
                    // result type change.
                    switch (ResultType)
                    {
                        // The updater stays open with popup and dialog shown, waiting for a click.
                        // GoToUpdateClick then confirms activation; CancelUpdateClick declines it.
                        case Calvalin.MBM.ModuleUpgradeResultType.RebootExpected:

                            FireModelEvent("", MUpdaterModel.ModelEvents.ShowPopup);
                            FireModelEvent("", MUpdaterModel.ModelEvents.ShowDialogWindow);
                            break;


                        case Calvalin.MBM.ModuleUpgradeResultType.GenericError:

                            FireModelEvent("", MUpdaterModel.ModelEvents.ShowPopup);
                            FireModelEvent("", MUpdaterModel.ModelEvents.HideDialogWindow);

                            // Blocks the thread running this handler for 10 seconds with the error
                            // popup up, then raises ExitApplication.
                            Thread.Sleep(10000);

                            FireModelEvent("", MUpdaterModel.ModelEvents.ExitApplication);
                            break;

                        case Calvalin.MBM.ModuleUpgradeResultType.Success:

                            FireModelEvent("", MUpdaterModel.ModelEvents.HideDialogWindow);
                            // ExitApplication is raised only after the Show call returns.
                            MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.UpdaterMessage.UpdateComplete, MbmPresentation.MbmMessage.UpdaterMessage.MobileBroadbandUpdater, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                            FireModelEvent("", MUpdaterModel.ModelEvents.ExitApplication);
                            break;
                    }
                    break;


                case Calvalin.MBM.ModuleUpgradeType.SelfActivation:

                    // Only Success counts as success here. Every other result is treated as a
                    // failure and gets the popup and 10-second pause.
                    if (ResultType == Calvalin.MBM.ModuleUpgradeResultType.Success)
                    {
                        FireModelEvent("", MUpdaterModel.ModelEvents.HideDialogWindow);

                        MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.UpdaterMessage.UpdateComplete, MbmPresentation.MbmMessage.UpdaterMessage.MobileBroadbandUpdater, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                    }
                    else
                    {
                        FireModelEvent("", MUpdaterModel.ModelEvents.ShowPopup);
                        FireModelEvent("", MUpdaterModel.ModelEvents.HideDialogWindow);
                        
                        Thread.Sleep(10000);

                    }
                    // Reached on both outcomes, so a self-activation result always ends the
                    // application.
                    FireModelEvent("", MUpdaterModel.ModelEvents.ExitApplication);

                    break;

                // Results arriving under any other upgrade type take the failure path: popup,
                // hidden dialog, 10-second pause, exit.
                default:

                    FireModelEvent("", MUpdaterModel.ModelEvents.ShowPopup);
                    FireModelEvent("", MUpdaterModel.ModelEvents.HideDialogWindow);

                    Thread.Sleep(10000);

                    FireModelEvent("", MUpdaterModel.ModelEvents.ExitApplication);
                    break;
            }
        }

        private void HandleModuleUpgradeUpgradeNotification(object sender, MBM.UpgradeNotificationEventArgs e)
        {
            // Routed through the UpgradeInfo overload, which repackages the data so one method
            // handles every notification.
            UpdateUpgradeInfo(e.Info);
        }

        private void SyncronizeComponent()
        {
        }
        
        private void UpdateUpgradeInfo(MBM.UpgradeInfo ui)
        {
            // Only the type, model and two config fields are copied; nothing else from the
            // UpgradeInfo reaches the handling below.
            MBM.UpgradeEventInfo u = new MBM.UpgradeEventInfo();
            u.Type = ui.Type;
            u.Model = ui.Model;
            u.CurrentConfig = ui.CurrentConfig;
            u.TargetConfig = ui.TargetConfig;
            UpdateUpgradeInfo(u);
        }

        private void UpdateUpgradeInfo(MBM.UpgradeEventInfo ui)
        {
            // Stored for every type, so the result handler later sees the most recent
            // notification's type.
            UpgradeType = ui.Type;

            // Details are copied only for these four types. For Inconsistent, Reset and None, the
            // earlier Model and config values stay as they were.
            if (ui.Type == MBM.ModuleUpgradeType.UpdateAvailable ||
                ui.Type == MBM.ModuleUpgradeType.SelfActivation ||
                ui.Type == MBM.ModuleUpgradeType.NoUpdate ||
                ui.Type == MBM.ModuleUpgradeType.InvalidUpdate)
            {
                Model = ui.Model;
                CurrentConfig = ui.CurrentConfig;
                TargetConfig = ui.TargetConfig;
            }

            switch (ui.Type)
            {
                case MBM.ModuleUpgradeType.UpdateAvailable:

                    //a new update is available, display the notifyicon
                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowNotifyIcon);

                    //display popup message saying that a new updates is available
                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowPopup);

                    // UpgradeState is left unchanged here, so with a fresh component
                    // GoToUpdateClick will call VerifyUpgrade(true).
                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowDialogWindow);

                    break;

                case MBM.ModuleUpgradeType.SelfActivation:

                    // Marked InProgress at once, so GoToUpdateClick only hides the dialog and
                    // never calls VerifyUpgrade for a self-activation.
                    UpgradeState = Calvalin.Mbm.Enums.ModuleUpgradeState.InProgress;

                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowNotifyIcon);
                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowPopup);
                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ShowDialogWindow);

                    break;


                case MBM.ModuleUpgradeType.Inconsistent:
                // These are the same two types for which
                // MUpdaterModel.CheckIfTheApplicationShouldStart declines to start.
                case MBM.ModuleUpgradeType.Reset:

                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ExitApplication);

                    break;

                case MBM.ModuleUpgradeType.InvalidUpdate:

                    // The <<model>> placeholder is filled with the Model value just copied above,
                    // since InvalidUpdate is one of the four copied types.
                    MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.UpdaterMessage.InvalidUpdatePackage.Replace("<<model>>",Model), MbmPresentation.MbmMessage.UpdaterMessage.MobileBroadbandUpdater, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);

                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ExitApplication);

                    break;


                case MBM.ModuleUpgradeType.NoUpdate:

                    MbmPresentation.UserMessage.Show(MbmPresentation.MbmMessage.UpdaterMessage.NoNewUpdatesFound.Replace("<<model>>", Model), MbmPresentation.MbmMessage.UpdaterMessage.MobileBroadbandUpdater, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);

                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ExitApplication);

                    break;


                // Nothing happens beyond storing the type, and no event is raised.
                case MBM.ModuleUpgradeType.None:

                    break;
            }
        }
        
        public override void Dispose()
        {
        }

        protected override bool mCanExecute { get { return true; } }

        /// <summary>
        /// Only the two click messages are handled; any other message falls through with no effect.
        /// Example: NotStarted plus GoToUpdateClick sets InProgress and calls VerifyUpgrade(true).
        /// A RebootExpected result then sets UpgradeComplete. A second GoToUpdateClick calls
        /// VerifyUpgradeActivation(true) and exits.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case Display.String.GoToUpdateClick :
                    switch (UpgradeState)
                    {
                        case Calvalin.Mbm.Enums.ModuleUpgradeState.NotStarted:
                            // The state changes before the device call, so another click during
                            // the upgrade hides the dialog rather than verifying again.
                            UpgradeState = Calvalin.Mbm.Enums.ModuleUpgradeState.InProgress;
                            Device.Interface.ModuleUpgrade.VerifyUpgrade(true);
                            break;

                        case Calvalin.Mbm.Enums.ModuleUpgradeState.InProgress:
                            FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                            break;

                        case Calvalin.Mbm.Enums.ModuleUpgradeState.UpgradeComplete:
                            switch (ResultType)
                            { 
                                // Only RebootExpected confirms activation with the device; every
                                // other result just exits.
                                case Calvalin.MBM.ModuleUpgradeResultType.RebootExpected:
                                    Device.Interface.ModuleUpgrade.VerifyUpgradeActivation(true);
                                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ExitApplication);
                                    break;
                                default:
                                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.ExitApplication);
                                    break;
                            }
                                      
                            break;

                        default:
                            FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                            break;
                    }
                    break;

                case Display.String.CancelUpdateClick:
                    switch (UpgradeState)
                    {
                        case Calvalin.Mbm.Enums.ModuleUpgradeState.NotStarted:
                            // Declines the upgrade but leaves the state NotStarted, so a later
                            // GoToUpdateClick can still start it.
                            Device.Interface.ModuleUpgrade.VerifyUpgrade(false);
                            FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                            break;

                        case Calvalin.Mbm.Enums.ModuleUpgradeState.InProgress:

                            // Only the dialog is hidden; no device call is made, so the running
                            // upgrade carries on.
                            FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);

                            break;

                        case Calvalin.Mbm.Enums.ModuleUpgradeState.UpgradeComplete:

                            switch (ResultType)
                            {

                                case Calvalin.MBM.ModuleUpgradeResultType.RebootExpected:
                                    // Declines activation and hides the dialog without exiting.
                                    // The state stays UpgradeComplete, so a later GoToUpdateClick
                                    // would still confirm activation.
                                    Device.Interface.ModuleUpgrade.VerifyUpgradeActivation(false);
                                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                                    break;

                                case Calvalin.MBM.ModuleUpgradeResultType.GenericError:
                                case Calvalin.MBM.ModuleUpgradeResultType.Success:
                                default:
                                    // For these results, cancelling only hides the dialog.
                                    FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                                    break;
                            }

                            break;

                        default:
                            FireModelEvent(String.Empty, MUpdaterModel.ModelEvents.HideDialogWindow);
                            break;

                    }
                    break;
            }

        }

        #endregion
    }
}
