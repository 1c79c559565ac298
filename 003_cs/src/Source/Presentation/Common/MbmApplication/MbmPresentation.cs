using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation;
using Calvalin.Mbm.User;

namespace Calvalin.Mbm
{
    /// <summary>
    /// Contains references to classes that contain methods
    /// that executes core functionality.
    /// </summary>
    public static partial class MbmPresentation
    {
        #region User
        /// <summary>
        /// Created on first read of UserMessage, unless another implementation is assigned before
        /// that.
        /// </summary>
        static IUserMessage mUserMessage;

        /// <summary>
        /// Interface used to communicate with user
        /// Call to IUserMessage.Show(Text,DialogueHeader, MsgBoxButtons, MsgBoxIcon)
        /// to display a message to the user.
        /// </summary>
        public static IUserMessage UserMessage
        {
            get
            {
                if (mUserMessage == null)
                {

                    mUserMessage = new UserMessage();

                }
                return mUserMessage;
            }
            // Assign before first use to substitute the implementation, for example
            // UserMessageMock in tests. Assigning null makes the next read build a new
            // UserMessage.
            set { mUserMessage = value; }
        }

        #endregion

        #region Message

        static MbmMessage mMbmMessage;
        /// <summary>
        /// Gets the clas that holds all different message subclasses.
        /// </summary>
        public static MbmMessage MbmMessage
        {
            get
            {
                if (mMbmMessage == null)
                {
                    mMbmMessage = new MbmMessage();
                }
                return mMbmMessage;
            }
            // Assigning null makes the next read build a new MbmMessage.
            set { mMbmMessage = value; }
        }

        #endregion

        #region Style

        private static MbmStyle mStyle;
        /// <summary>
        /// Gets the mbm style used in the application.
        /// </summary>
        public static MbmStyle MbmStyle
        {
            get
            {
                if (mStyle == null)
                {
                    mStyle = new MbmStyle();
                }
                return mStyle;
            }
            set { mStyle = value; }
        }

        #endregion

        #region Customization

        private static MbmCustomization mCustomization;
        /// <summary>
        /// Gets the mbm customization for the application
        /// </summary>
        public static MbmCustomization Customization
        {
            // There is no setter, so the instance created on first read stays for the life of the
            // process.
            get
            {
                if (mCustomization == null)
                {
                    mCustomization = new MbmCustomization();
                }
                return mCustomization;
            }
        }

        #endregion

        private static WindowHelper mWindow;
        /// <summary>
        /// Gets the WindowHelper.
        /// </summary>
        public static WindowHelper WindowHelper
        {
            // There is no setter, so the helper created on first read is the only one.
            get 
            {
                if (mWindow == null)
                {
                    mWindow = new WindowHelper();
                }
                return mWindow;
            }
        }

        /// <summary>
        /// Disposes the user message of the Presentation element.
        /// </summary>
        public static void Dispose()
        {
            // Reads the field, not the property, so a user message that was never used is not
            // created just to be disposed. Other cached members are left in place.
            if (mUserMessage != null)
            {
                mUserMessage.Dispose();
            }            
        }
    }
}
