/*
 * Shows message boxes, a PIN prompt, a save file dialog, the class 0 SMS window and the help
 * viewer, running most of them inside MbmFramework.Thread.ExecuteOnMainThread lambdas that write
 * their answer into a captured local, which the method then returns. Every Show overload ends in
 * the nine-parameter Show. With a dialog identifier, that Show can skip the box and return an
 * answer stored in MessageBoxDataSource, keyed by utility name and box name. CreateMessageBox
 * builds each box, and ShowMessageBox keeps it in mOpenMessageBoxes while it is modal so that
 * CloseMessageBoxes can close it on an event. Dispose closes boxes marked CloseEveryTime and the
 * help viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.Messaging.UserControls;

namespace Calvalin.Mbm.User
{
    /// <summary>
    /// Communicates with the user through the MessageBoxWM window, the save file dialog,
    /// the class 0 SMS window and the help file viewer. All windows are shown on the main thread.
    /// </summary>
    public class UserMessage : IUserMessage
    {
        #region Fields

        // Typed object, not by their WPF types, so that this class loads where WPF does not (the tests under
        // Mono set MbmPresentation.UserMessage to a mock, and its getter names this class).
        private List<object> mOpenMessageBoxes = new List<object>();
        /// <summary>
        /// Holds the one open help viewer, or null; its Closed handler clears it, so the next
        /// ShowHelpFiles builds a new window.
        /// </summary>
        private object mHelpfileViewer;

        #endregion

        #region IUserMessage Members

        /// <summary>
        /// The shorter overloads pass defaults: width and height 0 mean size to content in
        /// CreateMessageBox, MbmDialogIdentifier.None means no check box, a null identifier names
        /// the box after showCheckBox, and CloseMessageBoxOnEvent.None is the close event.
        /// </summary>
        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image)
        {
            return Show(text, header, buttons, image, 0, 0, MbmDialogIdentifier.None, null, CloseMessageBoxOnEvent.None);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height)
        {
            return Show(text, header, buttons, image, Width, Height, MbmDialogIdentifier.None, null, CloseMessageBoxOnEvent.None);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox)
        {
            return Show(text, header, buttons, image, Width, Height, showCheckBox, null, CloseMessageBoxOnEvent.None);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier)
        {
            return Show(text, header, buttons, image, Width, Height, showCheckBox, identifier, CloseMessageBoxOnEvent.None);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, CloseMessageBoxOnEvent closeOn)
        {
            return Show(text, header, buttons, image, 0, 0, MbmDialogIdentifier.None, null, closeOn);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, CloseMessageBoxOnEvent closeOn)
        {
            return Show(text, header, buttons, image, Width, Height, MbmDialogIdentifier.None, null, closeOn);
        }

        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, CloseMessageBoxOnEvent closeOn)
        {
            return Show(text, header, buttons, image, Width, Height, showCheckBox, null, closeOn);
        }

        /// <summary>
        /// Shows a message box. With a dialog identifier the box has a "do not show again" check box;
        /// once it is checked, the box is not shown again and the answer given then is returned.
        /// </summary>
        public MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier, CloseMessageBoxOnEvent closeOn)
        {
            MbmDialogResult result = MbmDialogResult.None;
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                string utility = GetUtility();
                // An explicit identifier overrides the enum name, so one MbmDialogIdentifier can
                // key several stored answers; with identifier null and showCheckBox X the key is
                // "X".
                string msgBoxName = identifier ?? showCheckBox.ToString();
                MessageBoxDataSource dataSource = null;
                CheckBox doNotShowAgain = null;

                if (showCheckBox != MbmDialogIdentifier.None)
                {
                    dataSource = new MessageBoxDataSource();
                    // When the stored flag says not to show again, the stored answer is returned
                    // and the return leaves only the lambda, so no window is built.
                    if (!dataSource.GetShowMsgBoxAgain(utility, msgBoxName))
                    {
                        // The answer was stored by name via result.ToString(), so "Yes" parses
                        // back to MbmDialogResult.Yes; Enum.Parse throws if the stored text is not
                        // a member name.
                        result = (MbmDialogResult)Enum.Parse(typeof(MbmDialogResult), dataSource.GetMsgBoxAnswer(utility, msgBoxName));
                        return;
                    }
                    // The check box text comes from the running utility's message set, and the top
                    // margin separates it from the message text.
                    doNotShowAgain = new CheckBox { Content = GetMessage().DoNotShowThisWarningAgain, Margin = new Thickness(0, 10, 0, 0) };
                }

                MessageBoxWM messageBox = CreateMessageBox(text, header, buttons, image, Width, Height, doNotShowAgain);
                // CloseMessageBoxes compares this value against the event it is given.
                messageBox.CloseEvent = closeOn;
                result = ShowMessageBox(messageBox);

                // IsChecked is a nullable bool, so it is compared with true; without a check box
                // doNotShowAgain is null and nothing is saved.
                if (doNotShowAgain != null && doNotShowAgain.IsChecked == true)
                {
                    // Writes the show-again flag as false together with the answer given now; the
                    // next call reads both at the check above.
                    dataSource.SetShowMsgBoxProperies(utility, msgBoxName, false, result.ToString());
                }
            });
            return result;
        }

        public string ShowPinRequest(string text, string header)
        {
            // Stays empty unless OK is pressed, so a cancelled prompt and an empty PIN entered
            // with OK both return an empty string.
            string pin = string.Empty;
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                PasswordBox pinBox = new PasswordBox { Margin = new Thickness(0, 10, 0, 0) };
                MessageBoxWM messageBox = CreateMessageBox(text, header, MbmMessageBoxButton.OKCancel, MbmMessageBoxImage.Question, 0, 0, pinBox);
                // Focus is set on Loaded because the PasswordBox is only in the window's visual
                // tree once the window has loaded.
                messageBox.Loaded += (sender, e) => pinBox.Focus();
                if (ShowMessageBox(messageBox) == MbmDialogResult.OK)
                {
                    pin = pinBox.Password;
                }
            });
            return pin;
        }

        /// <summary>
        /// Runs on the calling thread with the WPF MessageBox, without going through
        /// ExecuteOnMainThread.
        /// </summary>
        public MbmDialogResult ShowBuiltInMsgBox(string message, string caption, MbmMessageBoxButton buttons)
        {
            // OK, SaveChange and any other value fall through to a plain OK button, since only
            // three button sets have a built-in match.
            MessageBoxButton button = MessageBoxButton.OK;
            switch (buttons)
            {
                case MbmMessageBoxButton.OKCancel:
                    button = MessageBoxButton.OKCancel;
                    break;
                case MbmMessageBoxButton.YesNo:
                    button = MessageBoxButton.YesNo;
                    break;
                case MbmMessageBoxButton.YesNoCancel:
                    button = MessageBoxButton.YesNoCancel;
                    break;
            }

            // Maps the WPF result back one to one; MessageBoxResult.None or any other value
            // becomes MbmDialogResult.None.
            switch (MessageBox.Show(message, caption, button))
            {
                case MessageBoxResult.OK:
                    return MbmDialogResult.OK;
                case MessageBoxResult.Cancel:
                    return MbmDialogResult.Cancel;
                case MessageBoxResult.Yes:
                    return MbmDialogResult.Yes;
                case MessageBoxResult.No:
                    return MbmDialogResult.No;
                default:
                    return MbmDialogResult.None;
            }
        }

        public void ShowBuiltInMsgBox(string message)
        {
            MessageBox.Show(message);
        }

        public MbmFileDialogResult ShowSaveFileDialog(string title, string filter)
        {
            // On cancel, FileName is left unset and only DialogResult is filled.
            MbmFileDialogResult result = new MbmFileDialogResult();
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
                // A null title keeps the dialog's default title.
                if (title != null)
                {
                    dialog.Title = title;
                }
                dialog.Filter = filter;
                // ShowDialog returns a nullable bool; false and null both count as Cancel.
                if (dialog.ShowDialog() == true)
                {
                    result.DialogResult = MbmDialogResult.OK;
                    result.FileName = dialog.FileName;
                }
                else
                {
                    result.DialogResult = MbmDialogResult.Cancel;
                }
            });
            return result;
        }

        /// <summary>
        /// Displays an error message with recommendation of system reset. Used before any application
        /// window exists, so the built in message box is used.
        /// </summary>
        public void ShowErrorWithSystem()
        {
            // The built-in box is used because no application window exists yet, and the text is
            // fixed English rather than taken from a message set.
            MessageBox.Show("The application could not be started because the system is not set up correctly. " +
                "Please restart the computer, and reinstall the application if the problem remains.",
                "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// The window is not modal and not added to mOpenMessageBoxes, so CloseMessageBoxes and
        /// Dispose leave it open; it closes itself through the control's ClosePressed event.
        /// </summary>
        public void ShowClassZeroSms(object sms)
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                ViewClassZeroSMSControl control = new ViewClassZeroSMSControl(sms);
                Window window = new Window
                {
                    Content = control,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Topmost = true
                };
                control.ClosePressed += (sender, e) => window.Close();
                window.Show();
            });
        }

        /// <summary>
        /// Reuses an open viewer for p; Show comes first so a new window exists, then Navigate,
        /// then Normal restores a minimized window and Activate brings it to the front.
        /// </summary>
        public void ShowHelpFiles(string p)
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                HelpfileViewer viewer = mHelpfileViewer as HelpfileViewer;
                if (viewer == null)
                {
                    viewer = new HelpfileViewer();
                    // Clearing the field on Closed keeps a closed window from being reused,
                    // because a closed WPF window cannot be shown again.
                    viewer.Closed += (sender, e) => mHelpfileViewer = null;
                    mHelpfileViewer = viewer;
                }
                viewer.Show();
                viewer.helpFileBrowser.Navigate(p);
                viewer.WindowState = WindowState.Normal;
                viewer.Activate();
            });
        }

        public void CloseHelpFilesBrowser()
        {
            // The outer check skips the dispatch when no viewer is open; the inner check repeats
            // it because the field can be cleared before the lambda runs.
            if (mHelpfileViewer != null)
            {
                MbmFramework.Thread.ExecuteOnMainThread(() =>
                {
                    if (mHelpfileViewer != null)
                    {
                        ((HelpfileViewer)mHelpfileViewer).Close();
                    }
                });
            }
        }

        /// <summary>
        /// Closes the open message boxes that are to be closed on the event, and those
        /// to be closed on every event.
        /// </summary>
        public void CloseMessageBoxes(CloseMessageBoxOnEvent closeMessageBoxOnEvent)
        {
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                // Iterates over a copy, because closing a box lets its ShowMessageBox remove it
                // from mOpenMessageBoxes.
                foreach (MessageBoxWM messageBox in mOpenMessageBoxes.ToList())
                {
                    // A box closes when its event matches exactly, and a CloseEveryTime box closes
                    // on any non-None event; for example, a box shown with CloseEveryTime closes
                    // for event X, while a box shown with event Y stays open.
                    if (messageBox.CloseEvent == closeMessageBoxOnEvent ||
                        (messageBox.CloseEvent == CloseMessageBoxOnEvent.CloseEveryTime && closeMessageBoxOnEvent != CloseMessageBoxOnEvent.None))
                    {
                        messageBox.Close();
                    }
                }
            });
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Passing CloseEveryTime closes only the boxes shown with CloseEveryTime; boxes
            // waiting for some other event stay open.
            CloseMessageBoxes(CloseMessageBoxOnEvent.CloseEveryTime);
            CloseHelpFilesBrowser();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The box is in mOpenMessageBoxes only while ShowDialog blocks, and finally removes it
        /// even if ShowDialog throws; Result is read after the window has closed.
        /// </summary>
        private MbmDialogResult ShowMessageBox(MessageBoxWM messageBox)
        {
            mOpenMessageBoxes.Add(messageBox);
            try
            {
                messageBox.ShowDialog();
            }
            finally
            {
                mOpenMessageBoxes.Remove(messageBox);
            }
            return messageBox.Result;
        }

        /// <summary>
        /// Fills the MessageBoxWM window: header, image, text, an extra control (check box or PIN box) and the buttons.
        /// </summary>
        private MessageBoxWM CreateMessageBox(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int width, int height, Control extra)
        {
            Calvalin.Mbm.Message.Message message = GetMessage();
            // The Modem customization supplies the background, font colour, font size and images
            // used below.
            ICustomization customization = (ICustomization)MbmPresentation.Customization.Modem;

            MessageBoxWM messageBox = new MessageBoxWM();
            messageBox.Title = header;
            messageBox.ResizeMode = ResizeMode.NoResize;
            // Fixed size is used only when both values are positive; for example, width 400 with
            // height 0 sizes to content, up to 500 wide.
            if (width > 0 && height > 0)
            {
                messageBox.Width = width;
                messageBox.Height = height;
            }
            else
            {
                messageBox.SizeToContent = SizeToContent.WidthAndHeight;
                messageBox.MaxWidth = 500;
            }
            // A null brush keeps the window's own background; the same rule holds for the font
            // colour below.
            if (customization.GenericMessageBoxBGColor != null)
            {
                messageBox.Background = customization.GenericMessageBoxBGColor;
            }

            // The template's first StackPanel is taken as the button panel; LINQ First throws if
            // theGrid has none.
            StackPanel buttonPanel = messageBox.theGrid.Children.OfType<StackPanel>().First();
            // Row 0 takes the remaining space for the content and row 1 fits the buttons; the
            // content panel added later has no row set, so it lands in row 0.
            messageBox.theGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            messageBox.theGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(buttonPanel, 1);
            buttonPanel.Margin = new Thickness(10);

            TextBlock textBlock = new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, VerticalAlignment = VerticalAlignment.Center };
            if (customization.GenericMessageBoxContentFontColor != null)
            {
                textBlock.Foreground = customization.GenericMessageBoxContentFontColor;
            }
            // A size of 0 or less keeps the default font size.
            if (customization.GenericMessageBoxContentFontSize > 0)
            {
                textBlock.FontSize = customization.GenericMessageBoxContentFontSize;
            }

            DockPanel textPanel = new DockPanel();
            ImageSource imageSource = GetImage(customization, image);
            if (imageSource != null)
            {
                // Docked left at 32 by 32, the image sits beside the text, and the text, as the
                // last child, fills the rest of the DockPanel.
                Image imageControl = new Image { Source = imageSource, Width = 32, Height = 32, Margin = new Thickness(0, 0, 10, 0), VerticalAlignment = VerticalAlignment.Top };
                DockPanel.SetDock(imageControl, Dock.Left);
                textPanel.Children.Add(imageControl);
            }
            textPanel.Children.Add(textBlock);

            StackPanel contentPanel = new StackPanel { Margin = new Thickness(10) };
            contentPanel.Children.Add(textPanel);
            // The extra control (the do-not-show check box or the PIN box) sits under the text.
            if (extra != null)
            {
                contentPanel.Children.Add(extra);
            }
            messageBox.theGrid.Children.Add(contentPanel);

            // The template's buttons are told apart by their Content text, so visibility is
            // computed from that name before the content is replaced with localized text.
            foreach (Button button in buttonPanel.Children.OfType<Button>())
            {
                button.MinWidth = 75;
                button.Margin = new Thickness(5, 0, 0, 0);
                string name = (string)button.Content;
                button.Visibility = IsButtonShown(name, buttons) ? Visibility.Visible : Visibility.Collapsed;
                switch (name)
                {
                    case "Yes": button.Content = message.Yes; break;
                    case "No": button.Content = message.No; break;
                    case "OK": button.Content = message.Ok; break;
                    // IsCancel lets the Escape key press Cancel.
                    case "Cancel": button.Content = message.Cancel; button.IsCancel = true; break;
                    case "Save": button.Content = message.Save; break;
                    case "Change": button.Content = message.Change; break;
                }
            }

            return messageBox;
        }

        /// <summary>
        /// OK, and any value without its own case, shows only the OK button.
        /// </summary>
        private static bool IsButtonShown(string name, MbmMessageBoxButton buttons)
        {
            switch (buttons)
            {
                case MbmMessageBoxButton.OKCancel:
                    return name == "OK" || name == "Cancel";
                case MbmMessageBoxButton.YesNoCancel:
                    return name == "Yes" || name == "No" || name == "Cancel";
                case MbmMessageBoxButton.YesNo:
                    return name == "Yes" || name == "No";
                case MbmMessageBoxButton.SaveChange:
                    return name == "Save" || name == "Change";
                default:
                    return name == "OK";
            }
        }

        /// <summary>
        /// Information and Asterisk share one image; any other value returns null, and
        /// CreateMessageBox then adds no image.
        /// </summary>
        private static ImageSource GetImage(ICustomization customization, MbmMessageBoxImage image)
        {
            switch (image)
            {
                case MbmMessageBoxImage.Error:
                    return customization.MessageBoxErrorImage;
                case MbmMessageBoxImage.Hand:
                    return customization.MessageBoxForbiddenImage;
                case MbmMessageBoxImage.Stop:
                    return customization.MessageBoxStopImage;
                case MbmMessageBoxImage.Question:
                    return customization.MessageBoxQuestionImage;
                case MbmMessageBoxImage.Exclamation:
                    return customization.MessageBoxExclamationImage;
                case MbmMessageBoxImage.Warning:
                    return customization.MessageBoxWarningImage;
                case MbmMessageBoxImage.Information:
                case MbmMessageBoxImage.Asterisk:
                    return customization.MessageBoxInfoImage;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The messages of the running utility.
        /// </summary>
        private static Calvalin.Mbm.Message.Message GetMessage()
        {
            // The SMS and GPS processes have their own message sets; every other process uses the
            // modem messages.
            switch (MbmFramework.Process.CurrentProcess)
            {
                case MbmProcesses.SMS:
                    return MbmPresentation.MbmMessage.MessagingMessage;
                case MbmProcesses.GPS:
                    return MbmPresentation.MbmMessage.PositioningMessage;
                default:
                    return MbmPresentation.MbmMessage.ModemMessage;
            }
        }

        /// <summary>
        /// The utility under which MessageBoxDataSource keeps the "do not show again" answers.
        /// </summary>
        private static string GetUtility()
        {
            // The returned string is the utility key that Show uses to read and write stored
            // answers in MessageBoxDataSource, so a different string reads different entries.
            switch (MbmFramework.Process.CurrentProcess)
            {
                case MbmProcesses.SMS:
                    return "SMS";
                case MbmProcesses.GPS:
                    return "GPS";
                default:
                    return "WM";
            }
        }

        #endregion
    }
}
