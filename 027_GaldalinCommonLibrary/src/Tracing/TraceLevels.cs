// TraceLevels and TraceEventType: trace level numbers that callers hand to GaldalinTrace.WriteLine(uint, text)
// (028's request handlers; 118 names TraceLevels too); declared nowhere in the tree. Partial so that other parts
// add the levels they name. Values on the scale of TraceLevel.
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class TraceLevels
    {
        public const uint Sql = TraceLevel.Data;
    }

    public static partial class TraceEventType
    {
        public const uint Verbose = TraceLevel.Verbose;
    }
}
