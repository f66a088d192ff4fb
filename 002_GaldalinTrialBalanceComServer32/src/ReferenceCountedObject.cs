using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.ComServer32
{
	/// <summary>
	/// Hidden from COM; base for objects whose creation must keep the server process alive.
	/// </summary>
	[ComVisible(false)]
	public class ReferenceCountedObject
	{
		public ReferenceCountedObject()
		{
			// Every constructed instance takes a server lock.
			ExeComServer.Instance.Lock();
		}

		~ReferenceCountedObject()
		{
			// Each collected instance gives its server lock back; the last one ends the server.
			ExeComServer.Instance.Unlock();
		}
	}
}
