using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;


namespace Galdalin.Engagement.ComServer32
{
  /// <summary>
  /// Hands out ComDsoFileWrapper objects to COM clients of this process.
  /// </summary>
  class ComDsoFileWrapperClassFactory : IClassFactory
  {
    private const int E_NOINTERFACE = unchecked((int)0x80004002);
    private const uint TraceLevelCritical = 5;

    public ComDsoFileWrapperClassFactory() { }

    /// <summary>
    /// Registers our class factory with COM on behalf of our out-of-proc server
    /// </summary>
    /// <param name="cookie"> cookie returned from CoRegisterClassObject </param>
    public static void Register(out uint cookie)
    {
      var id = new Guid(ComDsoFileWrapper.ClassId);

      // Suspended registration: clients are not served until the host resumes class objects, so
      // all factories can be registered first.
      var hr = Ole32.CoRegisterClassObject(
        ref id,                         // class ID of object
        new ComDsoFileWrapperClassFactory(),      // an instance of an IClassFactory
        Ole32.CLSCTX.LOCAL_SERVER,      // We have an out-of-proc server
        Ole32.REGCLS.MULTIPLEUSE | Ole32.REGCLS.SUSPENDED,   // How we want our factory to hand out objs
        out cookie                     // used to revok the registeration
      );

      // Any non-zero HRESULT is treated as failure and stops startup.
      if (hr != 0)
      {
        throw new ApplicationException($"CoRegisterClassObject failed w/err 0x{hr:X}");
      }
    }


    // um - passed in as 0 from COM.  We choke and pass this up chain because that's what MSDN
    // says to do.
    public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
    {
      using (new FunctionTimer())
      {
        // Cleared first so a thrown failure never leaves an out value set.
        ppvObject = IntPtr.Zero;

        // Aggregation is unsupported; any outer unknown is refused.
        if (pUnkOuter != IntPtr.Zero)
        {
          GaldalinTrace.WriteLine(TraceLevelCritical, Ole32.CLASS_E_NOAGGREGATION.ToString());
          Marshal.ThrowExceptionForHR(Ole32.CLASS_E_NOAGGREGATION);
        }

        GaldalinTrace.WriteLineWithContext(TraceLevelCritical, $"riid= {riid} classId= {new Guid(ComDsoFileWrapper.ClassId)} " +
                                         $"dispId= {new Guid("00020400-0000-0000-C000-000000000046")} unkId= {new Guid("00000000-0000-0000-C000-000000000046")}");

        // Note: Depending on whether CoCreateInstance or the passed in riid was used, the riid
        // requesting might be IID_IObject or a more specific IID that is supported by the implementing class.
        // If the requested riid is not supported, E_NOINT is correct.
        if ((riid == new Guid(ComDsoFileWrapper.ClassId)) || (riid == typeof(IComDsoFileWrapper).GUID) || (riid == new Guid("00020400-0000-0000-C000-000000000046")) ||
            (riid == new Guid("00000000-0000-0000-C000-000000000046")))
        {
          // A new object, and so a new server lock, per successful request.
          ppvObject = Marshal.GetComInterfaceForObject(new ComDsoFileWrapper(), typeof(IComDsoFileWrapper));
        }
        else
        {
          GaldalinTrace.WriteLine(TraceLevelCritical, E_NOINTERFACE.ToString());

          // Throws, so the return below is reached only on success.
          Marshal.ThrowExceptionForHR(E_NOINTERFACE);
        }

        return 0;
      }
    }

    // This function looked like a good place to fail unnecessary lock requests if we were closing down,
    // but the spec says not to do that
    public int LockServer(bool fLock)
    {
      return 0;
    }
  }
}
