/*
 * Lazily creates and caches one instance of each message type the presentation layer uses, handing
 * each out through its own property. MbmPresentation.MbmMessage builds one of these on first read,
 * so callers reach, for example, the debug message as MbmPresentation.MbmMessage.DbgMessage. Each
 * setter replaces the cached object, which lets a caller swap in another instance that every later
 * read then returns.
 */
namespace Calvalin.Mbm.Message
{
    /// <summary>
    /// Holds all different types of message sub classes
    /// </summary>
    public class MbmMessage
    {
        DbgMessage mDbgMessage;
        /// <summary>
        /// Current DBG message.
        /// </summary>
        public DbgMessage DbgMessage
        {
            get 
            {
                // The null check is the only guard, so assigning null through the setter makes the
                // next read create a fresh object rather than return null.
                if (mDbgMessage == null)
                {
                    mDbgMessage = new DbgMessage();
                }
                return mDbgMessage;
            }
            set { mDbgMessage = value; }
        }

        WMMessage mModemMessage;
        /// <summary>
        /// Current Modem message.
        /// </summary>
        public WMMessage ModemMessage
        {
            get
            {
                if (mModemMessage == null)
                {
                    // Unlike DbgMessage, which is built with new, the modem, messaging,
                    // positioning and updater messages come from each type's static Instance
                    // method, and the result is cached here after the first call.
                    mModemMessage = WMMessage.Instance();
                }
                return mModemMessage;
            }
            set { mModemMessage = value; }
        }

        SmsMessage mMessagingMessage;
        /// <summary>
        /// Current Messaging message.
        /// </summary>
        public SmsMessage MessagingMessage
        {
            get
            {
                if (mMessagingMessage == null)
                {
                    mMessagingMessage = SmsMessage.Instance();
                }
                return mMessagingMessage;
            }
            set { mMessagingMessage = value; }
        }

        GpsMessage mPositioningMessage;
        /// <summary>
        /// Current Positoning message.
        /// </summary>
        public GpsMessage PositioningMessage
        {
            get
            {
                if (mPositioningMessage == null)
                {
                    mPositioningMessage = GpsMessage.Instance();
                }
                return mPositioningMessage;
            }
            set { mPositioningMessage = value; }
        }

        UpdaterMessage mUpdaterMessage;
        /// <summary>
        /// Current update message.
        /// </summary>
        public UpdaterMessage UpdaterMessage
        {
            get
            {
                if (mUpdaterMessage == null)
                {
                    mUpdaterMessage = UpdaterMessage.Instance();
                }
                return mUpdaterMessage;
            }
            set { mUpdaterMessage = value; }
        }

        /// <summary>
        /// Gets the message if .NET is not installed
        /// </summary>
        public string DotNetNotInstalled
        {
            get 
            {
                // Built as a new string on every read, with the line breaks taken from
                // Environment.NewLine so they match the platform's separator.
                return "This application requires .NET Framework 3.5 SP1 or " +
                "greater. " + System.Environment.NewLine + "To download this " +
                "required update go to " + System.Environment.NewLine +
                "http://www.microsoft.com/downloads";
            }
        }
    }
}
