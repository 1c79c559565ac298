using System;
using System.Diagnostics;
using System.Linq;
using System.IO.Ports;

using Calvalin.Mbm.Positioning;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Settings;
using Calvalin.Mbm.MbmIO;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Modem;

using Microsoft.Win32;

using Severity = Calvalin.Mbm.Debug.Severity;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Class for reading NMEA data from the serial port. The component wraps the serialPort class.
    /// 
    /// The open and close functions look a little weird, but has been verified via manual testing
    /// to work. We have had problems with starivity between the threads, and had the port been 
    /// closed in a different thread than it was opened in, we ended up with acccess denied 
    /// exceptions. NO EXCEPTIONS WERE THROWN, although it didn't work. 
    /// One can also see that it doesn't always work by looking in device manager as the com port 
    /// numbers keep increasing.
    /// 
    /// </summary>
    internal class NMEAReader : ModelComponentBase, INMEAReader
    {
        /// <summary>
        /// Message, Control and Device are fetched on every access rather than held. Each use sees
        /// the instance currently registered.
        /// </summary>
        private Calvalin.Mbm.Message.GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        private IPositioningControl Control
        {
            get { return ModelComponentFactory.GetInstance<IPositioningControl>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }
        
        /// <summary>
        /// Serial port used for reading NMEA data. SHOULD NOT CALL close ON THIS ONE ME THINKS.
        /// Only use the Open and Close functions. 
        /// </summary>
        private SerialPortEx m_SerialPort;

        /// <summary>
        /// Parser instance that parse the data received of the serial port into
        /// predefined messages.
        /// </summary>
        private NMEAParser mNmeaParser = new NMEAParser();
        
        /// <summary>
        /// Object used to lock the open and close functions. Not as vital as one might think
        /// as they only (should tbh) are accessed from the same thread. 
        /// </summary>
        private object mLockOpenAndClose = new object();

        #region Data
        /// <summary>
        /// The data properties hold the raw field text from the parser and are empty until the
        /// first sentence arrives. Notification names are string literals, so renaming a property
        /// means updating its string too.
        /// </summary>
        private string m_longitud = string.Empty;
        public string Longitud
        {
            get { return m_longitud; }
            set 
            { 
                m_longitud = value;
                FirePropertyChanged("Longitud");
            }
        }

        private string m_latitude = string.Empty;
        public string Latitude
        {
            get { return m_latitude; }
            set 
            { 
                m_latitude = value;
                FirePropertyChanged("Latitude");
            }
        }

        private string m_speed = string.Empty;
        public string Speed
        {
            get { return m_speed; }
            set 
            { 
                m_speed = value;
                FirePropertyChanged("Speed");
            }
        }

        private string m_altitude = string.Empty;
        public string Altitude
        {
            get { return m_altitude; }
            set 
            { 
                m_altitude = value;
                FirePropertyChanged("Altitude");
            }
        }

        private string m_course = string.Empty;
        public string Course
        {
            get { return m_course; }
            set
            {
                m_course = value;
                FirePropertyChanged("Course");
            }
        }

        /// <summary>
        /// Property keeps track on the gps Time. Internaly gps time is stored in the format "hhmmss.fff".
        /// This property returns the time as a long time string.
        /// </summary>
        private string m_gpsTime = string.Empty;
        /// <summary>
        /// The getter returns the formatted time while the setter stores the raw text. Writing back
        /// a value that was read does not round-trip. For example, setting "123519.00" reads back
        /// as the long time string for 12:35:19.
        /// </summary>
        public string GPSTime
        {
            get { return FormatGpsTime(); }
            set 
            {
                m_gpsTime = value;
                FirePropertyChanged("GPSTime");
            }
        }

        /// <summary>
        /// Formats the gps time internaly stored in format "hhmmss.fff" as a long time string.
        /// Function combines the time with the current UTC date.
        /// </summary>
        /// <returns></returns>
        private string FormatGpsTime()
        {
            // An empty raw time gives an empty result and is never parsed.
            if (m_gpsTime.Equals(""))
            {
                return "";
            }

            string formatedTime = m_gpsTime;

            try
            {
                // The first six characters are read as hh, mm and ss, and anything after them is
                // ignored. For "123519.00" this gives hour 12, min 35, seconds 19. On a
                // FormatException the raw string is returned unchanged after logging.
                int hour = Convert.ToInt32(m_gpsTime.Substring(0, 2));
                int min = Convert.ToInt32(m_gpsTime.Substring(2, 2));
                int seconds = Convert.ToInt32(m_gpsTime.Substring(4, 2));

                // The current UTC date is only needed to build a DateTime, and just the time part
                // is returned. ToLongTimeString uses the current culture.
                var localDateTime = DateTime.Now.ToUniversalTime();
                var newDateTime = new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day, hour, min, seconds, 0);
                formatedTime = newDateTime.ToLongTimeString();
            }
            catch (FormatException fe)
            {
                Mbm.MbmFramework.Debug.LogException(fe, "Could not format GPS time string: {0}", m_gpsTime);
            }
          
            return formatedTime;
        }

        private string m_nbrOfSatellites = string.Empty;
        public string NumberOfSatellites
        {
            get { return m_nbrOfSatellites; }
            set
            {
                m_nbrOfSatellites = value;
                FirePropertyChanged("NumberOfSatellites");
            }
        }

        private string m_horizontalDilution = string.Empty;
        public string HorizontalDilution
        {
            get { return m_horizontalDilution; }
            set
            {
                m_horizontalDilution = value;
                FirePropertyChanged("HorizontalDilution");
            }
        }

        private string mNmeaLog = string.Empty;
        public string NmeaLog
        {
            get
            {
                // New data is prepended, so this 500-character view shows the most recent text.
                // The full log is kept for saving.
                if (mNmeaLog.Length < 500)
                {
                    return mNmeaLog;
                }

                return mNmeaLog.Substring(0, 500);
            }
        }

        /// <summary>
        /// Initialized with -1 and this means that the NMEA port hasn't been found. Also when this value
        /// is -1 we do not want OpenPort to be called. 
        /// </summary>
        private int mNmeaOutputPortNbr = -1;
        private int NmeaOutputPortNbr
        {
            get { return mNmeaOutputPortNbr; }
            // Fires "NmeaOutputPort" because that string property is derived from this number.
            set
            {
                mNmeaOutputPortNbr = value;
                FirePropertyChanged("NmeaOutputPort");
            }
        }

        public string NmeaOutputPort
        {
            get
            {
                // Zero or negative, including the initial -1, means no port has been found. Open
                // requires a value above zero. For example, port 5 gives Message.Com followed by
                // "5".
                if (mNmeaOutputPortNbr <= 0)
                {
                    return "";
                }

                return Message.Com + mNmeaOutputPortNbr;
            }
        }

        public bool IsOpen
        {
            get 
            {
                // False before the first Open and after Close has nulled the field.
                return (m_SerialPort != null) ? m_SerialPort.IsOpen : false;
            }
        }
        #endregion

        #region NMEAReader Initialization
        
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static NMEAReader mInstance;
        public static NMEAReader Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // Created on first access. The constructor is private, so this is the only way
                    // to get an instance.
                    mInstance = new NMEAReader();
                }

                return mInstance;
            }
        }

        private NMEAReader()
        {

        }

        public override void InitializeComponent()
        {
            InitEvents();

            if (this.Device.IsSystemCommunicating)
            {
                SyncronizeComponent();
            }
        }
        /// <summary>
        /// Only PowerModeChanged is detached here. SystemEvents is static, so leaving it attached
        /// would keep this instance reachable.
        /// </summary>
        public override void Dispose()
        {
            // serial port release
            if (IsOpen)
            {
                m_SerialPort.Dispose();
            }

            // unregister events.
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        }



        #region Event / properties Initialization

        private void InitEvents()
        {
            // register events
            
            this.Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;

            // look for wakeup from suspend and open serial port.
            SystemEvents.PowerModeChanged += OnPowerModeChanged;

            // register a gps message recieved events 
            mNmeaParser.GPRMCMessageRecieved += OnGPRMCMessageRecieved;
            mNmeaParser.GPGGAMessageRecieved += OnGPGGAMessageRecieved;
            mNmeaParser.GPGSAMessageRecieved += OnGPGSAMessageRecieved;
            mNmeaParser.GPGLLMessageRecieved += OnGPGLLMessageRecieved;

            // register for gps state events (inform about the start gps message)
            this.Device.Interface.RegisterCallback(MBM.EventType.MBM_EVENT_GPS_STATE_CHANGED, OnGpsStateChangedEvent);
            // The callback is registered before notifications are started, so the first state
            // event already has a handler.
            this.Device.Interface.StartNotify(MBM.EventType.MBM_EVENT_GPS_STATE_CHANGED);
        }

        private void SyncronizeComponent()
        {
            // read the com port 
            int gpsPort = 0; 
            // The return value is used as the port number. The ref argument is not read
            // afterwards.
            NmeaOutputPortNbr = this.Device.Interface.GetGPSPort(ref gpsPort);

            // check if the gps is active
            if (this.Control.GpsStatus == MBM.GPSStatus.GPS_OPEN || this.Control.GpsStatus == MBM.GPSStatus.GPS_STARTED || this.Control.GpsStatus == MBM.GPSStatus.GPS_RUNNING)
            {
                // open the port 
                Open();
            }
        }

        #endregion

        #endregion

        #region Listening to NMEA data

        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // A local copy keeps a Close that nulls the field between the check and the reads
            // below from causing a null dereference. A port disposed meanwhile ends up in the
            // catch.
            SerialPortEx port = m_SerialPort;
            if (port == null)
            {
                return;
            }

            try
            {
                string s = port.ReadExisting();
                port.DiscardInBuffer();

                // Newest data goes first. The log is kept in full until ClearNmeaLogg.
                mNmeaLog = s + mNmeaLog;
                FirePropertyChanged("NmeaLog");

                mNmeaParser.Parse(s);
            }
            catch (Exception ex)
            {
                Mbm.MbmFramework.Debug.LogException(ex, "Exception when reading NMEA data. Serial port open: {0}. ", port.IsOpen);
            }
        }

        /// <summary>
        /// Triggered upon an event about the GPS state from the aircom API, will try and open the
        /// serial port if the state is detected to be in running mode. Otherwise close the serial
        /// port if it already has been opened. 
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">GPS State object</param>
        internal void OnGpsStateChangedEvent(object sender, MBM.GPSStateChangedEventArgs e)
        {
            // Any state other than these three closes the port.
            if ((e.State.gpsStatus == MBM.GPSStatus.GPS_OPEN ||
                e.State.gpsStatus == MBM.GPSStatus.GPS_STARTED ||
                e.State.gpsStatus == MBM.GPSStatus.GPS_RUNNING))
            {
                Open();
            }
            else
            {
                Close();
            }
        }

        #endregion

        #region Message Handlers
        
        /// <summary>
        /// Recommended Minimum GPS message have been recived. This message propagates 
        /// Latidute, Longiutde, Speed, Course and Time.
        /// </summary>
        /// <param name="message">NMEA GPRMC data</param>
        private void OnGPRMCMessageRecieved(NMEAParser.GPRMC message)
        {
            Latitude = message.latitudeOfFix;
            Longitud = message.longitudeOfFix;
            GPSTime = message.utcTimeOfFIX;
            Speed = message.speedInKnots;
            Course = message.courseInDegrees;
        }

        /// <summary>
        /// Fix information. This message propagates
        /// Latidute, Longiutde, Altitude, Nbr Of Sattelites Users and Time.
        /// </summary>
        /// <param name="message">NMEA GPGGA message</param>
        private void OnGPGGAMessageRecieved(NMEAParser.GPGGA message)
        {
            Latitude = message.latitude;
            Longitud = message.longitude;
            Altitude = message.altitude;
            NumberOfSatellites = message.numberOfSatellitesUsed;
            GPSTime = message.utcOfPosition;
        }

        /// <summary>
        /// Overall satellite data. This message propagates Horizontal Dilution.
        /// </summary>
        /// <param name="message">NMEA GPGSA message</param>
        private void OnGPGSAMessageRecieved(NMEAParser.GPGSA message)
        {
            HorizontalDilution = message.horizontalDilution;
        }

        /// <summary>
        /// Geographic position. This message propagates Latidute Longiutde and Time.
        /// </summary>
        /// <param name="message">NMEA GPGLL message</param>
        private void OnGPGLLMessageRecieved(NMEAParser.GPGLL message)
        {
            Latitude = message.latitudeOfFix;
            Longitud = message.longitudeOfFix;
            GPSTime = message.utcTimeOfFIX;
        }

        #endregion

        #region Open & close functionality

        /// <summary>
        /// Catch the system going into sleep or hybernate so that the serial port
        /// can be closed and no exception is being thrown due to the port being
        /// lost.
        /// </summary>
        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Suspend is handled. Resume does not reopen the port; that waits for a GPS state
            // or module state event.
            if(e.Mode == PowerModes.Suspend)
            {
                Close();
            }
        }

        private void OnDeviceModuleStateUpdated(object sender, Calvalin.Mbm.Modem.ModuleStateUpdatedEventArgs e)
        {
            // check if the device has started to communicate.
            if (this.Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }

            // check if the device is being removed
            if (e.NewValue == ModuleState.MDM_PORT_UNAVAILABLE && e.OldValue != ModuleState.MDM_PORT_UNAVAILABLE)
            {
                Close();
            }
        }

        /// <summary>
        /// Open 
        /// </summary>
        /// <returns></returns>
        private bool Open()
        {
            // to prevent "double" events so that we will not be able to open serial port when it already is open,
            // or that we are trying to close the serial port simultanously otherwise it will generate access denied
            // errors. 
            lock (mLockOpenAndClose)
            {
                // check that the port has been found and is not already open
                if (NmeaOutputPortNbr > 0 && !IsOpen)
                {

                    // create an serial port instance where we specify the port name.
                    m_SerialPort = new SerialPortEx();
                    // The handler is attached before Open so data arriving right after opening is
                    // handled.
                    m_SerialPort.DataReceived += OnDataReceived;

                    m_SerialPort.PortName = NmeaOutputPort;
                    try
                    {
                        // try and open the com port
                        m_SerialPort.Open();
                    }
                    catch
                    {
                        // catch any errros, such as port not existing. 
                        MbmFramework.Debug.Log(Severity.ERROR, "Unable to open serial port. PortName: {0} NmeaOutputPortNbr: {1}", m_SerialPort.PortName, NmeaOutputPortNbr);
                        // The unopened instance stays in m_SerialPort. IsOpen is false, so the
                        // next Open replaces it, and Close disposes it.
                        return false;
                    }

                    MbmFramework.Debug.Log(Severity.INFO, "Serial port opened");
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Closes the serial port if it has been created.
        /// </summary>
        /// <returns>Success or not</returns>
        private bool Close()
        {
            // to prevent "double" events so that we will not be able to close serial port when it already is closed,
            // or that we are trying to open the serial port simultanously otherwise it will generate access denied
            // errors. 
            lock (mLockOpenAndClose)
            {

                // chech that we have something to close
                if (m_SerialPort == null)
                {
                    // Having nothing to close counts as success.
                    return true;
                }

                try
                {
                    // try and close / dispose the serial port
                    m_SerialPort.Dispose();
                    // The field is cleared only if Dispose returns. The method returns true either
                    // way.
                    m_SerialPort = null;
                }
                catch
                {
                    // ignore any errors. I know it's kind of evil but be happy anyway :)
                }

                MbmFramework.Debug.Log(Severity.INFO, "Serial port closed");
                return true;
            }
        }

        #endregion

        #region ITest / ICommand implementation

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                // Command names are compared exactly, and any other message is ignored.
                case "ClearNmeaLogg" :

                    CommandClearNmeaLogg();

                    break;

                case "SaveNmeaLogg" :

                    CommandSaveNmeaLogg();

                    break;
            }
        }

        private void CommandSaveNmeaLogg()
        {
            // The whole log is saved, not the 500-character NmeaLog view.
            MbmFileDialogResult result = MbmPresentation.UserMessage.ShowSaveFileDialog(null, Message.SaveNMEALogFilter);

            if (result.DialogResult == MbmDialogResult.OK)
			{
                bool success = MbmFramework.FileSystem.SaveTextFile(result.FileName, mNmeaLog);
				
                if (success == false)
				{
					MbmFramework.Debug.Log(Severity.WARNING, "Failed To Save Nmea Log");
				}
			}
        }

        private void CommandClearNmeaLogg()
        {
            mNmeaLog = string.Empty;
            FirePropertyChanged("NmeaLog");
        }

        #endregion
    }
}
