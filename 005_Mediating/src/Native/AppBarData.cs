/*
 * Sequential-layout structs matching the Win32 APPBARDATA and RECT layouts for platform invoke.
 */
using System;
using System.Runtime.InteropServices;

namespace Calvalin.Mbm.Native
{

  [StructLayout( LayoutKind.Sequential )]
  public struct AppBarData
  {
    /// <summary>
    /// Win32 requires this field to hold Marshal.SizeOf of the struct.
    /// </summary>
    public int cbSize;
    public IntPtr hWnd;
    public int uCallbackMessage;
    public int uEdge;
    public Rect rc;
    public IntPtr lParam;
  }

  [StructLayout( LayoutKind.Sequential )]
  public struct Rect
  {
    public int left;
    public int top;
    public int right;
    public int bottom;
  }
}
