// The text-first form of GaldalinTrace.WriteLineWithContext that 009's import wizard calls (text, then trace level or
// category); the level-first form in GaldalinTrace.cs does the work.
namespace Galdalin.CommonLibrary.Tracing
{
    public partial class GaldalinTrace
    {
        public static void WriteLineWithContext(string strText, uint uTraceLevel)
        {
            WriteLineWithContext(uTraceLevel, strText, 1);
        }
    }
}
