using Calvalin.Mbm.MbmApplication;

namespace Calvalin.Mbm.UserInterface.Customization
{
    /// <summary>
    /// Entry point of the customization tool. It runs on mocks of the modem, so it needs no WMCore:
    /// the arguments "HelpFiles &lt;brandingFolder&gt; &lt;imageFolder&gt;" generate the help file images.
    /// </summary>
    public class EntryPoint
    {
        [System.STAThread]
        public static int Main(string[] args)
        {
            IMbmApplication app = ApplicationFactory.CreateCustomizationApplication(args);
            return app.Run();
        }
    }
}
