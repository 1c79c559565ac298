#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Calvalin.Mbm.Controls;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Settings;

using Calvalin.MBM;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion Using Directives

namespace Calvalin.Mbm.ModelComponent
{
  [ModelComponent(typeof(IPositioningModeSettings))]
  internal class PositioningModeSettings : SettingsComponentBase, IPositioningModeSettings
  {
    #region Static data

    private static PositioningModeSettings mInstance;

    /// <summary>
    /// Gets the Singleton instance of <see cref="PositioningModeSettings"/>.
    /// </summary>
    public static PositioningModeSettings Instance
    {
      get
      {
        // This creates the instance on first access. The constructor is private, so this is the
        // only way to get one.
        if (mInstance == null)
        {
          mInstance = new PositioningModeSettings();
        }

        return mInstance;
      }
    }

    #endregion

    #region Properties

    private IDeviceComponent Device
    {
      get
      {
        // These are resolved from the factory on every access instead of being cached.
        return ModelComponentFactory.GetInstance<IDeviceComponent>();
      }
    }

    private IPositioningSupport Support
    {
      get
      {
        return ModelComponentFactory.GetInstance<IPositioningSupport>();
      }
    }

    private IFixIntervallSettings FixIntervall
    {
      get
      {
        return ModelComponentFactory.GetInstance<IFixIntervallSettings>();
      }
    }

    private IPositioningStartupSettings Startup
    {
      get
      {
        return ModelComponentFactory.GetInstance<IPositioningStartupSettings>();
      }
    }

    private ISuplConfig SuplConfig
    {
      get
      {
        return ModelComponentFactory.GetInstance<ISuplConfig>();
      }
    }

    #endregion
    #region Properties and members

    /// <summary>
    /// Gets member name to access the property <see cref="SelectedGpsMode"/>.
    /// </summary>
    public const string SelectedGpsModePropertyName = "SelectedGpsMode";

    /// <summary>
    /// Gets or sets of selected Gps mode.
    /// </summary>
    public GPSMode SelectedGpsMode
    {
      get
      {
        // The mode is stored as its integer value in text. For example, Standalone is kept as
        // ((int)GPSMode.Standalone).ToString(), and text that is not numeric makes int.Parse
        // throw.
        return (GPSMode)int.Parse(Get(SelectedGpsModePropertyName));
      }
      set
      {
        Set(SelectedGpsModePropertyName, ((int)value).ToString());
      }
    }

    /// <summary>
    /// Gets and sets whether the GPS license has been accepted.
    /// </summary>
    public bool HasAcceptedLicense
    {
      get
      {
        string accepted = ReadValueFromStore(HasAcceptedLicensePropertyName);

        // NotInitialized means the value was never saved, so it counts as not accepted. Otherwise
        // the text is what bool.ToString wrote, "True" or "False".
        if (accepted.Equals(NotInitialized))
        {
          return false;
        }

        return bool.Parse(accepted);
      }
      set
      {
        SaveValueToStore(HasAcceptedLicensePropertyName, value.ToString());
      }
    }

    /// <summary>
    /// Gets PropertyName for HasAcceptedLicense
    /// </summary>
    public const string HasAcceptedLicensePropertyName = "HasAcceptedLicense";

    #endregion
    #region Methods

    /// <summary>
    /// Constructor for the <see cref="PositioningModeSettings"/> class.
    /// </summary>
    private PositioningModeSettings()
    {
    }

    /// <summary>
    /// Initializes Settings
    /// </summary>
    protected override void InitializeSettings()
    {

      // If the device is already communicating, sync now. Otherwise wait for the state change
      // event.
      if (Device.IsSystemCommunicating)
      {
        SyncronizeComponent();
      }

      InitEvents();
    }

    /// <summary>
    /// initializes the events.
    /// </summary>
    private void InitEvents()
    {
      Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
      Support.SynchronizedWithWmCore += OnSynchronizedWithWmCore;
    }

    /// <summary>
    /// Handles the ModuleStateUpdated event to detect if we have connected or disconnected.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Event parameters for the event.</param>
    private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
    {
      // Only the change from not communicating to communicating triggers a sync.
      if (Device.IsModuleStateFromNotCommunicatingToCommunicating(e.NewValue, e.OldValue))
      {
        SyncronizeComponent();
      }
    }

    /// <summary>
    /// Syncronizes the component.
    /// </summary>
    private void SyncronizeComponent()
    {
    }

