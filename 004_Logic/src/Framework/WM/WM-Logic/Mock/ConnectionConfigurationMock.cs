/*
 * Stands in for the connection configuration component. Radio, auto-connect and shutdown settings
 * are plain fields exposed through setters that raise change notifications, and the apply and
 * reject calls leave them as they are. Four option lists for the settings screens are built lazily
 * from localized texts of the modem message set and then cached. The constructor subscribes to
 * language changes of that message set. On each change the caches are dropped and their properties
 * re-notified, so bindings rebuild them in the new language.
 */
namespace Calvalin.Mbm.ModelComponent.Mock
{
  using System;
  using System.Collections.Generic;

  using Calvalin.Mbm.Modem;

  using MBM = Calvalin.MBM;

  class ConnectionConfigurationMock : ModelComponentBase, IConnectionConfiguration
  {
    #region IConnectionConfiguration Members

    /// <summary>
    /// The change and default-state flags move only through their setters; nothing in this class
    /// sets or clears them on its own.
    /// </summary>
    private Boolean mHasBasicSettingsChanged;
    private Boolean mHasConnectionChanged;
    private Boolean mHasRadioChanged;
    private Boolean mIsAutoConnectAfterSleepOn;
    private Boolean mIsAutoConnectAllowed;
    private Boolean mIsAutoConnectOn;
    private Boolean mIsAutoStart;
    private Boolean mIsConnectionNotDefault;
    private Boolean mIsRadioNotDefault;
    private Boolean mIsRadioStateOn;
    private Boolean mIsSleepRadioStateOn;
    private Boolean isKeepRadioStateDuringShutdownOn;
    private MBM.RadioMode mRAT;

    private MBM.ConnectionMode mAutoConnectionMode;

    /// <summary>
    /// Unlike the other settings, these auto-properties raise no change notification, so a binding
    /// will not see assignments to them.
    /// </summary>
    public bool IsApplyingRadioConfig { get; set; }
    public bool IsRatRecentlyChanged { get; set; }
    public Boolean HasBasicSettingsChanged
    {
      get { return mHasBasicSettingsChanged; }
      set { mHasBasicSettingsChanged = value; FirePropertyChanged("HasBasicSettingsChanged"); }
    }

    public Boolean HasConnectionChanged
    {
      get { return mHasConnectionChanged; }
      set { mHasConnectionChanged = value; FirePropertyChanged("HasConnectionChanged"); }
    }

    public Boolean HasRadioChanged
    {
      get { return mHasRadioChanged; }
      set { mHasRadioChanged = value; FirePropertyChanged("HasRadioChanged"); }
    }

    public Boolean IsAutoConnectAfterSleepOn
    {
      get { return mIsAutoConnectAfterSleepOn; }
      set { mIsAutoConnectAfterSleepOn = value; FirePropertyChanged("IsAutoConnectAfterSleepOn"); }
    }

    public Boolean IsAutoConnectAllowed
    {
      get { return mIsAutoConnectAllowed; }
      set { mIsAutoConnectAllowed = value; FirePropertyChanged("IsAutoConnectAllowed"); }
    }

    public Boolean IsAutoConnectOn
    {
      get { return mIsAutoConnectOn; }
      set { mIsAutoConnectOn = value; FirePropertyChanged("IsAutoConnectOn"); }
    }

    public Boolean IsAutoStart
    {
      get { return mIsAutoStart; }
      set { mIsAutoStart = value; FirePropertyChanged("IsAutoStart"); }
    }

    public Boolean IsConnectionNotDefault
    {
      get { return mIsConnectionNotDefault; }
      set { mIsConnectionNotDefault = value; FirePropertyChanged("IsConnectionNotDefault"); }
    }

    public Boolean IsRadioNotDefault
    {
      get { return mIsRadioNotDefault; }
      set { mIsRadioNotDefault = value; FirePropertyChanged("IsRadioNotDefault"); }
    }

    public Boolean IsRadioStateOn
    {
      get { return mIsRadioStateOn; }
      set { mIsRadioStateOn = value; FirePropertyChanged("IsRadioStateOn"); }
    }

    public Boolean IsSleepRadioStateOn
    {
      get { return this.mIsSleepRadioStateOn; }
      set { this.mIsSleepRadioStateOn = value; FirePropertyChanged("IsSleepRadioStateOn"); }
    }

    public Boolean IsKeepRadioStateDuringShutdownOn
    {
      get { return isKeepRadioStateDuringShutdownOn; }
      set { isKeepRadioStateDuringShutdownOn = value; FirePropertyChanged("IsKeepRadioStateDuringShutdownOn"); }
    }

    public MBM.RadioMode RAT
    {
      get { return mRAT; }
      set { mRAT = value; FirePropertyChanged("RAT"); }
    }

    public MBM.ConnectionMode AutoConnectionMode
    {
      get { return mAutoConnectionMode; }
      set { mAutoConnectionMode = value; FirePropertyChanged("AutoConnectionMode"); }
    }

    private Boolean mHasAutoConnectionModeChanged;
    public bool HasAutoConnectionModeChanged
    {
      get { return this.mHasAutoConnectionModeChanged; }
      set { this.mHasAutoConnectionModeChanged = value; this.FirePropertyChanged("HasAutoConnectionModeChanged"); }
    }

    private Boolean mIsAutoConnectionModeNotDefault;
    public bool IsAutoConnectionModeNotDefault
    {
      get { return this.mIsAutoConnectionModeNotDefault; }
      set { this.mIsAutoConnectionModeNotDefault = value; this.FirePropertyChanged("IsAutoConnectionModeNotDefault"); }
    }

