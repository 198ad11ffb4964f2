/*
 * Wraps a raw window handle, given as an IntPtr or as an int HWND, in an IWin32Window so that
 * Windows Forms calls taking an owner window can use it. The handle is fixed at construction, and
 * each factory call returns a new wrapper.
 */
using System;
using System.Windows.Forms;

namespace FOG.Common
{
  sealed class Win32Window : IWin32Window
  {
    public Win32Window(IntPtr intPtr)
    {
      Handle = intPtr;
    }
    public Win32Window(int hWnd)
    {
      Handle = new IntPtr(hWnd);
    }
    /// <summary>
    /// Window handle, to allow use in ESRI Dialog Boxes
    /// </summary>
    public IntPtr Handle
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets an IWin32Window instance from an integer handle (HWND)
    /// </summary>
    public static IWin32Window GetIWin32Window(IntPtr intPtr)
    {
      return new Win32Window(intPtr);
    }

    /// <summary>
    /// Gets an IWin32Window instance from an integer handle (HWND)
    /// </summary>
    public static IWin32Window GetIWin32Window(int hWnd)
    {
      return new Win32Window(hWnd);
    }
  }
}
