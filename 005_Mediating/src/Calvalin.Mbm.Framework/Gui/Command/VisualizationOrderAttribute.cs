using System;

namespace Calvalin.Mbm.Framework.Gui.Command
{
    /// <summary>
    /// The position of a value among the values the GUI shows for a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class VisualizationOrderAttribute : Attribute
    {
        public VisualizationOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }
}
