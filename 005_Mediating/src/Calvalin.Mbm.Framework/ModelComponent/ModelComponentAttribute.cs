using System;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Names the interface a model component class implements for the ModelComponentFactory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ModelComponentAttribute : Attribute
    {
        public ModelComponentAttribute(Type componentInterface)
        {
            ComponentInterface = componentInterface;
        }

        public Type ComponentInterface { get; private set; }
    }
}
