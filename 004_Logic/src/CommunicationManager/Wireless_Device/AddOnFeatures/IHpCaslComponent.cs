using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// This interface is public while IHpCaslComponent is internal. Code outside this assembly can
    /// therefore read the WWAN presence flag, but it cannot see the component contract.
    /// </summary>
    public interface IHpCaslCommunication
    {
        /// <summary>
        /// Gets a value indicating whether a wireless WAN device is present.
        /// </summary>
        bool WirelessWwanPresent { get; }
    }

    /// <summary>
    /// HasChanged has no setter here. Callers holding this interface can read the pending-change
    /// flag but cannot set or clear it; only the implementation does.
    /// </summary>
    internal interface IHpCaslComponent : IModelComponent
    {
        /// <summary>
        /// Gets a value indicating whether this instance has changed.
        /// </summary>
        /// <value><c>true</c> if this instance has changed; otherwise, <c>false</c>.</value>
        bool HasChanged { get; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is supported.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is supported; otherwise, <c>false</c>.
        /// </value>
        bool IsCaslSupported { get; set; }

        /// <summary>
        /// Gets or sets a value indicating weather Casl Radio state is controllable
        /// </summary>
        /// <value>
        /// WWAN Radio state
        /// </value>
        bool IsWwanControllable { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the Wireless WAN Radio should be on.
        /// </summary>
        /// <value>
        /// WWAN Radio state
        /// </value>
        bool IsWwanRadioOnGui { get; set; }

        
        /// <summary>
        /// Takes no arguments and returns nothing. Any effect shows only through the properties
        /// above, such as HasChanged and IsWwanRadioOnGui.
        /// </summary>
        void RejectHpCaslConfig();
    }
}
