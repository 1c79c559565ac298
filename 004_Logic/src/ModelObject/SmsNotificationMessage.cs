/*
 * Presents one SMS as a timed notification: the constructor takes the contact name from a phone
 * book lookup of the number, plus the text and ID, and sets up a private PausableTimer that counts
 * down the timeout on a System.Threading.Timer. When it elapses, HasTimerElapsed turns true and
 * the interval drops to one second. IsTimerActive pauses or resumes the countdown, keeping the
 * time already spent. Acknowledge flags the SMS and saves it through the SMS XML data source, and
 * FadeOutCompleted is raised when IsFadeOutCompleted becomes true.
 */
using System;
using System.Threading;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.DataAccess;

namespace Calvalin.Mbm.ModelObject
{
  public class SmsNotificationMessage : ModelObjectBase
  {
    #region Events

    public event EventHandler FadeOutCompleted;
    #endregion

    #region Local

    /// <summary>
    /// Replaced by the sms passed to the constructor; otherwise this new empty SMSObject is what
    /// Acknowledge marks and saves.
    /// </summary>
    private SMSObject m_smsObject = new SMSObject();
    private PausableTimer m_timer;

    #endregion

    #region Properties

    private ISmsXmlDataSource SmsListOnDisk
    {
      // Fetched from DataSourceFactory on each access rather than cached.
      get { return DataSourceFactory.SmsXmlDataSource; }
    }

    public int ID
    {
      get
      {
        return m_id;
      }
      set
      {
        if (value != m_id)
        {
          m_id = value;
          FirePropertyChanged("ID");
        }
      }
    }
    private int m_id = -1;

    public bool IsFadeOutCompleted
    {
      get
      {
        return m_isFadeOutCompleted;
      }
      set
      {
        if (value != m_isFadeOutCompleted)
        {
          m_isFadeOutCompleted = value;

          // FadeOutCompleted fires only on the change to true, before the property notification.
          if (m_isFadeOutCompleted)
          {
            FireFadeOutCompleted();
          }

          FirePropertyChanged("IsFadeOutCompleted");
          MbmFramework.Debug.Log(Severity.VERBOSE, "IsFadeOutCompleted: {0}", m_isFadeOutCompleted);
        }
      }
    }
    private bool m_isFadeOutCompleted;

    public bool HasTimerElapsed
    {
      get
      {
        return m_hasTimerElapsed;
      }
      set
      {
        if (value != m_hasTimerElapsed)
        {
          m_hasTimerElapsed = value;
          FirePropertyChanged("HasTimerElapsed");
          MbmFramework.Debug.Log(Severity.VERBOSE, "HasTimerElapsed: {0}", m_hasTimerElapsed);
        }
      }
    }
    private bool m_hasTimerElapsed;

    public bool IsTimerActive
    {
      get
      {
        return m_isTimerActive;
      }
      set
      {
        if (value != m_isTimerActive)
        {
          m_isTimerActive = value;
          // Becoming active resumes the countdown with the time left; becoming inactive pauses it,
          // keeping the time spent, and clears HasTimerElapsed.
          if (m_isTimerActive)
            m_timer.Resume();
          else
          {
            m_timer.Pause();
            HasTimerElapsed = false;
          }

          FirePropertyChanged("IsTimerActive");

          // Logging is skipped for a disabled timer, for which Pause and Resume do nothing.
          if (m_timer.IsEnabled)
          {
            MbmFramework.Debug.Log(Severity.VERBOSE, "IsTimerActive: {0}", m_isTimerActive);
          }
        }
      }
    }
    private bool m_isTimerActive;

    public string Contact
    {
      get
      {
        return m_contact;
      }
      set
      {
        if (value != m_contact)
        {
          m_contact = value;
          FirePropertyChanged("Contact");
        }
      }
    }
    private string m_contact = "";

