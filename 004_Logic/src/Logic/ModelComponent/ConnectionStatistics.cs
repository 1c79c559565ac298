/*
 * Tracks the modem's upload, download and connection time for the current session, and combines
 * them with totals read from history.dat into week, month and since-reset figures shown as
 * localized text. Device callbacks feed the Session setters, which notify the text properties that
 * depend on them. Connection status changes reset the session, and each reset re-reads the history
 * file through updateHistory. The m_delta fields hold the session values at the last history
 * reset, so session minus delta is the traffic counted since that reset. Week and month texts add
 * the live session only until updateHistory sets historyFileUpdated while disconnected.
 */
using System;
using System.Windows;
using Calvalin.MBM;
using Calvalin.Mbm.Debug;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// InitializeComponent must be called after construction: it loads the history totals and
    /// registers the device callbacks that drive the session counters.
    /// </summary>
    internal class ConnectionStatistics : ModelComponentBase, IConnectionStatistics
    {
        private const string HISTORY_DAT_FILE_NAME = "history.dat";
        /// <summary>
        /// Static, so it is shared by every instance; one thread at a time reads history.dat inside
        /// updateHistory.
        /// </summary>
        static readonly object lockObject = new object();
        /// <summary>
        /// Built on the first updateHistory call and reused afterwards.
        /// </summary>
        private string cashedHistoryFilePath;

        private IConnectionComponent Connection
        {
            // Looked up through the factory on each access rather than stored.
            get { return ModelComponentFactory.GetInstance<IConnectionComponent>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        #region Private Member Variables
        /// <summary>
        /// Units are decimal: 1,000, 1,000,000 and 1,000,000,000. The same constants scale both
        /// byte counts and bit rates.
        /// </summary>
        private const double cKiloByte = 1000d;
        private const double cMegaByte = cKiloByte * cKiloByte;
        private const double cGigaByte = cKiloByte * cMegaByte;
        #region --- Statistics ---
        /// <summary>
        /// Week, month and history totals are rebuilt from history.dat by updateHistory on each
        /// reset.
        /// </summary>
        private ulong m_weekUpload;
        private ulong m_weekDownlad;
        private ulong m_weekTime;
        private ulong m_monthUpload;
        private ulong m_monthDownlad;
        private ulong m_monthTime;
        private ulong m_historyUpload, m_historyDownlad, m_historyTime;
        /// <summary>
        /// Start of history counting, taken from the first line of history.dat. It is set to now
        /// when the file is missing or that line does not parse.
        /// </summary>
        private DateTime m_resetTime;
        /// <summary>
        /// Session counter values captured by ResetHistory, subtracted so traffic before a history
        /// reset is not counted again. They return to zero when ResetSession runs or when a session
        /// counter is set to zero.
        /// </summary>
        ulong m_deltaUpload, m_deltaDownload, m_deltaTime;

        #endregion

        /// <summary>
        /// Only Hidden blanks the rate texts in GetFormatedByteRates; InitializeComponent sets it
        /// to Visible.
        /// </summary>
        private Visibility showDataRates;
        /// <summary>
        /// Set by updateHistory when it finishes while disconnected. Once true, week and month
        /// texts stop adding the live session on top of the file totals.
        /// </summary>
        private bool historyFileUpdated;

        #region Statistics
        public Visibility ShowDataRates
        {
            get
            {
                return showDataRates;
            }
            set
            {
                // Only ShowDataRates is notified here; the rate texts refresh on the next rate
                // change or UpdateTexts call.
                showDataRates = value;
                FirePropertyChanged("ShowDataRates");
            }
        }
        #endregion

        public bool HistoryFileUpdated
        {
            get
            {
                return historyFileUpdated;
            }
            set
            {
                historyFileUpdated = value;
            }
        }

        #endregion

        #region Protected Member Variables

        ulong m_sessionUpload;
        ulong m_sessionUploadRate;
        ulong m_sessionDownload;
        ulong m_sessionDownloadRate;
        ulong m_sessionTime;

        public ulong SessionUpload
        {
            get { return m_sessionUpload; }
            set
            {
                // Only a changed value notifies. Zero, as after a new session starts, also clears
                // the upload delta, so a baseline left by ResetHistory is not subtracted from the
                // next session. Week, month and history texts are notified because they include
                // the session value.
                if (m_sessionUpload != value)
                {
                    m_sessionUpload = value;
                    if (m_sessionUpload == 0)
                    {
                        m_deltaUpload = 0;
                    }
                    FirePropertyChanged("SessionUpload");
                    FirePropertyChanged("SessionUploadText");
                    FirePropertyChanged("WeekUploadText");
                    FirePropertyChanged("MonthUploadText");
                    FirePropertyChanged("HistoryUploadText");
                }
            }
        }

        public ulong SessionUploadRate
        {
            get { return m_sessionUploadRate; }
            set
            {
                if (m_sessionUploadRate != value)
                {
                    m_sessionUploadRate = value;
                    FirePropertyChanged("SessionUploadRate");
                    FirePropertyChanged("SessionUploadRateText");
                }
            }
        }

        public ulong SessionDownload
        {
            get { return m_sessionDownload; }
            set
            {
                if (m_sessionDownload != value)
                {
                    m_sessionDownload = value;
                    if (m_sessionDownload == 0)
                    {
                        m_deltaDownload = 0;
                    }
                    FirePropertyChanged("SessionDownload");
                    FirePropertyChanged("SessionDownloadText");
                    FirePropertyChanged("WeekDownloadText");
                    FirePropertyChanged("MonthDownloadText");
                    FirePropertyChanged("HistoryDownloadText");

                }
            }
        }

        public ulong SessionDownloadRate
        {
            get { return m_sessionDownloadRate; }
            set
            {
                if (m_sessionDownloadRate != value)
                {
                    m_sessionDownloadRate = value;
                    FirePropertyChanged("SessionDownloadRate");
                    FirePropertyChanged("SessionDownloadRateText");
                }
            }
        }

        public ulong SessionTime
        {
            get { return m_sessionTime; }
            set
            {
                if (m_sessionTime != value)
                {
                    m_sessionTime = value;
                    // Same rule as the byte counters: a session time of zero drops the time
                    // baseline.
                    if (m_sessionTime == 0)
                    {
                        m_deltaTime = 0;
                    }

                    FirePropertyChanged("SessionTime");
                    FirePropertyChanged("SessionTimeText");
                    FirePropertyChanged("WeekTimeText");
                    FirePropertyChanged("MonthTimeText");
                    FirePropertyChanged("HistoryTimeText");
                }
            }
        }

        public string SessionUploadText
        {
            get
            {
                return GetFormatedBytes(m_sessionUpload);
            }
            set
            {
                // Assignments are ignored; the getter always derives the text from
                // m_sessionUpload.
                ;
            }
        }

        public string SessionUploadRateText
        {
            get
            {
                return GetFormatedByteRates(m_sessionUploadRate);
            }
            set
            {
                ;
            }
        }

        public string SessionDownloadText
        {
            get
            {
                return GetFormatedBytes(m_sessionDownload);
            }
            set
            {
                ;
            }
        }

        public string SessionDownloadRateText
        {
            get
            {
                return GetFormatedByteRates(m_sessionDownloadRate);
            }
            set
            {
                ;
            }
        }

        public string SessionTimeText
        {
            get
            {
                return GetFormatedTime(m_sessionTime);
            }
            set
            {
                ;
            }
        }



        public string WeekUploadText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    // Example: m_weekUpload 5,000, session 3,000 and delta 1,000 give 7,000, which
                    // formats in the kilobyte branch as 7.
                    return GetFormatedBytes(m_weekUpload + m_sessionUpload - m_deltaUpload);
                }
                else
                {
                    return GetFormatedBytes(m_weekUpload);
                }
            }
            set { ; }
        }

        public string WeekDownloadText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    return GetFormatedBytes(m_weekDownlad + m_sessionDownload - m_deltaDownload);
                }
                else
                {
                    return GetFormatedBytes(m_weekDownlad);
                }
            }
            set { ; }
        }

        public string WeekTimeText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    // Session time and the summed record lengths are both in milliseconds, so they
                    // add directly.
                    return GetFormatedTime(m_weekTime + m_sessionTime - m_deltaTime);
                }
                else
                {
                    return GetFormatedTime(m_weekTime);
                }
            }
            set { ; }
        }

        public string MonthUploadText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    return GetFormatedBytes(m_monthUpload + m_sessionUpload - m_deltaUpload);
                }
                else
                {
                    return GetFormatedBytes(m_monthUpload);
                }
            }
            set { ; }
        }

        public string MonthDownloadText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    return GetFormatedBytes(m_monthDownlad + m_sessionDownload - m_deltaDownload);
                }
                else
                {
                    return GetFormatedBytes(m_monthDownlad);
                }
            }
            set { ; }
        }

        public string MonthTimeText
        {
            get
            {
                if (!historyFileUpdated)
                {
                    return GetFormatedTime(m_monthTime + m_sessionTime - m_deltaTime);
                }
                else
                {
                    return GetFormatedTime(m_monthTime);
                }
            }
            set { ; }
        }

        public string HistoryUploadText
        {
            get
            {
                // Unlike the week and month texts, this always includes the live session. Right
                // after ResetHistory the delta equals the session, so the session part adds zero
                // until new traffic arrives.
                return GetFormatedBytes(m_historyUpload + m_sessionUpload - m_deltaUpload);
            }
            set { ; }
        }

        public string HistoryDownloadText
        {
            get
            {
                return GetFormatedBytes(m_historyDownlad + m_sessionDownload - m_deltaDownload);
            }
            set { ; }
        }

        public string HistoryTimeText
        {
            get
            {
                return GetFormatedTime(m_historyTime + m_sessionTime - m_deltaTime);
            }
            set { ; }
        }

        public string HistoryResetTimeText
        {
            get
            {
                // Formatted as a short date in the current culture.
                return m_resetTime.ToShortDateString();
            }
            set { ; }
        }

        #endregion

        #region Singleton Instance method
        private static ConnectionStatistics mInstance = null;

        /// <summary>
        /// Created on first access. The constructor is private, so this property is the only way
        /// for other classes to get an instance.
        /// </summary>
        public static ConnectionStatistics Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ConnectionStatistics();
                }
                return mInstance;
            }
        }

        private ConnectionStatistics()
        { }
        #endregion
        /// <summary>
        /// ResetSession runs first, so the counters are zero and the history totals are loaded
        /// before the callbacks are registered and any statistics event can arrive.
        /// </summary>
        public override void InitializeComponent()
        {
            ResetSession();
            InitEvents();
            showDataRates = Visibility.Visible;
        }

        public void SyncronizeComponent()
        { }

        /// <summary>
        /// Only status notifications start here. Statistics notifications are started by
        /// StartPollingDataCounters, and only while connected.
        /// </summary>
        private void InitEvents()
        {
            MbmPresentation.MbmMessage.ModemMessage.LanguageChanged += OnLanguageChanged;
            // Register for data statistics and connection status events from the device
            this.Device.Interface.RegisterCallback(EventType.ConnectionStatistics, OnConnectionStatisticsEvent);
            this.Device.Interface.RegisterCallback(EventType.ConnectionStatus, OnConnectionStatusEvent);

            //This should be the general event for all Connectionstatus
            this.Device.Interface.StartNotify(EventType.ConnectionStatus);
        }

        /// <summary>
        /// Unit names come from localized message strings, so a language change re-notifies every
        /// text property.
        /// </summary>
        void OnLanguageChanged()
        {
            UpdateTexts();
        }

        public override void Dispose()
        { }

        /// <summary>
        /// Rx maps to download and Tx to upload, and each setter notifies only on change. A failure
        /// is logged with the event values and not rethrown. Setters that ran before the exception
        /// keep their new values.
        /// </summary>
        internal void OnConnectionStatisticsEvent(object sender, ConnectionStatisticsEventArgs e)
        {
            try
            {
                SessionDownload = e.RxBytes;
                SessionUpload = e.TxBytes;
                SessionTime = e.Milliseconds;
                SessionUploadRate = e.TxRate;
                SessionDownloadRate = e.RxRate;
            }
            catch (Exception ex)
            {
                MbmFramework.Debug.LogException(ex, "Exception when reciving statistics event. RxBytes: {0}, TxBytes: {1}, Milleseconds: {2}, TxRate: {3}, RxRate: {4} ", e.RxBytes, e.TxBytes, e.Milliseconds, e.TxRate, e.RxRate);
            }
        }

        /// <summary>
        /// Stops repeated Connected events from zeroing the counters of a session that is already
        /// running.
        /// </summary>
        bool hasResetLastSession;

        void OnConnectionStatusEvent(object sender, ConnectionStatusEventArgs e)
        {
            // Trace: the first Connected resets and sets the flag, and a second Connected does
            // nothing. Disconnecting always resets. Connecting leaves the flag alone. Any other
            // state clears it, so the next Connected resets again.
            switch (e.State)
            {
                case ConnectionState.Connected:
                    if (!hasResetLastSession)
                    {
                        Connection.Statistics.ResetSession();
                    }
                    hasResetLastSession = true;
                    return;
                case ConnectionState.Disconnecting:
                    hasResetLastSession = true;
                    Connection.Statistics.ResetSession();
                    return;
                case ConnectionState.Connecting:
                    break;
                default:
                    hasResetLastSession = false;
                    break;
            }
        }

        /// <summary>
        /// Fields are written directly rather than through the setters, so no per-field
        /// notifications fire. updateHistory then reloads the totals, and UpdateTexts notifies when
        /// the file parses. If the file is missing, only the reset date is notified.
        /// </summary>
        public void ResetSession()
        {
            m_sessionDownloadRate = 0;
            m_sessionTime = 0;
            m_sessionDownload = 0;
            m_sessionUpload = 0;
            m_sessionUploadRate = 0;
            m_deltaDownload = 0;
            m_deltaUpload = 0;
            m_deltaTime = 0;
            updateHistory();
        }

        /// <summary>
        /// Makes the current session values the baseline, so the session part of the history texts
        /// drops to zero, then reloads the file totals.
        /// </summary>
        public void ResetHistory()
        {
            m_deltaDownload = m_sessionDownload;
            m_deltaUpload = m_sessionUpload;
            m_deltaTime = m_sessionTime;
            updateHistory();
        }

        /// <summary>
        /// Asks the device to reset its accumulated statistics, then rebaselines the local history
        /// through ResetHistory.
        /// </summary>
        public void ResetAccumulateStatistics()
        {
            int rcast = 0;
            this.Device.Interface.ResetAccumulativeStatistics(ref rcast);
            ResetHistory();
        }

        public void StartPollingDataCounters()
        {
            // Nothing happens when there is no device interface or the connection is not reported
            // as connected.
            if (this.Device.Interface != null)
            {
                if (Connection.Connected == true)
                {
                    this.Device.Interface.StartNotify(EventType.ConnectionStatistics);
                }
            }
        }

        public void StopPollingDataCounters()
        {
            // Unlike the start path, this has no interface or connection check.
            this.Device.Interface.StopNotify(EventType.ConnectionStatistics);
        }

        #region Formating Methods
        /// <summary>
        /// Example: 90,061,500 ms becomes 90,061 s, with the fraction dropped. That is 1 day, 1 h,
        /// 1 min and 1 s, shown as "25:01:01". Days fold into hours, and hours above 99 print more
        /// digits.
        /// </summary>
        private string GetFormatedTime(ulong milliseconds)
        {
            ulong seconds = milliseconds / 1000;
            TimeSpan ts = TimeSpan.FromSeconds(seconds);

            int hours = ts.Days * 24 + ts.Hours;
            return hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }

        private string GetFormatedByteRates(ulong byteRate)
        {
            string returnString = MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsZeroBitsPerSecond;
            // Byte rates are shown as bit rates. Example: 1,500 B/s gives 12,000 bit/s, which
            // reaches the kilo branch and prints as 12 with the localized kilobit unit.
            ulong bitRate = byteRate * 8;

            // Collapsed is not Hidden, so a collapsed setting still formats the rate.
            if (showDataRates == Visibility.Hidden)
            {
                returnString = "";
            }
            else if (bitRate < cKiloByte)
            {
                returnString = Math.Round((double)bitRate, 1).ToString() + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsBitsPerSecond;
            }
            else if (bitRate < cMegaByte)
            {
                returnString = FormatStatisticsString(bitRate, cKiloByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsKiloBitsPerSecond;
            }
            else
            {
                returnString = FormatStatisticsString(bitRate, cMegaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsMegaBitsPerSecond;
            }
            return returnString;
        }

        /// <summary>
        /// Example: 2,500,000 bytes is below 1,000,000,000, so it takes the megabyte branch and
        /// prints 2.5. Values below 1,000 print as plain integers without decimals.
        /// </summary>
        private string GetFormatedBytes(ulong bytes)
        {
            string returnString = MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsZeroBytes;
            //formate return string conserning MBS
            if (bytes < cKiloByte)
            {
                returnString = bytes + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsBytes;
            }
            else if (bytes < cMegaByte)
            {
                returnString = FormatStatisticsString(bytes, cKiloByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsKiloBytes;
            }
            else if (bytes < cGigaByte)
            {
                returnString = FormatStatisticsString(bytes, cMegaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsMegaBytes;
            }
            else
            {
                returnString = FormatStatisticsString(bytes, cGigaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsGigaBytes;
            }
            return returnString;
        }

        private static string FormatStatisticsString(ulong bytes, double div, int decimals)
        {
            // Math.Round without a mode rounds midpoints to even, and ToString uses the current
            // culture's decimal separator. Example: 1,234,567 / 1,000,000 gives 1.234567, which
            // rounds to 1.2.
            string returnString = Math.Round(bytes / div, decimals).ToString();
            return returnString;
        }

        #endregion

        //class to match history records
        class HistoryRecord
        {
            /// <summary>
            /// Holds one semicolon-separated line of history.dat. StartTime is compared with
            /// seconds since 1970. Length is summed into time totals that GetFormatedTime reads as
            /// milliseconds.
            /// </summary>
            public ulong StartTime;
            public ulong Length;
            public ulong Download;
            public ulong Upload;
        }

        /// <summary>
        /// The file layout is a first line with the reset time in seconds since 1970, followed by
        /// one record per line. An unreadable first line, a malformed record or an IOException
        /// returns early and leaves the totals from the previous load in place. Only the
        /// missing-file and bad-first-line cases move the reset time to now.
        /// </summary>
        private void updateHistory()
        {
            if (cashedHistoryFilePath == null)
            {
                cashedHistoryFilePath = MbmFramework.Registry.WMCorePath + Path.DirectorySeparatorChar + HISTORY_DAT_FILE_NAME;
            }
            if (!File.Exists(cashedHistoryFilePath))
            {
                MbmFramework.Debug.Log(Severity.Warning, "Could Not Find History.dat");
                m_resetTime = DateTime.Now;
                FirePropertyChanged("HistoryResetTimeText");
                return;
            }
            else
            {

                ulong resetTime = 0;
                StreamReader file = null;
                List<HistoryRecord> values = null;
                // The lock covers only reading the file; the sums and notifications below work on
                // the parsed list outside it.
                lock (lockObject)
                {
                    try
                    {
                        //read file data
                        file = File.OpenText(cashedHistoryFilePath);

                        //first value is resettime
                        bool Success = ulong.TryParse(file.ReadLine(), out resetTime);
                        // ReadLine returns null on an empty file, and TryParse then fails, so an
                        // empty file also ends here.
                        if (!Success)
                        {
                            m_resetTime = DateTime.Now;
                            FirePropertyChanged("HistoryResetTimeText");
                            return;
                        }


                        //read remaining values
                        values = new List<HistoryRecord>();
                        while (!file.EndOfStream)
                        {
                            //Read the line
                            string[] rowValues;
                            HistoryRecord historyObject;
                            try
                            {
                                string line = file.ReadLine();
                                // A line with fewer than four fields, or an empty line, throws
                                // while parsing and aborts the whole load. Extra fields are
                                // ignored.
                                rowValues = line.Split(';');
                                //build object to easier match all values uppon set reset time
                                historyObject = new HistoryRecord();
                                historyObject.StartTime = ulong.Parse(rowValues[0]);
                                historyObject.Length = ulong.Parse(rowValues[1]);
                                // The third field is upload and the fourth is download.
                                historyObject.Upload = ulong.Parse(rowValues[2]);
                                historyObject.Download = ulong.Parse(rowValues[3]);
                                values.Add(historyObject);
                            }
                            catch (Exception ex)
                            {
                                MbmFramework.Debug.LogException(ex, "Exception Parsing history.dat. Thread id: {0}", Thread.CurrentThread.ManagedThreadId);
                                // Returning from inside the try still runs the finally block, so
                                // the reader is disposed.
                                return;
                            }
                        }
                    }
                    catch (IOException ex)
                    {
                        MbmFramework.Debug.LogException(ex, "Error when open History.dat. Thread id: {0}. ", Thread.CurrentThread.ManagedThreadId);
                        return;
                    }
                    finally
                    {
                        // The reader stays null when OpenText itself threw.
                        if (file != null)
                        {
                            file.Dispose();
                        }
                    }
                }

                // The query runs lazily in the foreach below. Example: with reset time 1,000, a
                // record starting at 500 is skipped and one at 2,000 is counted.
                IEnumerable<HistoryRecord> historyAfterReset = from h in values where h.StartTime >= resetTime select h;
                m_historyTime = 0;
                m_historyUpload = 0;
                m_historyDownlad = 0;
                foreach (HistoryRecord value in historyAfterReset)
                {
                    m_historyTime += value.Length;
                    m_historyUpload += value.Upload;
                    m_historyDownlad += value.Download;
                }


                DateTime startDate = new DateTime(1970, 1, 1);
                TimeSpan epochTimespan = DateTime.Now - startDate;
                //calculate week
                ulong weekStartTime = (ulong)(epochTimespan.TotalSeconds - TimeSpan.FromDays(7).TotalSeconds);
                // The window is now, in seconds since 1970 from DateTime.Now, minus 604,800.
                // Example: now at 1,000,000 gives 395,200, so a record starting at 400,000 counts.
                IEnumerable<HistoryRecord> historyWeek = from h in values where h.StartTime >= weekStartTime select h; //match all starttime after weekStartTime
                m_weekTime = 0;
                m_weekUpload = 0;
                m_weekDownlad = 0;
                foreach (HistoryRecord value in historyWeek)
                {
                    m_weekTime += value.Length;
                    m_weekUpload += value.Upload;
                    m_weekDownlad += value.Download;
                }

                //calculate Month
                ulong monthStartTime = (ulong)(epochTimespan.TotalSeconds - TimeSpan.FromDays(30).TotalSeconds);
                // The thirty-day window is 2,592,000 seconds. It filters the same list, so a
                // recent record is counted in week, month and history alike.
                IEnumerable<HistoryRecord> historyMonth = from h in values where h.StartTime >= monthStartTime select h; //match all starttime after monthStartTime
                m_monthTime = 0;
                m_monthUpload = 0;
                m_monthDownlad = 0;
                foreach (HistoryRecord value in historyMonth)
                {
                    m_monthTime += value.Length;
                    m_monthUpload += value.Upload;
                    m_monthDownlad += value.Download;
                }
                // One second is 10,000,000 ticks. Example: resetTime 86,400 gives one day after
                // the epoch start.
                m_resetTime = new DateTime(new DateTime(1970, 1, 1).Ticks + ((long)resetTime * 10000000));

                // While connected the flag is left alone, so week and month keep adding the
                // session.
                if (Connection.Connected == false)
                {
                    historyFileUpdated = true;
                }

                // Notifies every text, including the reset date read above.
                UpdateTexts();
            }
        }

        /// <summary>
        /// The strings must match the property names exactly, or bound views will not refresh.
        /// </summary>
        private void UpdateTexts()
        {
            FirePropertyChanged("SessionUploadText");
            FirePropertyChanged("SessionUploadRateText");

            FirePropertyChanged("SessionDownloadText");
            FirePropertyChanged("SessionDownloadRateText");

            FirePropertyChanged("SessionTimeText");

            FirePropertyChanged("WeekUploadText");
            FirePropertyChanged("WeekDownloadText");
            FirePropertyChanged("WeekTimeText");

            FirePropertyChanged("MonthUploadText");
            FirePropertyChanged("MonthDownloadText");
            FirePropertyChanged("MonthTimeText");

            FirePropertyChanged("HistoryUploadText");
            FirePropertyChanged("HistoryDownloadText");
            FirePropertyChanged("HistoryTimeText");
            FirePropertyChanged("HistoryResetTimeText");
        }

        #region ICommand methods
        protected override bool mCanExecute
        {
            get
            {
                // The reset command can always run.
                return true;
            }
        }

        protected override void HandleCommandExecute(String message)
        {
            // Only the reset statistics command is handled; other messages are ignored.
            switch (message)
            {
                case Commands.ResetConnectionStatistics: CommandResetConnectionStatistics(); break;
            }
        }

        /// <summary>
        /// A true value starts statistics notifications and a false value stops them.
        /// </summary>
        public void StartStopPollingStatistics(bool start)
        {
            if (start)
            {
                StartPollingDataCounters();
            }
            else
            {
                StopPollingDataCounters();
            }
        }

        private void CommandResetConnectionStatistics()
        {
            ResetAccumulateStatistics();
        }
        #endregion         
    }
}
