// Trace levels by area that 129's forms hand to GaldalinTrace; declared nowhere in the tree. The life cycle of a
// form the user never sees (TransparentSelfClosingForm) is quiet UI: it shows only in a debug trace.
namespace Galdalin.CommonLibrary.Tracing
{
    public static class TraceCategory
    {
        public const uint UIQuiet = TraceLevel.Debug;
    }
}
