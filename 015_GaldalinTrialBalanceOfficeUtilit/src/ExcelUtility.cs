/*
 * Finds the open Excel workbook whose name matches a given file name and, for .xls files, compares
 * its style count with 2000 and 4000, asking the user through dialogs whether to return to the
 * document, save as is, or reduce styles. Of the public members, SetWPInfo stores the closing and
 * sign-off flags and CleanUpStyles does the work: it connects, classifies the file, runs the count
 * checks and dialogs, and releases the COM workbook at the end. Reduction runs in a fixed order.
 * GetCustomStylesUsed collects keys, RemoveUnusedStyles deletes custom styles whose keys are
 * absent, ProcessDuplicateStyles moves cells off styles whose 40-value attribute text matches an
 * earlier style, and DeleteDuplicateStyles deletes those styles. The four lists and the workbook
 * reference are instance state shared by these steps.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace Galdalin.TrialBalance.OfficeUtility
{
    /// <summary>
    /// Checks the cell style count of an open legacy .xls workbook before it is saved, warns the
    /// user when the count passes set limits, and on request deletes unused custom styles and
    /// merges custom styles whose attributes match. Each CleanUpStyles call clears the style
    /// lists before it starts, so no names or keys carry over from an earlier call.
    /// </summary>
    public class ExcelUtility
    {
       /// <summary>
       /// Names of custom styles already visited by ProcessDuplicateStyles. A name in this list is
       /// never examined again, so each custom style is handled once per CleanUpStyles call.
       /// </summary>
       protected List<string> m_ListCustomStyle;
       /// <summary>
       /// Names of custom styles that matched an earlier style's attributes; DeleteDuplicateStyles
       /// deletes each custom workbook style whose name is here. Each name enters at most once per
       /// call, because ProcessDuplicateStyles records a name as visited before judging it and
       /// never judges a visited name again.
       /// </summary>
       protected List<string> m_ListCustomStyleDelete;
       /// <summary>
       /// Holds the kept merge targets, each a clCellSTYLE pairing the Style object with its
       /// comma-joined attribute text. ProcessDuplicateStyles searches this list with Find, so the
       /// earliest entry with a given text is the one later duplicates are moved onto.
       /// </summary>
       protected List<clCellSTYLE> m_ListCustomStyleDuplicate;
       /// <summary>
       /// Keys of the form "NumberFormat | Value" for custom styles found on used-range cells.
       /// RemoveUnusedStyles keeps only the custom styles whose key appears here, and a key may
       /// appear many times.
       /// </summary>
       protected List<string> m_ListCustomStyleUsed;
       /// <summary>
       /// Style count at or above which an .xls workbook triggers the first warning dialog; also
       /// the lower bound of the range IsMaxStylesCountDefaultPlus reports after a reduction.
       /// </summary>
       private const int MaxStylesCountDefault = 2000;
       /// <summary>
       /// Style count at or above which a reduced workbook is handled by StylesCountWarningCritical
       /// instead of StylesCountWarningDefaultPlus.
       /// </summary>
       private const int MaxStylesCountCritical = 4000;
       /// <summary>
       /// Set by SetExcelInfo from the file extension; CleanUpStyles runs the count checks only
       /// when it is true, so every other format returns eSaveNoReduce without any dialog.
       /// </summary>
       private bool m_bExcelXLS;
       /// <summary>
       /// Set only through SetWPInfo and never reset by CleanUpStyles, so it holds for every later
       /// call on the same instance. When true, choosing to reduce styles first needs an OK in
       /// SignoffReviewerWarning.
       /// </summary>
       private bool m_bSignoffReviewer;
       /// <summary>
       /// Set only through SetWPInfo. It picks the wording of the sign-off message and is passed to
       /// each MsgBoxTMS; when true, the post-reduction checks show a plain OK message and report
       /// eSaveNoReduce instead of offering a choice.
       /// </summary>
       private bool m_bWPClosing;
       /// <summary>
       /// The open workbook found by ConnectOpenInstance. Most private methods throw if it is null,
       /// and CleanUpStyles releases the COM reference and sets this back to null at the end of a
       /// run that completes, so the next call connects again.
       /// </summary>
       private Workbook m_oWorkbook;
       /// <summary>
       /// Compared with Workbook.Name in ConnectOpenInstance; CleanUpStyles overwrites it at the
       /// start of every call.
       /// </summary>
       private string m_strFileName;
  
        /// <summary>
        /// Starts with no workbook, all flags false and four empty lists, so the first
        /// CleanUpStyles call must connect to a running Excel instance; the catch only rethrows the
        /// same exception.
        /// </summary>
        public ExcelUtility()
        {
            try
            {
                m_oWorkbook = null;
                m_strFileName = String.Empty;
                m_bExcelXLS = false;
                m_bWPClosing = false;
                m_bSignoffReviewer = false;
                m_ListCustomStyle = new List<string>();
                m_ListCustomStyleUsed = new List<string>();
                m_ListCustomStyleDuplicate = new List<clCellSTYLE>();
                m_ListCustomStyleDelete = new List<string>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets m_bExcelXLS from the extension of the workbook's full path after lowering its case,
        /// so Book.XLS counts as .xls while .xlsx and .xlsm do not. The Excel version text is
        /// converted to a decimal with the invariant culture first; if that conversion fails, the
        /// call throws a wrapped message before the extension is read.
        /// </summary>
        void SetExcelInfo()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR SetExcelInfo: Workbook instance does not exists.");

                try
                {
                    Decimal _ExcelVersion = Convert.ToDecimal(m_oWorkbook.Application.Version, System.Globalization.CultureInfo.InvariantCulture);
                    string sExt = Path.GetExtension(m_oWorkbook.FullName);
                    if (sExt != null && sExt.ToLower() == ".xls")
                        m_bExcelXLS = true;
                    else
                        m_bExcelXLS = false;
                }
                catch (Exception ex)
                {
                    // Only the message text of the failure is carried forward, prefixed with the
                    // method name; the outer catch then rethrows that new exception unchanged. The
                    // same pattern repeats in each method below.
                    throw new Exception("ERROR SetExcelInfo: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Attaches to the Excel instance registered as active and scans its open workbooks for one
        /// whose Name equals m_strFileName. Name holds only the file name without its folder, so
        /// the caller must pass exactly that. Returns true and stores the first match, returns
        /// false if none match, and any COM failure, such as no running Excel, is rethrown with the
        /// method name prefixed.
        /// </summary>
        bool ConnectOpenInstance()
        {
            try
            {
                try
                {
                    Microsoft.Office.Interop.Excel.Application _MSOExcel;


                    _MSOExcel =
                        (Microsoft.Office.Interop.Excel.Application)Marshal.GetActiveObject("Excel.Application");

                    foreach (Workbook oWorkbook in _MSOExcel.Workbooks)
                    {
                        // Plain string equality is case-sensitive: Book1.xls and book1.xls do not
                        // match, and a full path in m_strFileName never matches a Name.
                        if (oWorkbook.Name == this.m_strFileName)
                        {
                            this.m_oWorkbook = oWorkbook;
                            return true;
                        }
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR ConnectOpenInstance: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw ;
            }
        }
        /// <summary>
        /// Collects one "NumberFormat | Value" key for every cell of the used range that carries a
        /// custom style. Empty cells are included, so a custom style used only on formatted empty
        /// cells is still recognised as used by RemoveUnusedStyles.
        /// </summary>
        void GetCustomStylesUsed()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR GetCustomStylesUsed: Workbook instance does not exists.");

                try
                {
                    object _oMissing = System.Reflection.Missing.Value;
                    Style _oNewCellStyle;

                    // Worksheets covers every worksheet, hidden ones included; chart sheets are
                    // not in this collection, so their styles are never collected.
                    foreach(Worksheet _oWorksheet in this.m_oWorkbook.Worksheets)
                    {
                        // UsedRange need not start at A1: for a used range of C3:E7 the array
                        // below is 5 by 3, and Cells[1, 1] refers to C3 because Cells is indexed
                        // relative to the range.
                        Range _oRange = _oWorksheet.UsedRange;
                        object[,] _oArray = null;
                       
                        if (_oRange != null && _oRange.Count > 0)
                        {
                            // if it is just one cell it does not place the values in a 2D array
                            if (_oRange.Count > 1)
                            {
                                // Only the bounds of this array are used below; its values are
                                // ignored, since empty cells are read too.
                                _oArray = (object[,])_oRange.get_Value(_oMissing);
                            }
                            else
                            {
                                string _sStyleAttributes = String.Empty;

                                // _oArray stays null in this branch, so the loop below is skipped
                                // for a one-cell sheet.
                                _oNewCellStyle = (Style)_oWorksheet.UsedRange.Cells[1, 1].Style;

                                if (!_oNewCellStyle.BuiltIn)
                                {

                                    // The key joins NumberFormat and Value with " | ";
                                    // RemoveUnusedStyles builds its lookup in the same format, so
                                    // both places must change together.
                                    _sStyleAttributes = _oNewCellStyle.NumberFormat + " | " + _oNewCellStyle.Value;
                                    this.m_ListCustomStyleUsed.Add(_sStyleAttributes);
                                }
                            }
                        }

                        if (_oArray != null)
                        {
                            // get_Value returns a 1-based object[,], so the upper bounds equal the
                            // row and column counts and both loops run from 1 up to them
                            // inclusive.
                            long _iUpperBoundRows = _oArray.GetUpperBound(0);
                            long _iUpperBoundColumns = _oArray.GetUpperBound(1);
                            for (long i = 1; i <= _iUpperBoundRows; i++)
                            {
                                for (long j = 1; j <= _iUpperBoundColumns;j++)
                                {
                                    // Empty cells are read as well, because formatting such as
                                    // borders or fills may rest on their custom style.
                                    {
                                        string _sStyleAttributes = String.Empty;

                                        // Each cell is reached through a fresh UsedRange call, one
                                        // COM round trip per cell, so the time grows with rows
                                        // times columns: a 1000 by 20 range means 20000 style
                                        // reads.
                                        _oNewCellStyle = (Style)_oWorksheet.UsedRange.Cells[i, j].Style;

                                        if (!_oNewCellStyle.BuiltIn)
                                        {
                                            
                                            _sStyleAttributes = _oNewCellStyle.NumberFormat + " | " + _oNewCellStyle.Value;
                                            this.m_ListCustomStyleUsed.Add(_sStyleAttributes);
                                        }
                                    }
                                }
                            }
                        }


                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR GetCustomStylesUsed: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps an attribute name to the matching property of the style and returns it as text via
        /// ToString. Unknown names fall through to the default and return "na", and any exception
        /// while reading, including ToString on a null value, is caught and also returns "na", so
        /// one unreadable property never stops the attribute text from being built. The case labels
        /// must match the strings GetStyleAttributes passes character for character.
        /// </summary>
        string GetStyleAttribute(Style oStyle, string sAttribute)
        {
            try
            {
                string _sAttributeValue = "na";
                switch (sAttribute)
                {
                    case "XlBordersIndex.xlEdgeBottom.LineStyle":
                        // The six border positions are read one by one, so two styles that differ
                        // only in one edge's line style, weight or color give different text.
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeLeft.LineStyle":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeRight.LineStyle":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeTop.LineStyle":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalUp.LineStyle":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalDown.LineStyle":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeBottom.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeBottom].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeLeft.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeLeft].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeRight.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeRight].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeTop.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeTop].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalUp.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalUp].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalDown.Weight":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalDown].Weight.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeBottom.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeBottom].Color.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeLeft.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeLeft].Color.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeRight.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeRight].Color.ToString();
                        break;
                    case "XlBordersIndex.xlEdgeTop.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlEdgeTop].Color.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalUp.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalUp].Color.ToString();
                        break;
                    case "XlBordersIndex.xlDiagonalDown.Color":
                        _sAttributeValue = oStyle.Borders[XlBordersIndex.xlDiagonalDown].Color.ToString();
                        break;
                    case "Interior.Color":
                        _sAttributeValue = oStyle.Interior.Color.ToString();
                        break;
                    case "Interior.Pattern":
                        _sAttributeValue = oStyle.Interior.Pattern.ToString();
                        break;
                    case "Interior.PatternColor":
                        _sAttributeValue = oStyle.Interior.PatternColor.ToString();
                        break;
                    case "NumberFormat":
                        _sAttributeValue = oStyle.NumberFormat.ToString();
                        break;
                    case "HorizontalAlignment":
                        _sAttributeValue = oStyle.HorizontalAlignment.ToString();
                        break;
                    case "VerticalAlignment":
                        _sAttributeValue = oStyle.VerticalAlignment.ToString();
                        break;
                    case "WrapText":
                        _sAttributeValue = oStyle.WrapText.ToString();
                        break;
                    case "ShrinkToFit":
                        _sAttributeValue = oStyle.ShrinkToFit.ToString();
                        break;
                    case "Orientation":
                        _sAttributeValue = oStyle.Orientation.ToString();
                        break;
                    case "AddIndent":
                        _sAttributeValue = oStyle.AddIndent.ToString();
                        break;
                    case "IndentLevel":
                        _sAttributeValue = oStyle.IndentLevel.ToString();
                        break;
                    case "Locked":
                        _sAttributeValue = oStyle.Locked.ToString();
                        break;
                    case "FormulaHidden":
                        _sAttributeValue = oStyle.FormulaHidden.ToString();
                        break;
                    case "Font.Name":
                        // On a null font name, ToString throws into the catch below, and "na" is
                        // returned for this field.
                        _sAttributeValue = oStyle.Font.Name.ToString();
                        break;
                    case "Font.Bold":
                        _sAttributeValue = oStyle.Font.Bold.ToString();
                        break;
                    case "Font.Italic":
                        _sAttributeValue = oStyle.Font.Italic.ToString();
                        break;
                    case "Font.Underline":
                        _sAttributeValue = oStyle.Font.Underline.ToString();
                        break;
                    case "Font.Color":
                        _sAttributeValue = oStyle.Font.Color.ToString();
                        break;
                    case "Font.Strikethrough":
                        _sAttributeValue = oStyle.Font.Strikethrough.ToString();
                        break;
                    case "Font.Superscript":
                        _sAttributeValue = oStyle.Font.Superscript.ToString();
                        break;
                    case "Font.Subscript":
                        _sAttributeValue = oStyle.Font.Subscript.ToString();
                        break;
                    case "Font.Size":
                        _sAttributeValue = oStyle.Font.Size.ToString();
                        break;
                    // Any name not listed above leaves the initial "na" in place.
                    default:
                        break;
                }

                return _sAttributeValue;
            }
            catch
            {
                return "na";
            }
            

        }

        /// <summary>
        /// Builds the style fingerprint used by ProcessDuplicateStyles: 40 values joined by commas
        /// in a fixed order, namely 18 border values (line style, weight and color of six edges),
        /// three interior values, the number format, nine alignment and protection values, and nine
        /// font values. ProcessDuplicateStyles compares these builders to decide which styles
        /// match, so adding, removing or reordering a field changes which styles are merged. A
        /// property that cannot be read shows up as "na" in its position rather than stopping the
        /// build.
        /// </summary>
        StringBuilder GetStyleAttributes(Style oStyle)
        {
            try
            {
                StringBuilder _oStyleAttributes = new StringBuilder();

                // The order of these appends is the layout of the fingerprint; each value is
                // followed by a comma except the last.
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeBottom.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeLeft.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeRight.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeTop.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalUp.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalDown.LineStyle"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeBottom.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeLeft.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeRight.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeTop.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalUp.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalDown.Weight"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeBottom.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeLeft.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeRight.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlEdgeTop.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalUp.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "XlBordersIndex.xlDiagonalDown.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Interior.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Interior.Pattern"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Interior.PatternColor"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "NumberFormat"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "HorizontalAlignment"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "VerticalAlignment"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "WrapText"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "ShrinkToFit"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Orientation"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "AddIndent"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "IndentLevel"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Locked"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "FormulaHidden"));
                _oStyleAttributes.Append(",");
                // The font values close the string, with Font.Size as the last field and no
                // trailing comma.
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Name"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Bold"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Italic"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Underline"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Color"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Strikethrough"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Superscript"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Subscript"));
                _oStyleAttributes.Append(",");
                _oStyleAttributes.Append(this.GetStyleAttribute(oStyle, "Font.Size"));

                return _oStyleAttributes;
            }
            catch (Exception ex)
            {
                // Failures here are rare, since GetStyleAttribute already turns its own errors
                // into "na".
                throw new Exception("ERROR GetStyleAttributes: " + ex.Message);
            }
        }



        /// <summary>
        /// Walks every worksheet's used range and, for each custom style met for the first time,
        /// builds its attribute text and either records it as a kept style or, when an earlier kept
        /// style has matching text, moves the cell onto that style, maps the old name to it in
        /// _oMergedStyles and queues the old name in m_ListCustomStyleDelete. In multi-cell ranges
        /// only cells holding a value are examined, so empty cells keep whatever style they have.
        /// Styles are not deleted here; DeleteDuplicateStyles does that afterwards, once the cells
        /// have moved.
        /// </summary>
        void ProcessDuplicateStyles()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR ProcessDuplicateStyles: Workbook instance does not exists.");

                try
                {
                    object  _oMissing = System.Reflection.Missing.Value;
                    // Keyed by style name and shared across all worksheets in this call, so a
                    // style merged on one sheet is also replaced on later sheets; it starts empty
                    // on each call and is not kept on the instance.
                    Dictionary<string, Style> _oMergedStyles = new Dictionary<string, Style>();
                    Style _oNewCellStyle;
                   
                    foreach (Worksheet _oWorksheet in this.m_oWorkbook.Worksheets)
                    {
                        Range _oRange   = _oWorksheet.UsedRange;
                        object[,] _oArray = null;
                       

                        // Same single-cell versus array split as in GetCustomStylesUsed; for a
                        // one-cell range the cell is examined whatever its value.
                        if (_oRange != null && _oRange.Count > 0)
                        {
                            // if it is just one cell it does not place the values in a 2D array
                            if (_oRange.Count > 1)
                            {
                                _oArray = (object[,])_oRange.get_Value(_oMissing);
                            }
                            else
                            {
                                _oNewCellStyle = (Style)_oWorksheet.UsedRange.Cells[1, 1].Style;

                                if (!_oNewCellStyle.BuiltIn)
                                {
                                    // The name check means each custom style is judged once, at
                                    // the first non-empty cell that uses it. Cells met later with
                                    // a merged style are moved onto the kept style as well.
                                    if (_oMergedStyles.ContainsKey(_oNewCellStyle.Name))
                                    {
                                        _oWorksheet.UsedRange.Cells[1, 1].Style = _oMergedStyles[_oNewCellStyle.Name];
                                    }
                                    if (!this.m_ListCustomStyle.Contains(_oNewCellStyle.Name))
                                    {
                                        // The name is recorded before the style is judged, so even
                                        // a style that neither becomes a kept entry nor merges is
                                        // not judged again in this call.
                                        this.m_ListCustomStyle.Add(_oNewCellStyle.Name);

                                        // create new cellstyle from the style attributes
                                        clCellSTYLE oNewCellStyle = new clCellSTYLE();

                                        // Building the attribute text costs 40 property reads,
                                        // done once per style name because of the check above.
                                        oNewCellStyle.CellAttributes = this.GetStyleAttributes(_oNewCellStyle);

                                        oNewCellStyle.CellSTYLE = _oNewCellStyle;

                                        // add cell attributes if style is not there

                                        if (this.m_ListCustomStyleDuplicate.Count == 0)
                                        {
                                            // The first custom style judged in a call always
                                            // becomes a kept entry.
                                            this.m_ListCustomStyleDuplicate.Add(oNewCellStyle);
                                        }
                                        else
                                        {
                                            // Contains decides, by clCellSTYLE equality, whether a
                                            // matching entry exists; only in that case does Find
                                            // pick an entry whose attribute text equals this one.
                                            if (!this.m_ListCustomStyleDuplicate.Contains(oNewCellStyle))
                                            {
                                                this.m_ListCustomStyleDuplicate.Add(oNewCellStyle);
                                            }
                                            else
                                            {
                                                // Find returns the earliest matching entry, so when
                                                // styles A, B and C share text and are met in that
                                                // order, A is kept and both B and C are moved onto
                                                // A.
                                                clCellSTYLE t = this.m_ListCustomStyleDuplicate.Find(
                                                        delegate(clCellSTYLE cs)
                                                        {
                                                            return cs.CellAttributes.Equals(oNewCellStyle.CellAttributes);
                                                        });

                                                // If Find returns null, the style is neither kept
                                                // nor merged: it stays in use and is not queued for
                                                // deletion.
                                                if (t != null)
                                                {
                                                    _oWorksheet.UsedRange.Cells[1, 1].Style = t.CellSTYLE;
                                                    _oMergedStyles[_oNewCellStyle.Name] = t.CellSTYLE;


                                                    // delete custom style
                                                    this.m_ListCustomStyleDelete.Add(_oNewCellStyle.Name);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (_oArray != null)
                        {
                            long _iUpperBoundRows = _oArray.GetUpperBound(0);
                            long _iUpperBoundColumns = _oArray.GetUpperBound(1);
                            this.m_ListCustomStyle.Add("MY_DEFAULT_STYLE");
                            for (long i = 1; i <= _iUpperBoundRows; i++)
                            {
                                for (long j = 1; j <= _iUpperBoundColumns; j++)
                                {
                                    // Null entries in the value array are empty cells and are
                                    // skipped, so a style carried only by empty cells is never
                                    // judged or merged here. Array indices (i, j) line up with
                                    // Cells[i, j] because both are 1-based from the used range's
                                    // top-left cell.
                                    if (_oArray[i, j] != null)
                                    {
                                        _oNewCellStyle = (Style)_oWorksheet.UsedRange.Cells[i, j].Style;

                                        if (_oNewCellStyle.BuiltIn == false)
                                        {
                                            if (_oMergedStyles.ContainsKey(_oNewCellStyle.Name))
                                            {
                                                // The cell moves onto the kept style, and the name
                                                // check below then skips it, since this name is
                                                // already recorded.
                                                _oWorksheet.UsedRange.Cells[i, j].Style = _oMergedStyles[_oNewCellStyle.Name];
                                            }
                                            if (this.m_ListCustomStyle.Contains(_oNewCellStyle.Name) == false)
                                            {
                                                this.m_ListCustomStyle.Add(_oNewCellStyle.Name);

                                                // create new cellstyle from the style attributes
                                                clCellSTYLE oNewCellStyle = new clCellSTYLE();

                                                oNewCellStyle.CellAttributes = this.GetStyleAttributes(_oNewCellStyle);

                                                oNewCellStyle.CellSTYLE = _oNewCellStyle;

                                                // add cell attributes if style is not there

                                                if (this.m_ListCustomStyleDuplicate.Count == 0)
                                                {
                                                    this.m_ListCustomStyleDuplicate.Add(oNewCellStyle);
                                                }
                                                else
                                                {
                                                    if (!this.m_ListCustomStyleDuplicate.Contains(oNewCellStyle))
                                                    {
                                                        this.m_ListCustomStyleDuplicate.Add(oNewCellStyle);
                                                    }
                                                    else
                                                    {
                                                        clCellSTYLE t = this.m_ListCustomStyleDuplicate.Find(
                                                                delegate(clCellSTYLE cs)
                                                                {
                                                                    return cs.CellAttributes.Equals(oNewCellStyle.CellAttributes);
                                                                });

                                                        if (t != null)
                                                        {
                                                            // Cell (i, j) is moved onto the kept style here.
                                                            // Later cells that use the same style are moved by
                                                            // the check above.
                                                            _oWorksheet.UsedRange.Cells[i, j].Style = t.CellSTYLE;
                                                            _oMergedStyles[_oNewCellStyle.Name] = t.CellSTYLE;


                                                            // delete custom style
                                                            this.m_ListCustomStyleDelete.Add(_oNewCellStyle.Name);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR ProcessDuplicateStyles: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes each custom workbook style whose name ProcessDuplicateStyles queued, matching by
        /// name; built-in styles are never deleted here even if a name matched. Without
        /// ProcessDuplicateStyles running first in the same call, the list is empty and nothing is
        /// deleted.
        /// </summary>
        void DeleteDuplicateStyles()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR DeleteDuplicateStyles: Workbook instance does not exists.");

                try
                {
                    foreach (Style _oStyle in m_oWorkbook.Styles)
                    {
                        if (_oStyle.BuiltIn == false)
                        {
                            if (this.m_ListCustomStyleDelete.Contains(_oStyle.Name))
                            {
                                _oStyle.Delete();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR DeleteDuplicateStyles: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Deletes every custom workbook style whose "NumberFormat | Value" key was not collected
        /// by GetCustomStylesUsed, so it must run after that method in the same call. Two custom
        /// styles sharing both parts of the key both count as used if either is on a cell. Example:
        /// the keys hold "0.00 | Totals"; a custom style with format 0.00 and Value Totals stays,
        /// while one with General and Totals is deleted.
        /// </summary>
        void RemoveUnusedStyles()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR RemoveUnusedStyles: Workbook instance does not exists.");

                try
                {
                    // An empty key list means no used-range cell carried a custom style, which
                    // takes the branch below.
                    if (this.m_ListCustomStyleUsed.Count > 0)
                    {
                        foreach (Style oStyle in m_oWorkbook.Styles)
                        {
                            if (oStyle.BuiltIn == false)
                            {
                                // as Getting Attributes of style is not accurate
                                //      use only Number format and Cell Value to identify style
                                if (!m_ListCustomStyleUsed.Contains(oStyle.NumberFormat + " | " + oStyle.Value)) 
                                {
                                    oStyle.Delete();
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no custom style on any used-range cell, every custom style is
                        // removed without any key lookup.
                        foreach (Style oStyle in this.m_oWorkbook.Styles)
                        {
                            if (oStyle.BuiltIn == false)
                            {
                                oStyle.Delete();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR RemoveUnusedStyles: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs ProcessDuplicateStyles and then DeleteDuplicateStyles. The order matters: the
        /// delete list is filled during processing, and cells are moved onto the kept styles before
        /// their old styles are deleted.
        /// </summary>
        void RemoveDuplicateSytles()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR RemoveDuplicateSytles: Workbook instance does not exists.");


                try
                {
                    ProcessDuplicateStyles();
                    DeleteDuplicateStyles();
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR RemoveDuplicateSytles: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true, meaning reduction may go on, without any dialog when the sign-off flag is
        /// off. With the flag on, it shows an OK/Cancel warning whose wording depends on
        /// m_bWPClosing; OK returns true, while Cancel or closing the box returns false, which
        /// StylesCountWarningDefault turns into eSignoffReduceCancel.
        /// </summary>
        bool SignoffReviewerWarning()
        {
            try
            {
                if (m_bSignoffReviewer)
                {
                    StringBuilder _sMessage = new StringBuilder();
                    _sMessage.Append(m_bWPClosing == true ? Localizer.GetMessage(MessageId.ReviewerSignOffReduceStylesOrClose) : Localizer.GetMessage(MessageId.ReviewerSignOffReduceStylesOrReturn));

                    DialogResult _ResultBtnOK_Cancel =
                         System.Windows.Forms.MessageBox.Show(_sMessage.ToString(), Localizer.GetMessage(MessageId.SyvaLorfxEngagement),
                         MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    if (_ResultBtnOK_Cancel == DialogResult.OK)
                    {
                        return true; // continue trying to reduce styles
                    }
                    else
                    {
                        return false; // save done
                    }
                }

                return true; // continue trying to reduce styles

            }
            catch (Exception ex)
            {
                throw new Exception("ERROR SignoffReviewerWarning: " + ex.Message);
            }
        }


        /// <summary>
        /// Shows the first too-many-styles dialog and turns the user's choice into a TMSStatus.
        /// Action 2 runs the full reduction and returns eReduceStyles, so CleanUpStyles checks the
        /// count again. Any action other than 1, 2 or 3 is treated as a return to the document.
        /// </summary>
        TMSStatus StylesCountWarningDefault()
        {

            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR StylesCountWarningDefault: Workbook instance does not exists.");

                try
                {

                    StringBuilder _sWarningMessage = new StringBuilder();
                    _sWarningMessage.Append(Localizer.GetMessage(MessageId.Excel2007TooManyStyles));
                    try
                    {
                        // The style count replaces the token [#of styles] in the localized text;
                        // if the token is absent, Replace leaves the message unchanged.
                        _sWarningMessage.Replace("[#of styles]", this.m_oWorkbook.Styles.Count.ToString());

                    }
                    catch
                    {
                        // If reading the count fails, the builder is cleared and refilled, so the
                        // fallback is the unfilled localized text rather than a half-changed one.
                        _sWarningMessage.Remove(0, _sWarningMessage.Length);
                        _sWarningMessage.Append(Localizer.GetMessage(MessageId.Excel2007TooManyStyles));
                    }

                    MsgBoxTMS moMsgBoxTMS = new MsgBoxTMS(Localizer.GetMessage(MessageId.SyvaLorfxEngagement), _sWarningMessage.ToString(),
                                        Localizer.GetMessage(MessageId.ReferToMicrosoftForReducingStyles), Localizer.GetMessage(MessageId.ReturnToDocument),
                                        Localizer.GetMessage(MessageId.ReviewStylesManuallyReduce), Localizer.GetMessage(MessageId.ReduceNumberOfStyles),
                                        Localizer.GetMessage(MessageId.ForEngagementToRemoveUniqueDuplicateStyles), Localizer.GetMessage(MessageId.SaveWithoutReducing),
                                        Localizer.GetMessage(MessageId.SaveDocWithoutReducingStyles), m_bWPClosing);
                    // ShowDialog blocks until the dialog closes; Action is read only afterwards.
                    moMsgBoxTMS.ShowDialog();

                    switch (moMsgBoxTMS.Action)
                    {
                        case 1:
                            // 1- do not save but return to engagement
                            return TMSStatus.eReturnWP;

                        case 2:
                            // 2- save and reduce styles
                            if (SignoffReviewerWarning())
                            {
                                // The three steps must stay in this order: keys first, then
                                // removal of unused styles, then merging of duplicates among the
                                // styles that remain.
                                this.GetCustomStylesUsed();
                                this.RemoveUnusedStyles();
                                this.RemoveDuplicateSytles();

                               return TMSStatus.eReduceStyles; // save done and reduce styles
                            }
                            return TMSStatus.eSignoffReduceCancel; // cancel save and return to engagement

                        case 3:
                            // 3- save as is (no reduce of styles)
                            return TMSStatus.eSaveNoReduce;

                        default:
                            return TMSStatus.eReturnWP;
                    }
                    
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR StylesCountWarningDefault: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Handles a reduction that left 4000 or more styles. When the document is not closing, a
        /// MsgBoxTMS offers a return (1) or save as is (2), and saving needs a second Yes/No
        /// confirmation whose default button is No; No, or any other action, yields eReturnWP. When
        /// it is closing, a fixed English warning with only OK is shown and eSaveNoReduce is
        /// returned.
        /// </summary>
        TMSStatus StylesCountWarningCritical()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR StylesCountWarningCritical: Workbook instance does not exists.");

                try
                {                                  
                    if (m_bWPClosing == false)
                    {

                        MsgBoxTMS moMsgBoxTMS = new MsgBoxTMS(Localizer.GetMessage(MessageId.SyvaLorfxEngagement), Localizer.GetMessage(MessageId.UnableToReduceStylesBelow4000),
                                            Localizer.GetMessage(MessageId.SyvaLorfxEngagement), Localizer.GetMessage(MessageId.Excel2007TooManyStyles),
                                            Localizer.GetMessage(MessageId.ReferToMicrosoftForReducingStyles), Localizer.GetMessage(MessageId.ReturnToDocument),
                                            Localizer.GetMessage(MessageId.ReviewStylesManuallyReduce), Localizer.GetMessage(MessageId.SaveWithoutReducing),
                                            Localizer.GetMessage(MessageId.SaveDocWithoutReducingStyles), m_bWPClosing);
                        moMsgBoxTMS.ShowDialog();

                        switch (moMsgBoxTMS.Action)
                        {
                            case 1:
                                // 1- do not save but return to engagement
                                return TMSStatus.eReturnWP;

                            case 2:

                                // save as is (no reduce of styles)

                                DialogResult _dlgResult = System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.DocumentContains4000Styles), Localizer.GetMessage(MessageId.SyvaLorfxEngagement)
                                             , MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                                // Only an explicit Yes gives eSaveNoReduce; pressing Enter on the
                                // default No returns to the document.
                                if (_dlgResult == DialogResult.Yes)
                                {
                                    // save not reduced                                 
                                    return TMSStatus.eSaveNoReduce;
                                }
                                else
                                {
                                    return TMSStatus.eReturnWP;
                                }

                        }
                    }
                    else
                    {

                        MessageBox.Show("Engagement was unable to reduce the number of styles below a critical limit of 4000. This document runs a risk of becoming corrupt. Please reopen this document, manually reduce the number of styles below 4000 and resave the document.", Localizer.GetMessage(MessageId.SyvaLorfxEngagement), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        return TMSStatus.eSaveNoReduce;
                    }

                    // Reached when the dialog's Action is neither 1 nor 2.
                    return TMSStatus.eReturnWP;
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR StylesCountWarningCritical: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as StylesCountWarningCritical, but for a reduced workbook left with 2000 to
        /// 3999 styles and with the 2000-style messages. The second confirmation again defaults to
        /// No, and the closing path shows a fixed English text and returns eSaveNoReduce.
        /// </summary>
        TMSStatus StylesCountWarningDefaultPlus()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR StylesCountWarningDefaultPlus: Workbook instance does not exists.");


                try
                {

                    if (m_bWPClosing == false)
                    {

                        MsgBoxTMS moMsgBoxTMS = new MsgBoxTMS(Localizer.GetMessage(MessageId.SyvaLorfxEngagement), Localizer.GetMessage(MessageId.UnableToReduceStylesBelow2000),
                                            Localizer.GetMessage(MessageId.SyvaLorfxEngagement), Localizer.GetMessage(MessageId.Excel2007TooManyStyles),
                                            Localizer.GetMessage(MessageId.ReferToMicrosoftForReducingStyles), Localizer.GetMessage(MessageId.ReturnToDocument),
                                            Localizer.GetMessage(MessageId.ReviewStylesManuallyReduce), Localizer.GetMessage(MessageId.SaveWithoutReducing),
                                            Localizer.GetMessage(MessageId.SaveDocWithoutReducingStyles), m_bWPClosing);
                        moMsgBoxTMS.ShowDialog();

                        switch (moMsgBoxTMS.Action)
                        {
                            case 1:
                                // 1- do not save but return to engagement
                                return TMSStatus.eReturnWP;

                            case 2:


                                // save as is (no reduce of styles)
                                DialogResult _dlgResult = System.Windows.Forms.MessageBox.Show(Localizer.GetMessage(MessageId.DocumentContains2000Styles), Localizer.GetMessage(MessageId.SyvaLorfxEngagement)
                                            , MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                                if (_dlgResult == DialogResult.Yes)
                                {
                                    // save not reduced                                 
                                    return TMSStatus.eSaveNoReduce;
                                }
                                else
                                {
                                    return TMSStatus.eReturnWP;
                                }

                        }
                    }
                    else
                    {

                        MessageBox.Show("Engagement was unable to reduce the number of styles below a recommended maximum limit of 2000.  Please reopen this document, manually reduce the number of styles and resave the document.", Localizer.GetMessage(MessageId.SyvaLorfxEngagement), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        return TMSStatus.eSaveNoReduce;
                    }

                    // Reached when the dialog's Action is neither 1 nor 2.
                    return TMSStatus.eReturnWP;
                   
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR StylesCountWarningDefaultPlus: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// True when the workbook holds at least 2000 styles, counting built-in ones, since
        /// Workbook.Styles lists all of them: 1999 gives false, while 2000 and 4500 give true.
        /// </summary>
        bool IsMaxStylesCountDefault()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR IsMaxStylesCountDefault: Workbook instance does not exists.");

                try
                {
                    if (m_oWorkbook.Styles.Count >= MaxStylesCountDefault)
                        return true;

                    return false;
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR IsMaxStylesCountDefault: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
       

        /// <summary>
        /// True at 4000 styles or more. CleanUpStyles checks this before
        /// IsMaxStylesCountDefaultPlus, so the critical dialog takes precedence.
        /// </summary>
        bool IsMaxStylesCountCritical()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR IsMaxStylesCountCritical: Workbook instance does not exists.");

                try
                {
                    if (m_oWorkbook.Styles.Count >= MaxStylesCountCritical)
                        return true;

                    return false;
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR IsMaxStylesCountCritical: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// True only for counts from 2000 through 3999: 2000 and 3999 give true, 1999 and 4000 give
        /// false. The count is read from COM once for each bound.
        /// </summary>
        bool IsMaxStylesCountDefaultPlus()
        {
            try
            {
                if (m_oWorkbook == null)
                    throw new Exception("ERROR IsMaxStylesCountDefaultPlus: Workbook instance does not exists.");

                try
                {
                    if (m_oWorkbook.Styles.Count >= MaxStylesCountDefault && m_oWorkbook.Styles.Count < MaxStylesCountCritical)
                        return true;

                    return false;
                }
                catch (Exception e)
                {
                    throw new Exception("ERROR IsMaxStylesCountDefaultPlus: " + e.Message);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #region "Interface"

        /// <summary>
        /// SetWPInfo
        /// </summary>
        public void SetWPInfo(bool bSignoffReviewer, bool bWPClosing)
        {
            try
            {
                // Call before CleanUpStyles so that its dialogs use the right wording and paths;
                // the values are only stored here.
                this.m_bWPClosing = bWPClosing;
                this.m_bSignoffReviewer = bSignoffReviewer;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// clean up styles
        /// </summary>
        public TMSStatus CleanUpStyles(String sFileName)
        {
            // The FunctionTimer scope, created with the file name, is disposed when the method
            // leaves, whether by return or by exception.
            using (new FunctionTimer(sFileName, null))
            {
                try
                {
                    // eSaveNoReduce is the result whenever no dialog runs: a non-.xls file, or an
                    // .xls file below 2000 styles.
                    TMSStatus tRetstatus = TMSStatus.eSaveNoReduce;

                    try
                    {
                        // set current file 
                        this.m_strFileName = sFileName;
                        this.m_ListCustomStyle.Clear();
                        this.m_ListCustomStyleUsed.Clear();
                        this.m_ListCustomStyleDuplicate.Clear();
                        this.m_ListCustomStyleDelete.Clear();

                        // connect to excel instance
                        if (m_oWorkbook == null)
                        {
                            // Connection runs only when no workbook is held. After a completed
                            // call the reference is null, so each call connects again, and if no
                            // open workbook has that name the call fails with the file name in the
                            // message.
                            if (ConnectOpenInstance() == false)
                                throw new Exception("ERROR CleanUpStyles: Unable to connect to open instance of excel - " + sFileName);
                        }

                        // set excel file type

                        this.SetExcelInfo();

                        // Only .xls files are checked; for other files the status stays
                        // eSaveNoReduce.
                        if (m_bExcelXLS == true)
                        {
                            if (IsMaxStylesCountDefault() == true)
                            {
                                tRetstatus = StylesCountWarningDefault();
                            }

                            // The count is rechecked only after a reduction. If 2500 styles are
                            // reduced to 4100, the critical dialog runs; reduced to 2300, the 2000
                            // dialog runs; reduced to 1800, a plain notice is shown and
                            // eReduceStyles is returned.
                            if (tRetstatus == TMSStatus.eReduceStyles)
                            {
                                if (IsMaxStylesCountCritical() == true)
                                {
                                    tRetstatus = StylesCountWarningCritical();
                                }
                                else if (IsMaxStylesCountDefaultPlus() == true)
                                {
                                    tRetstatus = StylesCountWarningDefaultPlus();
                                }
                                else
                                {
                                    // The count is now below 2000, and the result stays
                                    // eReduceStyles.
                                    MessageBox.Show(Localizer.GetMessage(MessageId.EngagementReducedStylesBelow2000), Localizer.GetMessage(MessageId.SyvaLorfxEngagement),
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                }

                            }
                        }
                     

                        if (this.m_oWorkbook != null)
                        {
                            // Release the Excel interop object at the end of use otherwise the Excel
                            //      process would remain open with a read lock and no Garbage Collector will help dispose of
                            //      the Excel interop object
                            // COM objects do not follow the standard garbage collection,
                            //      so we should explicitly release their references in .Net!
                            Marshal.ReleaseComObject(m_oWorkbook);
                            GC.Collect();
                            // Clearing the field makes the next CleanUpStyles call reconnect
                            // through ConnectOpenInstance instead of touching a released object.
                            this.m_oWorkbook = null;
                            GaldalinTrace.WriteLine(@"CleanUpStyles: Marshal.ReleaseComObject(m_oWorkbook)");
                        }

                        return tRetstatus;

                    }
                    catch (Exception ex)
                    {
                        // The exception is traced and rethrown with this method's prefix, so a
                        // deep failure reaches the caller as one nested message, such as "ERROR
                        // CleanUpStyles: ERROR StylesCountWarningDefault: ERROR
                        // RemoveDuplicateSytles: ERROR ProcessDuplicateStyles: ...". The workbook
                        // release above is not reached on this path, so m_oWorkbook keeps its
                        // reference.
                        Exception eEx = new Exception (@"ERROR CleanUpStyles: " + ex.Message);
                        GaldalinTrace.WriteException(eEx);
                        throw eEx;              

                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
