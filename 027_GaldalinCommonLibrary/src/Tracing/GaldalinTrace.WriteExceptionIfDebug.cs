// GaldalinTrace.WriteExceptionIfDebug: named by 058's Excel helpers (where a command bar or menu lookup fails), declared
// nowhere in the tree.
namespace Galdalin.CommonLibrary.Tracing
{
    public partial class GaldalinTrace
    {
        /// <summary>Traces the message of an expected exception at the debug trace level only.</summary>
        public static void WriteExceptionIfDebug(string message)
        {
            WriteLine(TraceLevel.Debug, message);
        }
    }
}
