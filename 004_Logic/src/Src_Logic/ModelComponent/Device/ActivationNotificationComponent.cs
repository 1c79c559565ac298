/*
 * Sends a one-time activation notification over HTTP on a background thread and records the
 * outcome in stored notification data keyed by the SIM's ICCID. StartNotification starts a worker
 * that waits, checks the connection, syncs the stored data and asks ShouldSendNotification; only
 * then does SendNotification build the message with CreateMessage and post it with retries.
 * StopNotification and Dispose abort the worker, and mLockObject serializes every start, stop and
 * abort. Device and SIM are looked up through ModelComponentFactory on every access, so they
 * follow any replacement set there.
 */
using System;
using System.Linq;
using System.Text;
using Calvalin.Mbm.DataAccess;
using System.Threading;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent
{
    internal class ActivationNotificationComponent : ModelComponentBase, IActivationNotificationComponent
    {
        /// <summary>
        /// Worker thread of the current notification run, or null before the first start; only read
        /// or replaced while mLockObject is held.
        /// </summary>
        private Thread                          mSendNotificationThread;        
        private static ActivationNotificationComponent mInstance;        

        /// <summary>
        /// Get the device component
        /// </summary>
        /// <value> The device component</value>
        private IDeviceComponent Device { get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); } }
        /// <summary>
        /// Resolved on every access, so a SIM component replaced in the factory is picked up by the
        /// next read.
        /// </summary>
        private ISimComponent SIM { get { return ModelComponentFactory.GetInstance<ISimComponent>(); } }

        private object mLockObject = new object();
        /// <summary>
        /// Gets the one and only instance of this class.
        /// </summary>
        public static ActivationNotificationComponent Instance
        {
            get 
            {
                if (mInstance == null)
                {
                    // Created lazily on first access rather than in a static constructor.
                    mInstance = new ActivationNotificationComponent();
                }
                return mInstance; 
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationNotificationComponent"/> class.
        /// </summary>
        protected ActivationNotificationComponent()
        {
        }

        /// <summary>
        /// Initializes the component by syncronizing it when the device is unlocked
        /// and subscribing to Device Events.
        /// </summary>
        public override void InitializeComponent()
        {
            if (Device.ModuleState > Enums.ModuleState.MS_NOT_AUTHENTICATED)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }

        /// <summary>
        /// Initializes the local events to subscribe
        /// </summary>
        private void InitEvents()
        {
            // Keeps the stored data in step when the module goes from locked to unlocked after
            // initialization.
            Device.ModuleStateUpdated += new Calvalin.Mbm.Modem.ModuleStateUpdatedEventHandler(OnDeviceModuleStateUpdated);
        }

        /// <summary>
        /// Syncronizes the information with the Device Component.
        /// </summary>
        internal void SyncronizeComponent()
        { 
        }        

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public override void Dispose()
        {
            lock (mLockObject)
            {
                if (mSendNotificationThread != null && mSendNotificationThread.IsAlive)
                {
                    mSendNotificationThread.Abort();
                }
            }            
        }

        /// <summary>
        /// Called when the Device ModuleState is updated.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">ModuleStateUpdatedEventArgs.</param>
        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        public void StartNotification()
        {
            lock (mLockObject)
            {
                // A run still alive is left alone, so repeated starts never create a second
                // worker.
                if (mSendNotificationThread == null || !mSendNotificationThread.IsAlive)
                {
                    InitializeNotification();
                }
            }            
        }

        public void StopNotification()
        {
            lock (mLockObject)
            {
                if (mSendNotificationThread != null && mSendNotificationThread.IsAlive)
                {
                    mSendNotificationThread.Abort();
                }
            }
        }

        private void InitializeNotification()
        {            
            mSendNotificationThread = MbmFramework.Thread.ExecuteOnNewThread("SendActivationNotificationThread", () =>
                {
                    // Waits 15 seconds before any check, then returns without sending if there is
                    // no connection.
                    Thread.Sleep(15000);
                    if (!ModelFactory.GetInstance<IWirelessManagerModel>().Connection.Connected)
                    {
                        return;
                    }
                    // Syncs before ShouldSendNotification so the counters it reads belong to the
                    // current ICCID.
                    DataSourceFactory.NotificationData.SyncronizeDataSource(SIM.ICCID);
                    if (!ShouldSendNotification())
                    {
                        return;
                    }
                    SendNotification();                    
                });            
        }

        private void SendNotification()
        {
            string   msgToSend = CreateMessage();
            bool     notificatioSent = false;
            bool     failedAttempt = false;

            try
            {
                // At most five attempts. failedAttempt also ends the loop on success, so only
                // timeouts lead to another try.
                for (int count = 0; count < 5 && !failedAttempt; count++)
                {
                    if (count != 0)
                    {
                        // From the second attempt on, waits 53 seconds first, so five timeouts
                        // take about 3.5 minutes plus request time.
                        CommFactory.ThreadComm.Sleep(53000);   // wait 53 sec
                    }
                    try
                    {
                        SendHttpWebRequest(msgToSend);
                        notificatioSent = true;
                        failedAttempt = true;
                    }
                    catch (System.Net.WebException wexp)
                    {
                        MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, wexp.Message);
                        // A timeout leaves failedAttempt false and retries; any other web error
                        // ends the loop and counts as a failed attempt.
                        if (!wexp.Status.Equals(System.Net.WebExceptionStatus.Timeout))
                        {
                            failedAttempt = true;
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // An abort from StopNotification or Dispose still counts as sent if the web layer
                // reports the message went out.
                if (CommFactory.WebComm.MessageSent)
                {
                    notificatioSent = true;
                }
                
            }
            catch (Exception e)
            {
                MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.ERROR, "Error while sending an activation notification: {0}: {1}.", e.GetType(), e.Message);
            }
            finally
            {
                // Exactly one counter changes per run. Example: five timeouts leave both flags
                // false, so neither counter moves and a later run may try again.
                if (notificatioSent)
                {
                    DataSourceFactory.NotificationData.IncreaseMessagesSent(SIM.ICCID);
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Activation notification message sent.");
                }
                else if (!notificatioSent && failedAttempt)
                {
                    DataSourceFactory.NotificationData.IncreaseFailedAttempts(SIM.ICCID);
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Activation notification failed.");
                }
            }
        }

        private bool ShouldSendNotification()
        {
            ActivationNotificationData data = DataSourceFactory.NotificationData.GetActivationNotificationData(SIM.ICCID);
            // Returns false when the stored data has neither an ICCID nor a random number.
            if (data.ICCID == String.Empty && data.randomHexNumber == String.Empty)
            {
                return false;
            }

            // Sends while at most one message and at most one failure are recorded, except that
            // after one sent message it waits until 45 days have passed since the first date.
            // Examples: sent 0, failed 1 gives true; sent 1, 10 days ago gives false; sent 1, 50
            // days ago gives true; sent 2 gives false.
            if (data.nbrOfMessagesSent <= 1 &&
                data.nbrOfFailedAttempts <= 1 &&
                !(data.nbrOfMessagesSent == 1 && (System.DateTime.Now - data.firstActivationNotificationDate) <= TimeSpan.FromDays(45.0)))
            {
                return true;
            }

            return false;
        }

        private string CreateMessage()
        {
            StringBuilder msgBuilder = new StringBuilder();
            msgBuilder.Append("&product="      + Device.Model);
            msgBuilder.Append("&fwversion="    + Device.FirmwareVersion);
            msgBuilder.Append("&swversion="    + CommFactory.AssemblyComm.AssemblyVersion);

            // The first three characters of the serial number, or all of it when it has three or
            // fewer.
            string mcc = Device.SerialNumber.Length <= 3 ? Device.SerialNumber : Device.SerialNumber.Substring(0, 3);
            // Only a matching prefix adds IMEI, ICCID and a shortened phone number; otherwise the
            // stored random number is sent instead.
            if (IsUsMcc(mcc))
            {
                msgBuilder.Append("&imei="     + Device.SerialNumber);
                msgBuilder.Append("&iccid="    + SIM.ICCID);
                string phnbr = SIM.PhoneNumber;
                phnbr = phnbr.Replace("/", string.Empty);
                // Keeps the last four characters, e.g. "555/123456" becomes "555123456" and then
                // "3456".
                phnbr = phnbr.Length < 4 ? phnbr : phnbr.Substring(phnbr.Length - 4);
                msgBuilder.Append("&phonenumber=" + phnbr);
            }
            else
            {
                msgBuilder.Append("&randomnumber=" + DataSourceFactory.NotificationData.GetActivationNotificationData(SIM.ICCID).randomHexNumber);
            }
            msgBuilder.Append("&mcc="    + mcc);
            msgBuilder.Append("&mnc="    + SIM.MNC);

            // Applied after every field is appended, so spaces in model or firmware strings are
            // encoded too.
            msgBuilder.Replace(' ','+');    // all spaces must be replaced by pluses

            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.INFORMATION, "Message: " + msgBuilder.ToString());
            return msgBuilder.ToString();
        }

        private bool IsUsMcc(string mcc)
        {
            // True only for an exact match with one of these seven three-character strings.
            return (mcc.Equals("310") ||
                    mcc.Equals("311") ||
                    mcc.Equals("312") ||
                    mcc.Equals("313") ||
                    mcc.Equals("314") ||
                    mcc.Equals("315") ||
                    mcc.Equals("316"));
        }

        private void SendHttpWebRequest(string activationMessage)
        {
            CommFactory.WebComm.PostHttpMessage(new Uri("http://activation-notify.example"), activationMessage);
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        #region ICommand Members

        protected override void HandleCommandExecute(string message)
        {
        }

        #endregion
    }
}
