/*
 * Numbers the software blocks a debug message can come from; MethodBaseExtensions.GetBlock picks
 * one of the four DotNet blocks from the namespace of a method, falling back to
 * DotNetPresentation.
 */
namespace Calvalin.Mbm.Debug
{
    /// <summary>
    /// The software block a debug message comes from (see DbgEvent.BlockText).
    /// </summary>
    public enum Block
    {
        Global = 0,
        Transport = 1,
        Core = 2,
        CoreApp = 3,
        CoreCmd = 4,
        CoreAddon = 5,
        API = 6,
        Logic = 7,
        GUI = 8,
        FwUpdater = 9,
        Custom = 10,
        CppAPI = 11,
        FwApp = 12,
        FwAcc = 13,
        DotNetDevice = 14,
        DotNetFramework = 15,
        DotNetLogic = 16,
        DotNetPresentation = 17,

        /// <summary>
        /// The names from here on are aliases that share the number of the block they name, so for
        /// example WMA and NAT_API both equal CppAPI (11).
        /// </summary>
        TPT = Transport,
        CORE = Core,
        CAMAPP = CoreApp,
        CAMCMD = CoreCmd,
        GENA = API,
        WMA = CppAPI,
        NAT_API = CppAPI,
        FW_Updater = FwUpdater,
        FW_App = FwApp,
        FWAPP = FwApp,
        BLOCK_APP = FwApp,
        FW_Acc = FwAcc,
        FWACC = FwAcc,
        BLOCK_ACC = FwAcc,
        C_SHARP_DEVICE = DotNetDevice,
        C_SHARP_FRAMEWORK = DotNetFramework,
        C_SHARP_LOGIC = DotNetLogic,
        C_SHARP_PRESENTATION = DotNetPresentation,
    }
}
