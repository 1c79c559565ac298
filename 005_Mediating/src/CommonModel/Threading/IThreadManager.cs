/*
 * Contract for running delegates on a designated main thread, optionally with a
 * DispatcherPriority, or on new named threads whose Thread object is returned to the caller.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace Calvalin.Mbm.Threading
{
    public interface IThreadManager : IDisposable
    {
        Thread MainThread { get; }

        void ExecuteOnMainThread(DispatcherPriority dp, ThreadStart ts);

        void ExecuteOnMainThread(ThreadStart ts);

        Thread ExecuteOnNewThread(string name, ThreadStart ts);

        Thread ExecuteOnNewThread(string name, bool isVerbose, ThreadStart ts);
    }        
}
