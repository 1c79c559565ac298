/*
 * Starts the positioning application only when the user is not a Windows guest and the registry
 * says the system may start, returning -1 otherwise or the application's exit code.
 */
using System;
using Calvalin.Mbm.MbmApplication;
using Calvalin.Mbm.Security;


namespace Calvalin.Mbm.UserInterface.GpsUtility 
{
	/// <summary>
	/// Application entry point
	/// </summary>
	public class EntryPoint
	{
		[STAThread]
		static public int Main(string[] args)
		{
			if(WindowsGuestAccount.IsWindowsGuestAccount())
			{
				// Guest accounts exit silently, unlike the failed system check below, which shows
				// an error first.
				return -1;
			}

			if(MbmFramework.Registry.IsSystemOkToStartApplication)
			{
				return StartApplication(args);
			}
			else
			{
				ApplicationFactory.ShowErrorWithSystem();
				return -1;
			}
		}

		public static int StartApplication(string[] args)
		{
			IMbmApplication mbmApp = ApplicationFactory.CreatePositioningApplication(args);
			return mbmApp.Run();
		}
	}
}
