using System;
using Calvalin.Mbm.Presentation.Utility;

namespace Calvalin.Mbm.Framework.Gui.Command
{
    /// <summary>
    /// How the GUI shows a text value that does not fit.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class VisualizationStringAttribute : Attribute
    {
        public TruncationHandling TruncationHandling { get; set; }
    }
}
