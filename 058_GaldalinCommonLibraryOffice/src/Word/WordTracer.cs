/*
 * Writes a snapshot of a Word selection's state to the library's trace output, one labelled line
 * per query. The single method asks the Selection's Information property for a fixed series of
 * WdInformation values and writes each one as "label: value" through GaldalinTrace.WriteLine.
 * Nothing is stored or returned, so the trace log is the only result. The selection must belong to
 * a running Word instance when the method is called.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office.Word
{
    public static partial class WordTracer
    {
        /// <summary>
        /// Writes thirty-five lines, one per query, in the order of the statements below, so dumps
        /// taken at different moments can be compared line by line. Each get_Information call
        /// returns an object, and the text of its ToString is what appears after the label.
        /// </summary>
        public static void TraceSelectionInformation(Selection wdSelection)
        {
            // A null wdSelection throws here, before any line is written. If Word throws on a
            // later query, the dump stops partway and the lines already written stay in the trace.
            GaldalinTrace.WriteLine("wdActiveEndAdjustedPageNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndAdjustedPageNumber).ToString());
            GaldalinTrace.WriteLine("wdActiveEndPageNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndPageNumber).ToString());
            // Each label is a fixed literal that is separate from the enum argument beside it, so
            // log searches must match the literal text, and renaming one of the pair does not
            // change the other.
            GaldalinTrace.WriteLine("wdActiveEndSectionNumber: " + wdSelection.get_Information(WdInformation.wdActiveEndSectionNumber).ToString());
            GaldalinTrace.WriteLine("wdAtEndOfRowMarker: " + wdSelection.get_Information(WdInformation.wdAtEndOfRowMarker).ToString());
            GaldalinTrace.WriteLine("wdCapsLock: " + wdSelection.get_Information(WdInformation.wdCapsLock).ToString());
            GaldalinTrace.WriteLine("wdEndOfSelectionColumnNumber: " + wdSelection.get_Information(WdInformation.wdEndOfRangeColumnNumber).ToString());
            GaldalinTrace.WriteLine("wdEndOfRangeRowNumber: " + wdSelection.get_Information(WdInformation.wdEndOfRangeRowNumber).ToString());
            GaldalinTrace.WriteLine("dFirstCharacterColumnNumber: " + wdSelection.get_Information(WdInformation.wdFirstCharacterColumnNumber).ToString());
            GaldalinTrace.WriteLine("wdFirstCharacterLineNumber: " + wdSelection.get_Information(WdInformation.wdFirstCharacterLineNumber).ToString());
            GaldalinTrace.WriteLine("wdFrameIsSelected: " + wdSelection.get_Information(WdInformation.wdFrameIsSelected).ToString());
            GaldalinTrace.WriteLine("wdHeaderFooterType: " + wdSelection.get_Information(WdInformation.wdHeaderFooterType).ToString());
            // Word answers each query at the moment of its call, so if the document or view
            // changes while the method runs, the lines can describe different states.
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
            // The row and column queries above run whether or not the selection is in a table, so
            // read those numbers together with this line.
            GaldalinTrace.WriteLine("wdWithInTable: " + wdSelection.get_Information(WdInformation.wdWithInTable).ToString());
            // This is the last query. No separator line follows it, so two dumps written in a row
            // run straight into each other in the log.
            GaldalinTrace.WriteLine("wdZoomPercentage: " + wdSelection.get_Information(WdInformation.wdZoomPercentage).ToString());
        }

    }
}
