using System;
using Calvalin.Mbm.MbmApplication;

namespace Calvalin.Mbm.UserInterface.MbmDbgView
{
    /// <summary>
    /// Application entry point: MbmDbgView [logfile | Config]
    /// </summary>
    public class EntryPoint
    {
        [STAThread]
        public static int Main(string[] args)
        {
            IMbmApplication app = ApplicationFactory.CreateDbgViewApplication(args);
            return app.Run();
        }
    }
}
