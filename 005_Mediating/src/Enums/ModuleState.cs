namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// State of the module as DeviceComponent.setModuleState works it out, from "not started" to "ready".
    /// The values are ordered: callers compare them with &lt; and &gt;.
    /// Up to DEVICE_NOT_RESPONDING the module does not communicate (IsSystemCommunicating),
    /// up to SIM_REMOVED there is no contact (IsModuleStateFromCommunicatingToNoContact),
    /// up to WAITING_FOR_SIM_PUK the SIM is locked (IsModuleStateFromLockedToUnlocked),
    /// from READY_TO_COMMUNICATE on the module has service (IsModuleStateFromNoServiceToService).
    /// </summary>
    public enum ModuleState
    {
        INITIALIZATION = 0,
        SIM_INSERTED = 1,
        STARTING = 2,
        NOT_ATTACHED = 3,
        DEVICE_NOT_RESPONDING = 4,
        SIM_REMOVED = 5,
        WAITING_FOR_SIM_PUK = 6,
        CHANGE_SIM_PIN = 7,
        HW_RADIO_SWITCH_OFF = 8,
        SW_RADIO_SWITCH_OFF = 9,
        SEARCHING_FOR_NETWORK = 10,
        NO_CONTACT = 11,
        CS_ONLY = 12,
        SIM_PROFILE_NA = 13,
        READY_TO_COMMUNICATE = 14,
        CS_BUSY = 15,

        // Initializing; the module does not communicate yet.
        Initializing = INITIALIZATION,
        InitModule = INITIALIZATION,
        ModuleStateBoot = INITIALIZATION,
        Started = INITIALIZATION,
        wmsm_state_initializing = INITIALIZATION,

        // A SIM was inserted; the module restarts.
        SimAvailable = SIM_INSERTED,
        Present = SIM_INSERTED,
        Terminating = SIM_INSERTED,

        // WMCore does not answer yet.
        NotResponding_WMCore = STARTING,
        ModuleStateWarning = STARTING,
        NotActivated = STARTING,
        SetupInProgress = STARTING,

        // No module.
        NotFound = NOT_ATTACHED,
        ModuleNotFound = NOT_ATTACHED,
        WMCoreNotResponding = NOT_ATTACHED,
        MDM_PORT_UNAVAILABLE = NOT_ATTACHED,
        FailedPackDetection = NOT_ATTACHED,
        Off = NOT_ATTACHED,

        // The module does not answer: the last state in which it cannot be accessed.
        NotResponding = DEVICE_NOT_RESPONDING,
        ModuleNotResponding = DEVICE_NOT_RESPONDING,
        FailedStart = DEVICE_NOT_RESPONDING,
        NoAccess = DEVICE_NOT_RESPONDING,
        ModuleNotAccessible = DEVICE_NOT_RESPONDING,

        // The module communicates, but has no (usable) SIM.
        NoSIM = SIM_REMOVED,
        SIMError = SIM_REMOVED,
        SimError = SIM_REMOVED,
        SimNotInserted = SIM_REMOVED,
        SimLocked = SIM_REMOVED,
        ModuleStarted = SIM_REMOVED,

        // The SIM is locked (PIN, PUK or another lock): the last locked state.
        SimLock = WAITING_FOR_SIM_PUK,
        Locked = WAITING_FOR_SIM_PUK,
        LOCKED = WAITING_FOR_SIM_PUK,
        LockedPin = WAITING_FOR_SIM_PUK,
        SimBlocked = WAITING_FOR_SIM_PUK,
        SimPukRequired = WAITING_FOR_SIM_PUK,
        SimRequiered = WAITING_FOR_SIM_PUK,
        CommunicatingWithPin = WAITING_FOR_SIM_PUK,
        MS_NOT_AUTHENTICATED = WAITING_FOR_SIM_PUK,
        Online = WAITING_FOR_SIM_PUK,

        // The SIM is unlocked, but the PIN must be changed first.
        ChangePINAfterPUK = CHANGE_SIM_PIN,
        ChangePinRequired = CHANGE_SIM_PIN,
        WaitSimLock = CHANGE_SIM_PIN,
        UNLOCKING = CHANGE_SIM_PIN,
        Unlocked = CHANGE_SIM_PIN,
        UNLOCKED = CHANGE_SIM_PIN,
        UnlockedRestricted = CHANGE_SIM_PIN,

        // Radio switched off by the W_DISABLE switch.
        WDisabled = HW_RADIO_SWITCH_OFF,
        SimDisabled = HW_RADIO_SWITCH_OFF,
        W_DCSservices = HW_RADIO_SWITCH_OFF,

        // Radio switched off by software (low power, flight mode).
        RadioOff = SW_RADIO_SWITCH_OFF,
        InsertCorrectSim = SW_RADIO_SWITCH_OFF,
        LowPowerMode = SW_RADIO_SWITCH_OFF,
        FLIGHTMODE = SW_RADIO_SWITCH_OFF,
        ModuleStopped = SW_RADIO_SWITCH_OFF,

        Searching = SEARCHING_FOR_NETWORK,
        Search = SEARCHING_FOR_NETWORK,
        NoNetwork = SEARCHING_FOR_NETWORK,

        NoService = NO_CONTACT,

        // Registered for circuit switched service only: SMS can be sent, no data.
        RadioNoRegNoData = CS_ONLY,
        NoRadioCapability = CS_ONLY,
        Aquired = CS_ONLY,

        // Service, but no profile (ISP) is set.
        NoISP = SIM_PROFILE_NA,
        SimMissing = SIM_PROFILE_NA,
        ACTIVATED = SIM_PROFILE_NA,

        Ready = READY_TO_COMMUNICATE,
        Ok = READY_TO_COMMUNICATE,
        Active = READY_TO_COMMUNICATE,
        ReadyForSetup = READY_TO_COMMUNICATE,

        // Ready, the module is busy (reading or writing the SMS store).
        MSMS_Busy_Reading_Writing = CS_BUSY,
    }
}
