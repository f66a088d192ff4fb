// Stands in for more of Word's interop (Microsoft.Office.Interop.Word): the font, header/footer and section types the
// trial balance Office layer (037) reads and writes, and the selection, variable, window and protection members its
// global functions call. Unprotect takes its password by value here (Word's is by reference).
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public interface _Font
    {
        string Name { get; set; }
        float Size { get; set; }
        WdColorIndex ColorIndex { get; set; }
        int Bold { get; set; }
    }

    public partial interface Font : _Font
    {
    }

    public enum WdColorIndex
    {
        wdAuto = 0,
        wdBlack = 1,
        wdBlue = 2,
        wdTurquoise = 3,
        wdBrightGreen = 4,
        wdPink = 5,
        wdRed = 6,
        wdYellow = 7,
        wdWhite = 8,
        wdDarkBlue = 9,
        wdTeal = 10,
        wdGreen = 11,
        wdViolet = 12,
        wdDarkRed = 13,
        wdDarkYellow = 14,
        wdGray50 = 15,
        wdGray25 = 16
    }

    public partial interface HeaderFooter
    {
    }

    public partial interface HeadersFooters : IEnumerable
    {
    }

    public partial interface Section
    {
        HeadersFooters Headers { get; }
        HeadersFooters Footers { get; }
    }

    public partial interface Sections : IEnumerable
    {
    }

    public partial interface Selection
    {
        WdSelectionType Type { get; }
        Cells Cells { get; }
    }

    public enum WdSelectionType
    {
        wdNoSelection = 0,
        wdSelectionIP = 1,
        wdSelectionNormal = 2,
        wdSelectionFrame = 3,
        wdSelectionColumn = 4,
        wdSelectionRow = 5,
        wdSelectionBlock = 6,
        wdSelectionInlineShape = 7,
        wdSelectionShape = 8
    }

    public partial interface Variable
    {
        void Delete();
    }

    public partial interface _Application
    {
        bool Visible { get; set; }
        WdWindowState WindowState { get; set; }
        Application Application { get; }
    }

    public partial interface _Document
    {
        void Unprotect([System.Runtime.InteropServices.Optional] object Password);
    }
    // The form fields of the selection, which 037's Word protection checks the caret is in before it lifts form
    // protection.
    public partial interface Selection
    {
        FormFields FormFields { get; }
    }

    public interface FormFields : IEnumerable
    {
        int Count { get; }
        FormField this[object Index] { get; }
    }

    public interface FormField
    {
        string Name { get; set; }
    }
    // The selection's fields, story, paragraph typing, deletion and moves, which 037's link paste and replace, name
    // and date link insert and publish action call. They take their arguments by reference as Word's do; Selection
    // and Fields are COM interfaces (Word's GUIDs) so that, as with Word's, callers may pass them without ref.
    [ComImport, Guid("00020975-0000-0000-C000-000000000046")]
    public partial interface Selection
    {
        Fields Fields { get; }
        WdStoryType StoryType { get; }
        ShapeRange ShapeRange { get; }
        void TypeParagraph();
        void WholeStory();
        int Delete([Optional] ref object Unit, [Optional] ref object Count);
        int Move([Optional] ref object Unit, [Optional] ref object Count);
        int MoveUp([Optional] ref object Unit, [Optional] ref object Count, [Optional] ref object Extend);
        int MoveDown([Optional] ref object Unit, [Optional] ref object Count, [Optional] ref object Extend);
        int StartOf([Optional] ref object Unit, [Optional] ref object Extend);
    }

    [ComImport, Guid("00020930-0000-0000-C000-000000000046")]
    public partial interface Fields
    {
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3,
        wdCommentsStory = 4,
        wdTextFrameStory = 5,
        wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8,
        wdPrimaryFooterStory = 9,
        wdFirstPageHeaderStory = 10,
        wdFirstPageFooterStory = 11
    }

    public enum WdMovementType
    {
        wdMove = 0,
        wdExtend = 1
    }

    public interface ShapeRange
    {
        TextFrame TextFrame { get; }
    }

    // The bold of a range, a field's code display, and the pane's view with the header or footer it shows.
    public partial interface Range
    {
        int Bold { get; set; }
    }

    public partial interface Field
    {
        bool ShowCodes { get; set; }
    }

    public partial interface Pane
    {
        View View { get; }
    }

    public partial interface View
    {
        WdSeekView SeekView { get; set; }
    }

    public enum WdSeekView
    {
        wdSeekMainDocument = 0,
        wdSeekPrimaryHeader = 1,
        wdSeekFirstPageHeader = 2,
        wdSeekEvenPagesHeader = 3,
        wdSeekPrimaryFooter = 4,
        wdSeekFirstPageFooter = 5,
        wdSeekEvenPagesFooter = 6,
        wdSeekFootnotes = 7,
        wdSeekEndnotes = 8,
        wdSeekCurrentPageHeader = 9,
        wdSeekCurrentPageFooter = 10
    }

    public partial interface Shape
    {
        LinkFormat LinkFormat { get; }
    }

    public partial interface LinkFormat
    {
        void Update();
        void BreakLink();
    }

    public partial interface HeaderFooter
    {
        bool Exists { get; set; }
    }
    // The document's variables (Word declares them on _Document, which Document extends), the shapes of a header or
    // footer with their position and text box, and unlinking fields, which 037's Word refresh and publish call.
    public partial interface _Document
    {
        Variables Variables { get; }
    }

    public partial interface HeaderFooter
    {
        Shapes Shapes { get; }
    }

    public partial interface Shape
    {
        float Left { get; set; }
        float Top { get; set; }
        TextFrame TextFrame { get; }
    }

    public interface TextFrame
    {
        Range TextRange { get; }
    }

    public partial interface Fields
    {
        void Unlink();
    }
    // Running a macro of the document's template with its optional arguments, which 037's macro runner calls on
    // _Application (Word takes them by reference, here by value).
    public partial interface _Application
    {
        object Run(string MacroName, [Optional] object varg1, [Optional] object varg2, [Optional] object varg3,
            [Optional] object varg4, [Optional] object varg5, [Optional] object varg6, [Optional] object varg7,
            [Optional] object varg8, [Optional] object varg9, [Optional] object varg10, [Optional] object varg11,
            [Optional] object varg12, [Optional] object varg13, [Optional] object varg14, [Optional] object varg15,
            [Optional] object varg16, [Optional] object varg17, [Optional] object varg18, [Optional] object varg19,
            [Optional] object varg20, [Optional] object varg21, [Optional] object varg22, [Optional] object varg23,
            [Optional] object varg24, [Optional] object varg25, [Optional] object varg26, [Optional] object varg27,
            [Optional] object varg28, [Optional] object varg29, [Optional] object varg30);
    }

    // Adding a picture at the selection with its optional arguments by value, which 037's tickmark insert calls (Word
    // takes them by reference).
    public partial interface InlineShapes
    {
        InlineShape AddPicture(string FileName, [Optional] object LinkToFile, [Optional] object SaveWithDocument,
            [Optional] object Range);
    }
}
