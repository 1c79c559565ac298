/*
 * Wraps Thread.Sleep behind an interface so callers can pause the current thread, while the mock
 * returns at once without waiting.
 */
using System.Threading;

namespace Calvalin.Mbm.ModelComponent
{
    internal class ThreadCommunication : IThreadCommunication
    {
        public void Sleep(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }
    }

    internal class ThreadCommunicationMock : IThreadCommunication
    {
        public void Sleep(int millisecondsTimeout)
        {

        }
    }
}
