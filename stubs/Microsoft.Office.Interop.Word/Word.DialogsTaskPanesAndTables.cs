// Stands in for Microsoft.Office.Interop.Word.dll (Word's primary interop assembly): the members that 118
// (Galdalin.TorreZa.Word, the TorreZa Word document) calls. Enum values are Word's. Word does not run here, so
// nothing implements the interfaces.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
        Dialogs Dialogs { get; }
        TaskPanes TaskPanes { get; }
        string UserAddress { get; set; }
        string UserInitials { get; set; }
        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From,
            ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile,
            ref object Collate, ref object FileName, ref object ActivePrinterMacGX, ref object ManualDuplexPrint,
            ref object PrintZoomColumn, ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
    }

    public partial interface _Document
    {
        void DeleteAllComments();
        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From,
            ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile,
            ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn,
            ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
    }

    public partial interface Dialogs : IEnumerable
    {
        Dialog this[WdWordDialog Index] { get; }
    }

    public partial interface Dialog
    {
        int Show(ref object TimeOut);
    }

    public partial interface TaskPanes : IEnumerable
    {
        TaskPane this[WdTaskPanes Index] { get; }
    }

    public partial interface TaskPane
    {
        bool Visible { get; set; }
    }

    public partial interface Options
    {
        bool AllowDragAndDrop { get; set; }
        bool PrintBackground { get; set; }
    }

    public partial interface Bookmarks
    {
        Bookmark Item(ref object Index);
    }

    public partial interface Cell
    {
        int NestingLevel { get; }
        Cell Next { get; }
        Row Row { get; }
    }

    public partial interface Row
    {
        float Height { get; set; }
        object Parent { get; }
        Shading Shading { get; }
        void Select();
    }

    public partial interface Rows
    {
        Row Add(ref object BeforeRow);
    }

    public partial interface Table
    {
        bool Uniform { get; }
        Cell Cell(int Row, int Column);
        void Select();
    }

    public partial interface Columns
    {
        Column this[int Index] { get; }
        Column First { get; }
        Column Last { get; }
    }

    public partial interface Column
    {
        Cells Cells { get; }
        int Index { get; }
        void Select();
    }

    public partial interface Comment
    {
        string Author { get; set; }
        void Delete();
    }

    public partial interface Field
    {
        WdFieldKind Kind { get; }
        Range Result { get; set; }
        bool Locked { get; set; }
        bool Update();
    }

    public partial interface Fields
    {
        Field Add(Range Range, [Optional] ref object Type, [Optional] ref object Text, [Optional] ref object PreserveFormatting);
        int Update();
    }

    public partial interface Font
    {
        int StrikeThrough { get; set; }
        WdUnderline Underline { get; set; }
    }

    public partial interface ListFormat
    {
        WdListType ListType { get; }
    }

    public partial interface OLEFormat
    {
        string ProgID { get; }
    }

    public partial interface Shape
    {
        float Width { get; set; }
    }

    public partial interface Style
    {
        string NameLocal { get; set; }
        Shading Shading { get; }
    }

    public partial interface Styles : IEnumerable
    {
        int Count { get; }
    }

    public partial interface Range
    {
        Document Document { get; }
        Editors Editors { get; }
        Find Find { get; }
        InlineShapes InlineShapes { get; }
        Revisions Revisions { get; }
        Shading Shading { get; }
        object Style { get; set; }
        void Collapse(ref object Direction);
        int Expand(ref object Unit);
        int MoveStart(ref object Unit, ref object Count);
        int MoveEnd(ref object Unit, ref object Count);
        void InsertParagraphBefore();
        void Paste();
    }

    public partial interface Selection
    {
        Characters Characters { get; }
        Columns Columns { get; }
        InlineShapes InlineShapes { get; }
        string Text { get; set; }
        void InsertColumns();
        void InsertColumnsRight();
        int MoveLeft([Optional] ref object Unit, [Optional] ref object Count, [Optional] ref object Extend);
        int MoveRight([Optional] ref object Unit, [Optional] ref object Count, [Optional] ref object Extend);
        void Select();
        void SelectColumn();
        void SetRange(int Start, int End);
        void TypeBackspace();
    }

    public partial interface Find
    {
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl);
    }

    public partial interface InlineShapes : IEnumerable
    {
        int Count { get; }
        InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range);
    }

    public partial interface InlineShape
    {
        Range Range { get; }
        void Delete();
    }

    public partial interface Revisions : IEnumerable
    {
        int Count { get; }
        Revision this[int Index] { get; }
        void AcceptAll();
    }

    public partial interface Revision
    {
        WdRevisionType Type { get; }
    }

    /// <summary>
    /// Only two of Word's underline values are declared here; any other value Word returns still
    /// casts to this enum but matches no named member.
    /// </summary>
    public enum WdUnderline
    {
        wdUnderlineNone = 0,
        wdUnderlineSingle = 1,
    }

    public enum WdListType
    {
        wdListNoNumbering = 0,
        wdListListNumOnly = 1,
        wdListBullet = 2,
        wdListSimpleNumbering = 3,
        wdListOutlineNumbering = 4,
        wdListMixedNumbering = 5,
        wdListPictureBullet = 6
    }

    public enum WdHeaderFooterIndex
    {
        wdHeaderFooterPrimary = 1,
        wdHeaderFooterFirstPage = 2,
        wdHeaderFooterEvenPages = 3
    }

    public enum WdTaskPanes
    {
        wdTaskPaneDocumentActions = 7
    }

    public enum WdFieldKind
    {
        wdFieldKindNone = 0,
        wdFieldKindHot = 1,
        wdFieldKindWarm = 2,
        wdFieldKindCold = 3
    }

    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1
    }

    public enum WdWordDialog
    {
        wdDialogFilePrint = 88,
        wdDialogToolsOptions = 974
    }

    public enum WdRevisionType
    {
        wdNoRevision = 0,
        wdRevisionInsert = 1,
        wdRevisionDelete = 2
    }

    public enum WdDefaultListBehavior
    {
        wdWord8ListBehavior = 0,
        wdWord9ListBehavior = 1,
        wdWord10ListBehavior = 2
    }
}

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Document
    {
        Range Content { get; }
        Sections Sections { get; }
        Styles Styles { get; }
        bool ShowRevisions { get; set; }
        bool TrackRevisions { get; set; }
        int SaveFormat { get; }
        void AcceptAllRevisions();
        void Repaginate();
        void UpdateStyles();
        void Unprotect(ref object Password);
    }
}

