/*
 * Starts the messaging application and returns its exit code, or returns -1 when running under the
 * Windows guest account or when the framework registry refuses startup.
 */
using Calvalin.Mbm;
using Calvalin.Mbm.MbmApplication;
using Calvalin.Mbm.Security;

namespace Calvalin.Mbm.UserInterface.SmsUtility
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

      // Reached only when the registry check fails, because guest accounts return earlier without
      // any error shown.
      ApplicationFactory.ShowErrorWithSystem();

      return -1;
    }

    public static int StartApplication( string[] args )
    {
      IMbmApplication app = ApplicationFactory.CreateMessagingApplication( args );
      return app.Run();
    }
  }
}
