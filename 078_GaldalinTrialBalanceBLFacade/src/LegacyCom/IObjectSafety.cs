/*
 * Declares the standard COM IObjectSafety interface, with its option flags and return codes, so a
 * component can report and accept scripting safety settings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom
{
  /// <summary>
  /// Options combine bitwise: for example, 0x1 | 0x2 = 3 marks an interface safe for both untrusted
  /// callers and untrusted data.
  /// </summary>
  [Flags]
  public enum IObjectSafetyOpts
  {
    INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001,
    INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002,
    INTERFACE_USES_DISPEX = 0x00000004,
    INTERFACE_USES_SECURITY_MANAGER = 0x00000008,
  }

  /// <summary>
  /// A uint base lets HRESULT values with the high bit set fit.
  /// </summary>
  public enum IObjectSafetyRetVals : uint
  {
    S_OK = 0x00000000,
    E_NOINTERFACE = 0x80000004
  }

  /// <summary>
  /// Required for safe scripting in an .aspx
  /// </summary>
  [ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IObjectSafety
  {
    /// <summary>
    /// PreserveSig returns the HRESULT as this enum rather than turning failures into exceptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    IObjectSafetyRetVals GetInterfaceSafetyOptions(
        ref Guid riid, 
        out IObjectSafetyOpts supportedOpts,
        out IObjectSafetyOpts enabledOpts);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    IObjectSafetyRetVals SetInterfaceSafetyOptions( 
        ref Guid riid, 
        IObjectSafetyOpts optsMask, 
        IObjectSafetyOpts enabledOpts);
  }
}