    /// <summary>
    /// Update the choosen GPS mode versus support.
    /// Call when one is connected and we can check the support.
    /// </summary>
    public void UpdateGpsMode()
    {
      // Until WmCore has synchronized, the support flags are not known, so the stored mode is left
      // as it is.
      if (!Support.HasSynchronizedWithWmCore)
      {
        MbmFramework.Debug.Log(Severity.DebugThrough, "Has not synchronized GPS settings with WmCore.");
        return;
      }

      // Any mode the device does not support is lowered to Standalone, and so are values outside
      // the known cases.
      switch (SelectedGpsMode)
      {
        case GPSMode.Standalone:
          break;

        case GPSMode.AGPS_LTO:
          if (!Support.GpsSupport.lto)
            SelectedGpsMode = GPSMode.Standalone;
          break;

        case GPSMode.SUPL:
          if (!Support.GpsSupport.supl)
            SelectedGpsMode = GPSMode.Standalone;
          break;

        case GPSMode.TIME_ACCURACY:
          if (!Support.GpsSupport.pgps)
            SelectedGpsMode = GPSMode.Standalone;
          break;

        default:
          SelectedGpsMode = GPSMode.Standalone;
          break;
      }
      MbmFramework.Debug.Log(Severity.DebugThrough, "SelectedGpsMode: {0}.", SelectedGpsMode);

      // Changes are persisted only when the check above altered the mode.
      if (HasChanged)
      {
        ApplyChanges();
      }
    }

    protected override ISettingsStorage Storage
    {
      get
      {
        // The storage is built once, and reading DefaultValues here builds the defaults dictionary
        // at the same time.
        if (mStorage == null)
        {
          mStorage = new SettingsStorage();
          mStorage.DefaultValues = DefaultValues;
          mStorage.LockSettingsObject = new object();
          mStorage.SettingsFileName = SettingsStorage.PositioningFilePath;
          mStorage.SettingsRootTagName = SettingsStorage.PositioningRoot;
        }

        return mStorage;
      }
    }

    /// <summary>
    /// Get all the editable properties
    /// </summary>
    protected override Dictionary<string, bool> EditableProperties
    {
      get
      {
        if (mEditableProperties == null)
        {
          // Only SelectedGpsMode is listed. HasAcceptedLicense goes straight to the store instead.
          mEditableProperties = new Dictionary<string, bool>();
          
          mEditableProperties.Add(SelectedGpsModePropertyName, true);
        }

        return mEditableProperties;
      }
    }

    protected override Dictionary<string, string> DefaultValues
    {
      get
      {
        if (mDefaultValues == null)
        {
          // The default is Standalone. The WmCore registry default is taken only when it equals
          // TIME_ACCURACY, and any other value there is ignored.
          int tempvalue = (int)GPSMode.Standalone;
          mDefaultValues = new Dictionary<string, string>();

          if (MbmFramework.Registry.WMCoreDefaultValueExists("GPSModeDefault"))
          {
            int wmCoreGpsModeValue = (int)MbmFramework.Registry.GetWMCoreDefaultValue("GPSModeDefault");

            if (wmCoreGpsModeValue == (int)GPSMode.TIME_ACCURACY)
            {
              tempvalue = wmCoreGpsModeValue;
            }
          }

          mDefaultValues.Add(SelectedGpsModePropertyName, tempvalue.ToString());

        }

        return mDefaultValues;
      }
    }

    private SettingsStorage mStorage;
    private Dictionary<string, bool> mEditableProperties;
    private Dictionary<string, string> mDefaultValues;

    /// <summary>
    /// Show license window
    /// </summary>
    public void ShowLicenseWindow()
    {
      LicenseWindow licenseWindow = new LicenseWindow();
      // The dialog starts from the current acceptance state.
      licenseWindow.HasAgreed = HasAcceptedLicense;
      licenseWindow.Owner = Application.Current.MainWindow;

      licenseWindow.ShowDialog();

      // Agreement can only set the flag. Declining never clears a license that was already
      // accepted.
      if (licenseWindow.HasAgreed)
      {
        HasAcceptedLicense = true;
      }
      // This is raised whether or not the flag changed, so views bound to it refresh after the
      // dialog.
      FirePropertyChanged(HasAcceptedLicensePropertyName);
    }

