/*
 * Holds four customization objects, for the modem, messaging, positioning and single-application
 * areas. Each getter fetches its object from that type's Instance() on first read and keeps it for
 * later reads. A setter can replace the object, and setting null makes the next read call
 * Instance() again.
 */
namespace Calvalin.Mbm.Customization
{
    public class MbmCustomization
    {
        #region Constructor

        /// <summary>
        /// Internal, so only code in this assembly can create an instance.
        /// </summary>
        internal MbmCustomization()
        {
            //nothing to be done here
        }

        #endregion

        #region MbmCustomization Members

        #region "Modem"

        private IWMCustomization mModem;
        public IWMCustomization Modem
        {
            get
            {
                // Lazy: Instance() is not called until the property is first read, or read again
                // after being set to null.
                if (mModem == null)
                {
                    mModem = WMCustomization.Instance();
                }
                return mModem;
            }
            set { mModem = value; }
        }

        #endregion

        #region "Messaging"

        private SMSCustomization mMessaging;
        public SMSCustomization Messaging
        {
            get
            {
                if (mMessaging == null)
                {
                    mMessaging = SMSCustomization.Instance();
                }
                return mMessaging;
            }
            set { mMessaging = value; }
        }

        #endregion

        #region "Positioning"

        private GPSCustomization mPositioning;
        public GPSCustomization Positioning
        {
            get
            {
                if (mPositioning == null)
                {
                    mPositioning = GPSCustomization.Instance();
                }
                return mPositioning;
            }
            set { mPositioning = value; }
        }

        #endregion

        #region "SingleApp"

        private SACustomization mSingleApp;
        public SACustomization SingleApp
        {
            get
            {
                if (mSingleApp == null)
                {
                    mSingleApp = SACustomization.Instance();
                }
                return mSingleApp;
            }
            set { mSingleApp = value; }
        }

        #endregion

        #endregion
    }
}
