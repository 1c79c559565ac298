using Calvalin.Mbm.Factory;
using Calvalin.Mbm.Threading;

namespace Calvalin.Mbm
{
    /// <summary>
    /// Creates the default implementation of framework interfaces such as ITimer.
    /// </summary>
    internal class MbmObjectGenerator : MbmFactoryBase
    {
        private static MbmObjectGenerator generator = new MbmObjectGenerator();

        private MbmObjectGenerator()
        {
            AddType(typeof(ITimer), typeof(MbmTimer));
        }

        private T CreateObject<T>()
        {
            return base.Create<T>();
        }

        /// <summary>
        /// Creates a new object of the default implementation of T.
        /// </summary>
        internal static T Create<T>()
        {
            return generator.CreateObject<T>();
        }
    }
}