    /// <summary>
    /// Commit Apply of new values to be given to USB driver and db.
    /// </summary>
    protected override bool Apply()
    {
      //For GPS we have to launch warning message before activating Gps. This is only for AGPS_LTO mode.
      if (SelectedGpsMode == GPSMode.AGPS_LTO && !HasAcceptedLicense)
      {
        ShowLicenseWindow();
        if (!HasAcceptedLicense)
        {
          RejectChanges();
          return false;
        }
      }

      if (SelectedGpsMode == GPSMode.SUPL)
      {
        // SUPL does not keep a fix interval of 0 or 1, so the interval settings are reset to their
        // defaults.
        if (FixIntervall.GpsFixInterval == 0 || FixIntervall.GpsFixInterval == 1)
        {
          FixIntervall.SetDefaultSettings();
        }
      }

      SynchAutosensingGpsSettings();

      if (!Support.IsLtoSupported && SelectedGpsMode == GPSMode.SUPL)
      {
        int result = 0;
        // A zero result means the read succeeded. SUPL is enabled only then, and only if it was
        // off.
        GpsSuplConfig gsc = Device.Interface.GetGpsSuplConfig(ref result);
        if (!gsc.enableSupl && result == 0)
        {
          gsc.enableSupl = true;
          SuplConfig.SetGpsSuplConfigStruct(gsc);
          ((ICommand)SuplConfig).Execute("Apply");
        }

      }
      return true;
    }

    /// <summary>
    /// Reject
    /// </summary>
    protected override void Reject()
    {

    }

    /// <summary>
    /// SetDefault
    /// </summary>
    protected override void SetDefault()
    {
      UpdateDefaultValuses();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public override void Dispose()
    {
    }

    /// <summary>
    /// Raises the property changed that a new gps mode has been set. Called from external class.
    /// </summary>
    public void RaiseSelectedGpsModeChanged()
    {
      FirePropertyChanged(SelectedGpsModePropertyName);
    }

    /// <summary>
    /// Configure the auto sensing mechanism with new mode data.
    /// </summary>
    public void SynchAutosensingGpsSettings()
    {
      if (Support.IsAutoSensingSupported)
      {
        GpsAutoSensingConfig gascConfigToSave = new GpsAutoSensingConfig();

        Dictionary<string, string> readConfig = ReadConfig();

        // int.Parse and bool.Parse throw if the stored text is not numeric or not "True" or
        // "False".
        gascConfigToSave.fixInterrval = int.Parse(FixIntervall.GetStoredValue(FixIntervallSettings.GpsFixIntervalPropertyName));

        gascConfigToSave.isAutoSensingEnabled = bool.Parse(Startup.GetStoredValue(PositioningStartupSettings.IsAutoSensingEnabledPropertyName));

        gascConfigToSave.gpsMode = SelectedGpsMode;

        Device.Interface.SetGpsAutoSensingConfig(gascConfigToSave);
      }
    }

    #endregion

    /// <summary>
    /// Update the default values given what is available in WM core.
    /// Need to be done when the positionins support and wmcore values are synched.
    /// </summary>
    private void UpdateDefaultValuses()
    {
      if (!syncDefaultValues && Support.HasSynchronizedWithWmCore)
      {

        if (MbmFramework.Registry.WMCoreDefaultValueExists("GPSModeDefault"))
        {
          int wmCoreGpsModeValue = (int)MbmFramework.Registry.GetWMCoreDefaultValue("GPSModeDefault");

          // The default is replaced only when PGPS support is confirmed. If mDefaultValues has not
          // been built yet, Clear will throw.
          if (Support.IsPgpsSupported && wmCoreGpsModeValue == (int)GPSMode.TIME_ACCURACY)
          {
            mDefaultValues.Clear();
            mDefaultValues.Add(SelectedGpsModePropertyName, wmCoreGpsModeValue.ToString());
          }
        }
        // This is set even when the registry has no value, so the WmCore check runs at most once
        // per instance.
        syncDefaultValues = true;
      }
    }

    /// <summary>
    /// Got sync with WM core, we should have the positioning supports information.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSynchronizedWithWmCore(object sender, EventArgs e)
    {
      MbmFramework.Debug.Log(Severity.DebugThrough, "Synchronized with WmCore received");
      UpdateGpsMode();
    }

    #region IPositioningModeSettings Members

    /// <summary>
    /// The explicit interface members forward to the inherited base implementations.
    /// </summary>
    string IPositioningModeSettings.GetStoredValue(string property)
    {
      return GetStoredValue(property);
    }

    #endregion

    /// <summary>
    /// Reject changes
    /// </summary>
    void IPositioningModeSettings.RejectChanges()
    {
      RejectChanges();
    }

    /// <summary>
    /// Apply changes
    /// </summary>            
    void IPositioningModeSettings.ApplyChanges()
    {
      ApplyChanges();
    }
    private bool syncDefaultValues = false;
  }
}
