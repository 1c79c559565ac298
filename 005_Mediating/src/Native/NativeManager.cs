/*
 * Wraps Win32 calls for window, monitor, cursor, taskbar, registry-watch, event, library-loading
 * and connectivity queries behind instance methods of NativeManager, which forward to private
 * P/Invoke declarations in the nested NativeCalls class. Most wrappers pass arguments and results
 * through unchanged. GetCursorPosFx and GetTaskBarPosition instead catch any exception from the
 * native call, log it through MbmFramework.Debug.LogException and return a default value. The
 * registry-watch wrappers go together: RegNotifyChangeKeyValue in async mode signals an event
 * handle from CreateEvent, which WaitForSingleObject waits on and CloseHandle releases.
 */
using System;
using System.Runtime.InteropServices;

namespace Calvalin.Mbm.Native
{

	/// <summary>
	/// Class implementing the NativeManager
	/// </summary>
	public class NativeManager
	{
		/// <summary>
		/// Message id that GetTaskBarPosition sends through SHAppBarMessage to ask for the
		/// taskbar's bounding rectangle.
		/// </summary>
		public const int ABM_GETTASKBARPOS = 5;
		public const int SW_SHOWNORMAL = 1;
		/// <summary>
		/// Passed as the timeout to WaitForSingleObject, it makes the wait block until the handle
		/// is signaled.
		/// </summary>
		public const int INFINITE = -1;
		/// <summary>
		/// The predefined registry root handles as raw numbers; RegOpenKey takes an nint, so
		/// callers convert these before opening a subkey beneath them.
		/// </summary>
		public const long HKEY_CLASSES_ROOT = 2147483648;
		public const long HKEY_CURRENT_USER = 2147483649;
		public const long HKEY_LOCAL_MACHINE = 2147483650;
		/// <summary>
		/// Notify filter for RegNotifyChangeKeyValue that reports changes to values under the
		/// watched key.
		/// </summary>
		public const long REG_NOTIFY_CHANGE_LAST_SET = 4;
		/// <summary>
		/// Flag for MonitorFromWindow so that a window on no monitor still yields the closest one
		/// instead of a null handle.
		/// </summary>
		public const int MONITOR_DEFAULTTONEAREST = 2;
		
		public nint LoadLibrary(string dllname)
		{
			return NativeCalls.LoadLibrary(dllname);;
		}
		
		
		public nint GetProcAddress(nint hModule, string procname)
		{
			return NativeCalls.GetProcAddress(hModule, procname);;
		}
		
		public nint MonitorFromWindow(nint hwnd, int dwFlags)
		{
			return NativeCalls.MonitorFromWindow(hwnd, dwFlags);;
		}
		
		public bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MonitorInfoEx monitorInfo)
		{
			return NativeCalls.GetMonitorInfo(hmonitor, monitorInfo);;
		}
		
		public bool SetForegroundWindow(nint hWnd)
		{
			return NativeCalls.SetForegroundWindow(hWnd);;
		}
		
		public bool ShowWindow(nint hWnd, int nCMDShow)
		{
			return NativeCalls.ShowWindow(hWnd, nCMDShow);;
		}
		
		public nint CreateEvent(nint eventAttributes, bool manualReset, bool initialState, string name)
		{
			return NativeCalls.CreateEvent(eventAttributes, manualReset, initialState, name);;
		}
		
		public nint RegOpenKey(nint key, string subKey, out nint resultSubKey)
		{
			return NativeCalls.RegOpenKey(key, subKey, out resultSubKey);;
		}
		
		public long RegNotifyChangeKeyValue(nint key, bool watchSubTree, int notifyFilter, nint regEvent, bool async)
		{
			return NativeCalls.RegNotifyChangeKeyValue(key, watchSubTree, notifyFilter, regEvent, async);;
		}
		
		public long WaitForSingleObject(nint handle, int timeOut)
		{
			return NativeCalls.WaitForSingleObject(handle, timeOut);;
		}
		
		public nint CloseHandle(nint handle)
		{
			return NativeCalls.CloseHandle(handle);;
		}