namespace Microsoft.Office.Interop.Word
{
    public delegate void DocumentEvents2_NewEventHandler();
    public delegate void DocumentEvents2_OpenEventHandler();
}

namespace Microsoft.Office.Interop.Word
{
    public partial interface View
    {
        int ShadeEditableRanges { get; set; }
        bool ShowComments { get; set; }
        bool ShowFormatChanges { get; set; }
        bool ShowInkAnnotations { get; set; }
        bool ShowInsertionsAndDeletions { get; set; }
        bool ShowRevisionsAndComments { get; set; }
    }

    public partial interface Window
    {
        bool DocumentMap { get; set; }
        bool Thumbnails { get; set; }
        void ScrollIntoView(object obj, ref object Start);
    }

    public partial interface Column
    {
        float Width { get; set; }
        Column Previous { get; }
    }

    public partial interface InlineShapes
    {
        InlineShape this[int Index] { get; }
    }

    public partial interface InlineShape
    {
        PictureFormat PictureFormat { get; }
        FillFormat Fill { get; }
    }

    public partial interface PictureFormat
    {
        Microsoft.Office.Core.MsoTriState TransparentBackground { get; set; }
        int TransparencyColor { get; set; }
    }

    public partial interface FillFormat
    {
        Microsoft.Office.Core.MsoTriState Visible { get; set; }
    }

    public partial interface Editors
    {
        int Count { get; }
        Editor Item(ref object Index);
    }

    public partial interface Editor
    {
        void Delete();
    }

    public partial interface Comments
    {
        int Count { get; }
        Comment this[int Index] { get; }
    }

    public partial interface HeadersFooters
    {
        HeaderFooter this[WdHeaderFooterIndex Index] { get; }
    }

    public partial interface HeaderFooter
    {
        Range Range { get; }
    }
}
