// [ExceptionTrace(DontPropogate = true)], as 140's property accessors put it: trace the exception and do not let it
// go on to the caller, which is what Disposition = Handled says.
namespace Galdalin.CommonLibrary
{
    public sealed partial class ExceptionTraceAttribute
    {
        public bool DontPropogate
        {
            get { return Disposition == ExceptionDisposition.Handled; }
            set { Disposition = value ? ExceptionDisposition.Handled : ExceptionDisposition.Rethrow; }
        }
    }
}
