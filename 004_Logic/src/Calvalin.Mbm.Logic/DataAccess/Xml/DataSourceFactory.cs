namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// A factory providing the data source instances.
    /// </summary>
    public static class DataSourceFactory
    {
        // SMS
        private static ISmsXmlDataSource mSmsXmlDataSource;

        /// <summary>
        /// Gets the SMS XML data source.
        /// </summary>
        /// <value>The SMS XML data source.</value>
        public static ISmsXmlDataSource SmsXmlDataSource 
        { 
            // The first read creates the XML-backed source. A value assigned earlier through the
            // setter is returned instead.
            get 
            { 
                if (mSmsXmlDataSource == null)
                {
                    mSmsXmlDataSource = new SmsXmlDataSource();
                }
                return mSmsXmlDataSource;
            }
            set
            {
                // Assigning a mock here swaps the source for all later reads. Assigning null makes
                // the next read create a new default instance.
                mSmsXmlDataSource = value;
            }
        }

        // Notification Data Source
        private static IActivationNotificationDataSource mNotificationData;

        /// <summary>
        /// Activation Notification Data
        /// </summary>
        /// <value>The notification data.</value>
        public static IActivationNotificationDataSource NotificationData 
        { 
            get 
            { 
                if ( mNotificationData == null )
                {
                    // Same lazy pattern: created on first read unless an instance was injected.
                    mNotificationData = new ActivationNotificationDataSource();
                }

                return mNotificationData; 
            } 
            set 
            { 
                mNotificationData = value; 
            } 
        }

        // Reminder Data
        private static IActivationReminderDataSource mReminderData;

        /// <summary>
        /// Gets or sets the activation reminder data.
        /// </summary>
        /// <value>The reminder data.</value>
        public static IActivationReminderDataSource ReminderData 
        { 
            get 
            { 
                if ( mReminderData == null )
                {
                    // Same lazy pattern: created on first read unless an instance was injected.
                    mReminderData = new ActivationReminderDataSource();
                }

                return mReminderData; 
            } 
            set 
            { 
                mReminderData = value; 
            } 
        }

        // Phone Directory
        private static IPhoneBookXmlDataSource mPhoneBookXmlData;

        /// <summary>
        /// Gets or sets the phone book XML data.
        /// </summary>
        /// <value>The phone book XML data.</value>
        public static IPhoneBookXmlDataSource PhoneBookXmlData 
        { 
            get 
            { 
                if ( mPhoneBookXmlData == null )
                {
                    // Same lazy pattern: created on first read unless an instance was injected.
                    mPhoneBookXmlData = new PhoneBookXmlDataSource();
                }

                return mPhoneBookXmlData; 
            } 
            set 
            { 
                mPhoneBookXmlData = value; 
            } 
        }

        // Connection Data Source
        private static Interface.IConnectionConfigurationDataSource mConnectionData;

        /// <summary>
        /// Gets or sets the connection data.
        /// </summary>
        /// <value>The connection data.</value>
        public static Interface.IConnectionConfigurationDataSource ConnectionData
        {
            get
            {
                if (mConnectionData == null)
                {
                    // Same lazy pattern. Setting null here also resets to a fresh default on the
                    // next read.
                    mConnectionData = new ConnectionConfigurationDataSource();
                }

                return mConnectionData;
            }
            set
            {
                mConnectionData = value;
            }
        }

    }
}