    public string Text
    {
      get
      {
        return m_text;
      }
      set
      {
        if (value != m_text)
        {
          m_text = value;
          FirePropertyChanged("Text");
        }
      }
    }
    private string m_text = "";
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="SmsNotificationMessage"/> class.
    /// </summary>
    public SmsNotificationMessage()
    {
      m_timer = new PausableTimer();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmsNotificationMessage"/> class.
    /// </summary>
    /// <param name="sms">UI interface for SMS - Can be of types SMSObject or SmsListItemObject</param>
    /// <param name="timeout">time in seconds for the message show duration - use 0 to disable the timer.</param>
    public SmsNotificationMessage(SMSObject sms, int timeout)
    {
      // A null sms returns before any field is set, leaving m_timer unassigned and the texts
      // empty.
      if (sms == null)
      {
        return;
      }

      m_smsObject = sms;
      Contact = DataSourceFactory.PhoneBookXmlData.GetPhoneBookNameFromNumber(sms.SMSContent.phoneNumber);
      Text = sms.SMSContent.text;
      ID = sms.ID;

      // timeout is in seconds: 5 becomes an interval of 5000 ms. With 0 the timer is created but
      // never enabled, so every PausableTimer method and its callback return at once.
      m_timer = new PausableTimer(timeout);
      //only listen to timeout if a timeouter have been entered.
      if (timeout > 0)
      {
        m_timer.IsEnabled = true;
        m_timer.Elapsed += new EventHandler(OnTimerElapsed);
      }
    }

    private void OnTimerElapsed(object sender, EventArgs e)
    {
      //set the new Timer-value for the acknowledge button.
      m_timer.Interval = 1000;
      HasTimerElapsed = true;
    }

    #region ModelObjectBase

    protected override bool mCanExecute
    {
      get { return true; }
    }

    protected override void HandleCommandExecute(string message) {}

    #endregion

    #region Methods

    internal void Acknowledge()
    {
      m_smsObject.IsAcknowledged = true;

      // Marks the wrapped SMSObject and writes it back through the SMS XML data source.
      SmsListOnDisk.UpdateSms(m_smsObject);
    }

    internal void RestartTimer()
    {
      m_timer.Restart();
      // For an enabled timer, Restart already runs the countdown from the full original interval;
      // if IsTimerActive was false, the setter's Resume then returns early because the timer is
      // running.
      IsTimerActive = true;
    }

    internal void DisableTimer()
    {
      m_timer.Stop();
      // When IsTimerActive was true, the setter also clears HasTimerElapsed, and its Pause finds
      // the timer already stopped.
      IsTimerActive = false;
    }

    private void FireFadeOutCompleted()
    {
      EventHandler eh = FadeOutCompleted;
      if (eh != null)
      {
        eh(this, EventArgs.Empty);
      }
    }

    #endregion

    #region Pausable timer class

    /// <summary>
    /// Wraps a one-shot System.Threading.Timer and tracks how much of the interval is left, so a
    /// countdown can be paused and resumed.
    /// </summary>
    private class PausableTimer
    {
      private DateTime m_start = DateTime.Now;

      private Timer m_timer;
      private Object m_timerLock = new Object();

      private Boolean m_isRunning;

      private Int32 m_timeleft;
      private Int32 m_timePassed;
      private Int32 m_originalInterval;

      public event EventHandler Elapsed;

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="PausableTimer"/> is enabled.
      /// </summary>
      /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
      public Boolean IsEnabled
      {
        get
        {
          return m_isEnabled;
        }
        set
        {
          m_isEnabled = value;
        }
      }
      private Boolean m_isEnabled;

      public PausableTimer()
      {
        // This Timer constructor leaves the due time infinite, so nothing fires until Change is
        // called.
        m_timer = new Timer(new TimerCallback(callback));
      }

      public PausableTimer(Int32 originalInterval) : this()
      {
        // Kept in milliseconds so Restart can return to the full interval.
        m_originalInterval = originalInterval * 1000;
        Interval = m_originalInterval;
      }
      
      /// <summary>
      /// Gets or sets the interval.
      /// </summary>
      /// <value>The interval.</value>
      public int Interval
      {
        get
        {
          Int32 interval;
          lock (m_timerLock)
          {
            interval = m_interval;
          }
          return interval;
        }
        set
        {
          lock (m_timerLock)
          {
            // Only a different value resets the time left to the full interval.
            if (value != m_interval)
            {
              m_interval = value;
              m_timeleft = m_interval;
            }
          }
        }
      }
      private int m_interval;

      public void Pause()
      {
        if (IsEnabled == false)
        {
          return;
        }

        lock (m_timerLock)
        {
          if (m_isRunning == false)
          {
            return;
          }

          m_isRunning = false;
          // Change(0, 0) makes the timer fire once right away; callback then sees m_isRunning
          // false and raises nothing.
          m_timer.Change(0, 0);
          // Run times accumulate: with a 5000 ms interval, running 2000 ms and pausing leaves 3000
          // ms, and another 1000 ms run leaves 2000 ms. Time left never goes below zero.
          m_timePassed += (Int32)(DateTime.Now - m_start).TotalMilliseconds;
          m_timeleft = (Interval > m_timePassed) ? Interval - m_timePassed : 0;

          MbmFramework.Debug.Log(Severity.VERBOSE, "Timer paused. Interval: {0} timePassed: {1} m_timeleft: {2}", Interval, m_timePassed, m_timeleft);
        }
      }

      public void Resume()
      {
        if (IsEnabled == false)
        {
          return;
        }

        lock (m_timerLock)
        {
          if (m_isRunning == true)
          {
            return;
          }

          m_isRunning = true;
          m_start = DateTime.Now;
          // Schedules one firing after the time left, with a period of 0 so it does not repeat.
          // With 0 left, as after Stop, it fires immediately.
          m_timer.Change(m_timeleft, 0);

          MbmFramework.Debug.Log(Severity.VERBOSE, "Timer resumed. m_timeleft: {0}", m_timeleft);
        }
      }

      public void Restart()
      {
        if (IsEnabled == false)
        {
          return;
        }

        lock (m_timerLock)
        {
          m_isRunning = true;
          Interval = m_originalInterval;
          // Set explicitly because the Interval setter resets the time left only when the interval
          // value changes.
          m_timeleft = Interval;
          m_timePassed = 0;

          m_start = DateTime.Now;
          m_timer.Change(m_timeleft, 0);
          MbmFramework.Debug.Log(Severity.VERBOSE, "Timer reset and restarted. m_timeleft: {0}", m_timeleft);
        }
      }

      public void Stop()
      {
        if (IsEnabled == false)
        {
          return;
        }
        
        lock (m_timerLock)
        {
          m_isRunning = false;
          m_timePassed = 0;
          m_timeleft = 0;
          m_timer.Change(0, 0);

          MbmFramework.Debug.Log(Severity.VERBOSE, "Timer stopped.");
        }
      }

      private void callback(Object obj)
      {
        if (IsEnabled == false)
        {
          return;
        }

        Boolean eventFired = false;
        lock (m_timerLock)
        {
          // Elapsed is raised while holding the lock, so handlers run on the timer thread with
          // m_timerLock held; m_isRunning stays true after firing.
          eventFired = ((Elapsed != null) && (m_isRunning == true));
          if (eventFired == true)
          {
            m_timePassed = 0;
            Elapsed(this, EventArgs.Empty);
            MbmFramework.Debug.Log(Severity.VERBOSE, "Elapsed event fired");
          }
        }
      }
    }
    #endregion
  }
}
