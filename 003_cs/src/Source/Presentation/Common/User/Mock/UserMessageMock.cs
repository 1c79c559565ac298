/*
 * Stands in for the user-interaction interface: instead of showing dialogs, it records what would
 * have been displayed and returns answers set in advance. The interface members are implemented
 * explicitly, so they are reachable only through an IUserMessage reference, for example after an
 * instance is assigned to MbmPresentation.UserMessage. A caller sets ShowReturnValue,
 * PinRequestReturnValue or SaveFileDialogReturnValue beforehand, then reads LastMessage,
 * ClassZeroSms or HelpFile afterwards.
 */
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.User.Mock
{
    /// <summary>
    /// This class is used for mocking user messages, and it should be used in SystemTest.
    /// </summary>
    public class UserMessageMock : IUserMessage
    {
        #region IUserMessage Members

        /// <summary>
        /// Gets or sets the return value.
        /// </summary>
        /// <value>The show return value.</value>
        public MbmDialogResult ShowReturnValue { get; set; }

        /// <summary>
        /// Gets or sets the text of the last message shown.
        /// </summary>
        public string LastMessage { get; set; }

        /// <summary>
        /// Gets or sets the answer to a PIN request and to the save-file dialog.
        /// </summary>
        public string PinRequestReturnValue { get; set; }
        /// <summary>
        /// ShowSaveFileDialog returns this object as is, so that call yields null unless a result
        /// has been assigned here.
        /// </summary>
        public MbmFileDialogResult SaveFileDialogReturnValue { get; set; }

        /// <summary>
        /// Gets the class-0 SMS and the help page last shown.
        /// </summary>
        public object ClassZeroSms { get; private set; }
        /// <summary>
        /// With private setters, only ShowClassZeroSms, ShowHelpFiles and CloseHelpFilesBrowser
        /// change ClassZeroSms and HelpFile.
        /// </summary>
        public string HelpFile { get; private set; }

        #region IUserMessage Members

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image)
		{
			// Each Show overload ignores the header, buttons, image, size and close event, and
			// keeps only the text, so the message the user would have read can be checked.
			LastMessage = text;
			return ShowReturnValue;
		}

		/// <summary>
		/// This overload neither records the text nor uses ShowReturnValue; it answers OK, so
		/// LastMessage still holds the previous message after it runs.
		/// </summary>
		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height)
        {
            return MbmDialogResult.OK;            
        }

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, CloseMessageBoxOnEvent closeOn)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, CloseMessageBoxOnEvent closeOn)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, CloseMessageBoxOnEvent closeOn)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier, CloseMessageBoxOnEvent closeOn)
		{
			LastMessage = text;
			return ShowReturnValue;
		}

        string IUserMessage.ShowPinRequest(string text, string header)
        {
            // A PIN request counts as a message too, so LastMessage is overwritten before the
            // preset PIN is returned.
            LastMessage = text;
            return PinRequestReturnValue;
        }

        MbmDialogResult IUserMessage.ShowBuiltInMsgBox(string message, string caption, MbmMessageBoxButton buttons)
        {
            LastMessage = message;
            return ShowReturnValue;
        }

        void IUserMessage.ShowBuiltInMsgBox(string message)
        {
            LastMessage = message;
        }

        MbmFileDialogResult IUserMessage.ShowSaveFileDialog(string title, string filter)
        {
            return SaveFileDialogReturnValue;
        }

        /// <summary>
        /// Does nothing, as do CloseMessageBoxes and Dispose, so calling them leaves the recorded
        /// state unchanged.
        /// </summary>
        void IUserMessage.ShowErrorWithSystem()
        {
        }

        void IUserMessage.ShowClassZeroSms(object sms)
        {
            ClassZeroSms = sms;
        }

        void IUserMessage.ShowHelpFiles(string p)
        {
            HelpFile = p;
        }

        void IUserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent closeMessageBoxOnEvent)
        {
        }
        #endregion

        /// <summary>
        /// Closes the help files browser.
        /// </summary>
        public void CloseHelpFilesBrowser()
        {
            // Resets HelpFile to null, the same state it has before any ShowHelpFiles call.
            HelpFile = null;
        }
        #endregion 

        #region IDisposable Members

        void System.IDisposable.Dispose()
        {
        }

        #endregion
    }
}
