// Stands in for Microsoft.Office.Interop.Word.dll (Word's primary interop assembly): the document, bookmark, field,
// range and selection members that 058 (Galdalin.CommonLibrary.Office) calls to read document properties, relink
// LINK fields, keep the caret on a bookmark and trace range information. _Document is also part 013's own embedded
// copy (same GUID, so they unify). Word does not run here, so nothing implements them.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _Document
    {
        string FullName { get; }
        dynamic CustomDocumentProperties { get; }
        Bookmarks Bookmarks { get; }
        Fields Fields { get; }
    }

    public partial interface Document : _Document
    {
    }

    public partial interface Bookmarks : IEnumerable
    {
        WdBookmarkSortBy DefaultSorting { get; set; }
        bool ShowHidden { get; set; }
        Bookmark Add(string Name, [Optional] object Range);
    }

    public partial interface Bookmark
    {
        string Name { get; }
        void Delete();
    }

    public partial interface Fields : IEnumerable
    {
        int Count { get; }
    }

    public partial interface Field
    {
        WdFieldType Type { get; }
        Range Code { get; set; }
        LinkFormat LinkFormat { get; }
        void Unlink();
    }

    public partial interface LinkFormat
    {
        string SourceFullName { get; set; }
    }

    public partial interface Range
    {
        string Text { get; set; }
        // Word declares Information as a property indexed by WdInformation, which C# cannot declare: here it is a
        // property whose indexer takes the WdInformation.
        RangeInformation Information { get; }
    }

    public partial interface RangeInformation
    {
        object this[WdInformation Type] { get; }
    }

    public partial interface Selection
    {
        Range Range { get; }
        object get_Information(WdInformation Type);
        Range GoTo([Optional] object What, [Optional] object Which, [Optional] object Count, [Optional] object Name);
    }

    public enum WdFieldType
    {
        wdFieldLink = 56,
        // Named by 118 (TorreZa Word).
        wdFieldSaveDate = 22,
        wdFieldPrintDate = 23,
        wdFieldNumPages = 26,
        wdFieldDate = 31,
        wdFieldDocVariable = 64,
        // Named by 037 (Word refresh).
        wdFieldDocProperty = 85,
        wdFieldEmpty = -1
    }

    public enum WdBookmarkSortBy
    {
        wdSortByName = 0,
        wdSortByLocation = 1
    }

    public enum WdGoToItem
    {
        wdGoToBookmark = -1,
        wdGoToSection = 0,
        wdGoToPage = 1
    }

    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1,
        wdActiveEndSectionNumber = 2,
        wdActiveEndPageNumber = 3,
        wdNumberOfPagesInDocument = 4,
        wdHorizontalPositionRelativeToPage = 5,
        wdVerticalPositionRelativeToPage = 6,
        wdHorizontalPositionRelativeToTextBoundary = 7,
        wdVerticalPositionRelativeToTextBoundary = 8,
        wdFirstCharacterColumnNumber = 9,
        wdFirstCharacterLineNumber = 10,
        wdFrameIsSelected = 11,
        wdWithInTable = 12,
        wdStartOfRangeRowNumber = 13,
        wdEndOfRangeRowNumber = 14,
        wdMaximumNumberOfRows = 15,
        wdStartOfRangeColumnNumber = 16,
        wdEndOfRangeColumnNumber = 17,
        wdMaximumNumberOfColumns = 18,
        wdZoomPercentage = 19,
        wdSelectionMode = 20,
        wdCapsLock = 21,
        wdNumLock = 22,
        wdOverType = 23,
        wdRevisionMarking = 24,
        wdInFootnoteEndnotePane = 25,
        wdInCommentPane = 26,
        wdInHeaderFooter = 28,
        wdAtEndOfRowMarker = 31,
        wdReferenceOfType = 32,
        wdHeaderFooterType = 33,
        wdInMasterDocument = 34,
        wdInFootnote = 35,
        wdInEndnote = 36,
        wdInWordMail = 37,
        wdInClipboard = 38
    }
}
