using System;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.User
{
    /// <summary>
    /// Interface used to communicate with the user: message boxes, the PIN request,
    /// the save file dialog, class 0 SMS and the help files.
    /// </summary>
    public interface IUserMessage : IDisposable
    {
        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, CloseMessageBoxOnEvent closeOn);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, CloseMessageBoxOnEvent closeOn);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, CloseMessageBoxOnEvent closeOn);

        MbmDialogResult Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier, CloseMessageBoxOnEvent closeOn);

        /// <summary>
        /// Asks the user for a PIN code; returns the code, or an empty string if the user cancelled.
        /// </summary>
        string ShowPinRequest(string text, string header);

        MbmDialogResult ShowBuiltInMsgBox(string message, string caption, MbmMessageBoxButton buttons);

        void ShowBuiltInMsgBox(string message);

        MbmFileDialogResult ShowSaveFileDialog(string title, string filter);

        /// <summary>
        /// Displays an error message with recommendation of system reset.
        /// </summary>
        void ShowErrorWithSystem();

        void ShowClassZeroSms(object sms);

        void ShowHelpFiles(string p);

        void CloseHelpFilesBrowser();

        void CloseMessageBoxes(CloseMessageBoxOnEvent closeMessageBoxOnEvent);
    }
}
