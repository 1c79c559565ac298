using System.Collections.Generic;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Almost every member has a setter, so any holder of this interface can overwrite the state.
    /// Unlike in IHpCaslComponent, HasChanged is settable here.
    /// </summary>
    internal interface INetworkSelection : IModelComponent
    {
        string CurrentPlmnNetworkCode { get; set; }
        string CurrentPlmnNetworkName { get; set; }
        string ErrorMessage { get; set; }
        string Operator { get; set; }
        bool ShowOperatorLogo { get; set; }
        bool HasChanged { get; set; }
        bool IsAutomaticSelected { get; set; }
        /// <summary>
        /// This is a separate value from IsAutomaticSelected. Nothing in this interface keeps the
        /// two flags in step.
        /// </summary>
        bool IsAutomaticSelectedGui { get; set; }
        bool IsManualPLMNSelectionAllowed { get; set; }
        bool IsRoaming { get; set; }
        bool IsUpdatingNetworkList { get; set; }
        int SignalStrength { get; set; }

        /// <summary>
        /// Gets or sets the applicationState of network registration.
        /// </summary>
        /// <value>The applicationState of network registration.</value>
        MBM.RegistrationType Registration { get; set; }
        
        /// <summary>
        /// The interface does not require this value to be one of the entries in NetworkList.
        /// </summary>
        NetworkDataObject SelectedNetwork { get; set; }
        
        /// <summary>
        /// Gets or sets the applicationState of network service.
        /// </summary>
        /// <value>The network applicationState of service.</value>
        MBM.ServiceType Service { get; set; }

        /// <summary>
        /// Gets the manual or automatic selection list.
        /// </summary>
        /// <value>The manual or automatic selection list.</value>
        Dictionary<bool, string> ManuelOrAutomaticSelectionList { get; }
        
        /// <summary>
        /// The list is settable, so callers may swap in a new list instance. Code still holding the
        /// old reference keeps reading the old list.
        /// </summary>
        List<NetworkDataObject> NetworkList { get; set; }

        void RejectSelection();
    }
}
