using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace Microsoft.SplashScreenSample.Wic.ComTypes{internal static class MILUnknown
{[System.Security.SecurityCritical]internal static void ReleaseInterface(ref IntPtr
ptr){if(ptr!=IntPtr.Zero){NativeMethods.Release(ptr);ptr=IntPtr.Zero;}}}}
