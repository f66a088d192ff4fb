// TraceLevel: trace level numbers named by the registry readers (and by other parts); declared nowhere in the
// tree. Level 1 is where exceptions are written and 3 where ordinary function calls are (GaldalinTraceLevel).
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class TraceLevel
    {
        public const uint Error = 1;
        public const uint Info = 2;
        public const uint Method = 3;
        public const uint MinimumDebug = 4;
        public const uint Debug = 5;
        public const uint Data = 6;
        public const uint Verbose = 7;
        public const uint Deep = 8;
    }
}
