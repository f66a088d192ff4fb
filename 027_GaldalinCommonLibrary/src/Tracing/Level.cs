// Level: trace level numbers by name (Level5, ...), named by 019's TBStateMgr for GaldalinTrace.WriteLineWithContext;
// declared nowhere in the tree. The number is the level itself (as TraceLevel numbers 5 Debug).
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class Level
    {
        public const uint Level5 = 5;
    }
}
