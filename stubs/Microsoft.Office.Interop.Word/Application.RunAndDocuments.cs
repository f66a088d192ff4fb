// Stands in for Microsoft.Office.Interop.Word.Application, Documents (Word's primary interop assembly): the members
// part 104 (Galdalin.KnowledgeCoach.WordWorkPaperManager) calls. Word does not run here, so nothing implements them.
namespace Microsoft.Office.Interop.Word
{
    public partial interface Application
    {
        Documents Documents { get; }

        bool Visible { get; set; }

        void Activate();

        // Word's Run takes 30 optional macro arguments; part 104 passes 29, which the real interop type allows.
        object Run(string MacroName, ref object varg1, ref object varg2, ref object varg3, ref object varg4, ref object varg5, ref object varg6, ref object varg7, ref object varg8, ref object varg9, ref object varg10, ref object varg11, ref object varg12, ref object varg13, ref object varg14, ref object varg15, ref object varg16, ref object varg17, ref object varg18, ref object varg19, ref object varg20, ref object varg21, ref object varg22, ref object varg23, ref object varg24, ref object varg25, ref object varg26, ref object varg27, ref object varg28, ref object varg29);
    }

    public partial interface Documents
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }
}
