/*
 * Managed layout of Win32 MONITORINFOEX: monitor bounds, work area, flags and device name, as
 * GetMonitorInfo fills them.
 */
using System;
using System.Runtime.InteropServices;

namespace Calvalin.Mbm.Native
{
  /// <summary>
  /// The Win32 MONITORINFOEX structure, filled in by GetMonitorInfo.
  /// </summary>
  [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 4 )]
  public class MonitorInfoEx
  {
    /// <summary>
    /// Marshaled size of this class; GetMonitorInfo needs it set before the call.
    /// </summary>
    public int cbSize = Marshal.SizeOf( typeof( MonitorInfoEx ) );
    public Rect rcMonitor = new Rect();
    public Rect rcWork = new Rect();
    public int dwFlags = 0;
    [MarshalAs( UnmanagedType.ByValArray, SizeConst = 32 )]
    public char[] szDevice = new char[32];
  }
}
