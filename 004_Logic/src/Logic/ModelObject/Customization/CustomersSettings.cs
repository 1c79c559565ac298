using System;
using System.Collections.Generic;

namespace Calvalin.Mbm.ModelObject.Customization { 
    // Note that this class in generated for XML validation purpose.
    // The intention is not to be used by the GUI.
    // Only the objects generated inside it are later placed in the cusotmization class. 
    // These are placed inside specific folders.

#if CUSTOMERS_SETTINGS_XML_MODEL
    /// <summary>
    /// WindowViews. data model for customization file
    /// </summary>
    public class WindowView : ModelObjectBase
    {
        public int width{get;set;}
        public int height{get;set;}
        public int left{get;set;}
        public int top{get;set;}
    }
 
    /// <summary>
    /// ImsiRef. data model for customization file
    /// </summary>
    public class ImsiRef
    {
        public int id{get;set;}
        public WindowView WindowView{get;set;}
        public WindowView DialogView{get;set;}
        public WindowView ConnectView{get;set;}
        public WindowView SpecialView{get;set;}
    }

    /// <summary>
    /// Branding. data model for customization file
    /// </summary>
    public class Branding : ModelObjectBase
    {
        public String windowTitlePrefix{get;set;}
        public String windowTitlePostfix{get;set;}
        public String RegistrationString{get;set;}
        public String BrandName{get;set;}
        public String ProductName{get;set;}
        public String HelpFileName{get;set;}
        public String AboutImage{get;set;}
        
        public String TrayIconFile { get; set; }
        public String BatteryIconFile { get; set; }
        public String SignalStrengthIconFile { get; set; }
        public String GadgetIconFile { get; set; }
        public String NeIconFile { get; set; }
        public String IconFile { get; set; }
    }
#endif

    public class Country
    {
        public string IsoCountryCode { get; set; }
        public string IsoRegionCode { get; set; }

    }

#if CUSTOMERS_SETTINGS_XML_MODEL
    /// <summary>
    /// CustomizationProperty. data model for customization file
    /// </summary>
    public class CustomizationProperty : ModelObjectBase
    {
        public Countries Countries { get; set; }


        /// <summary>
        /// getDefaultView. Placeholder that implements a default view.
        /// </summary>
        /// <returns></returns>
        public WindowView getDefaultView()
        {
 
            return new WindowView();
        }
        /// <summary>
        /// getDefaultBranding. Placeholder that implements a default branding.
        /// </summary>
        /// <returns></returns>
        public Branding getDefaultBranding()
        {
            return new Branding();
        }

    }
#endif

    /// <summary>
    /// ProfileManager. data model for customization file
    /// </summary>
    public class ProfileManager
    {
        public List<CustomProfile> Profile { get; set; }
    }

    /// <summary>
    /// Locations. data model for customization file
    /// </summary>
    public class Locations : ModelObjectBase
    {
        public String ProfileManagerPath{get;set;}
        public String ProfilesPath { get; set; }
    }

    /// <summary>
    /// ProfileManagerRegistration. data model for customization file
    /// </summary>
    public class ProfileManagerRegistration
    {
        public UInt32 ProfileId{get;set;}
        public String RegExp{get;set;}
    }

    public class DeviceModuleHandling
    {
        public Boolean Supported { get; set; }
        public Boolean PinpadEnable { get; set; }
        public String PinpadType { get; set; }
    }

    public class DeviceModule
    {
        public Boolean AlwaysUseOngoingDeviceManager { get; set; }
        public DeviceModuleHandling Gps { get; set; }
        public DeviceModuleHandling Fingerprint { get; set; }
        public DeviceModuleHandling SmartCard { get; set; }
        public DeviceModuleHandling Oma { get; set; }
        public DeviceModuleHandling Gobi { get; set; }
    }

    public class SystemSettings
    {
        public Boolean Syslog { get; set; }
    }
    /// <summary>
    /// SWCustomization. data model for customization file
    /// </summary>
    public class SWCustomization
    {
        public SWCustomization()
        {
            
            ProfileManagerProperties = new ProfileManagerProperties();
           
        }
        public DeviceModule DeviceModule { get; set; }
        public CustomizationProperty CustomizationProperty { get; set; }
  
        public ProfileManager ProfileManager { get; set; }
        
        public Locations Locations { get; set; }
        public ProfileManagerProperties ProfileManagerProperties { get; set; }

        public Boolean? IspSupport { get; set; }
        public String PlatformDependent { get; set; }
        public Boolean AllowDeviceManagerSwitch { get; set; }
        public SystemSettings System { get; set; }
    }

    public class ProfileManagerProperties
    {
        public Boolean enableProfileChanged { get; set; }
        public Boolean blockDataUponSave { get; set; }
        public Boolean blockDataUponSms { get; set; }
        public String roamingAssist { get; set; }
        public Boolean startMinimized { get; set; }
        public Boolean oneClickConnect { get; set; }
        public Boolean canChangeLastProfile { get; set; }
        public Boolean canChangeAutoConnect { get; set; }
        public Boolean canModifyPrivileged { get; set; }
        public Boolean canModifyUnprivileged { get; set; }
        public Boolean canDeleteUnprivileged { get; set; }
    }
}
