// The trace source a trace line names (108's password commands write "Interface" lines); its source is not in the
// tree. The line goes out as GaldalinTrace.WriteLine writes any other.
namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>The part of the product a trace line comes from. The tree numbers it nowhere; 0 is the only member.</summary>
    public enum TraceSource
    {
        Interface = 0
    }

    public partial class GaldalinTrace
    {
        public static void WriteLine(TraceSource source, string strText)
        {
            WriteLine(strText);
        }
    }
}
