// What 124's COM facades say with [ExceptionTrace(ExceptionDisposition.Rethrow|Handled)]: Rethrow traces the exception
// and lets it go on to the caller (what the attribute does without an argument); Handled traces it and returns the
// member's default value instead. The tree numbers neither member: Rethrow takes 0, the parameterless default.
namespace Galdalin.CommonLibrary
{
    public enum ExceptionDisposition
    {
        Rethrow = 0,
        Handled = 1
    }

    public sealed partial class ExceptionTraceAttribute
    {
        public ExceptionDisposition Disposition;

        public ExceptionTraceAttribute(ExceptionDisposition disposition) : this()
        {
            Disposition = disposition;
        }
    }
}
