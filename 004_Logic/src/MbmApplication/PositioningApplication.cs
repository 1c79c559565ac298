/*
 * Hosts the positioning settings GUI. It builds the positioning model and creates the main window
 * bound to it. It reacts to the model's string messages by activating the main window or by
 * opening and closing a modal advanced-settings window. Both windows bind the help command to the
 * system's ShowHelp_GpsManager command. A power-mode subscription closes suspend-sensitive message
 * boxes and is removed when the session ends or the application exits.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.Positioning.Windows;

#pragma warning disable 3008, 3009
namespace Calvalin.Mbm.MbmApplication
{
    internal class PositioningApplication : MbmApplicationBase, IMbmApplication
    {
        IPositioningModel mModel;
        Window mMainWindow = null;
        /// <summary>
        /// Non-null only while the advanced-settings dialog is open; HandleCloseAdvancedSettings
        /// relies on that.
        /// </summary>
        Window mAdvancedSettingsWindow = null;

        public PositioningApplication(string[] args)
        {
            // The model must exist before the windows, which take their resources and DataContext
            // from it.
            InitializeModel();
            InitializeGuiElements();
        }

        private void InitializeGuiElements()
        {
            Resources = mModel.Style.GetGlobalResources();

            mMainWindow = new MainWindow();
            mMainWindow.Loaded += OnWindowLoadedSetRenderMode;
            mMainWindow.DataContext = mModel;
            mMainWindow.CommandBindings.Add(new CommandBinding(Calvalin.Mbm.Input.HelpCommand.HelpPressed, OnHelpPressedHandler));
            // Registered as the application's main window; HandleOpenAdvancedSettings swaps it out
            // temporarily.
            Application.Current.MainWindow = mMainWindow;
            // SystemEvents is static and holds this handler, so it is detached again in
            // OnSessionEnding and OnExit.
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
            base.OnSessionEnding(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
            base.OnExit(e);
        }

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
            {
                MbmPresentation.UserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent.SUSPEND);
            }
        }

        /// <summary>
        /// Executes the model's MbmSystem as an ICommand, passing the help topic name as its
        /// parameter.
        /// </summary>
        private void OnHelpPressedHandler(object sender, ExecutedRoutedEventArgs e)
        {
            ((ICommand)mModel.MbmSystem).Execute("ShowHelp_GpsManager");
        }

        private void InitializeModel()
        {
            mModel = ModelFactory.GetInstance<IPositioningModel>();
            mModel.ModelEvent += OnModelEvent;
            // The GUI opens on the first tab.
            mModel.UserState.SelectedGuiTab = 0;
        }

        private void OnModelEvent(object sender, ModelEventArgs e)
        {
            // Message is cast to string; messages other than these three are ignored.
            switch ((string)e.Message)
            {
                case "OpenGUI":
                    HandleOpenGui();
                    break;

                case "OpenAdvancedSettings":
                    HandleOpenAdvancedSettings();
                    break;

                case "CloseAdvancedSettings":
                    HandleCloseAdvancedSettings();
                    break;
            }
        }

        private void HandleCloseAdvancedSettings()
        {
            MbmFramework.Thread.ExecuteOnMainThread(delegate
            {
                if (mAdvancedSettingsWindow != null)
                {
                    mAdvancedSettingsWindow.Close();
                }
            });
        }

        private void HandleOpenAdvancedSettings()
        {
            // A fresh window is built on each open, since a closed WPF window cannot be shown
            // again.
            mAdvancedSettingsWindow = new AdvancedSettingsWindow();
            mAdvancedSettingsWindow.Loaded += OnWindowLoadedSetRenderMode;
            mAdvancedSettingsWindow.DataContext = mModel;
            mAdvancedSettingsWindow.CommandBindings.Add(new CommandBinding(Calvalin.Mbm.Input.HelpCommand.HelpPressed, OnHelpPressedHandler));

            EventHandler closeEvent = new System.EventHandler(OnAdvancedSettingsWindowClosed);
            mAdvancedSettingsWindow.Closed += closeEvent;

            mAdvancedSettingsWindow.Owner = mMainWindow;
            // While the dialog is open, it is the application's main window.
            Application.Current.MainWindow = mAdvancedSettingsWindow; 
            // ShowDialog blocks until the window closes, so the lines after it run only as
            // cleanup.
            mAdvancedSettingsWindow.ShowDialog(); 
            //when advanced settings window is closed, set back main window as application main window           
            if (Application.Current != null)
            {
                Application.Current.MainWindow = mMainWindow;
            }

            // Clearing the bindings, removing the Closed handler and nulling the field makes any
            // later close request do nothing.
            mAdvancedSettingsWindow.CommandBindings.Clear();
            mAdvancedSettingsWindow.Closed -= closeEvent;
            mAdvancedSettingsWindow = null;
        }

        private void OnAdvancedSettingsWindowClosed(object sender, EventArgs e)
        {
            // Every close of the advanced-settings window, however it is triggered, calls
            // RejectChanges on the SUPL configuration.
            mModel.Configuration.SuplConfig.RejectChanges();
        }

        private void HandleOpenGui()
        {
            MbmFramework.Thread.ExecuteOnMainThread(delegate
            {
                // Restores a minimized window before activating it, so it comes to the front.
                mMainWindow.WindowState = WindowState.Normal;
                mMainWindow.Activate();
            });
        }

        public int Run()
        {
            // Returns 0 without showing anything when the model says not to start; otherwise the
            // main window is shown before the run loop starts.
            if (!mModel.CheckIfTheApplicationShouldStart())
            {
                return 0;
            }
            mMainWindow.Show();
            return base.Run(mModel);
        }
    }
}
