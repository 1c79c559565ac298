using System.Collections.Generic;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// This interface represnets the Frequency Band component
    /// </summary>
    internal interface IFrequencyBandComponent : IModelComponent
    {
        /// <summary>
        /// Gets or sets the bands.
        /// </summary>
        /// <value>The bands.</value>
        List<FrequencyBand> Bands { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has changed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has changed; otherwise, <c>false</c>.
        /// </value>
        bool HasChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is supported.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is supported; otherwise, <c>false</c>.
        /// </value>
        bool IsSupported { get; set; }

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <param name="name"> Name of the property. </param>
        void FirePropertyChanged(string name);
    }
}
