using System;
using System.Text;
using Calvalin.Mbm.Framework.Gui.Command;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock class of NmeaReader
    /// </summary>
    internal class NmeaReaderMock : ModelComponentBase, INMEAReader
    {
        /// <summary>
        /// These four fields start as null, while the ones further down start as empty strings. The
        /// constructor sets all of them, so readers see values once construction is done.
        /// </summary>
        private string mAltitude;
        private string mCourse;
        private string mGPSTime;
        private string mHorizontalDilution;

        /// <summary>
        /// Gets the GPS-position's altitude.
        /// </summary>
        /// <value>The altitude.</value>
        [Output, VisualizationOrder(0), VisualizationString(TruncationHandling = Calvalin.Mbm.Presentation.Utility.TruncationHandling.Ellipsis)]
        public string Altitude
        {
            get { return mAltitude; }
            set
            {
                // Like every setter here, this one raises the notification on each assignment,
                // even when the value is the same.
                mAltitude = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => Altitude));
            }
        }

        /// <summary>
        /// Gets the GPS-position's course.
        /// </summary>
        /// <value>The course.</value>
        [Output, VisualizationOrder(0), VisualizationString(TruncationHandling = Calvalin.Mbm.Presentation.Utility.TruncationHandling.Ellipsis)]
        public string Course
        {
            get { return mCourse; }
            set
            {
                mCourse = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => Course));
            }
        }

        /// <summary>
        /// Gets the GPS time.
        /// </summary>
        /// <value>The GPS time.</value>
        [Output, VisualizationOrder(0), VisualizationString(TruncationHandling = Calvalin.Mbm.Presentation.Utility.TruncationHandling.Ellipsis)]
        public string GPSTime
        {
            get { return mGPSTime; }
            set
            {
                mGPSTime = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => GPSTime));
            }
        }

        /// <summary>
        /// Gets the horizontal dilution.
        /// </summary>
        /// <value>The horizontal dilution.</value>
        [Output, VisualizationOrder(0), VisualizationString(TruncationHandling = Calvalin.Mbm.Presentation.Utility.TruncationHandling.Ellipsis)]
        public string HorizontalDilution
        {
            get { return mHorizontalDilution; }
            set
            {
                mHorizontalDilution = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => HorizontalDilution));
            }
        }

        /// <summary>
        /// From here on, notifications use string literals, so renaming one of these properties
        /// means updating its literal too. The earlier setters use GetName on a lambda, which
        /// follows renames.
        /// </summary>
        private string m_longitud = string.Empty;
        /// <summary>
        /// Gets the GPS-position's longitud.
        /// </summary>
        /// <value>The longitud.</value>
        [Output, VisualizationOrder(1)]
        public string Longitud
        {
            get
            {
                return m_longitud;
            }
            set
            {
                m_longitud = value;
                this.FirePropertyChanged("Longitud");
            }
        }

        private string m_latitude = string.Empty;
        /// <summary>
        /// Gets the GPS-position's latitude.
        /// </summary>
        /// <value>The latitude.</value>
        [Output, VisualizationOrder(2)]
        public string Latitude
        {
            get
            {
                return m_latitude;
            }
            set
            {
                m_latitude = value;
                this.FirePropertyChanged("Latitude");
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property has no Output or VisualizationOrder attribute.
        /// </summary>
        private string m_nbrOfSatellites = string.Empty;
        /// <summary>
        /// Gets the number of satellites.
        /// </summary>
        /// <value>The number of satellites.</value>
        public string NumberOfSatellites
        {
            get
            {
                return m_nbrOfSatellites;
            }
            set
            {
                m_nbrOfSatellites = value;
                this.FirePropertyChanged("NumberOfSatellites");
            }
        }

        private string m_speed = string.Empty;
        /// <summary>
        /// Gets the speed.
        /// </summary>
        /// <value>The speed.</value>
        [Output, VisualizationOrder(3)]
        public string Speed
        {
            get
            {
                return m_speed;
            }
            set
            {
                m_speed = value;
                this.FirePropertyChanged("Speed");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is open; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpen
        {
            // Always reports open, so callers never reach a closed-reader path with this mock.
            get { return true; }
        }

        /// <summary>
        /// Gets the NMEA log.
        /// </summary>
        /// <value>The NMEA log.</value>
        [VisualizationString(TruncationHandling = Calvalin.Mbm.Presentation.Utility.TruncationHandling.None)]
        [VisualizationOrder(4)]
        public string NmeaLog
        {
            get
            {
                // The log is rebuilt on every read and never cached.
                return GetNmeaLog();
            }
        }

        /// <summary>
        /// Gets the NMEA output port.
        /// </summary>
        /// <value>The NMEA output port.</value>
        public string NmeaOutputPort
        {
            // A fixed port name; no port is opened.
            get { return "COM9"; }
        }

        /// <summary>
        /// Returns the same six fixed sentences every time, as two groups of GSA, RMC and GGA.
        /// AppendLine uses Environment.NewLine, so the line endings follow the platform.
        /// </summary>
        private string GetNmeaLog()
        {
            var nmeaLog = new StringBuilder();

            nmeaLog.AppendLine("$GPGSA,A,1,,,,,,,,,,,,,1.1,0.5,1.0*34");
            nmeaLog.AppendLine("$GPRMC,000002.86,V,,,,,,,060180,,,N*7E");
            nmeaLog.AppendLine("$GPGGA,,,,,,0,00,0.5,,M,,,,*00");

            nmeaLog.AppendLine("$GPGSA,A,1,,,,,,,,,,,,,1.1,0.5,1.0*34");
            nmeaLog.AppendLine("$GPRMC,000001.86,V,,,,,,,060180,,,N*7D");
            nmeaLog.AppendLine("$GPGGA,,,,,,0,00,0.5,,M,,,,*00");

            return nmeaLog.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NmeaReaderMock"/> class.
        /// </summary>
        public NmeaReaderMock()
        {
            // Arguments must follow Initialize's parameter order: longitude, latitude, speed,
            // altitude, course, time, satellite count, horizontal dilution. All of them are
            // strings, so a swap still compiles.
            Initialize(
                "E 011° 56.515'",
                "N 57° 42.410'",
                "000.0",
                "326.0 M",
                "000.0",
                "132805",
                "05",
                "10 m");
        }

        #region Private Methods

        /// <summary>
        /// Assigns through the property setters so that each value raises its change notification.
        /// </summary>
        private void Initialize(string longitud, string latitude, string speed, string altitude, string course, string gpsTime, string numberOfSatellites, string hdop)
        {
            Longitud = longitud;
            Latitude = latitude;
            Speed = speed;
            Altitude = altitude;
            Course = course;
            GPSTime = gpsTime;
            NumberOfSatellites = numberOfSatellites;
            HorizontalDilution = hdop;
        }

        #endregion Private Methods

        /// <summary>
        /// Gets a value indicating whether [mob property can execute].
        /// </summary>
        /// <value><c>true</c> if [mob property can execute]; otherwise, <c>false</c>.</value>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Handles the command execute.
        /// </summary>
        /// <param name="message">The message.</param>
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void InitializeComponent()
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
