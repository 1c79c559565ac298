using System;

namespace Calvalin.Mbm.Framework.Gui.Command
{
    /// <summary>
    /// The range of a numeric value the GUI lets the user set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class VisualizationRangeAttribute : Attribute
    {
        public int minIncluding;
        public int maxIncluding;
        public object minSpecified;
        public object maxSpecified;
    }
}
