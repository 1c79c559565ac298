/*
 * Declares positioning GUI state: selected tab indexes, a notify flag closed through
 * CloseShowNotify, and a GPSMode-to-text dictionary in which each mode appears at most once.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Framework;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// This interface represents the positioning user state.
    /// </summary>
    public interface IPositioningUserState : IModelComponent
    {
        Dictionary<GPSMode, string> ChoseStandaloneOrAssisted { get; set;}

        int SelectedGuiTab { get; set; }

        int SelectedPositionsTab { get; set; }

        int SelectedSettingsTab { get; set; }

        bool ShowNotify { get; set; }

        void CloseShowNotify();
    }
}
