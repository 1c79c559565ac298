/*
 * Keeps two boolean positioning settings, start GPS at startup and auto-sensing enabled. Both are
 * stored as "True"/"False" strings in the shared positioning settings file. A lazily created
 * singleton supplies storage, editable keys and registry-based defaults through the
 * SettingsComponentBase overrides. When the device is communicating, or later becomes so,
 * SyncronizeComponent reads the device's auto-sensing configuration, records on the support
 * component whether auto-sensing is available, and copies the enabled flag into this component.
 * Apply sends the enabled flag back to the device together with the stored fix interval and GPS
 * mode, so those keys must be readable from configuration.
 */
#region Using Directives

using System.Collections.Generic;

using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Framework;

using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Settings;

using Calvalin.MBM;

#endregion Using Directives

namespace Calvalin.Mbm.ModelComponent
{
  /// <summary>
  /// Other components in this document obtain this object with
  /// ModelComponentFactory.GetInstance&lt;IPositioningStartupSettings&gt;(), the interface named in
  /// this attribute.
  /// </summary>
  [ModelComponent(typeof(IPositioningStartupSettings))]
  internal class PositioningStartupSettings : SettingsComponentBase, IPositioningStartupSettings
  {
    #region Static data

    /// <summary>
    /// Created on the first read of Instance; the private constructor leaves Instance as the only
    /// way to get an object.
    /// </summary>
    private static PositioningStartupSettings mInstance;

