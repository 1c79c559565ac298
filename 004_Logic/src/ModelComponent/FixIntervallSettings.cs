/*
 * Holds the GPS fix interval, in seconds, as a single string-valued setting and sends it to the
 * device's auto-sensing configuration. A lazily created singleton supplies storage, editable keys
 * and default values through the SettingsComponentBase overrides. The default is "10" unless the
 * WM core registry holds a value that is a defined GpsIntervalState member. Apply combines this
 * interval with the startup component's stored auto-sensing flag and the GPS mode read from
 * configuration, so those keys must be present. Collaborators are fetched from
 * ModelComponentFactory on every access rather than kept in fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Settings;

using Calvalin.MBM;

#endregion Using Directives

namespace Calvalin.Mbm.ModelComponent
{
  /// <summary>
  /// Class handling the settings for GPS Fix Interval
  /// </summary>
  [ModelComponent(typeof(IFixIntervallSettings))]
  internal class FixIntervallSettings : SettingsComponentBase, IFixIntervallSettings
    {
    #region Static data

    /// <summary>
    /// Created on the first read of Instance; the constructor is private, so Instance is the only
    /// way to get an object of this class.
    /// </summary>
    private static FixIntervallSettings mInstance;

    /// <summary>
    /// Gets the Singleton instance of <see cref="FixIntervallSettings"/>.
    /// </summary>
    public static FixIntervallSettings Instance
    {
      get
      {
        if (mInstance == null)
        {
          mInstance = new FixIntervallSettings();
        }

        return mInstance;
      }
      }

      #endregion

    #region Properties

    /// <summary>
    /// Each read asks ModelComponentFactory again, so this class keeps no reference to the device
    /// component.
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

    private IPositioningStartupSettings Startup
    {
      get
      {
        return ModelComponentFactory.GetInstance<IPositioningStartupSettings>();
      }
    }

    #endregion

    #region Properties and members

    /// <summary>
    /// Name of the GpsFixInterval property
    /// </summary>
    public const string GpsFixIntervalPropertyName = "GpsFixInterval";

    /// <summary>
    /// Gets or sets the GPS Fix Interval as seconds
    /// </summary>
    public int GpsFixInterval
    {
      get
      {
        // The stored value is a string; int.Parse throws if it is null or not a number, so storage
        // must hold a number such as the default "10".
        return int.Parse(Get(GpsFixIntervalPropertyName));
      }

      set
      {
        // Stored as the decimal string of the value, which is the form the getter parses back.
        Set(GpsFixIntervalPropertyName, value.ToString());
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Constructor for the <see cref="FixIntervallSettings"/> class.
    /// </summary>
    private FixIntervallSettings()
    {
    }

    /// <summary>
    /// Initializes Settings
    /// </summary>
    protected override void InitializeSettings()
    {
      // A stored interval of 0 is reset to defaults only when single-shot is not supported; with
      // single-shot support a 0 is kept. This happens before the device sync and the event hookup.
      if (GpsFixInterval == 0 && !Support.IsSingleShotSupported)
      {
        SetDefaultSettings();
      }
      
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
      // Later connections reach SyncronizeComponent through this handler; the check in
      // InitializeSettings only covers a device that is already communicating.
      Device.ModuleStateUpdated += OnDeviceModuleStateUpdated;
    }

    /// <summary>
    /// Handles the ModuleStateUpdated event to detect if we have connected or disconnected.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Event parameters for the event.</param>
    private void OnDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
    {
      // Only the change from not communicating to communicating triggers a sync; every other state
      // change is ignored.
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

      #endregion
      #region SettingsComponentBase Implementation

    protected override ISettingsStorage Storage
    {
      get
      {
        // Built once, copying DefaultValues at that moment. It uses the same positioning file and
        // root tag as PositioningStartupSettings and PositioningModeSettings.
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
          mEditableProperties = new Dictionary<string, bool>();

          // GpsFixInterval is the only editable key of this component.
          mEditableProperties.Add(GpsFixIntervalPropertyName, true);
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
          mDefaultValues = new Dictionary<string, string>();

          // Used when the registry has no default, or its value is not a GpsIntervalState member.
          string fixIntervalValue = "10";

          if (MbmFramework.Registry.WMCoreDefaultValueExists("GPSAutoSensingFixIntervalDefault"))
          {
            string wmCoreGpsIntervalValue = (MbmFramework.Registry.GetWMCoreDefaultValue("GPSAutoSensingFixIntervalDefault")).ToString();

            // Convert.ToInt32 throws on a non-numeric registry string. A numeric value that is not
            // a defined GpsIntervalState member is ignored, and "10" stays.
            if (Enum.IsDefined(typeof(GpsIntervalState), Convert.ToInt32(wmCoreGpsIntervalValue)))
            {
              fixIntervalValue = wmCoreGpsIntervalValue;
            }
          }

          mDefaultValues.Add(GpsFixIntervalPropertyName, fixIntervalValue);
        }

        return mDefaultValues;
      }
    }

    private SettingsStorage mStorage;
    private Dictionary<string, bool> mEditableProperties;
    private Dictionary<string, string> mDefaultValues;
    
    /// <summary>
    /// Commit Apply of new values to be given to USB driver and db.
    /// </summary>
    protected override bool Apply()
    {
      // Without auto-sensing support nothing is sent to the device, but Apply still returns true.
      if (Support.IsAutoSensingSupported)
      {
        GpsAutoSensingConfig gascConfigToSave = new GpsAutoSensingConfig();

        gascConfigToSave.fixInterrval = GpsFixInterval;

        Dictionary<string, string> readConfig = ReadConfig();

        // Read from the startup component's stored value, so bool.Parse needs "True" or "False"
        // there and throws otherwise.
        gascConfigToSave.isAutoSensingEnabled = bool.Parse(Startup.GetStoredValue(PositioningStartupSettings.IsAutoSensingEnabledPropertyName));

        // A missing key in readConfig throws KeyNotFoundException. The parsed number is cast to
        // GPSMode without any check that it names a defined mode.
        gascConfigToSave.gpsMode = (Calvalin.MBM.GPSMode)(int.Parse(readConfig[PositioningModeSettings.SelectedGpsModePropertyName]));

        Device.Interface.SetGpsAutoSensingConfig(gascConfigToSave);
      }
      return true;
    }

    /// <summary>
    /// Reject
    /// </summary>
    protected override void Reject()
    {

    }

    #endregion

    /// <summary>
    /// SetDefault
    /// </summary>
    protected override void SetDefault()
    {

    }

    /// <summary>
    /// Dispose
    /// </summary>
    public override void Dispose()
    {
      }

    #region Public methods

    /// <summary>
    /// These explicit interface members forward to the protected base methods, so callers that hold
    /// only IFixIntervallSettings can reach them.
    /// </summary>
    void IFixIntervallSettings.SetDefaultSettings()
    {
      base.SetDefaultSettings();
    }

    string IFixIntervallSettings.GetStoredValue(string property)
      {
        return GetStoredValue(property);
      }

    void IFixIntervallSettings.RejectChanges()
    {
        RejectChanges();
    }

      #endregion
    }
}
