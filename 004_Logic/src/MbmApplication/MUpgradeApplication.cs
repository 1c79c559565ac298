/*
 * Runs the module-upgrade tray application. It starts only when Moduleupgrade.dll exists in the
 * MUpdater folder, and then installs that file into the WMCore folder in three steps: delete the
 * old copy, copy to a temp name, then move. The model is built first and drives the UI through
 * ModelEvent, whose handler shows or hides the tray icon, dialog window and popup on the main
 * thread, or shuts the application down. Both the status window and the tray icon open the dialog
 * on double-click, except after certain finished upgrades. mIsStartupConditionsOk gates UI
 * creation, the file install and Run, and decides whether Dispose also releases the model and
 * framework.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;

using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.MBM;
using Calvalin.Mbm.Presentation.Updater;

#pragma warning disable 3008, 3009
namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// Class that controls the application
    /// </summary>
    internal class MUpgradeApplication : MbmApplicationBase, IMbmApplication
    {
        /// <summary>
        /// Obtained from ModelFactory in InitModel; it is the DataContext of both windows and is
        /// read by the double-click handlers.
        /// </summary>
        MUpdaterModel mModel;
        Window mStatusWindow = null;
        Window mDialogWindow = null;
        TrayIcon mTrayIcon = null;
        /// <summary>
        /// Set true only by InitModel when the upgrade file exists, and cleared by any failed
        /// install step. While it is false, Run starts nothing and Dispose also disposes the model
        /// and the framework.
        /// </summary>
        bool mIsStartupConditionsOk = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">Arguments to application</param>
        public MUpgradeApplication(string[] args)
        {
            // The model must come first, because InitModel decides the flag tested below and
            // InitUiElements reads the model's style.
            InitModel();
            
            if (mIsStartupConditionsOk)
            {
                InitUiElements();

                // Plain concatenation with no separator, so both registry paths must already end
                // in a path separator for these names to land inside the folders.
                String upgradeFile = MbmFramework.Registry.MUpdaterPath + "Moduleupgrade.dll";
                String copyFile = MbmFramework.Registry.WMCorePath + "Moduleupgrade.dll";

                if (System.IO.File.Exists(upgradeFile))
                {
                    // Exists, copy over to program files
                    if (System.IO.File.Exists(copyFile))
                    {
                        // Old upgrade exist, replace
                        // Delete is probably not needed, but decided to leave if for transparency reasons
                        try
                        {
                            // File.Move with two arguments throws if the destination exists, so
                            // removing the old copy first lets the move below succeed on repeated
                            // runs.
                            System.IO.File.Delete(copyFile);
                        }
                        catch
                        {
                            MbmFramework.Debug.Log(Debug.Severity.INTERRUPT, "MUpdater failed to delete old upgrade, Exit Application");
                            mIsStartupConditionsOk = false;
                            Dispose();
                            return;
                        }
                    }

                    // Copy using temp file, in error case, deleting a file that does not exist will
                    // always go OK, and copy can be done 
                    try
                    {
                        // The temp name is the source name with tmp appended, giving
                        // Moduleupgrade.dlltmp beside the source. Overwrite is true, so a temp
                        // file left by an earlier failed move is replaced.
                        System.IO.File.Copy(upgradeFile, upgradeFile + "tmp", true);
                    }
                    catch
                    {
                        MbmFramework.Debug.Log(Debug.Severity.INTERRUPT, "MUpdater failed to copy upgrade, Exit Application");
                        mIsStartupConditionsOk = false;
                        Dispose();
                        return;
                    }


                    // Then move the temp file using System.IO.File.Move, which is atomic
                    try
                    {
                        // The temp copy is moved rather than the source, so the file in the
                        // MUpdater folder stays where it is.
                        System.IO.File.Move(upgradeFile + "tmp", copyFile);
                    }
                    catch
                    {
                        MbmFramework.Debug.Log(Debug.Severity.INTERRUPT, "MUpdater failed to move upgrade, Exit Application");
                        mIsStartupConditionsOk = false;
                        // No return is needed here because the constructor ends after this block.
                        Dispose();
                    }

                }

            }           
        }

        void InitUiElements()
        {
            // Application resources are set before the windows are created, so the style's
            // resources are available when the windows load.
            Resources = mModel.Style.GetGlobalResources();

            mDialogWindow = new UpdateDialogWindow();
            mDialogWindow.DataContext = mModel;
            // These two handlers keep the dialog as a single reusable instance that is hidden
            // rather than closed or minimized.
            mDialogWindow.Closing += new CancelEventHandler(OnDialogWindowClosing);
            mDialogWindow.StateChanged += new System.EventHandler(OnDialogWindowStateChanged);

            mStatusWindow = new UpdateStatusWindow();
            // Double-clicking the status window opens the dialog unless a positioning-system
            // upgrade is complete, or a modem upgrade is complete without
            // SUCCESSFUL_UPGRADE_COMPLETE. For example, a completed successful modem upgrade still
            // opens it, but a completed positioning upgrade does not.
            mStatusWindow.MouseDoubleClick += delegate(System.Object o, System.Windows.Input.MouseButtonEventArgs e)
            {
                if ((mModel.Upgrade.UpgradeType == ModuleUpgradeType.POSITIONING_SYSTEM_UPGRADE) &&
                    (mModel.Upgrade.UpgradeState == ModuleUpgradeState.UPGRADE_COMPLETE))
                {
                    return;
                }
                else if ((mModel.Upgrade.UpgradeType == ModuleUpgradeType.MODEM_UPGRADE) &&
                    (mModel.Upgrade.UpgradeState == ModuleUpgradeState.UPGRADE_COMPLETE) &&
                    (mModel.Upgrade.ResultType != ModuleUpgradeResultType.SUCCESSFUL_UPGRADE_COMPLETE))
                {
                    return;
                }
                MbmFramework.Thread.ExecuteOnMainThread(delegate
                {
                    mDialogWindow.Show();
                });
            };
            mStatusWindow.DataContext = mModel;

            // The tray icon is given the status window and this application's Dispatcher.
            mTrayIcon = new TrayIcon(mStatusWindow, Dispatcher);
            mTrayIcon.NotifyIcon.Icon = MbmPresentation.Customization.Modem.IconInit;
            // Same rule as the status window's double-click, so both entry points agree on when
            // the dialog may open.
            mTrayIcon.NotifyIcon.MouseDoubleClick += delegate(System.Object o, System.Windows.Forms.MouseEventArgs e)
            {
                if ((mModel.Upgrade.UpgradeType == ModuleUpgradeType.POSITIONING_SYSTEM_UPGRADE) &&
                    (mModel.Upgrade.UpgradeState == ModuleUpgradeState.UPGRADE_COMPLETE))
                {
                    return;
                }
                else if ((mModel.Upgrade.UpgradeType == ModuleUpgradeType.MODEM_UPGRADE) &&
                    (mModel.Upgrade.UpgradeState == ModuleUpgradeState.UPGRADE_COMPLETE) &&
                    (mModel.Upgrade.ResultType != ModuleUpgradeResultType.SUCCESSFUL_UPGRADE_COMPLETE))
                {
                    return;
                }
                MbmFramework.Thread.ExecuteOnMainThread(delegate
                {
                    mDialogWindow.Show();
                });
            };
            // This style icon replaces the IconInit set above, and the icon stays hidden until the
            // model raises ShowNotifyIcon.
            mTrayIcon.NotifyIcon.Icon = mModel.Style.ApplicationTrayIcon;
            mTrayIcon.NotifyIcon.Visible = false;
        }

        /// <summary>
        /// When close main window, cancel the event and hide the window
        /// </summary>
        void OnDialogWindowClosing(object sender, CancelEventArgs e)
        {
            // User clicked X
            e.Cancel = true;
            // Cancelling keeps the window object alive, so later Show calls from the model or a
            // double-click can reopen it.
            MbmFramework.Thread.ExecuteOnMainThread(delegate
            {
                mDialogWindow.Hide();
            });
        }

        /// <summary>
        /// Do not allow window to be minimized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDialogWindowStateChanged(object sender, System.EventArgs e)
        {
            if (mDialogWindow.WindowState == WindowState.Minimized)
            {
                // Minimizing window makes window hidden in taskbar, and set non activated
                // which make it impossible to activate from tray
                mDialogWindow.Hide();
            }
        }

        void InitModel()
        {
            mModel = ModelFactory.GetInstance<MUpdaterModel>();
            // SetupTheApplication runs even when the upgrade file turns out to be absent and
            // startup is abandoned.
            mModel.SetupTheApplication();

            string uppgradeFile = MbmFramework.Registry.MUpdaterPath + "Moduleupgrade.dll";
            if (System.IO.File.Exists(uppgradeFile))
            {
                // No need to start application if we have nothing to do
                mIsStartupConditionsOk = true;
                // Model events are subscribed only when startup will proceed, so a failed start
                // never reaches the UI handlers, whose windows are not created in that case.
                mModel.ModelEvent += new ModelEventHandler(HandleModelModelEvent);
                return;
            }
            MbmFramework.Debug.Log(Debug.Severity.DIAGNOSTIC, "MUpdater failed to find upgrade, Exit Application");
            mIsStartupConditionsOk = false;
            Dispose();            
        }

        void HandleModelModelEvent(object sender, ModelEventArgs e)
        {
            // Param carries a ModelEvents value; any value with no case below is ignored.
            MUpdaterModel.ModelEvents ev = (MUpdaterModel.ModelEvents)e.Param;

            switch (ev)
            {
                case MUpdaterModel.ModelEvents.ShowNotifyIcon:
                    // Each UI change is marshalled to the main thread, which owns the windows and
                    // the tray icon.
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mTrayIcon.NotifyIcon.Visible = true;
                    });
                    break;

                case MUpdaterModel.ModelEvents.HideNotifyIcon:
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mTrayIcon.NotifyIcon.Visible = false;
                    });
                    break;

                case MUpdaterModel.ModelEvents.ShowDialogWindow:
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mDialogWindow.Show();
                    });
                    break;

                case MUpdaterModel.ModelEvents.HideDialogWindow:
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mDialogWindow.Hide();
                    });
                    break;

                case MUpdaterModel.ModelEvents.ShowPopup:
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mTrayIcon.ShowPopup(5000);
                    });
                    break;

                case MUpdaterModel.ModelEvents.HidePopup:
                    MbmFramework.Thread.ExecuteOnMainThread(delegate
                    {
                        mTrayIcon.ClosePopup();
                    });
                    break;

                case MUpdaterModel.ModelEvents.ExitApplication:
                    // Dispose marshals Shutdown to the main thread itself, so it is called
                    // directly here.
                    Dispose();
                    break;
            }
        }

        /// <summary>
        /// Run the application!
        /// </summary>
        public int Run()
        {
            // Returns 0 without entering the run loop when startup failed or the model says the
            // application should not start; otherwise it returns the result of base.Run.
            if (mIsStartupConditionsOk && mModel.CheckIfTheApplicationShouldStart())
            {
                return base.Run(mModel);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Called when application terminates
        /// </summary>
        public new void Dispose()
        {
            // Shutdown is queued on the main thread. The null check covers a failed start, where
            // InitUiElements never created the tray icon.
            MbmFramework.Thread.ExecuteOnMainThread(delegate
            {
                if(mTrayIcon != null)
                {
                    mTrayIcon.NotifyIcon.Visible = false;
                }

                base.Shutdown();
            });

            // The model and framework are released here only on a failed start; after a normal
            // start this method leaves them alone.
            if (mIsStartupConditionsOk == false)
            {
                mModel.Dispose();
                MbmFramework.Dispose();
            }
        }
    }
}
