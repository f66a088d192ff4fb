/*
 * Hands out ComSyvofenImport objects to COM through ISyvofenImport. It follows the same steps as
 * the AoptxQueries factory, except that the class id is written here as a literal rather than read
 * from a constant. A non-zero outer unknown or an unaccepted riid is traced and thrown as an
 * HRESULT. Each accepted request creates a fresh object.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Interfaces;

namespace Galdalin.TrialBalance.ComServer32
{
	/// <summary>
	/// Class factory handing out ComSyvofenImport through ISyvofenImport.
	/// </summary>
	internal class ComSyvofenImportClassFactory : IClassFactory
	{
		public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
		{
			using (new FunctionTimer())
			{
				ppvObject = IntPtr.Zero;
				// Aggregation is not supported, so any outer unknown is rejected before riid is
				// examined.
				if (pUnkOuter != IntPtr.Zero)
				{
					GaldalinTrace.WriteLine(5u, (-2147221232).ToString());
					Marshal.ThrowExceptionForHR(-2147221232);
				}
				// Logs the requested riid next to each accepted id so that a mismatch can be
				// traced.
				GaldalinTrace.WriteLineWithContext(5u, $"riid= {riid} classId= {new Guid("085BD1C9-52B1-4CA9-BC56-2F6B87F83FD4")} dispId= {new Guid("00020400-0000-0000-C000-000000000046")} unkId= {new Guid("00000000-0000-0000-C000-000000000046")}");
				// Accepts this class id, ISyvofenImport, IDispatch or IUnknown as riid; every
				// accepted id returns the ISyvofenImport pointer.
				if (riid == new Guid("085BD1C9-52B1-4CA9-BC56-2F6B87F83FD4") || riid == typeof(ISyvofenImport).GUID || riid == new Guid("00020400-0000-0000-C000-000000000046") || riid == new Guid("00000000-0000-0000-C000-000000000046"))
					ppvObject = Marshal.GetComInterfaceForObject(new ComSyvofenImport(), typeof(ISyvofenImport));
				else
				{
					GaldalinTrace.WriteLine(5u, (-2147467262).ToString());
					Marshal.ThrowExceptionForHR(-2147467262);
				}
				// Returned only when an interface pointer has been stored in ppvObject.
				return 0;
			}
		}

		/// <summary>
		/// Reports success without counting; the server's lock count is kept by
		/// ReferenceCountedObject.
		/// </summary>
		public int LockServer(bool fLock)
		{
			return 0;
		}
	}
}