    /// <summary>
    /// Gets the Singleton instance of <see cref="PositioningStartupSettings"/>.
    /// </summary>
    public static PositioningStartupSettings Instance
    {
      get
      {
        if (mInstance == null)
        {
          mInstance = new PositioningStartupSettings();
        }

        return mInstance;
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Fetched from ModelComponentFactory on every access; nothing is cached here.
    /// </summary>
    private IDeviceComponent Device
    {
      get
      {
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

    #endregion
    #region Properties and Memebrs

    /// <summary>
    /// Property StartGpsAtStartup
    /// </summary>
    public const string StartGpsAtStartupPropertyName = "StartGpsAtStartup";

    public bool StartGpsAtStartup
    {
      get
      {
        // bool.Parse accepts "True" or "False" in any letter case and throws on null or any other
        // text.
        return bool.Parse(Get(StartGpsAtStartupPropertyName));
      }
      set
      {
        // bool.ToString writes "True" or "False", which the getter parses back.
        Set(StartGpsAtStartupPropertyName, value.ToString());
      }
    }

    /// <summary>
    /// Property
    /// IsAutoSensingEnabled
    /// </summary>
    public const string IsAutoSensingEnabledPropertyName = "IsAutoSensingEnabled";

    public bool IsAutoSensingEnabled
    {
      get
      {
        return bool.Parse(Get(IsAutoSensingEnabledPropertyName));
      }
      set
      {
        Set(IsAutoSensingEnabledPropertyName, value.ToString());
      }
    }

    #endregion

    /// <summary>
    /// Constructor for the <see cref="PositioningStartupSettings"/> class.
    /// </summary>
    private PositioningStartupSettings()
    {
    }

    /// <summary>
    /// Initializes Settings
    /// </summary>
    protected override void InitializeSettings()
    {
      // Syncing before the event is hooked covers a device that is already communicating at
      // initialization; the handler covers later connections.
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
    }

    /// <summary>
    /// Handles the ModuleStateUpdated event to detect if we have connected or disconnected.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Event parameters for the event.</param>
    private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
    {
      // Only the change into the communicating state triggers a sync.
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
      // result starts at 0 and is filled in by the device call through the ref parameter.
      int result = 0;
      GpsAutoSensingConfig autoSensingSettings = Device.Interface.GetGpsAutoSensingConfig(ref result);

      // Any result other than 1007 marks auto-sensing as supported. That flag decides whether
      // Apply here, and in FixIntervallSettings and PositioningModeSettings, sends anything to the
      // device.
      Support.IsAutoSensingSupported = result != 1007;
      // The enabled flag is copied from the returned structure whatever result holds, and it goes
      // through Set like any other change.
      IsAutoSensingEnabled = autoSensingSettings.isAutoSensingEnabled;
    }

    #region SettingsComponentBase Implementation

    /// <summary>
    /// Storage
    /// </summary>
    protected override ISettingsStorage Storage
    {
      get
      {
        // Built once, taking DefaultValues as they are at that moment, with the same file and root
        // tag as the other positioning components.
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
    /// EditableProperties
    /// </summary>
    protected override Dictionary<string, bool> EditableProperties
    {
      get
      {
        if (mEditableProperties == null)
        {
          mEditableProperties = new Dictionary<string, bool>();

          // Both settings of this component are editable.
          mEditableProperties.Add(StartGpsAtStartupPropertyName, true);
          mEditableProperties.Add(IsAutoSensingEnabledPropertyName, true);
        }

        return mEditableProperties;
      }
    }

    /// <summary>
    /// DefaultValues
    /// </summary>
    protected override Dictionary<string, string> DefaultValues
    {
      get
      {
        if (mDefaultValues == null)
        {
          mDefaultValues = new Dictionary<string, string>();

          bool startGpsAtStartup = false;

          // The && skips the registry read when the key is missing. The (int) cast throws if the
          // stored value is not a boxed int. The default becomes true only for a value of exactly
          // 1.
          if (MbmFramework.Registry.WMCoreDefaultValueExists("StartGpsAtStartupDefault") &&
            ((int)MbmFramework.Registry.GetWMCoreDefaultValue("StartGpsAtStartupDefault") == 1))
          {
            startGpsAtStartup = true;
          }

          mDefaultValues.Add(StartGpsAtStartupPropertyName, (startGpsAtStartup).ToString());

          // Reset so that the auto-sensing default depends only on its own registry key, not on
          // the startup result above.
          startGpsAtStartup = false;

          if (MbmFramework.Registry.WMCoreDefaultValueExists("GPSAutoSensingEnableDefault") &&
            ((int)MbmFramework.Registry.GetWMCoreDefaultValue("GPSAutoSensingEnableDefault") == 1))
          {
            startGpsAtStartup = true;
          }

          mDefaultValues.Add(IsAutoSensingEnabledPropertyName, (startGpsAtStartup).ToString());
        }

        return mDefaultValues;
      }
    }

    private SettingsStorage mStorage;
    private Dictionary<string, bool> mEditableProperties;
    private Dictionary<string, string> mDefaultValues;

    // Commit Apply of new values to be given to USB driver and db.
    protected override bool Apply()
    {
      // Without auto-sensing support nothing is sent, but Apply still returns true.
      if (Support.IsAutoSensingSupported)
      {
        GpsAutoSensingConfig gascConfigToSave = new GpsAutoSensingConfig();

        gascConfigToSave.isAutoSensingEnabled = IsAutoSensingEnabled;

        Dictionary<string, string> readConfig = ReadConfig();

        // Both keys belong to FixIntervallSettings and PositioningModeSettings. A missing key
        // throws KeyNotFoundException, and int.Parse throws on a non-numeric value.
        gascConfigToSave.fixInterrval = int.Parse(readConfig[FixIntervallSettings.GpsFixIntervalPropertyName]);

        gascConfigToSave.gpsMode = (GPSMode)(int.Parse(readConfig[PositioningModeSettings.SelectedGpsModePropertyName]));
       
        // The device receives all three values together, so this call also resends the current
        // interval and mode.
        Device.Interface.SetGpsAutoSensingConfig(gascConfigToSave);
      }
      return true;
    }

    protected override void Reject()
    {
    }

    protected override void SetDefault()
    {
    }

    public override void Dispose()
    {
    }

    #region Public Methods
    /// <summary>
    /// These explicit interface members forward to the protected base methods for callers that hold
    /// only IPositioningStartupSettings.
    /// </summary>
    string IPositioningStartupSettings.GetStoredValue(string property)
    {
      return GetStoredValue(property);
    }

    /// <summary>
    /// Revert any unsaved changes in src file.
    /// </summary>
    void IPositioningStartupSettings.RejectChanges()
    {
      RejectChanges();
    }

    #endregion

    #endregion
  }
}
