using System;

namespace Calvalin.Mbm.Framework.Gui.Command
{
    /// <summary>
    /// Marks a property or field of a component as a value the GUI lets the user set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class InputAttribute : Attribute
    {
    }
}
