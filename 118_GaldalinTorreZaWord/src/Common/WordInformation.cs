/*
 * Writes a diagnostic dump of Word's location and state information to the GaldalinTrace output,
 * for either a Selection or a Range, one "label: value" line per WdInformation key. Both methods
 * query the same keys in the same order, so a selection dump and a range dump can be compared line
 * by line. Nothing is cached or shared between calls, and each line is a fresh query to Word.
 * There is no error handling, so a failing query stops the dump after the lines already written.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and usable only within this
    /// assembly. It holds no state and only groups the two trace methods.
    /// </summary>
    static class WordInformation
    {
        /// <summary>
        /// Reads each value through get_Information, the accessor form of Word's parameterized
        /// Information property, and turns the returned object into text with ToString. A null
        /// selection throws on the first query, before anything is traced.
        /// </summary>
        public static void TraceSelectionInformation(Selection wdSelection)
        {

            // The adjusted page number follows the document's page numbering settings, while the
            // plain page number counts physical pages. With numbering set to start at 5, the first
            // page reports 5 here and 1 on the next line.
            GaldalinTrace.WriteLine("wdActiveEndAdjustedPageNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndAdjustedPageNumber).ToString());
            GaldalinTrace.WriteLine("wdActiveEndPageNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndPageNumber).ToString());
            GaldalinTrace.WriteLine("wdActiveEndSectionNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndSectionNumber).ToString());

            GaldalinTrace.WriteLine("wdAtEndOfRowMarker: " + wdSelection.get_Information(WdInformation.wdAtEndOfRowMarker).ToString());
            // Caps lock, and later num lock and overtype, describe keyboard or application state
            // rather than the selected text, so they do not vary with the selection passed in.
            GaldalinTrace.WriteLine("wdCapsLock: " + wdSelection.get_Information(WdInformation.wdCapsLock).ToString());
            // The label is a plain string separate from the key. This line prints
            // wdEndOfSelectionColumnNumber as its label but reads wdEndOfRangeColumnNumber, the
            // same key the range method reads, so search the trace output by the label shown here.
            GaldalinTrace.WriteLine("wdEndOfSelectionColumnNumber: " + wdSelection.get_Information(WdInformation.wdEndOfRangeColumnNumber).ToString());
            GaldalinTrace.WriteLine("wdEndOfRangeRowNumber: " + wdSelection.get_Information(WdInformation.wdEndOfRangeRowNumber).ToString());

            // The label is printed exactly as written, dFirstCharacterColumnNumber, while the key
            // queried is wdFirstCharacterColumnNumber. The range method uses the same label text.
            GaldalinTrace.WriteLine("dFirstCharacterColumnNumber: " + wdSelection.get_Information(WdInformation.wdFirstCharacterColumnNumber).ToString());
            GaldalinTrace.WriteLine("wdFirstCharacterLineNumber: " + wdSelection.get_Information(WdInformation.wdFirstCharacterLineNumber).ToString());
            GaldalinTrace.WriteLine("wdFrameIsSelected: " + wdSelection.get_Information(WdInformation.wdFrameIsSelected).ToString());
            GaldalinTrace.WriteLine("wdHeaderFooterType: " + wdSelection.get_Information(WdInformation.wdHeaderFooterType).ToString());
            // Position values are measured in points, 72 to the inch, so a value of 144 places the
            // selection two inches from the left edge of the page.
            GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToPage: " + wdSelection.get_Information(WdInformation.wdHorizontalPositionRelativeToPage).ToString());
            GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToTextBoundary: " + wdSelection.get_Information(WdInformation.wdHorizontalPositionRelativeToTextBoundary).ToString());

            GaldalinTrace.WriteLine("wdInClipboard: " + wdSelection.get_Information(WdInformation.wdInClipboard).ToString());
            GaldalinTrace.WriteLine("wdInCommentPane: " + wdSelection.get_Information(WdInformation.wdInCommentPane).ToString());
            GaldalinTrace.WriteLine("wdInEndnote: " + wdSelection.get_Information(WdInformation.wdInEndnote).ToString());
            GaldalinTrace.WriteLine("wdInFootnote: " + wdSelection.get_Information(WdInformation.wdInFootnote).ToString());
            GaldalinTrace.WriteLine("wdInFootnoteEndnotePane: " + wdSelection.get_Information(WdInformation.wdInFootnoteEndnotePane).ToString());
            GaldalinTrace.WriteLine("wdInHeaderFooter: " + wdSelection.get_Information(WdInformation.wdInHeaderFooter).ToString());
            GaldalinTrace.WriteLine("wdInMasterDocument: " + wdSelection.get_Information(WdInformation.wdInMasterDocument).ToString());
            GaldalinTrace.WriteLine("wdInWordMail: " + wdSelection.get_Information(WdInformation.wdInWordMail).ToString());

            // The row and column values are table measures and carry meaning only when the
            // selection lies in a table, which the wdWithInTable line further down reports.
            GaldalinTrace.WriteLine("wdMaximumNumberOfColumns: " + wdSelection.get_Information(WdInformation.wdMaximumNumberOfColumns).ToString());
            GaldalinTrace.WriteLine("wdMaximumNumberOfRows: " + wdSelection.get_Information(WdInformation.wdMaximumNumberOfRows).ToString());
            GaldalinTrace.WriteLine("wdNumberOfPagesInDocument: " + wdSelection.get_Information(WdInformation.wdNumberOfPagesInDocument).ToString());
            GaldalinTrace.WriteLine("wdNumLock: " + wdSelection.get_Information(WdInformation.wdNumLock).ToString());
            GaldalinTrace.WriteLine("wdOverType: " + wdSelection.get_Information(WdInformation.wdOverType).ToString());
            GaldalinTrace.WriteLine("wdReferenceOfType: " + wdSelection.get_Information(WdInformation.wdReferenceOfType).ToString());
            GaldalinTrace.WriteLine("wdRevisionMarking: " + wdSelection.get_Information(WdInformation.wdRevisionMarking).ToString());
            GaldalinTrace.WriteLine("wdSelectionMode: " + wdSelection.get_Information(WdInformation.wdSelectionMode).ToString());
            GaldalinTrace.WriteLine("wdStartOfRangeColumnNumber: " + wdSelection.get_Information(WdInformation.wdStartOfRangeColumnNumber).ToString());
            GaldalinTrace.WriteLine("wdStartOfRangeRowNumber: " + wdSelection.get_Information(WdInformation.wdStartOfRangeRowNumber).ToString());
            GaldalinTrace.WriteLine("wdVerticalPositionRelativeToPage: " + wdSelection.get_Information(WdInformation.wdVerticalPositionRelativeToPage).ToString());
            GaldalinTrace.WriteLine("wdVerticalPositionRelativeToTextBoundary: " + wdSelection.get_Information(WdInformation.wdVerticalPositionRelativeToTextBoundary).ToString());
            GaldalinTrace.WriteLine("wdWithInTable: " + wdSelection.get_Information(WdInformation.wdWithInTable).ToString());
            // Reports the active view's zoom as a whole percentage, for example 100 at normal
            // size.
            GaldalinTrace.WriteLine("wdZoomPercentage: " + wdSelection.get_Information(WdInformation.wdZoomPercentage).ToString());

        }

        /// <summary>
        /// Mirrors TraceSelectionInformation key for key but reads through the Range.Information
        /// indexed property, so both dumps list the same labels in the same order. Any key added to
        /// one method should be added to the other in the same position to keep that alignment.
        /// </summary>
        public static void TraceRangeInformation(Range wdRange)
        {

            GaldalinTrace.WriteLine("wdActiveEndAdjustedPageNumber: " + wdRange.Information[WdInformation.wdActiveEndAdjustedPageNumber].ToString());
            GaldalinTrace.WriteLine("wdActiveEndPageNumber: " + wdRange.Information[WdInformation.wdActiveEndPageNumber].ToString());
            GaldalinTrace.WriteLine("wdActiveEndSectionNumber: " + wdRange.Information[WdInformation.wdActiveEndSectionNumber].ToString());

            GaldalinTrace.WriteLine("wdAtEndOfRowMarker: " + wdRange.Information[WdInformation.wdAtEndOfRowMarker].ToString());
            GaldalinTrace.WriteLine("wdCapsLock: " + wdRange.Information[WdInformation.wdCapsLock].ToString());
            // Unlike the matching line in the selection method, this label names the same key it
            // reads.
            GaldalinTrace.WriteLine("wdEndOfRangeColumnNumber: " + wdRange.Information[WdInformation.wdEndOfRangeColumnNumber].ToString());
            GaldalinTrace.WriteLine("wdEndOfRangeRowNumber: " + wdRange.Information[WdInformation.wdEndOfRangeRowNumber].ToString());

            // Keeps the same label text as the selection method, so both dumps show identical
            // labels for this key.
            GaldalinTrace.WriteLine("dFirstCharacterColumnNumber: " + wdRange.Information[WdInformation.wdFirstCharacterColumnNumber].ToString());
            GaldalinTrace.WriteLine("wdFirstCharacterLineNumber: " + wdRange.Information[WdInformation.wdFirstCharacterLineNumber].ToString());
            GaldalinTrace.WriteLine("wdFrameIsSelected: " + wdRange.Information[WdInformation.wdFrameIsSelected].ToString());
            GaldalinTrace.WriteLine("wdHeaderFooterType: " + wdRange.Information[WdInformation.wdHeaderFooterType].ToString());
            GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToPage: " + wdRange.Information[WdInformation.wdHorizontalPositionRelativeToPage].ToString());
            GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToTextBoundary: " + wdRange.Information[WdInformation.wdHorizontalPositionRelativeToTextBoundary].ToString());

            GaldalinTrace.WriteLine("wdInClipboard: " + wdRange.Information[WdInformation.wdInClipboard].ToString());
            GaldalinTrace.WriteLine("wdInCommentPane: " + wdRange.Information[WdInformation.wdInCommentPane].ToString());
            GaldalinTrace.WriteLine("wdInEndnote: " + wdRange.Information[WdInformation.wdInEndnote].ToString());
            GaldalinTrace.WriteLine("wdInFootnote: " + wdRange.Information[WdInformation.wdInFootnote].ToString());
            GaldalinTrace.WriteLine("wdInFootnoteEndnotePane: " + wdRange.Information[WdInformation.wdInFootnoteEndnotePane].ToString());
            GaldalinTrace.WriteLine("wdInHeaderFooter: " + wdRange.Information[WdInformation.wdInHeaderFooter].ToString());
            GaldalinTrace.WriteLine("wdInMasterDocument: " + wdRange.Information[WdInformation.wdInMasterDocument].ToString());
            GaldalinTrace.WriteLine("wdInWordMail: " + wdRange.Information[WdInformation.wdInWordMail].ToString());

            GaldalinTrace.WriteLine("wdMaximumNumberOfColumns: " + wdRange.Information[WdInformation.wdMaximumNumberOfColumns].ToString());
            GaldalinTrace.WriteLine("wdMaximumNumberOfRows: " + wdRange.Information[WdInformation.wdMaximumNumberOfRows].ToString());
            GaldalinTrace.WriteLine("wdNumberOfPagesInDocument: " + wdRange.Information[WdInformation.wdNumberOfPagesInDocument].ToString());
            GaldalinTrace.WriteLine("wdNumLock: " + wdRange.Information[WdInformation.wdNumLock].ToString());
            GaldalinTrace.WriteLine("wdOverType: " + wdRange.Information[WdInformation.wdOverType].ToString());
            GaldalinTrace.WriteLine("wdReferenceOfType: " + wdRange.Information[WdInformation.wdReferenceOfType].ToString());
            GaldalinTrace.WriteLine("wdRevisionMarking: " + wdRange.Information[WdInformation.wdRevisionMarking].ToString());
            GaldalinTrace.WriteLine("wdSelectionMode: " + wdRange.Information[WdInformation.wdSelectionMode].ToString());
            GaldalinTrace.WriteLine("wdStartOfRangeColumnNumber: " + wdRange.Information[WdInformation.wdStartOfRangeColumnNumber].ToString());
            GaldalinTrace.WriteLine("wdStartOfRangeRowNumber: " + wdRange.Information[WdInformation.wdStartOfRangeRowNumber].ToString());
            GaldalinTrace.WriteLine("wdVerticalPositionRelativeToPage: " + wdRange.Information[WdInformation.wdVerticalPositionRelativeToPage].ToString());
            GaldalinTrace.WriteLine("wdVerticalPositionRelativeToTextBoundary: " + wdRange.Information[WdInformation.wdVerticalPositionRelativeToTextBoundary].ToString());
            GaldalinTrace.WriteLine("wdWithInTable: " + wdRange.Information[WdInformation.wdWithInTable].ToString());
            // Last query in the dump. The method returns nothing, so callers see the results only
            // in the trace output, and an exception from any earlier query skips this line and
            // every line after the one that failed.
            GaldalinTrace.WriteLine("wdZoomPercentage: " + wdRange.Information[WdInformation.wdZoomPercentage].ToString());
        }


    }
}
