/*
 * Hands out ComAoptxQueries objects to COM through IComAoptxQueries. CreateInstance refuses
 * aggregation, then checks riid against an accepted set. Each accepted request gets a new
 * instance, while any other request traces an HRESULT and throws it. LockServer does no counting
 * of its own.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.ComServer32
{
	internal class ComAoptxQueriesClassFactory : IClassFactory
	{
		public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
		{
			using (new FunctionTimer())
			{
				ppvObject = IntPtr.Zero;
				// A non-zero outer unknown means aggregation was requested, which is refused.
				if (pUnkOuter != IntPtr.Zero)
				{
					GaldalinTrace.WriteLine(5u, (-2147221232).ToString());
					Marshal.ThrowExceptionForHR(-2147221232);
				}
				GaldalinTrace.WriteLineWithContext(5u, $"riid= {riid} classId= {new Guid(ComAoptxQueries.ClassId)} dispId= {new Guid("00020400-0000-0000-C000-000000000046")} unkId= {new Guid("00000000-0000-0000-C000-000000000046")}");
				// Accepts the class id, IComAoptxQueries, IDispatch or IUnknown as riid; every
				// accepted id returns the IComAoptxQueries pointer.
				if (riid == new Guid(ComAoptxQueries.ClassId) || riid == typeof(IComAoptxQueries).GUID || riid == new Guid("00020400-0000-0000-C000-000000000046") || riid == new Guid("00000000-0000-0000-C000-000000000046"))
					ppvObject = Marshal.GetComInterfaceForObject(new ComAoptxQueries(), typeof(IComAoptxQueries));
				else
				{
					GaldalinTrace.WriteLine(5u, (-2147467262).ToString());
					Marshal.ThrowExceptionForHR(-2147467262);
				}
				// Zero is reached only on success, because every failure path throws first.
				return 0;
			}
		}

		/// <summary>
		/// Server lifetime follows the lock and unlock calls in ReferenceCountedObject instead.
		/// </summary>
		public int LockServer(bool fLock)
		{
			return 0;
		}
	}
}
