/*
 * Creates ComTickmarkData instances on request from COM after ExeComServer registers this factory
 * for the tickmark class id. CreateInstance rejects aggregation and any interface id it does not
 * recognise by throwing the matching HRESULT, then builds a fresh object for each call and hands
 * back its IComTickmarkData pointer.
 */
using System;
using System.Runtime.InteropServices;

using PostSharp.Patterns.Diagnostics;


using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.TrialBalance.ComServer32
{
    internal class ComTickmarkDataClassFactory : IClassFactory
    {
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            using (new FunctionTimer())
            {
                ppvObject = IntPtr.Zero;

                // Aggregation is unsupported; ThrowExceptionForHR throws, so no object is created.
                if (pUnkOuter != IntPtr.Zero)
                {
                    GaldalinTrace.WriteLine(5u, Ole32.CLASS_E_NOAGGREGATION.ToString());
                    Marshal.ThrowExceptionForHR(Ole32.CLASS_E_NOAGGREGATION);
                }

                GaldalinTrace.WriteLineWithContext(5u,
                    string.Format("riid= {0} classId= {1} dispId= {2} unkId= {3}",
                    riid, new Guid(ComTickmarkData.ClassId), new Guid(Ole32.IID_IDispatch), new Guid(Ole32.IID_IUnknown)),
                    0);

                // Only the class id, IComTickmarkData, IDispatch and IUnknown are accepted; any
                // other interface id gets E_NOINTERFACE.
                if (riid != new Guid(ComTickmarkData.ClassId) &&
                    riid != typeof(IComTickmarkData).GUID &&
                    riid != new Guid(Ole32.IID_IDispatch) &&
                    riid != new Guid(Ole32.IID_IUnknown))
                {
                    GaldalinTrace.WriteLine(5u, Constants.E_NOINTERFACE.ToString());
                    Marshal.ThrowExceptionForHR(Constants.E_NOINTERFACE);
                }

                // The pointer is always for IComTickmarkData, even when IDispatch or IUnknown was
                // requested.
                ppvObject = Marshal.GetComInterfaceForObject(new ComTickmarkData(), typeof(IComTickmarkData));

                return Constants.S_OK;
            }
        }

        public int LockServer(bool fLock)
        {
            // Returns 0 (S_OK) and does nothing else.
            return 0;
        }
    }
}
