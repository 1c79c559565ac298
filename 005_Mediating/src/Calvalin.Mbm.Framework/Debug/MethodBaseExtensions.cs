using System;
using System.Reflection;

namespace Calvalin.Mbm.Debug
{
    /// <summary>
    /// Gives the function name and the software block of a method for the MBMDebug log.
    /// </summary>
    internal static class MethodBaseExtensions
    {
        /// <summary>
        /// The name of the method as "Class.Method".
        /// </summary>
        public static string GetName(this MethodBase method)
        {
            if (method.DeclaringType == null)
            {
                return method.Name;
            }
            return method.DeclaringType.Name + "." + method.Name;
        }

        /// <summary>
        /// The block of the method, from the namespace of its class:
        /// the device API, the models (logic), the framework or the presentation.
        /// </summary>
        public static Block GetBlock(this MethodBase method)
        {
            string ns = (method.DeclaringType != null) ? method.DeclaringType.Namespace : null;
            if (ns == null)
            {
                return Block.DotNetPresentation;
            }

            if (ns.StartsWith("Calvalin.MBM"))
            {
                return Block.DotNetDevice;
            }
            if (ns.StartsWith("Calvalin.Mbm.Model") || ns.StartsWith("Calvalin.Mbm.DataAccess"))
            {
                return Block.DotNetLogic;
            }
            if (ns == "Calvalin.Mbm" || ns.StartsWith("Calvalin.Mbm.Debug") || ns.StartsWith("Calvalin.Mbm.Threading")
                || ns.StartsWith("Calvalin.Mbm.MbmSystem") || ns.StartsWith("Calvalin.Mbm.FileSystem")
                || ns.StartsWith("Calvalin.Mbm.Native") || ns.StartsWith("Calvalin.Mbm.Profile")
                || ns.StartsWith("Calvalin.Mbm.Text") || ns.StartsWith("Calvalin.Mbm.Settings")
                || ns.StartsWith("Calvalin.Mbm.Factory"))
            {
                return Block.DotNetFramework;
            }
            return Block.DotNetPresentation;
        }
    }
}
