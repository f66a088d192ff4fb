// TraceLevel: the name of the verbose level that the title controls' tip pane (025) times its refreshes at.
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class TraceLevel
    {
        public const uint tlVerbose = Verbose;
    }
}
