// Stands in for more of Word's interop (Microsoft.Office.Interop.Word): the font, header/footer and section types the
// trial balance Office layer (037) reads and writes, and the selection, variable, window and protection members its
// global functions call. Unprotect takes its password by value here (Word's is by reference).
using System.Collections;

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
    }

    public partial interface _Document
    {
        void Unprotect([System.Runtime.InteropServices.Optional] object Password);
    }
}
