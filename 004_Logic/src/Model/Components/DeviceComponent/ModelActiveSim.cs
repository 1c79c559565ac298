using Calvalin.Mbm.Framework;
using Calvalin.MBM;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// MbbState, SimState and SimSupportState are three separate LockType values. IDeviceComponent
    /// also carries its own SimLockState of the same type.
    /// </summary>
    public interface ISimComponent: IModelComponent
    {
        /// <summary>
        /// Gets or sets the ICCID
        /// </summary>
        /// <value>The ICCID.</value>
        string ICCID { get; set; }

        /// <summary>
        /// Gets or sets the IMSI.
        /// </summary>
        /// <value>The IMSI.</value>
        string IMSI { get; set; }

        /// <summary>
        /// Gets or sets the mbb support applicationState.
        /// </summary>
        /// <value>The mbb applicationState.</value>
        LockType MbbState { get; set; }

        string MCCandMNC { get; set; }

        /// <summary>
        /// Gets or sets the name of the operator.
        /// </summary>
        /// <value>The name of the operator.</value>
        string OperatorName { get; set; }

        /// <summary>
        /// Gets or sets the sim applicationState.
        /// </summary>
        /// <value>The sim applicationState.</value>
        LockType SimState { get; set; }

        /// <summary>
        /// Gets or sets the sim support applicationState.
        /// </summary>
        /// <value>The sim applicationState.</value>
        LockType SimSupportState { get; set; }

        /// <summary>
        /// Gets or sets the type of the sim.
        /// </summary>
        /// <value>The type of the sim.</value>
        SimType SimType { get; set; }        
    }
}
