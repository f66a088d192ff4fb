// Stands in for Microsoft.Office.Interop.Word.ApplicationClass, document save/close, range copy and the save format
// enum (Word's primary interop assembly): what part 022 (Galdalin.TorreZa.GenerateTemplates) calls to open, save
// and close documents and copy a document range. ApplicationClass is Word's coclass; here it is the interface that
// creates it (as Application does in the real assembly): creating it asks COM for Word's CLSID, which is not here.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("00020970-0000-0000-C000-000000000046"), CoClass(typeof(WordApplicationCoClass))]
    public partial interface ApplicationClass : Application
    {
    }

    [ComImport, Guid("000209FF-0000-0000-C000-000000000046"), ClassInterface(ClassInterfaceType.None)]
    public class WordApplicationCoClass
    {
    }

    public partial interface _Document
    {
        string Name { get; }
        Application Application { get; }
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended,
            ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks);
        void Save();
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        Range Range(ref object Start, ref object End);
    }

    public partial interface Range
    {
        int End { get; set; }
        Sentences Sentences { get; }
        Characters Characters { get; }
        void InsertParagraphAfter();
        void Copy();
    }

    public partial interface Sentences
    {
        Range Last { get; }
    }

    public partial interface Characters
    {
        int Count { get; }
    }

    public partial interface Window
    {
        void Close(ref object SaveChanges, ref object RouteDocument);
    }

    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatTemplate = 1
    }
}
