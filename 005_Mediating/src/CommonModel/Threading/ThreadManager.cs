using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Threading;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.Threading
{
    /// <summary>
    /// Runs code on the main thread or on new threads. The main thread is the thread that
    /// created the manager; code for it goes through that thread's Dispatcher.
    /// </summary>
    public class ThreadManager : IThreadManager
    {
        private Thread mMainThread;
        private Dispatcher mDispatcher;

        internal ThreadManager()
        {
            mMainThread = Thread.CurrentThread;
            mDispatcher = Dispatcher.CurrentDispatcher;
        }

        public Thread MainThread
        {
            get { return mMainThread; }
        }

        /// <summary>
        /// Runs the code on the main thread and returns when it is done. Called on the main thread, the code runs at once.
        /// </summary>
        public void ExecuteOnMainThread(DispatcherPriority dp, ThreadStart ts)
        {
            if (mDispatcher.CheckAccess())
            {
                ts();
            }
            else
            {
                // BeginInvoke and wait rather than Invoke: Mono's Dispatcher.Invoke does not return.
                Exception error = null;
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    mDispatcher.BeginInvoke(dp, (ThreadStart)(() =>
                    {
                        try
                        {
                            ts();
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        finally
                        {
                            done.Set();
                        }
                    }));
                    done.WaitOne();
                }
                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }
        }

        public void ExecuteOnMainThread(ThreadStart ts)
        {
            ExecuteOnMainThread(DispatcherPriority.Normal, ts);
        }

        public Thread ExecuteOnNewThread(string name, ThreadStart ts)
        {
            return ExecuteOnNewThread(name, false, ts);
        }

        /// <summary>
        /// Starts the code on a new background thread with the given name.
        /// </summary>
        public Thread ExecuteOnNewThread(string name, bool isVerbose, ThreadStart ts)
        {
            Thread thread = new Thread(() =>
            {
                if (isVerbose)
                {
                    MbmFramework.Debug.Log(Severity.Verbose, "Thread {0} started", name);
                }

                ts();

                if (isVerbose)
                {
                    MbmFramework.Debug.Log(Severity.Verbose, "Thread {0} ended", name);
                }
            });
            thread.Name = name;
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        public void Dispose()
        {
            mDispatcher = null;
            mMainThread = null;
        }
    }
}
