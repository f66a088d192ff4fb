using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;


namespace Galdalin.Engagement.ComServer32
{
  /// <summary>
  /// Hands out ComZipProviderWrapper objects to COM clients of this process.
  /// </summary>
  class ComZipProviderWrapperClassFactory : IClassFactory
  {
    private const int E_NOINTERFACE = unchecked((int)0x80004002);
    private const uint TraceLevelCritical = 5;

    public ComZipProviderWrapperClassFactory() { }

    /// <summary>
    /// Registers our class factory with COM on behalf of our out-of-proc server
    /// </summary>
    /// <param name="cookie"> cookie returned from CoRegisterClassObject </param>
    public static void Register(out uint cookie)
    {
      var id = new Guid(ComZipProviderWrapper.ClassId);

      // Registered suspended and multiple-use: one factory serves many clients once class objects
      // are resumed.
      var hr = Ole32.CoRegisterClassObject(
        ref id,                         // class ID of object
        new ComZipProviderWrapperClassFactory(),      // an instance of an IClassFactory
        Ole32.CLSCTX.LOCAL_SERVER,      // We have an out-of-proc server
        Ole32.REGCLS.MULTIPLEUSE | Ole32.REGCLS.SUSPENDED,   // How we want our factory to hand out objs
        out cookie                     // used to revok the registeration
      );

      // A non-zero HRESULT aborts registration with the code shown in hex.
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
        // Set before any throw so the out value is defined on every path.
        ppvObject = IntPtr.Zero;

        // Aggregation is not supported; a non-null outer unknown is rejected.
        if (pUnkOuter != IntPtr.Zero)
        {
          GaldalinTrace.WriteLine(TraceLevelCritical, Ole32.CLASS_E_NOAGGREGATION.ToString());
          Marshal.ThrowExceptionForHR(Ole32.CLASS_E_NOAGGREGATION);
        }

        GaldalinTrace.WriteLineWithContext(TraceLevelCritical, $"riid= {riid} classId= {new Guid(ComZipProviderWrapper.ClassId)} " +
                                         $"dispId= {new Guid("00020400-0000-0000-C000-000000000046")} unkId= {new Guid("00000000-0000-0000-C000-000000000046")}");

        // Note: Depending on whether CoCreateInstance or the passed in riid was used, the riid
        // requesting might be IID_IObject or a more specific IID that is supported by the implementing class.
        // If the requested riid is not supported, E_NOINT is correct.
        if ((riid == new Guid(ComZipProviderWrapper.ClassId)) || (riid == typeof(IComZipProviderWrapper).GUID) || (riid == new Guid("00020400-0000-0000-C000-000000000046")) ||
            (riid == new Guid("00000000-0000-0000-C000-000000000046")))
        {
          // Each successful request builds a new object, which takes another server lock.
          ppvObject = Marshal.GetComInterfaceForObject(new ComZipProviderWrapper(), typeof(IComZipProviderWrapper));
        }
        else
        {
          GaldalinTrace.WriteLine(TraceLevelCritical, E_NOINTERFACE.ToString());

          // Throws; the return below is reached only on success.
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
