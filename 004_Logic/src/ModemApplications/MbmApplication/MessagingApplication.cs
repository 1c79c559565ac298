/*
 * Hosts the messaging window for an IMessagingModel taken from ModelFactory. InitializeModel
 * subscribes to model events and forwards text and concatenation updates to static control
 * methods. InitializeUiElements then builds the styled main window and maps routed delete, recover
 * and double-click events onto model calls, each using e.OriginalSource as its payload. A static
 * PowerModeChanged subscription is added at startup and removed on session end and on exit.
 * Advanced Settings opens as a modal dialog that temporarily becomes Application.MainWindow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Input;
using Calvalin.Mbm.Messaging.UserControls;
using Calvalin.Mbm.Messaging.Windows;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelObject;
using Microsoft.Win32;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// Messaging application where entry is created.
    /// </summary>
    internal class MessagingApplication : MbmApplicationBase, IMbmApplication
    {
        #region Private Variables

        /// <summary>
        /// Assigned in InitializeModel. It is also the DataContext of both the main window and the
        /// Advanced Settings window.
        /// </summary>
        private IMessagingModel mModel;
        private Window mMainWindow;
        /// <summary>
        /// Non-null only while HandleOpenAdvancedSettings has the dialog open.
        /// </summary>
        private Window mAdvancedSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        public MessagingApplication(string[] args)
        {
            // The model must exist before InitializeUiElements sets it as the window's
            // DataContext.
            InitializeModel();
            InitializeUiElements();
        }

        /// <summary>
        /// Create window and set databinding to the Class Messaging Model.
        /// </summary>
        private void InitializeUiElements()
        {
            Resources = MbmPresentation.MbmStyle.MessagingStyle.GetGlobalResources();

            mMainWindow = new MainWindow();
            // The same render-mode handler is attached to the Advanced Settings window when it
            // opens.
            mMainWindow.Loaded += OnWindowLoadedSetRenderMode;
            // Closing the main window disposes the SystemComponent singleton, not mModel.
            mMainWindow.Closing += onSMSUtilityWindowClosing;
            mMainWindow.DataContext = mModel;
            mMainWindow.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed, OnHelpPressedHandler));  

            // These handlers are registered once on the window rather than on each control. Every
            // handler reads its payload from e.OriginalSource, cast to IList or SMSObject as its
            // model call needs.
            mMainWindow.AddHandler(GroupsUserControl.DeleteGroupsEvent, new RoutedEventHandler(OnDeleteGroupsEvent));

            mMainWindow.AddHandler(MessageListUserControl.MessageListDoubleClickEvent, new RoutedEventHandler(OnMessageListDoubleClick));

            mMainWindow.AddHandler(MessageListUserControl.ShiftDeleteMessagesEvent, new RoutedEventHandler(OnShiftDeleteMessagesEvent));

            mMainWindow.AddHandler(MessageListUserControl.DeleteMessagesEvent, new RoutedEventHandler(OnDeleteMessagesEvent));

            mMainWindow.AddHandler(MessageListUserControl.RecoverMessageEvent, new RoutedEventHandler(OnRecoverMessagesEvent));

            mMainWindow.AddHandler(PhoneBookControl.DeleteContactsEvent, new RoutedEventHandler(OnDeletePhoneBookEvent));

            mMainWindow.AddHandler(SearchUserControl.SearchListDoubleClickEvent, new RoutedEventHandler(OnSearchListDoubleClick));

            mMainWindow.AddHandler(SearchUserControl.DeleteItemsEvent, new RoutedEventHandler(OnSearchListDeleteItemsEvent));

            // Set explicitly so HandleOpenAdvancedSettings can restore it after temporarily
            // replacing it with the dialog. The Owner assignment there also reads this value.
            Application.Current.MainWindow = mMainWindow;

            // SystemEvents is static, so this subscription keeps a reference to the application.
            // It is removed in both OnSessionEnding and OnExit.
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }

        private void onSMSUtilityWindowClosing(object sender, CancelEventArgs e)
        {
            SystemComponent.Instance.Dispose();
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
            // Only Suspend closes message boxes; every other power mode change is ignored.
            if (e.Mode == PowerModes.Suspend)
            {
                MbmPresentation.UserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent.OnMessagingSuspendRestore);
            }
        }

        private void OnSearchListDeleteItemsEvent(object sender, RoutedEventArgs e)
        {
            mModel.SearchManager.DeleteSROFromList((IList)e.OriginalSource);
        }

        private void OnSearchListDoubleClick(object sender, RoutedEventArgs e)
        {
            mModel.SearchManager.OpenSearchListItem(e.OriginalSource);
        }

        private void OnDeletePhoneBookEvent(object sender, RoutedEventArgs e)
        {
            mModel.PhoneBook.DeleteContactFromList((IList)e.OriginalSource);
        }

        private void OnRecoverMessagesEvent(object sender, RoutedEventArgs e)
        {
            mModel.SMSList.RecoverFromTrash((IList)e.OriginalSource);
        }

        private void OnShiftDeleteMessagesEvent(object sender, RoutedEventArgs e)
        {
            // Shift+Delete passes false, so messages are not moved to the trash. A plain delete
            // passes true.
            DeleteMessages((IList)e.OriginalSource, false);
        }

        private void OnDeleteMessagesEvent(object sender, RoutedEventArgs e)
        {
            DeleteMessages((IList)e.OriginalSource, true);
        }

        private void DeleteMessages(IList smss, bool movedToTrash)
        {
            mModel.SMSList.DeleteMultipleSMS(smss, movedToTrash);
        }

        private void OnDeleteGroupsEvent(object sender, RoutedEventArgs e)
        {
            mModel.Groups.DeleteGroupFromList((IList)e.OriginalSource);
        }

        private void OnMessageListDoubleClick(object sender, RoutedEventArgs e)
        {
            // The event's OriginalSource must be an SMSObject, or this cast throws.
            mModel.UserState.ShowSMS((SMSObject)e.OriginalSource);
        }

        /// <summary>
        /// Execute method to open the help file.
        /// </summary>
        private void OnHelpPressedHandler(object sender, ExecutedRoutedEventArgs e)
        {
            ((ICommand)mModel.MbmSystem).Execute("ShowHelp_SmsManager");
        }

        private void InitializeModel()
        {
            // After this assignment, the three lambdas forward model updates to static methods on
            // the controls, so they need no reference to a window instance.
            mModel = ModelFactory.GetInstance<IMessagingModel>();
            mModel.ModelEvent += OnModelEvent;
            mModel.SendMessage.SmsNumberUpdate += new SmsContactTextBoxUpdateDelegate(text =>
                {
                    NewSMSControl.SetContactText(text);
                });
            mModel.EditMessage.SmsMessageTextBoxUpdate += new SmsMessageTextBoxUpdateDelegate(text =>
                {
                    NewSMSControl.SetMessageText(text);
                });
            mModel.Configuration.SmsMaxConcatUpdate += new SmsMaxConcatDelegate(index =>
                {
                    SmsMainUserControl.SetSmsMaxConcat(index);
                });
        }

        private void OnModelEvent(object sender, ModelEventArgs e)
        {
            // Unrecognised messages are ignored.
            switch (e.Message)
            {
                case "OpenAdvancedSettings":
                    {
                        HandleOpenAdvancedSettings();
                        break;
                    }
                case "ShowClassZeroSms":
                    MbmPresentation.UserMessage.ShowClassZeroSms(e.Param);
                    break;
                case "ShowMainWindow":
                    // Showing the window touches WPF state owned by the UI thread, so it is routed
                    // through ExecuteOnMainThread instead of being called directly.
                    MbmFramework.Thread.ExecuteOnMainThread(ShowMainWindow);
                    break;
            }
        }

        private void ShowMainWindow()
        {
            // The window is restored from minimized before Show and Activate, because Activate
            // alone would leave it minimized.
            if (mMainWindow.WindowState == WindowState.Minimized)
            {
                mMainWindow.WindowState = WindowState.Normal;
            }
            mMainWindow.Show();
            mMainWindow.Activate();
        }

        /// <summary>
        /// Creates Advanced Settings window and waits for the dialog to be
        /// done.
        /// </summary>
        private void HandleOpenAdvancedSettings()
        {
            // A new dialog is built on every open and released at the end of this method, so no
            // state is kept between openings.
            mAdvancedSettings = new AdvancedSettingsWindow();
            mAdvancedSettings.Loaded += OnWindowLoadedSetRenderMode;
            mAdvancedSettings.DataContext = mModel;
            mAdvancedSettings.CommandBindings.Add(new CommandBinding(HelpCommand.HelpPressed, OnHelpPressedHandler));
            EventHandler mAdvancedSettings_Closed = new EventHandler(OnAdvancedSettingsClosed);
            mAdvancedSettings.Closed += mAdvancedSettings_Closed;
            // MainWindow here is the Application property, which still refers to mMainWindow
            // because the swap happens on the next line.
            mAdvancedSettings.Owner = MainWindow;
            
            // Temporarily make this window the main window.
            Application.Current.MainWindow = mAdvancedSettings;
            // ShowDialog blocks until the dialog closes. OnAdvancedSettingsClosed has therefore
            // already rejected the pop-up changes before execution continues here.
            mAdvancedSettings.ShowDialog();
            // Application.Current can be null if the application shut down while the dialog was
            // open. In that case the main window is not restored.
            if(Application.Current != null)
            {
                Application.Current.MainWindow = mMainWindow;
            }

            // Clean up
            mAdvancedSettings.Closed -= mAdvancedSettings_Closed;
            // The Closed handler is removed just before this line. Clearing the bindings and
            // dropping the reference lets each open start from a fresh window.
            mAdvancedSettings.CommandBindings.Clear();
            mAdvancedSettings = null;
        }

        /// <summary>
        /// Called when Advanced Settings closed. Popup changes need to be
        /// undone, since they are done immediately when typing in the
        /// settings window.
        /// </summary>
        private void OnAdvancedSettingsClosed(object sender, EventArgs e)
        {
            // This runs on every close of the dialog, however it was closed, and discards the
            // pop-up changes applied while typing.
            mModel.Configuration.RejectPopUpChanges();
        }

        #endregion

        /// <summary>
        /// Main function to run the application.
        /// </summary>
        /// <returns>Returns -1 if the application shutdown due to error etc. Otherwise 0 is returned.</returns> 
        public int Run()
        {
            // When the start check fails, startup information is printed and 0 is returned without
            // showing the window or running the base loop.
            if (!mModel.CheckIfTheApplicationShouldStart())
            {
                PrintStartupInfoNotStarted();
                return 0;
            }
            mMainWindow.Show();

            return base.Run(mModel);
        }
    }
}
