using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Calvalin.Mbm.FileSystem;
using Calvalin.Mbm.MbmSystem.Mock;
using Calvalin.Mbm.Threading;
using Calvalin.Mbm.User.Mock;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calvalin.Mbm.Tests
{
    /// <summary>
    /// The seams the programs offer, set once for the test run as a program start would: a main thread that
    /// runs its dispatcher (as the WPF thread does), the data files in a temporary folder, and the project's
    /// own mocks for the registry and the user messages. The components are singletons, as in the programs.
    /// </summary>
    internal static class TestEnvironment
    {
        public static readonly string DataPath;
        public static readonly UserMessageMock UserMessage = new UserMessageMock();
        public static readonly RegistryManagerMock Registry = new RegistryManagerMock();

        static TestEnvironment()
        {
            // A new folder for each run, so data files of an earlier run never mix in.
            DataPath = Path.Combine(Path.GetTempPath(), "mbm-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            MbmFramework.FileSystem = new FileSystemManager(DataPath);
            MbmFramework.Registry = Registry;
            MbmPresentation.UserMessage = UserMessage;

            IThreadManager manager = null;
            ManualResetEvent started = new ManualResetEvent(false);
            Thread main = new Thread(() =>
            {
                // The ThreadManager is made on the thread that then runs the dispatcher, as on the
                // WPF thread.
                manager = new ThreadManager();
                started.Set();
                Dispatcher.Run();
            });
            // Background, so the endless dispatcher loop does not keep the test process alive.
            main.IsBackground = true;
            main.Name = "Main";
            main.Start();
            // Waits until manager is set before it is handed to MbmFramework.
            started.WaitOne();
            MbmFramework.Thread = manager;
        }

        /// <summary>
        /// Sets the environment up; call it first in each test class's constructor.
        /// </summary>
        public static void Use()
        {
            // Each test class starts with OK as the dialog answer and no last message.
            UserMessage.ShowReturnValue = MbmDialogResult.OK;
            UserMessage.LastMessage = null;
        }

        /// <summary>
        /// Waits until the condition holds (for work the programs do on other threads or timers).
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            // Checks every 20 ms and answers false after the timeout; some callers ignore that
            // answer.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
