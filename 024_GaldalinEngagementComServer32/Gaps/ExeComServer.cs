// ExeComServer: named by ReferenceCountedObject (every COM object takes a server lock); 024's own is not in the
// tree (002 has one of its own for its classes). Only what 024 calls: the single instance and its lock count.
using System.Threading;

namespace Galdalin.Engagement.ComServer32
{
    internal sealed class ExeComServer
    {
        private int _nLockCnt;

        public static ExeComServer Instance { get; } = new ExeComServer();

        public int Lock()
        {
            return Interlocked.Increment(ref _nLockCnt);
        }
    }
}
