// Stands in for Microsoft.Office.Interop.Word.dll (Word's primary interop assembly): the application members that 058
// (Galdalin.CommonLibrary.Office) calls to reach the active document, quit Word, switch the customization context,
// screen updating, cursor, field shading and command bars. Word does not run here, so nothing implements them.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
        Document ActiveDocument { get; }
        Documents Documents { get; }
        Window ActiveWindow { get; }
        Selection Selection { get; }
        Options Options { get; }
        // Word names this type System; here it is WordSystem, so that files importing this namespace inside their own
        // namespace block still reach the System namespace.
        WordSystem System { get; }
        bool ScreenUpdating { get; set; }
        object CustomizationContext { get; set; }
        Template NormalTemplate { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public partial interface Application : _Application
    {
    }

    public partial interface Documents
    {
        int Count { get; }
    }

    public partial interface Options
    {
        bool UpdateFieldsAtPrint { get; set; }
    }

    public partial interface WordSystem
    {
        WdCursorType Cursor { get; set; }
    }

    public partial interface Template
    {
    }

    public partial interface Window
    {
        View View { get; }
    }

    // Part 046 holds View and WdViewType as its own embedded copies (same GUID and names, so they unify with these).
    [ComImport, Guid("000209A5-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface View
    {
        WdViewType Type { get; set; }
        bool ReadingLayout { get; set; }
        WdFieldShading FieldShading { get; set; }
        // 046 toggles field codes (its embedded View has it as DispId 4).
        [DispId(4)]
        bool ShowFieldCodes { get; set; }
    }

    public enum WdViewType
    {
        wdNormalView = 1,
        wdOutlineView = 2,
        wdPrintView = 3,
        wdPrintPreview = 4,
        wdMasterView = 5,
        wdWebView = 6,
        wdReadingView = 7,
        wdConflictView = 8
    }

    public enum WdFieldShading
    {
        wdFieldShadingNever = 0,
        wdFieldShadingAlways = 1,
        wdFieldShadingWhenSelected = 2
    }

    public enum WdCursorType
    {
        wdCursorWait = 0,
        wdCursorIBeam = 1,
        wdCursorNormal = 2,
        wdCursorNorthwestArrow = 3
    }

    public enum WdSaveOptions
    {
        wdPromptToSaveChanges = -2,
        wdSaveChanges = -1,
        wdDoNotSaveChanges = 0
    }

    public enum WdOriginalFormat
    {
        wdWordDocument = 0,
        wdOriginalDocumentFormat = 1,
        wdPromptUser = 2
    }
}
