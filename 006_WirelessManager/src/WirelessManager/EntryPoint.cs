/*
 * Starts the modem application. A Windows guest account gets -1 at once. Otherwise the application
 * runs only when the registry reports the system ready, and if it is not ready an error is shown
 * and -1 returned.
 */
using Calvalin.Mbm;
using Calvalin.Mbm.MbmApplication;
using Calvalin.Mbm.Security;

namespace Calvalin.Mbm.UserInterface.WirelessManager
{
  public class EntryPoint
  {
    [System.STAThread]
    public static int Main( string[] args )
    {
      if ( WindowsGuestAccount.IsWindowsGuestAccount() )
      {
        return -1;
      }

      if ( MbmFramework.Registry.IsSystemOkToStartApplication )
      {
        return StartApplication( args );
      }

      ApplicationFactory.ShowErrorWithSystem();

      return -1;
    }

    public static int StartApplication( string[] args )
    {
      IMbmApplication app = ApplicationFactory.CreateModemApplication( args );
      return app.Run();
    }
  }
}
