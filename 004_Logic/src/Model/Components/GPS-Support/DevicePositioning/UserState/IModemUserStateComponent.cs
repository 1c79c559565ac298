using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// This interface represnets the device user state component.
    /// </summary>
    internal interface IModemUserStateComponent : IModelComponent
    {

        /// <summary>
        /// Tab indexes are plain ints, and no range is enforced here.
        /// </summary>
        int SelectedGUITab { set; get; }
        int SelectedUsageTab { set; get; }
        int SelectedSettingsTab { set; get; }
            

    }
}
