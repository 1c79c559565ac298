/*
 * Reports the entry assembly's version as a string, with a mock whose value tests set directly.
 */
using System.Reflection;

namespace Calvalin.Mbm.ModelComponent
{
    internal class AssemblyCommunication : IAssemblyCommunication
    {
        public string AssemblyVersion
        {
            // The setter is empty, so nothing is stored and the version is read again on each get.
            get { return AssemblyVersion = Assembly.GetEntryAssembly().GetName().Version.ToString(); }
            set { }
        }
    }

    internal class AssemblyCommunicationMock : IAssemblyCommunication
    {
        public string AssemblyVersion { get; set; }
    }
}
