/*
 * Tracks a module upgrade: model, current and target configuration, type, state and result, with
 * file and overall progress and a read-only progress text. It declares InitializeComponent and
 * Dispose itself instead of inheriting IDisposable.
 */
using Calvalin.MBM;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IUpgradeComponent
    {
        string CurrentConfig { get; set; }

        void Dispose();

        int FileProgress { get; set; }

        void InitializeComponent();

        string Model { get; set; }

        ModuleUpgradeResultType ResultType { get; set; }

        string TargetConfig { get; set; }

        int UpdateProgress { get; set; }

        string UpdateProgressText { get; }

        ModuleUpgradeType UpgradeType { get; set; }

        ModuleUpgradeState UpgradeState { get; set; }
    }
}
