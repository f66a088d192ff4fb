// Stands in for the members of Excel's PageSetup, Shapes and Shape that 140's UserCustomizationCopier copies from a
// user's customised report sheet onto the rebuilt one (page setup, pictures and their placement), and the page-setup
// enums they carry. Excel implements the interfaces; the enum values are Excel's.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperLetter = 1, xlPaperLegal = 5, xlPaperA4 = 9 }
    public enum XlOrder { xlDownThenOver = 1, xlOverThenDown = 2 }
    public enum XlPrintErrors { xlPrintErrorsDisplayed = 0, xlPrintErrorsBlank = 1, xlPrintErrorsDash = 2, xlPrintErrorsNA = 3 }

    public partial interface PageSetup
    {
        XlPageOrientation Orientation { get; set; }
        object FitToPagesTall { get; set; }
        object FitToPagesWide { get; set; }
        XlPaperSize PaperSize { get; set; }
        object PrintQuality { get; set; }
        int FirstPageNumber { get; set; }
        double TopMargin { get; set; }
        double LeftMargin { get; set; }
        double BottomMargin { get; set; }
        double RightMargin { get; set; }
        double HeaderMargin { get; set; }
        double FooterMargin { get; set; }
        bool CenterHorizontally { get; set; }
        bool CenterVertically { get; set; }
        string LeftHeader { get; set; }
        string CenterHeader { get; set; }
        bool OddAndEvenPagesHeaderFooter { get; set; }
        bool DifferentFirstPageHeaderFooter { get; set; }
        string LeftFooter { get; set; }
        bool ScaleWithDocHeaderFooter { get; set; }
        bool AlignMarginsHeaderFooter { get; set; }
        bool PrintGridlines { get; set; }
        bool Draft { get; set; }
        XlPrintLocation PrintComments { get; set; }
        XlPrintErrors PrintErrors { get; set; }
        bool PrintHeadings { get; set; }
        XlOrder Order { get; set; }
    }

    public enum XlPrintLocation { xlPrintNoComments = -4142, xlPrintInPlace = 16, xlPrintSheetEnd = 1 }

    public partial interface Shapes
    {
        Shape Item(object Index);
    }

    public partial interface Shape
    {
        Range BottomRightCell { get; }
        float Top { get; set; }
        float Left { get; set; }
        float Height { get; set; }
        float Width { get; set; }
        bool Locked { get; set; }
        MsoTriState LockAspectRatio { get; set; }
        void Copy();
    }
}
