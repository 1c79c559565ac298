/*
 * Holds one style object per application area (debug, positioning, modem, messaging, updater),
 * each created on its first read and then reused for every later read. MbmPresentation.MbmStyle
 * exposes one shared instance of this class, so all windows asking for, say, ModemStyle get the
 * same object. Getters are public while setters are internal, so only code in the same assembly
 * can replace a style. Setting one to null makes the next read construct a new default.
 */
namespace Calvalin.Mbm.Presentation
{
    public class MbmStyle
    {
        #region Debug

        /// <summary>
        /// Backing fields stay null until the matching getter runs, so no style object is
        /// constructed for an area whose style is never read.
        /// </summary>
        private Calvalin.Mbm.Debug.Style.DbgStyle mDbgStyle;
        /// <summary>
        /// Holds debug style.
        /// </summary>
        public Calvalin.Mbm.Debug.Style.DbgStyle DbgStyle
        {
            get
            {
                if (mDbgStyle == null)
                {
                    mDbgStyle = new Calvalin.Mbm.Debug.Style.DbgStyle();
                }
                return mDbgStyle;
            }
            // Internal, so callers outside the assembly cannot swap out a style object that other
            // windows may already hold.
            internal set { mDbgStyle = value; }
        } 

        #endregion

        #region Positioning

        private Calvalin.Mbm.Positioning.Style.PositioningStyle mPositioningStyle;

        /// <summary>
        /// Gets positioning style.
        /// </summary>
        public Calvalin.Mbm.Positioning.Style.PositioningStyle PositioningStyle
        {
            get
            {
                if (mPositioningStyle == null)
                {
                    // Type names are fully qualified because each style class lives in its own
                    // area namespace, which this file does not import.
                    mPositioningStyle = new Calvalin.Mbm.Positioning.Style.PositioningStyle();
                }
                return mPositioningStyle;
            }
            internal set { mPositioningStyle = value; }
        }
        #endregion

        #region Modem

        private Calvalin.Mbm.Modem.Style.ModemStyle mModemStyle;
        /// <summary>
        /// Gets modem style.
        /// </summary>
        public Calvalin.Mbm.Modem.Style.ModemStyle ModemStyle
        {
            get
            {
                if (mModemStyle == null)
                {
                    mModemStyle = new Calvalin.Mbm.Modem.Style.ModemStyle();
                }
                return mModemStyle;
            }
            internal set { mModemStyle = value; }
        } 
        #endregion

        #region Messaging

        private Calvalin.Mbm.Messaging.Style.MessagingStyle mMessagingStyle;
        /// <summary>
        /// Gets messaging style.
        /// </summary>
        public Calvalin.Mbm.Messaging.Style.MessagingStyle MessagingStyle
        {
            get
            {
                if (mMessagingStyle == null)
                {
                    mMessagingStyle = new Calvalin.Mbm.Messaging.Style.MessagingStyle();
                }
                return mMessagingStyle;
            }
            internal set { mMessagingStyle = value; }
        } 
        #endregion

        #region Updater

        private Calvalin.Mbm.Updater.Style.UpdaterStyle mUpdaterStyle;
        /// <summary>
        /// Gets Updater style.
        /// </summary>
        public Calvalin.Mbm.Updater.Style.UpdaterStyle UpdaterStyle
        {
            get
            {
                if (mUpdaterStyle == null)
                {
                    mUpdaterStyle = new Calvalin.Mbm.Updater.Style.UpdaterStyle();
                }
                return mUpdaterStyle;
            }
            internal set { mUpdaterStyle = value; }
        } 
        #endregion
    }
}