    /// <summary>
    /// Keys are localized display texts and values are modes: the always-connect text maps to
    /// OnDemand, the except-when-roaming text to InternetAutomatically, and the never text to
    /// Manual. Because texts are the keys, two messages with identical text would make Add throw
    /// ArgumentException.
    /// </summary>
    private Dictionary<string, MBM.ConnectionMode> mCashedAutoConnectionModeList;
    public Dictionary<string, MBM.ConnectionMode> AutoConnectionModeList
    {
      get
      {
        // Null means the list is either not built yet or was dropped by a language change; the
        // next read rebuilds it with the current texts.
        if (this.mCashedAutoConnectionModeList == null)
        {
          this.mCashedAutoConnectionModeList = new Dictionary<string, MBM.ConnectionMode>();
          this.mCashedAutoConnectionModeList.Add(this.Message.SettingsAlwaysConnectAutomaticallyText, MBM.ConnectionMode.OnDemand);
          this.mCashedAutoConnectionModeList.Add(this.Message.SettingsAutoConnectExceptWhenRoamingText, MBM.ConnectionMode.InternetAutomatically);
          this.mCashedAutoConnectionModeList.Add(this.Message.SettingsNeverConnectAutomaticallyText, MBM.ConnectionMode.Manual);
        }

        return this.mCashedAutoConnectionModeList;
      }
    }

    private Dictionary<bool, string> m_cashedYesNoList;
    /// <summary>
    /// Keyed by the boolean setting, so a bound control can show the localized yes or no text for
    /// true and false.
    /// </summary>
    public Dictionary<bool, string> YesNoList
    {
      get
      {
        if (this.m_cashedYesNoList == null)
        {
          this.m_cashedYesNoList = new Dictionary<bool, string>();
          this.m_cashedYesNoList.Add(true, this.Message.Yes);
          this.m_cashedYesNoList.Add(false, this.Message.No);
        }

        return this.m_cashedYesNoList;
      }
    }

    private Dictionary<bool, string> m_cashedEnableDisableList;
    /// <summary>
    /// Same shape as YesNoList, but with the on and off texts.
    /// </summary>
    public Dictionary<bool, string> EnableDisableList
    {
      get
      {
        if (this.m_cashedEnableDisableList == null)
        {
          this.m_cashedEnableDisableList = new Dictionary<bool, string>();
          this.m_cashedEnableDisableList.Add(true, this.Message.On);
          this.m_cashedEnableDisableList.Add(false, this.Message.Off);
        }

        return this.m_cashedEnableDisableList;
      }
    }

    private Dictionary<string, MBM.RadioMode> mCashedRatList;
    public Dictionary<string, MBM.RadioMode> RATList
    {
      get
      {
        // Here we needed the message, but can not accure the message before RAT property is registrated for change.
        // Therefore the message here only in private field cashedList.
        if (mCashedRatList == null)
        {
          // Maps the 3G-preferred text to TriMode, the 3G-only text to OnlyThreeG and the 2G-only
          // text to OnlyTwoG.
          mCashedRatList = new Dictionary<string, MBM.RadioMode>();
          mCashedRatList.Add(Message.ConnectionConfigRatThreeGPrefered, MBM.RadioMode.TriMode);
          mCashedRatList.Add(Message.ConnectionConfigRatThreeG, MBM.RadioMode.OnlyThreeG);
          mCashedRatList.Add(Message.ConnectionConfigRatTwoG, MBM.RadioMode.OnlyTwoG);
        }
        return mCashedRatList;
      }
    }

    public event SleepRadioStateChangedEventHandler SleepRadioStateChanged;

    /// <summary>
    /// Always passes false, whatever IsSleepRadioStateOn holds. The null check keeps the call from
    /// throwing when nobody has subscribed.
    /// </summary>
    public void FireSleepRadioStateChanged()
    {
      if (SleepRadioStateChanged != null)
      {
        SleepRadioStateChanged(false);
      }
    }

    /// <summary>
    /// The reject and apply methods do nothing, so the change flags and the setting values survive
    /// them unchanged.
    /// </summary>
    public void RejectConnectionConfig()
    {
    }

    public void RejectRadioConfig()
    {
    }

    public void RejectAutoConnectionModeConfig()
    {
    }

    public void ApplyRadioConfig()
    {
    }

    #endregion

    /// <summary>
    /// Looked up through MbmPresentation on each access rather than stored, so the lists and the
    /// constructor use whatever message set is current at that moment.
    /// </summary>
    private Calvalin.Mbm.Message.WMMessage Message
    {
      get { return MbmPresentation.MbmMessage.ModemMessage; }
    }

    protected override bool mCanExecute
    {
      get { return true; }
    }

    protected override void HandleCommandExecute (string message)
    {
    }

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
    /// Message must already be available here; otherwise the subscription throws
    /// NullReferenceException and the mock cannot be created.
    /// </summary>
    public ConnectionConfigurationMock()
      : base()
    {
      Message.LanguageChanged += Message_LanguageChanged;
    }

    /// <summary>
    /// Each cache is cleared before its notification is raised. A binding that re-reads the
    /// property on the event therefore finds null and gets a list built from the new-language texts
    /// rather than the old one.
    /// </summary>
    private void Message_LanguageChanged()
    {
      this.m_cashedYesNoList = null;
      this.m_cashedEnableDisableList = null;
      FirePropertyChanged("EnableDisableList");
      FirePropertyChanged("YesNoList");

      this.mCashedRatList = null;
      FirePropertyChanged("RATList"); // This keeps the migrated connection rat combobox updated with selected language.

      mCashedAutoConnectionModeList = null;
      FirePropertyChanged("AutoConnectionModeList"); // This keeps the migrated connection auto conn. combobox updated with selected language.
    }
  }
}
