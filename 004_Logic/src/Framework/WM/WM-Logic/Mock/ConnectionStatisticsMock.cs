/*
 * Stands in for the connection statistics component. Session upload, download, rates and time are
 * numeric values whose text forms are computed on read, while the week, month and history totals
 * are stored strings. Setting a session value raises change notifications for itself and for the
 * texts tied to it, so bound views refresh. The formatting helpers turn bytes, bit rates and
 * milliseconds into localized strings from the modem message set, and the reset and polling calls
 * do nothing here.
 */
namespace Calvalin.Mbm.ModelComponent.Mock
{
  using System;
  using System.Linq.Expressions;
  using System.Windows;
  using System.Windows.Forms;


  class ConnectionStatisticsMock : ModelComponentBase, IConnectionStatistics
  {
    #region IConnectionStatistics Members

    private Visibility mShowDataRates;
    public Visibility ShowDataRates
    {
      get { return mShowDataRates; }
      set
      {
        mShowDataRates = value;
        // The notified name comes from passing a lambda over this property to
        // MbmFramework.Text.String.GetName, instead of from a literal string.
        FirePropertyChanged(MbmFramework.Text.String.GetName((Expression<Func<Visibility>>)(() => this.ShowDataRates)));
      }
    }

    private string mHistoryDownloadText;
    public string HistoryDownloadText
    {
      get { return mHistoryDownloadText; }
      set { mHistoryDownloadText = value; FirePropertyChanged("HistoryDownloadText"); }
    }

    private Boolean mHistoryFileUpdated;
    public Boolean HistoryFileUpdated
    {
      get { return mHistoryFileUpdated; }
      set
      {
        mHistoryFileUpdated = value;
        FirePropertyChanged(MbmFramework.Text.String.GetName((Expression<Func<Boolean>>)(() => this.HistoryFileUpdated)));
      }
    }

    private string mHistoryResetTimeText;
    public string HistoryResetTimeText
    {
      get { return mHistoryResetTimeText; }
      set { mHistoryResetTimeText = value; FirePropertyChanged("HistoryResetTimeText"); }
    }

    private string mHistoryTimeText;
    public string HistoryTimeText
    {
      get { return mHistoryTimeText; }
      set { mHistoryTimeText = value; FirePropertyChanged("HistoryTimeText"); }
    }

    private string mHistoryUploadText;
    public string HistoryUploadText
    {
      get { return mHistoryUploadText; }
      set { mHistoryUploadText = value; FirePropertyChanged("HistoryUploadText"); }
    }

    private string mMonthDownloadText;
    public string MonthDownloadText
    {
      get { return mMonthDownloadText; }
      set { mMonthDownloadText = value; FirePropertyChanged("MonthDownloadText"); }
    }

    private string mMonthTimeText;
    public string MonthTimeText
    {
      get { return mMonthTimeText; }
      set { mMonthTimeText = value; FirePropertyChanged("MonthTimeText"); }
    }

    private string mMonthUploadText;
    public string MonthUploadText
    {
      get { return mMonthUploadText; }
      set { mMonthUploadText = value; FirePropertyChanged("MonthUploadText"); }
    }

    /// <summary>
    /// Each delta is reset to zero when its matching session value is set to 0; otherwise it is
    /// left as is.
    /// </summary>
    private ulong m_deltaUpload;
    private ulong m_deltaDownload;
    private ulong m_deltaTime;

    private ulong m_sessionUpload;
    public ulong SessionUpload
    {
      get { return m_sessionUpload; }
      set
      {
        // Notifications go out only on a real change; assigning the current value raises nothing.
        if (m_sessionUpload != value)
        {
          m_sessionUpload = value;

          if (m_sessionUpload == 0)
          {
            m_deltaUpload = 0;
          }

          // Besides the value and its formatted text, the week, month and history upload texts are
          // announced too, even though this class keeps those as separately stored strings.
          FirePropertyChanged("SessionUpload");
          FirePropertyChanged("SessionUploadText");
          FirePropertyChanged("WeekUploadText");
          FirePropertyChanged("MonthUploadText");
          FirePropertyChanged("HistoryUploadText");
        }
      }
    }

    private ulong m_sessionUploadRate;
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

    private ulong m_sessionDownload;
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

    private ulong m_sessionDownloadRate;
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

