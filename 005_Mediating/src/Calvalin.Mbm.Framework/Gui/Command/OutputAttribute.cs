using System;

namespace Calvalin.Mbm.Framework.Gui.Command
{
    /// <summary>
    /// Marks a property or field of a component as a value the GUI shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class OutputAttribute : Attribute
    {
    }
}
