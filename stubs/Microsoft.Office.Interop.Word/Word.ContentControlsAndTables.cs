// Stands in for Microsoft.Office.Interop.Word.dll (Word's primary interop assembly): the content controls, tables,
// rows, cells, paragraphs, lists, comments, editors, panes and options that the knowledge-coach back end (012) and the
// workpaper document (013) work with. Enum values are Word's. Word does not run here, so nothing implements them.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
        string StatusBar { get; set; }
        Templates Templates { get; }
        string UserName { get; set; }
        Microsoft.Office.Core.COMAddIns COMAddIns { get; }
        string Version { get; }
        WdAlertLevel DisplayAlerts { get; set; }
    }

    public partial interface _Document
    {
        bool Saved { get; set; }
        string Path { get; }
        bool ReadOnly { get; }
        string WordOpenXML { get; }
        Tables Tables { get; }
        Paragraphs Paragraphs { get; }
        ContentControls ContentControls { get; }
        Comments Comments { get; }
        Shapes Shapes { get; }
        WdProtectionType ProtectionType { get; }
        /// <summary>
        /// These interfaces carry no ComImport, so C# does not let ref arguments be left out as it
        /// does for Word's interop types. Every ref parameter in this file must be passed as a ref
        /// variable, though Word marks most of them optional.
        /// </summary>
        void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock);
        void DeleteAllEditableRanges(ref object EditorID);
        void UndoClear();
    }

    public partial interface Options
    {
        WdPasteOptions PasteFormatWithinDocument { get; set; }
        WdPasteOptions PasteFormatBetweenDocuments { get; set; }
        WdPasteOptions PasteFormatFromExternalSource { get; set; }
        int SaveInterval { get; set; }
    }

    public partial interface Template
    {
        string FullName { get; }
        bool Saved { get; set; }
    }

    public partial interface Templates : IEnumerable
    {
    }

    public partial interface Window
    {
        Selection Selection { get; }
        Pane ActivePane { get; }
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        void GetPoint(out int ScreenPixelsLeft, out int ScreenPixelsTop, out int ScreenPixelsWidth, out int ScreenPixelsHeight, object obj);
    }

    public partial interface Pane
    {
        int HorizontalPercentScrolled { get; set; }
        int VerticalPercentScrolled { get; set; }
        Zoom Zoom { get; }
    }

    public partial interface Bookmark
    {
        Range Range { get; }
        int Start { get; set; }
        int End { get; set; }
        bool Empty { get; }
        Font Font { get; set; }
        Paragraphs Paragraphs { get; }
        Shading Shading { get; }
    }

    public partial interface Bookmarks
    {
        int Count { get; }
        Bookmark Add(string Name, ref object Range);
        bool Exists(string Name);
    }

    public partial interface Field
    {
        void Delete();
    }

    public partial interface Selection
    {
        Document Document { get; }
        Bookmarks Bookmarks { get; }
        Tables Tables { get; }
        Rows Rows { get; }
        Editors Editors { get; }
        int Start { get; set; }
        int End { get; set; }
    }

    public partial interface Range
    {
        int Start { get; set; }
        Bookmarks Bookmarks { get; }
        Cells Cells { get; }
        Rows Rows { get; }
        Tables Tables { get; }
        Paragraphs Paragraphs { get; }
        ContentControls ContentControls { get; }
        ListFormat ListFormat { get; }
        string WordOpenXML { get; }
        /// <summary>
        /// Word marks Unit and Count optional. Here both must be passed by ref.
        /// </summary>
        int Delete(ref object Unit, ref object Count);
        ListParagraphs ListParagraphs { get; }
        ContentControl ParentContentControl { get; }
        Fields Fields { get; }
        Font Font { get; set; }
        bool InRange(Range Range);
        void InsertAfter(string Text);
        void InsertParagraph();
        void InsertXML(string XML, ref object Transform);
        void PasteAndFormat(WdRecoveryType Type);
        void Select();
    }

    public partial interface ContentControl
    {
        string ID { get; }
        string Tag { get; set; }
        WdContentControlType Type { get; set; }
        Range Range { get; }
        bool LockContents { get; set; }
        bool LockContentControl { get; set; }
        ContentControlListEntries DropdownListEntries { get; }
        void Delete(bool DeleteContents = false);
    }

    public partial interface ContentControls : IEnumerable
    {
        int Count { get; }
    }

    public partial interface ContentControlListEntries : IEnumerable
    {
    }

    public partial interface ContentControlListEntry
    {
        string Text { get; set; }
        string Value { get; set; }
        void Select();
    }

    public partial interface Tables : IEnumerable
    {
        int Count { get; }
        Table this[int Index] { get; }
    }

    public partial interface Table
    {
        Range Range { get; }
        void Delete();
        Rows Rows { get; }
        Columns Columns { get; }
        Table Split(ref object BeforeRow);
    }

    public partial interface Rows : IEnumerable
    {
        int Count { get; }
        Row this[int Index] { get; }
        Row First { get; }
        Row Last { get; }
        void Delete();
    }

    public partial interface Row
    {
        Cells Cells { get; }
        Range Range { get; }
        int Index { get; }
        Row Next { get; }
        Row Previous { get; }
        void Delete();
    }

    public partial interface Columns : IEnumerable
    {
        int Count { get; }
    }

    public partial interface Column
    {
        void Delete();
    }

    public partial interface Cells : IEnumerable
    {
        int Count { get; }
        Cell this[int Index] { get; }
    }

    public partial interface Cell
    {
        Range Range { get; }
        int ColumnIndex { get; }
        int RowIndex { get; }
        void Select();
        Shading Shading { get; }
    }

    public partial interface Paragraphs : IEnumerable
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
    }

    public partial interface Paragraph
    {
        Range Range { get; }
        Paragraph Previous(ref object Count);
        void set_Style(ref object Style);
        Paragraph Next(ref object Count);
        void SeparateList();
    }

    public partial interface ListFormat
    {
        ListTemplate ListTemplate { get; }
        int ListValue { get; }
        /// <summary>
        /// Word marks all three ref arguments optional. Here each must be passed by ref, even when
        /// its value is only Type.Missing.
        /// </summary>
        void ApplyListTemplate(ListTemplate ListTemplate, ref object ContinuePreviousList, ref object ApplyTo, ref object DefaultListBehavior);
    }

    public partial interface ListTemplate
    {
    }

    public partial interface ListParagraphs : IEnumerable
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
    }

    public partial interface OLEFormat
    {
        string ClassType { get; set; }
    }

    public partial interface Fields
    {
        Field this[int Index] { get; }
    }

    public partial interface Font
    {
        int Italic { get; set; }
        WdColor Color { get; set; }
    }

    public partial interface Shading
    {
        WdTextureIndex Texture { get; set; }
        WdColor ForegroundPatternColor { get; set; }
        WdColor BackgroundPatternColor { get; set; }
    }

    public partial interface Comments : IEnumerable
    {
        Comment Add(Range Range, ref object Text);
    }

    public partial interface Comment
    {
    }

    public partial interface Shapes : IEnumerable
    {
    }

    public partial interface Shape
    {
        Microsoft.Office.Core.MsoShapeType Type { get; }
        OLEFormat OLEFormat { get; }
        void Delete();
    }

    public partial interface Editors : IEnumerable
    {
        Editor Add(ref object EditorID);
    }

    public partial interface Editor
    {
    }

    public enum WdAlertLevel
    {
        wdAlertsNone = 0,
        wdAlertsMessageBox = -2,
        wdAlertsAll = -1
    }

    public enum WdPasteOptions
    {
        wdKeepSourceFormatting = 0,
        wdMatchDestinationFormatting = 1,
        wdKeepTextOnly = 2,
        wdUseDestinationStyles = 3
    }

    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3
    }

    public enum WdContentControlType
    {
        wdContentControlRichText = 0,
        wdContentControlText = 1,
        wdContentControlPicture = 2,
        wdContentControlComboBox = 3,
        wdContentControlDropdownList = 4,
        wdContentControlBuildingBlockGallery = 5,
        wdContentControlDate = 6,
        wdContentControlGroup = 7,
        wdContentControlCheckBox = 8
    }

    public enum WdEditorType
    {
        wdEditorCurrent = -6,
        wdEditorEditors = -5,
        wdEditorOwners = -4,
        wdEditorEveryone = -1
    }

    public enum WdRecoveryType
    {
        wdPasteDefault = 0,
        wdFormatOriginalFormatting = 16,
        wdFormatPlainText = 22
    }

    public enum WdUnits
    {
        wdCharacter = 1,
        wdWord = 2,
        wdSentence = 3,
        wdParagraph = 4,
        wdLine = 5,
        wdStory = 6,
        wdCell = 12
    }

    public enum WdListApplyTo
    {
        wdListApplyToWholeList = 0,
        wdListApplyToThisPointForward = 2,
        wdListApplyToSelection = 4
    }

    public enum WdColor
    {
        wdColorAutomatic = -16777216,
        wdColorBlack = 0,
        wdColorGray25 = 12632256,
        wdColorLightBlue = 16737843,
        // Named by 118 (TorreZa Word).
        wdColorGreen = 32768,
        wdColorLightTurquoise = 16777164,
        wdColorPaleBlue = 16764057,
        wdColorRed = 255,
        wdColorRose = 13408767,
        wdColorWhite = 16777215
    }

    public enum WdTextureIndex
    {
        wdTextureNone = 0,
        wdTextureDiagonalDown = -9,
        wdTextureDiagonalUp = -10
    }
}

namespace Microsoft.Office.Interop.Word
{
    // Word's document and application events that the knowledge-coach back end (012) handles.
    public delegate void DocumentEvents2_ContentControlOnEnterEventHandler(ContentControl ContentControl);
    public delegate void DocumentEvents2_ContentControlOnExitEventHandler(ContentControl ContentControl, ref bool Cancel);
    public delegate void DocumentEvents2_CloseEventHandler();
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    public partial interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
    }

    public partial interface Application : ApplicationEvents4_Event
    {
    }
}
