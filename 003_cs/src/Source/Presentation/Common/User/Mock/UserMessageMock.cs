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

        #region IUserMessage Members

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height)
        {
            return MbmDialogResult.OK;            
        }

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, CloseMessageBoxOnEvent closeOn)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, CloseMessageBoxOnEvent closeOn)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, CloseMessageBoxOnEvent closeOn)
		{
			throw new System.NotImplementedException();
		}

		MbmDialogResult IUserMessage.Show(string text, string header, MbmMessageBoxButton buttons, MbmMessageBoxImage image, int Width, int Height, MbmDialogIdentifier showCheckBox, string identifier, CloseMessageBoxOnEvent closeOn)
		{
			throw new System.NotImplementedException();
		}

        string IUserMessage.ShowPinRequest(string text, string header)
        {
            throw new System.NotImplementedException();
        }

        MbmDialogResult IUserMessage.ShowBuiltInMsgBox(string message, string caption, MbmMessageBoxButton buttons)
        {
            throw new System.NotImplementedException();
        }

        void IUserMessage.ShowBuiltInMsgBox(string message)
        {
            throw new System.NotImplementedException();
        }

        MbmFileDialogResult IUserMessage.ShowSaveFileDialog(string title, string filter)
        {
            throw new System.NotImplementedException();
        }

        void IUserMessage.ShowErrorWithSystem()
        {
            throw new System.NotImplementedException();
        }

        void IUserMessage.ShowClassZeroSms(object sms)
        {
            throw new System.NotImplementedException();
        }

        void IUserMessage.ShowHelpFiles(string p)
        {
            throw new System.NotImplementedException();
        }

        void IUserMessage.CloseMessageBoxes(CloseMessageBoxOnEvent closeMessageBoxOnEvent)
        {
            throw new System.NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Closes the help files browser.
        /// </summary>
        public void CloseHelpFilesBrowser()
        {
            throw new System.NotImplementedException();
        }
        #endregion 

        #region IDisposable Members

        void System.IDisposable.Dispose()
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