		/// <summary>
		/// Bit flags that InternetGetConnectedState writes, so several can be set at once, e.g. LAN
		/// plus proxy gives 0x6. The unprefixed names are aliases with the same values.
		/// </summary>
		public enum InternetConnectionState : int {
			INTERNET_CONNECTION_MODEM = 0x1,
			INTERNET_CONNECTION_LAN = 0x2,
			INTERNET_CONNECTION_PROXY = 0x4,
			INTERNET_RAS_INSTALLED = 0x10,
			INTERNET_CONNECTION_OFFLINE = 0x20,
			CONNECTION_MODEM = INTERNET_CONNECTION_MODEM,
			CONNECTION_LAN = INTERNET_CONNECTION_LAN,
			CONNECTION_PROXY = INTERNET_CONNECTION_PROXY,
			RAS_INSTALLED = INTERNET_RAS_INSTALLED,
			CONNECTION_OFFLINE = INTERNET_CONNECTION_OFFLINE,
			/// <summary>
			/// C# allows this reference to a member declared below it, so this alias equals 0x40.
			/// </summary>
			CONNECTION_CONFIGURED = INTERNET_CONNECTION_CONFIGURED,
			INTERNET_CONNECTION_CONFIGURED = 0x40
		} 

		/// <summary>
		/// The wininet reserved argument is passed as 0. The result tells whether the machine
		/// counts as online, and the flags come back through the ref parameter.
		/// </summary>
		public bool InternetGetConnectedState(ref InternetConnectionState internetConnectionState)
		{
            bool isOnline = false;
			isOnline = NativeCalls.InternetGetConnectedState(ref internetConnectionState, 0);
			return isOnline;
		}

		/// <summary>
		/// On an exception the result stays false and pt keeps the value the caller passed in.
		/// </summary>
		public bool GetCursorPosFx(ref Point pt)
		{
			bool retVal = false;
			try {
				retVal = NativeCalls.GetCursorPos(ref pt);
			} catch (Exception E) {
				MbmFramework.Debug.LogException(E, "Exception Getting taskbar position: ");
			}
			return retVal;
		}
		
		/// <summary>
		/// If the call throws, the exception is logged and the rectangle of the freshly constructed
		/// AppBarData is returned unchanged.
		/// </summary>
		public Rect GetTaskBarPosition()
		{
			AppBarData appBarData = new AppBarData();
			
			try {
				NativeCalls.SHAppBarMessage(ABM_GETTASKBARPOS, ref appBarData);
			} catch (Exception E) {
				MbmFramework.Debug.LogException(E, "Exception Getting taskbar position: ");
			}

			return appBarData.rc;
		}
		
		/// <summary>
		/// Only the wrappers above call these declarations, so native signatures never leave
		/// NativeManager.
		/// </summary>
		private class NativeCalls
		{
			[DllImport("User32")]
			public static extern bool SetForegroundWindow(nint hWnd);
			
			[DllImport("User32")]
			public static extern bool ShowWindow(nint hWnd, int nCMDShow);

			[DllImport("User32.dll")]
			public static extern bool GetCursorPos(ref Point pt);
			
			// Use DLLImport to import the method from the Win32 API.
			[DllImport("shell32.dll")]
			public static extern int SHAppBarMessage(int message, ref AppBarData appBarData);
			
			[DllImport("kernel32.dll")]
			public static extern nint CreateEvent(nint eventAttributes, bool manualReset, bool initialState, string name);
			
			[DllImport("advapi32.dll")]
			public static extern nint RegOpenKey(nint key, string subKey, out nint resultSubKey);
			
			[DllImport("advapi32.dll")]
			public static extern long RegNotifyChangeKeyValue(nint key, bool watchSubTree, int notifyFilter, nint regEvent, bool async);
			
			[DllImport("kernel32.dll")]
			public static extern long WaitForSingleObject(nint handle, int timeOut);
			
			[DllImport("kernel32.dll")]
			public static extern nint CloseHandle(nint handle);
			
			[DllImport("user32.dll")]
			public static extern nint MonitorFromWindow(nint hwnd, int dwFlags);
			
			[DllImport("user32.dll")]
			public static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MonitorInfoEx monitorInfo);
			
			[DllImport("kernel32.dll")]
			public static extern nint LoadLibrary(string dllname);
			
			[DllImport("kernel32.dll")]
			public static extern nint GetProcAddress(nint hModule, string procname);

			[DllImport("wininet.dll", CharSet = CharSet.Auto)]
			public static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

		}
	}

	/// <summary>
	/// Cursor position in screen pixels as filled by GetCursorPos.
	/// </summary>
	public struct Point {
		public int x;
		public int y;
		/// <summary>
		/// Compares both coordinates by value and does not override object.Equals or GetHashCode.
		/// </summary>
		public bool Equals(Point other) {
			return x == other.x && y == other.y;
		}
	}
}
