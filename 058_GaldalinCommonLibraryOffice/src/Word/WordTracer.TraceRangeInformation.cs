/*
 * Writes a diagnostic snapshot of a Word range to the library's trace output. For each of a fixed
 * list of WdInformation keys, it queries the range's Information property and writes one "label:
 * value" line. The lines come out in the order of the statements, so the output is one label per
 * line in that order. Every query is a separate call into Word through COM interop, so the method
 * needs a live range whose document is still open.
 */
using Microsoft.Office.Interop.Word;

namespace Galdalin.CommonLibrary.Office.Word
{
    public static partial class WordTracer
    {
        /// <summary>
        /// A null wdRange makes the first statement throw before anything is written. If any single
        /// Information query throws, the lines already written stay in the trace and the remaining
        /// keys are skipped, so the output shows how far the method got.
        /// </summary>
        public static void TraceRangeInformation(Microsoft.Office.Interop.Word.Range wdRange)
        {
            // Information returns an object whose type depends on the key. Calling ToString on it
            // lets numbers and booleans share one "label: value" format, for example
            // "wdActiveEndPageNumber: 3". The adjusted page number follows any starting page
            // number set in the document's page numbering, while the next line gives the raw
            // physical page count from the start.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdActiveEndAdjustedPageNumber: " + wdRange.Information[WdInformation.wdActiveEndAdjustedPageNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdActiveEndPageNumber: " + wdRange.Information[WdInformation.wdActiveEndPageNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdActiveEndSectionNumber: " + wdRange.Information[WdInformation.wdActiveEndSectionNumber].ToString());
            // Boolean keys like this one print as True or False through ToString, which makes
            // flags easy to scan in the trace.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdAtEndOfRowMarker: " + wdRange.Information[WdInformation.wdAtEndOfRowMarker].ToString());
            // Caps Lock, Num Lock, overtype, zoom and selection mode describe the state of the
            // application or its window, not the range. They are logged alongside the range data
            // to record the context in which it was captured.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdCapsLock: " + wdRange.Information[WdInformation.wdCapsLock].ToString());
            // Row and column keys only carry meaning when the range sits in a table, so read them
            // together with the wdWithInTable line near the end of the output.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdEndOfRangeColumnNumber: " + wdRange.Information[WdInformation.wdEndOfRangeColumnNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdEndOfRangeRowNumber: " + wdRange.Information[WdInformation.wdEndOfRangeRowNumber].ToString());
            // The label text here is written exactly as it appears in the string literal, so
            // searches of trace output must use that spelling.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("dFirstCharacterColumnNumber: " + wdRange.Information[WdInformation.wdFirstCharacterColumnNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdFirstCharacterLineNumber: " + wdRange.Information[WdInformation.wdFirstCharacterLineNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdFrameIsSelected: " + wdRange.Information[WdInformation.wdFrameIsSelected].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdHeaderFooterType: " + wdRange.Information[WdInformation.wdHeaderFooterType].ToString());
            // Word reports these horizontal and vertical positions as numbers in points, measured
            // from the page edge or from the text boundary as each key names.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToPage: " + wdRange.Information[WdInformation.wdHorizontalPositionRelativeToPage].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdHorizontalPositionRelativeToTextBoundary: " + wdRange.Information[WdInformation.wdHorizontalPositionRelativeToTextBoundary].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInClipboard: " + wdRange.Information[WdInformation.wdInClipboard].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInCommentPane: " + wdRange.Information[WdInformation.wdInCommentPane].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInEndnote: " + wdRange.Information[WdInformation.wdInEndnote].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInFootnote: " + wdRange.Information[WdInformation.wdInFootnote].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInFootnoteEndnotePane: " + wdRange.Information[WdInformation.wdInFootnoteEndnotePane].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInHeaderFooter: " + wdRange.Information[WdInformation.wdInHeaderFooter].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInMasterDocument: " + wdRange.Information[WdInformation.wdInMasterDocument].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdInWordMail: " + wdRange.Information[WdInformation.wdInWordMail].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdMaximumNumberOfColumns: " + wdRange.Information[WdInformation.wdMaximumNumberOfColumns].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdMaximumNumberOfRows: " + wdRange.Information[WdInformation.wdMaximumNumberOfRows].ToString());
            // This key describes the whole document rather than the range, so it is the same for
            // every range of the same document.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdNumberOfPagesInDocument: " + wdRange.Information[WdInformation.wdNumberOfPagesInDocument].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdNumLock: " + wdRange.Information[WdInformation.wdNumLock].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdOverType: " + wdRange.Information[WdInformation.wdOverType].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdReferenceOfType: " + wdRange.Information[WdInformation.wdReferenceOfType].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdRevisionMarking: " + wdRange.Information[WdInformation.wdRevisionMarking].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdSelectionMode: " + wdRange.Information[WdInformation.wdSelectionMode].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdStartOfRangeColumnNumber: " + wdRange.Information[WdInformation.wdStartOfRangeColumnNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdStartOfRangeRowNumber: " + wdRange.Information[WdInformation.wdStartOfRangeRowNumber].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdVerticalPositionRelativeToPage: " + wdRange.Information[WdInformation.wdVerticalPositionRelativeToPage].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdVerticalPositionRelativeToTextBoundary: " + wdRange.Information[WdInformation.wdVerticalPositionRelativeToTextBoundary].ToString());
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdWithInTable: " + wdRange.Information[WdInformation.wdWithInTable].ToString());
            // This is the last key, so a trace ending at this line means every query completed
            // without an exception.
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("wdZoomPercentage: " + wdRange.Information[WdInformation.wdZoomPercentage].ToString());
        }
    }
}