    private ulong m_sessionTime;
    /// <summary>
    /// Holds milliseconds, the unit GetFormatedTime expects.
    /// </summary>
    public ulong SessionTime
    {
      get { return m_sessionTime; }
      set
      {
        if (m_sessionTime != value)
        {
          m_sessionTime = value;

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

    /// <summary>
    /// These setters are empty, so assignments are ignored; the text is always recomputed from the
    /// numeric field and the current message texts.
    /// </summary>
    public string SessionUploadText
    {
      get { return GetFormatedBytes(m_sessionUpload); }
      set { }
    }

    public string SessionUploadRateText
    {
      get { return GetFormatedByteRates(m_sessionUploadRate); }
      set { }
    }

    public string SessionDownloadText
    {
      get { return GetFormatedBytes(m_sessionDownload); }
      set { }
    }

    public string SessionDownloadRateText
    {
      get { return GetFormatedByteRates(m_sessionDownloadRate); }
      set { }
    }

    public string SessionTimeText
    {
      get { return GetFormatedTime(m_sessionTime); }
      set { }
    }

    private string mWeekDownloadText;
    public string WeekDownloadText
    {
      get { return mWeekDownloadText; }
      set { mWeekDownloadText = value; FirePropertyChanged("WeekDownloadText"); }
    }

    private string mWeekTimeText;
    public string WeekTimeText
    {
      get { return mWeekTimeText; }
      set { mWeekTimeText = value; FirePropertyChanged("WeekTimeText"); }
    }

    private string mWeekUploadText;
    public string WeekUploadText
    {
      get { return mWeekUploadText; }
      set { mWeekUploadText = value; FirePropertyChanged("WeekUploadText"); }
    }

    /// <summary>
    /// The resets do nothing, so session values and stored texts keep their contents.
    /// </summary>
    public void ResetAccumulateStatistics()
    {
    }

    public void ResetHistory()
    {
    }

    public void ResetSession()
    {
    }

    /// <summary>
    /// Polling is not simulated; values change only when they are assigned.
    /// </summary>
    public void StartStopPollingStatistics(bool start)
    {
    }

    #endregion

    protected override bool mCanExecute
    {
      get { return true; }
    }

    protected override void HandleCommandExecute (string message)
    {
    }

    const string HISTORY_DAT_FILE_NAME = "history.dat";

    /// <summary>
    /// Decimal units: the thresholds step by 1000, not 1024.
    /// </summary>
    const double cKiloByte = 1000;
    const double cMegaByte = 1000000;
    const double cGigaByte = 1000000000;

    #region IModelComponent Members

    public override void InitializeComponent()
    {
    }

    #endregion

    #region IDisposable Members

    public override void Dispose()
    {
    }

    #endregion

    /// <summary>
    /// Drops the sub-second part, then totals hours across days instead of wrapping at 24. For
    /// example, 90061500 ms becomes 90061 s, which is 1 day, 1 h, 1 min and 1 s, shown as 25:01:01.
    /// Hours above 99 print with more digits, and inputs past TimeSpan's range make FromSeconds
    /// throw OverflowException.
    /// </summary>
    private string GetFormatedTime(ulong milliseconds)
    {
      ulong lSec = milliseconds / 1000;
      TimeSpan lTimeSpan = TimeSpan.FromSeconds(lSec);

      int lHour = (lTimeSpan.Days * 24) + lTimeSpan.Hours;

      return lHour.ToString("00") + ":" + lTimeSpan.Minutes.ToString("00") + ":" + lTimeSpan.Seconds.ToString("00");
    }

    private string GetFormatedByteRates(ulong byteRate)
    {
      string lFormattedSpeed = MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsZeroBitsPerSecond;
      // Converts bytes per second to bits per second, and the unit thresholds then apply to bits.
      // For example, 1500 B/s becomes 12000 bit/s and is shown as 12 in the kilobit unit.
      ulong lSpeed = byteRate * 8;

      // Below 1000 the bit count is already a whole number, so rounding leaves it unchanged: 100
      // B/s shows as 800 in the bits unit.
      if (lSpeed < cKiloByte)
      {
        lFormattedSpeed = (Math.Round((double)lSpeed, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsBitsPerSecond);
      }
      else if (lSpeed < cMegaByte)
      {
        lFormattedSpeed = FormatStatisticsString(lSpeed, cKiloByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsKiloBitsPerSecond;
      }
      else
      {
        // There is no unit above megabits, so 2,000,000,000 bit/s shows as 2000 in the megabit
        // unit.
        lFormattedSpeed = FormatStatisticsString(lSpeed, cMegaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsMegaBitsPerSecond;
      }
      return lFormattedSpeed;
    }

    private string GetFormatedBytes(ulong bytes)
    {
      string lFormattedBytes = MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsZeroBytes;

      // Picks the largest unit the value reaches. For example, 999 stays in bytes, 1234567 becomes
      // 1.2 in the megabyte unit, and anything from 1e9 upward uses gigabytes, the largest unit.
      if (bytes < cKiloByte)
      {
        lFormattedBytes = bytes + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsBytes;
      }
      else if (bytes < cMegaByte)
      {
        lFormattedBytes = FormatStatisticsString(bytes, cKiloByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsKiloBytes;
      }
      else if (bytes < cGigaByte)
      {
        lFormattedBytes = FormatStatisticsString(bytes, cMegaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsMegaBytes;
      }
      else
      {
        lFormattedBytes = FormatStatisticsString(bytes, cGigaByte, 1) + " " + MbmPresentation.MbmMessage.ModemMessage.ConnectionStatisticsGigaBytes;
      }

      return lFormattedBytes;
    }

    /// <summary>
    /// Math.Round with decimals uses round-half-to-even, so 1250 bytes gives 1.25 and shows as 1.2.
    /// ToString follows the current culture, so the decimal separator may be a comma.
    /// </summary>
    private static string FormatStatisticsString (ulong bytes, double div, int decimals)
    {
      string lFormattedBytes = Math.Round(bytes / div, decimals).ToString();

      return lFormattedBytes;
    }

    /// <summary>
    /// Notifies all necessary GUI properties that something has changed.
    /// This method shall be used when change language of the texts.
    /// </summary>
    private void UpdateTexts()
    {
      // Covers both the computed session texts and the stored week, month and history strings, so
      // every label re-reads its value after a language switch.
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
  }
}
