/*
 * Guards the start of the module updater. Guest accounts exit with -1, and a system that is not
 * ready shows an error and returns -1. Otherwise the result of the updater's Run becomes the exit
 * code.
 */
using Calvalin.Mbm;
using Calvalin.Mbm.MbmApplication;
using Calvalin.Mbm.Security;

namespace Calvalin.Mbm.UserInterface.MUpdater
{
    /// <summary>
    /// Entry point of the module updater.
    /// </summary>
    public class EntryPoint
    {
        /// <summary>
        /// STAThread runs the main thread in a single-threaded apartment, which Windows UI code
        /// needs.
        /// </summary>
        [System.STAThread]
        public static int Main(string[] args)
        {
            if (WindowsGuestAccount.IsWindowsGuestAccount())
            {
                return -1;
            }

            if (MbmFramework.Registry.IsSystemOkToStartApplication)
            {
                return StartApplication(args);
            }

            ApplicationFactory.ShowErrorWithSystem();

            return -1;
        }

        public static int StartApplication(string[] args)
        {
            IMbmApplication app = ApplicationFactory.CreateMupdaterApplication(args);
            return app.Run();
        }
    }
}
