/*
 * Exposes a raw window handle through IWin32Window; the handle is fixed at construction.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI
{
  public class Win32WindowWrapper : IWin32Window
  {
    public Win32WindowWrapper(IntPtr handle)
    {
      Handle = handle;
    }

    public IntPtr Handle { get; private set; }
  }
}
