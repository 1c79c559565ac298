/*
 * Keeps a WWAN radio on/off setting in step with the hpCasl library. It reads the device's global
 * wireless state as CASL XML, exposes it as bindable properties, and writes the user's chosen
 * state back. Initialization registers for the Wireless.GlobalChanged event; only if that succeeds
 * does it log library and platform details and pull the current state with Command.Get. The event
 * callback and the pull both feed the same parser, which sets the GUI and CASL copies of the radio
 * state equal and works out whether the user may control the radio. The "Apply" command pushes the
 * GUI value out with Command.Set, RejectHpCaslConfig copies the last CASL value back into the GUI,
 * and a static lock serializes the event handler, the pull and the push.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using hpCasl;

namespace Calvalin.Mbm.ModelComponent
{

    /// <summary>
    /// Singleton model component; the GUI binds to its properties, and its own command handler
    /// drives the write-back to CASL.
    /// </summary>
    internal class HpCaslComponent : ModelComponentBase, IHpCaslComponent
    {
        #region CASL Constants

        /// <summary>
        /// Serves two purposes: it is the event name registered in InitializeComponentSafe and the
        /// key passed to Command.Get in UpdateStateFromCASL.
        /// </summary>
        private const string CASL_COMMAND_WIRELESS_GLOBAL_CHANGED = "Wireless.GlobalChanged";
        /// <summary>
        /// Command name passed to Command.Set when UpdateStateToCASL writes the requested radio
        /// state.
        /// </summary>
        private const string CASL_COMMAND_WIRELESS_SET_DEVICE_STATE = "Wireless.SetDeviceState";

        private const string CASL_XML_VERSION_1_0 = "1.0";
        private const string CASL_XML_ENCODING_UTF_8 = "utf-8";

        private const string CASL_SET_WIRELESS_STATE_INPUT = "SetWirelessStateInput";
        /// <summary>
        /// Bare namespace URI, turned into an XNamespace when building the outgoing
        /// SetWirelessStateInput document.
        /// </summary>
        private const string CASL_SCHEMAS_HP_COM_CASL = "schemas-hp-com.casl";
        private const string CASL_INPUT = "Input";
        private const string CASL_DATA = "Data";
        private const string CASL_REQUESTED_STATE = "RequestedState";
        /// <summary>
        /// The same namespace in "{uri}local" form: concatenating it with a local name yields an
        /// expanded XName, so "{schemas-hp-com.casl}Device" matches Device elements in that
        /// namespace when reading.
        /// </summary>
        private const string CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS = "{schemas-hp-com.casl}";

        private const string CASL_DEVICE = "Device";
        private const string CASL_TECHNOLOGY_TYPE = "TechnologyType";
        private const string CASL_CURRENT_STATE = "CurrentState";
        private const string CASL_LAST_REQUESTED_STATE = "LastRequestedState";
        private const string CASL_WMI = "WMI";
        private const string CASL_F10 = "F10";
        private const string CASL_HARDWARE_BUTTON = "HardwareButton";
        private const string CASL_WWAN_FEATURES = "WWANFeatures";
        private const string CASL_SIMCARD_ACCESS = "SIMCardAccess";
        private const string CASL_POWER_SOURCE = "PowerSource";
        private const string CASL_WWAN = "WWAN";

        /// <summary>
        /// State text is compared with == and is case-sensitive, so any value other than exactly
        /// "on", including "On" or an empty string, reads as off.
        /// </summary>
        private const string CASL_ON = "on";
        private const string CASL_OFF = "off";

        #endregion

        /// <summary>
        /// Static lock shared by the event callback, the state pull and the state push, so a CASL
        /// event cannot interleave with a Set in progress.
        /// </summary>
        private static object mLockObject = new object();

        #region Member variables

        private bool mIsCaslSupported;
        /// <summary>
        /// User-editable copy of the radio state; it differs from mIsWwanRadioOnCasl only between a
        /// GUI change and its Apply or Reject.
        /// </summary>
        private bool mIsWwanRadioOnGui;
        private bool mIsWwanControllable;
        private string mPowerSource;
        /// <summary>
        /// Last radio state CASL confirmed, either parsed from its XML or accepted by a successful
        /// Command.Set.
        /// </summary>
        private bool mIsWwanRadioOnCasl;
        /// <summary>
        /// Built lazily by EnableDisableList and reused on every later read.
        /// </summary>
        private Dictionary<bool, string> m_cashedEnableDisableList;

        #endregion

        #region get, set functions

        public WMMessage Message
        {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        public bool IsWwanRadioOnGui
        {
            get
            {
                return mIsWwanRadioOnGui;
            }
            set
            {
                mIsWwanRadioOnGui = value;
                // HasChanged is computed from this field, so its change notification must be
                // raised as well for bound views to refresh.
                FirePropertyChanged(MbmFramework.Text.String.GetName((() => IsWwanRadioOnGui)));
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasChanged));
            }
        }

        public bool IsCaslSupported
        {
            get
            {
                return mIsCaslSupported;
            }
            set
            {
                mIsCaslSupported = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName((() => IsCaslSupported)));
            }
        }

        public bool IsWwanControllable
        {
            get
            {
                return mIsWwanControllable;
            }
            set
            {
                mIsWwanControllable = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsWwanControllable));
            }
        }

        /// <summary>
        /// Compares the GUI and CASL copies. For example, if CASL reports on and the user switches
        /// the GUI off, this is true until an Apply succeeds or RejectHpCaslConfig copies the CASL
        /// value back.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return mIsWwanRadioOnGui != mIsWwanRadioOnCasl;
            }
        }

        /// <summary>
        /// Text read from the device's PowerSource element and echoed unchanged in the Set request;
        /// before any parse it is null, and XElement then writes an empty PowerSource element.
        /// </summary>
        private string PowerSource
        {
            get
            {
                return mPowerSource;
            }
            set
            {
                mPowerSource = value;
            }
        }
        /// <summary>
        /// Private, so only HasChanged is announced when it changes; nothing outside this class
        /// binds to it directly.
        /// </summary>
        private bool IsWwanRadioOnCasl
        {
            get
            {
                return mIsWwanRadioOnCasl;
            }
            set
            {
                mIsWwanRadioOnCasl = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasChanged));
            }
        }

        /// <summary>
        /// Maps the radio state to the modem message texts for On and Off. The texts are captured
        /// on first access, so later changes to those message texts are not reflected.
        /// </summary>
        public Dictionary<bool, string> EnableDisableList
        {
            get
            {
                if (m_cashedEnableDisableList == null)
                {
                    m_cashedEnableDisableList = new Dictionary<bool, string>
                    {
                        {true, Message.On}, 
                        {false, Message.Off}
                    };
                }
                return m_cashedEnableDisableList;
            }
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static HpCaslComponent Instance
        {
            // Created on first access and then reused for the life of the process.
            get
            {
                if (mInstance == null)
                {
                    mInstance = new HpCaslComponent();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// The mInstance.
        /// </summary>
        private static HpCaslComponent mInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="HpCaslComponent" /> class.
        /// </summary>
        private HpCaslComponent()
        {
        }

        #endregion

        #region ModelComponentBase Members

        /// <summary>
        /// Starts with CASL marked unsupported and only tries to set it up when the modem
        /// customization enables CASL. Because the hpCasl types are referenced only inside
        /// InitializeComponentSafe, a missing library, type or method surfaces here as one of the
        /// three caught exceptions, and the component stays unsupported instead of failing.
        /// </summary>
        public override void InitializeComponent()
        {
            IsCaslSupported = false;
            if (MbmPresentation.Customization.Modem.WMIsHpCaslEnabled)
            {
                try
                {
                    InitializeComponentSafe();
                }
                catch (FileNotFoundException ex)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Could not load .dll: " + ex.Message);
                    IsCaslSupported = false;
                }
                catch (TypeLoadException ex)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Could not load type: " + ex.Message);
                    IsCaslSupported = false;
                }
                catch (MissingMethodException ex)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Could not load method: " + ex.Message);
                    IsCaslSupported = false;
                }
            }
        }

        private void InitializeComponentSafe()
        {
            try
            {
                // Subscribes OnWirelessGlobalChangedEvent for later state changes; only a CASL_OK
                // return marks CASL as supported.
                enReturnCode retCode = Event.Register(CASL_COMMAND_WIRELESS_GLOBAL_CHANGED, enEventType.CASL_EVENT_TYPE_CONSTANT, OnWirelessGlobalChangedEvent);
                if (retCode == enReturnCode.CASL_OK)
                {
                    MbmFramework.Debug.Log(Severity.Info, "Event registered successfully");
                    IsCaslSupported = true;
                }
                else
                {
                    MbmFramework.Debug.Log(Severity.Error, "Event failed to register: {0}", retCode.ToString());
                }
            }
            catch (FileNotFoundException ex)
            {
                MbmFramework.Debug.Log(Severity.Error, "Could not load .dll: " + ex.Message);
            }

            // The initial state is pulled only after registration succeeded, so the GUI starts
            // from the real device state rather than the field defaults.
            if (IsCaslSupported)
            {
                PrintCaslInfo();
                PrintPlatformInfo();
                UpdateStateFromCASL();
                MbmFramework.Debug.Log(Severity.Info, "CASL initialized");
            }
            else
            {
                MbmFramework.Debug.Log(Severity.Error, "CASL enabled, but not supported!");
            }
        }

        public override void Dispose()
        {
            MbmFramework.Debug.Log(Severity.Info, "HpCaslComponent Disposed");
        }

        #endregion

        /// <summary>
        /// CASL callback for wireless changes. It runs under the shared lock and logs and swallows
        /// every exception, so nothing is thrown back into the library.
        /// </summary>
        private void OnWirelessGlobalChangedEvent(object sender, CaslEventArgs e)
        {
            lock (mLockObject)
            {
                try
                {
                    if (e != null && e.data != null)
                    {
                        // The check is on the exact type, so a subclass of XmlDocument is rejected
                        // along with any other payload type.
                        if (e.data.GetType() != typeof(XmlDocument))
                        {
                            MbmFramework.Debug.Log(Severity.Error, "Invalid data type: {0}", e.data.GetType().ToString());
                            return;
                        }

                        MbmFramework.Debug.Log(Severity.Info, "Received CASL wireless event: " + e);
                        ParseWirelessGlobalDeviceInfo((XmlDocument)e.data);
                    }
                    else
                    {
                        MbmFramework.Debug.Log(Severity.Error, "e.data is null");
                    }
                }
                catch (CaslException caslExepction)
                {
                    MbmFramework.Debug.Log(Severity.Error, "{0}, {1}, {2}", caslExepction.GetType(), caslExepction.Message, caslExepction.ToString());
                }
                catch (Exception exception)
                {
                    MbmFramework.Debug.Log(Severity.Error, "{0}, {1}, {2}", exception.GetType(), exception.Message, exception.ToString());
                }
            }
        }

        /// <summary>
        /// Discards an unapplied GUI change by restoring the last CASL state, which also clears
        /// HasChanged; it does nothing when CASL is disabled in the customization.
        /// </summary>
        public void RejectHpCaslConfig()
        {
            if (MbmPresentation.Customization.Modem.WMIsHpCaslEnabled)
            {
                IsWwanRadioOnGui = IsWwanRadioOnCasl;
            }
        }

        /// <summary>
        /// Pulls the current global wireless state once, on demand, using the same XML path as the
        /// event handler.
        /// </summary>
        private void UpdateStateFromCASL()
        {
            lock (mLockObject)
            {
                try
                {
                    // Placeholder value; it is overwritten by the Command.Get result on the next
                    // line.
                    var retCode = enReturnCode.CASL_WIRELESS_E_CMD_FAILED;

                    object globalDeviceInfo = null;

                    retCode = Command.Get(CASL_COMMAND_WIRELESS_GLOBAL_CHANGED, ref globalDeviceInfo);

                    // Parsing needs both an OK return and a payload; an OK with a null payload is
                    // logged as a failure together with its return code.
                    if (retCode == enReturnCode.CASL_OK && globalDeviceInfo != null)
                    {
                        if (globalDeviceInfo.GetType() == typeof(XmlDocument))
                        {
                            ParseWirelessGlobalDeviceInfo((XmlDocument)globalDeviceInfo);
                        }
                        else
                        {
                            MbmFramework.Debug.Log(Severity.Error, "hpCasl.Command.Get Failed: Invalid data type: {0}", globalDeviceInfo.GetType().ToString());
                        }
                    }
                    else
                    {
                        MbmFramework.Debug.Log(Severity.Error, "hpCasl.Command.Get Failed: retCode: {0}", retCode);
                    }
                }
                catch (CaslException caslExepction)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Failed to update state from CASL {0}", caslExepction.eRetCode);
                }
                catch (Exception exception)
                {
                    MbmFramework.Debug.Log(Severity.Error, "{0}, {1}, {2}", exception.GetType(), exception.Message, exception.ToString());
                }
            }
        }

        /// <summary>
        /// Converts the XmlDocument to an XElement, selects Device elements whose TechnologyType is
        /// "WWAN", and requires exactly one of them before reading its states.
        /// </summary>
        private void ParseWirelessGlobalDeviceInfo(XmlDocument wirelessGlobalDeviceInfo)
        {
            try
            {
                XElement rootElement = XElement.Parse(wirelessGlobalDeviceInfo.OuterXml);
                MbmFramework.Debug.Log(Severity.Info, "Got WirelessGlobalDeviceInfo: {0}", wirelessGlobalDeviceInfo.OuterXml);

                // The query is lazy, so each Count() call below runs it again over the whole tree.
                var deviceElements = from s in rootElement.Descendants(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_DEVICE) where s.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_TECHNOLOGY_TYPE))) != null && s.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_TECHNOLOGY_TYPE))).Value.Equals(CASL_WWAN) select s;
                if (deviceElements.Count() == 0)
                {
                    MbmFramework.Debug.Log(Severity.Error, "No WWAN device found in WirelessGlobalDeviceInfo.xml");
                    // The chained assignment runs right to left, so IsWwanControllable, then the
                    // CASL copy, then the GUI copy are set to false, each raising its own
                    // notifications.
                    IsWwanRadioOnGui = IsWwanRadioOnCasl = IsWwanControllable = false;
                    return;
                }
                else if (deviceElements.Count() != 1)
                {
                    MbmFramework.Debug.Log(Severity.Error, "More than one WWAN device found in WirelessGlobalDeviceInfo.xml. XmlDocument is corrupt.");
                    IsWwanRadioOnGui = IsWwanRadioOnCasl = IsWwanControllable = false;
                    return;
                }

                // The checks above leave exactly one element, so this loop body runs once.
                foreach (XElement element in deviceElements)
                {
                    // Both copies get the same value, so HasChanged becomes false after every
                    // parse.
                    IsWwanRadioOnGui = IsWwanRadioOnCasl = (element.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_CURRENT_STATE))).Value == CASL_ON);

                    XElement lastRequestedState = element.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_LAST_REQUESTED_STATE)));
                    // The radio is controllable only when it is present, F10 and the hardware
                    // button are on, and SIM card access is false. For example, present with F10
                    // "on", button "on" and SIMCardAccess "False" gives true; the same with
                    // SIMCardAccess "True" gives false.
                    var isWwanPresent = CommFactory.HpCaslComm.WirelessWwanPresent;
                    // The WMI request state is only logged and plays no part in
                    // IsWwanControllable.
                    var wmiIsOn = (lastRequestedState.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_WMI))).Value == CASL_ON);
                    var f10BiosIsOn = (lastRequestedState.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_F10))).Value == CASL_ON);
                    var hardwareButtonIsOn = (lastRequestedState.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_HARDWARE_BUTTON))).Value == CASL_ON);
                    XElement wwanFeatures = element.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_WWAN_FEATURES)));
                    // bool.Parse accepts "true" or "false" in any letter case and throws on other
                    // text. A missing element gives a NullReferenceException instead. Either one
                    // lands in the general catch after the radio state is already set, so
                    // IsWwanControllable and PowerSource keep their old values.
                    var simCardAccessIsOn = bool.Parse(wwanFeatures.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_SIMCARD_ACCESS))).Value);

                    // The IsWwanControllable property determines whether the user should be able to control the state of the WWan device
                    IsWwanControllable = (isWwanPresent && f10BiosIsOn && hardwareButtonIsOn && !simCardAccessIsOn);
                    PowerSource = (element.Element(((XName)(CASL_SCHEMAS_HP_COM_CASL_WITH_CURLY_BRACKETS + CASL_POWER_SOURCE))).Value);
                    MbmFramework.Debug.Log(Severity.Info, "State updated from Casl. Current state: {0}, WwanPresent: {1}, WMI: {2}, F10 BIOS: {3}, Hardware button: {4}, Power source: {5}, Sim card access: {6}", IsWwanRadioOnCasl, isWwanPresent, wmiIsOn, f10BiosIsOn, hardwareButtonIsOn, PowerSource, simCardAccessIsOn);
                    // A successful parse marks CASL as supported again, even if earlier steps had
                    // left it false.
                    IsCaslSupported = true;
                }
            }
            catch (CaslException caslExepction)
            {
                MbmFramework.Debug.Log(Severity.Error, "{0}, {1}, {2}", caslExepction.GetType(), caslExepction.Message, caslExepction.ToString());
            }
            catch (Exception exception)
            {
                MbmFramework.Debug.Log(Severity.Error, "{0}, {1}, {2}", exception.GetType(), exception.Message, exception.ToString());
            }
        }
        

        /// <summary>
        /// Writes the GUI radio state, together with the last known power source, to CASL as a
        /// SetWirelessStateInput document in the CASL namespace. Only CaslException is caught here,
        /// so any other exception reaches the command handler's caller.
        /// </summary>
        private void UpdateStateToCASL()
        {
            lock (mLockObject)
            {
                try
                {
                    XNamespace ns = XNamespace.Get(CASL_SCHEMAS_HP_COM_CASL);

                    // Create root XML element
                    XElement rootElement = new XElement(ns + CASL_SET_WIRELESS_STATE_INPUT,
                        new XElement(ns + CASL_INPUT,
                            new XElement(ns + CASL_DATA,
                               new XElement(ns + CASL_POWER_SOURCE, PowerSource),
                               new XElement(ns + CASL_REQUESTED_STATE, IsWwanRadioOnGui ? CASL_ON : CASL_OFF)
                            )));

                    // Convert it to an XMLDocument
                    XmlDocument caslParameterFile = new XmlDocument();
                    // XmlDocument is what Command.Set is given here, so the LINQ-to-XML tree is
                    // serialized and reloaded into one.
                    caslParameterFile.LoadXml(rootElement.ToString());
                    caslParameterFile.CreateXmlDeclaration(CASL_XML_VERSION_1_0, CASL_XML_ENCODING_UTF_8, null);

                    MbmFramework.Debug.Log(Severity.Info, "Setting device state: {0}", caslParameterFile.OuterXml);

                    var result = Command.Set(CASL_COMMAND_WIRELESS_SET_DEVICE_STATE, caslParameterFile);

                    if (result == enReturnCode.CASL_OK)
                    {
                        // Only a CASL_OK result moves the CASL copy, which clears HasChanged; on
                        // failure the GUI keeps the unapplied value and HasChanged stays true.
                        IsWwanRadioOnCasl = IsWwanRadioOnGui;
                        MbmFramework.Debug.Log(Severity.Info, "State updated to CASL. RadioOnInGui: {0}", IsWwanRadioOnGui);
                    }
                    else
                    {
                        MbmFramework.Debug.Log(Severity.Error, "CASL command Failed: {0}", result.ToString());
                    }
                }
                catch (CaslException caslExepction)
                {
                    MbmFramework.Debug.Log(Severity.Error, "Failed to update state to CASL {0}", caslExepction.eRetCode);
                }
            }
        }

        /// <summary>
        /// Logs identity details of the loaded hpCasl library; a CaslException is logged at Info
        /// level, and any other exception reaches InitializeComponentSafe.
        /// </summary>
        private void PrintCaslInfo()
        {
            try
            {
                MbmFramework.Debug.Log(Severity.Info, "============ CASL information ============");
                MbmFramework.Debug.Log(Severity.Info, "CASL library full name: {0}", Casl.Fullname);
                MbmFramework.Debug.Log(Severity.Info, "CASL library assembly version: {0}", Casl.Version);
                MbmFramework.Debug.Log(Severity.Info, "CASL library file version: {0}", Casl.FileVersion);
                MbmFramework.Debug.Log(Severity.Info, "CASL library file location: {0}", Casl.Location);
                MbmFramework.Debug.Log(Severity.Info, "====================================");
            }
            catch (CaslException caslExepction)
            {
                MbmFramework.Debug.Log(Severity.Info, "Failed {0}", caslExepction.eRetCode);
            }
        }

        /// <summary>
        /// Logs basic machine and BIOS identity from the CASL Platform API, using the same catch
        /// pattern as PrintCaslInfo.
        /// </summary>
        private void PrintPlatformInfo()
        {
            try
            {
                MbmFramework.Debug.Log(Severity.Info, "============ Platform information ============");
                MbmFramework.Debug.Log(Severity.Info, "System id: {0}", Platform.MachineID);
                MbmFramework.Debug.Log(Severity.Info, "System model name: {0}", Platform.ModelName);
                MbmFramework.Debug.Log(Severity.Info, "System family: {0}", Platform.Family);
                MbmFramework.Debug.Log(Severity.Info, "System manufacturer: {0}", Platform.Manufacturer);
                MbmFramework.Debug.Log(Severity.Info, "BIOS release date: {0}", Platform.BIOSReleaseDate);
                MbmFramework.Debug.Log(Severity.Info, "BIOS long version: {0}", Platform.BIOSVersionLong);
                MbmFramework.Debug.Log(Severity.Info, "======================================");
            }
            catch (CaslException caslExepction)
            {
                MbmFramework.Debug.Log(Severity.Info, "Failed {0}", caslExepction.eRetCode);
            }
        }

        /// <summary>
        /// Logs a wider set of Platform properties than PrintPlatformInfo, including serial number,
        /// memory sizes and BIOS identifiers, with the same CaslException handling.
        /// </summary>
        private void PrintPlatformInfoLong()
        {
            try
            {
                MbmFramework.Debug.Log(Severity.Info, "============ Long platform information ============");
                MbmFramework.Debug.Log(Severity.Info, "System id: {0}", Platform.MachineID);
                MbmFramework.Debug.Log(Severity.Info, "System model name: {0}", Platform.ModelName);
                MbmFramework.Debug.Log(Severity.Info, "System family: {0}", Platform.Family);
                MbmFramework.Debug.Log(Severity.Info, "System manufacturer: {0}", Platform.Manufacturer);
                MbmFramework.Debug.Log(Severity.Info, "System is portable: {0}", Platform.IsPortable);
                MbmFramework.Debug.Log(Severity.Info, "System is tablet: {0}", Platform.IsTablet);
                MbmFramework.Debug.Log(Severity.Info, "System serial number: {0}", Platform.SerialNumber);
                MbmFramework.Debug.Log(Severity.Info, "System processor name: {0}", Platform.ProcessorName);
                MbmFramework.Debug.Log(Severity.Info, "System SKU number: {0}", Platform.SKUNumber);
                MbmFramework.Debug.Log(Severity.Info, "System total memory: {0}", Platform.TotalMemory);
                MbmFramework.Debug.Log(Severity.Info, "System UMA memory: {0}", Platform.UMAMemory);
                MbmFramework.Debug.Log(Severity.Info, "BIOS Asset Tag: {0}", Platform.AssetTag);
                MbmFramework.Debug.Log(Severity.Info, "BIOS release date: {0}", Platform.BIOSReleaseDate);
                MbmFramework.Debug.Log(Severity.Info, "BIOS long version: {0}", Platform.BIOSVersionLong);
                MbmFramework.Debug.Log(Severity.Info, "BIOS version: {0}", Platform.BIOSVersionShort);
                MbmFramework.Debug.Log(Severity.Info, "BIOS KBC version: {0}", Platform.KBCVersion);
                MbmFramework.Debug.Log(Severity.Info, "BIOS unique id: {0}", Platform.UUID);
                MbmFramework.Debug.Log(Severity.Info, "==============================================");
            }
            catch (CaslException caslExepction)
            {
                MbmFramework.Debug.Log(Severity.Info, "Failed {0}", caslExepction.eRetCode);
            }
        }

        #region ModelComponentBase Members

        /// <summary>
        /// Applies the changes.
        /// </summary>
        private void ApplyChanges()
        {
            // Applying is a single push of the GUI value; the CASL copy is updated only if the Set
            // call succeeds.
            UpdateStateToCASL();
        }

        /// <summary>
        /// Gets the m can execute.
        /// </summary>
        protected override bool mCanExecute
        {
            // Always true, so the base class never disables this component's commands.
            get { return true; }
        }

        /// <summary>
        /// Handles the command execute.
        /// </summary>
        /// <param name="message">The message.</param>
        protected override void HandleCommandExecute(string message)
        {
            // Only the exact, case-sensitive text "Apply" does anything; every other message is
            // ignored.
            switch (message)
            {
                case "Apply":
                    ApplyChanges();
                    break;
            }
        }

        #endregion
    }
}
