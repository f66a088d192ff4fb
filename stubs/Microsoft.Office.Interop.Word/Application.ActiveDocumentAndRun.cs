// Stands in for Microsoft.Office.Interop.Word.Application (Word's primary interop assembly): the members part 096
// (Galdalin.TorreZa.CCW) calls. Word does not run here, so nothing implements it.
namespace Microsoft.Office.Interop.Word
{
    public partial interface Application
    {
        Document ActiveDocument { get; }

        object Run(string MacroName, ref object varg1, ref object varg2, ref object varg3, ref object varg4, ref object varg5, ref object varg6, ref object varg7, ref object varg8, ref object varg9, ref object varg10, ref object varg11, ref object varg12, ref object varg13, ref object varg14, ref object varg15, ref object varg16, ref object varg17, ref object varg18, ref object varg19, ref object varg20, ref object varg21, ref object varg22, ref object varg23, ref object varg24, ref object varg25, ref object varg26, ref object varg27, ref object varg28, ref object varg29, ref object varg30);
    }
}
