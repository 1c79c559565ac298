/*
 * Upgrade states 0 to 4; the default value 0 is Update_State_Updated, not Unknown.
 */
namespace Calvalin.Mbm.Modem.Definitions
{   
    public enum ModuleUpgradeStateType
    {
        Update_State_Updated,
        Update_State_Presentation,
        Update_State_Progress,
        Update_State_Completion,
        Update_State_Unknown
    }
}
