/*
 * Helpers that drive the Excel instance held in LegacyReportsGlobalVariables.oxlAPP for the legacy
 * trial balance reports. They merge and format cells, set page layout, add sheets, and find the
 * data extent of a report sheet by searching for marker cells: "-4" in column 1 and "-1" in row
 * 10. Several methods act on the application's current Selection or ActiveSheet, so callers must
 * select or activate the target first. EndOfCol and EndOfRow2 can also replace the shared
 * application reference before they search. Insert_Workpaper builds, trims and cleans a workpaper
 * name and index, then asks for a unique name before inserting AOTemp.xls into a binder.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        /// <summary>
        /// Merges the cell at (lRow, lColumn) with the cell to its right and left-aligns the
        /// result; for example, row 5 and column 3 give C5:D5. It works by selecting the pair and
        /// then reading back Selection, so the user's selection changes as a side effect.
        /// </summary>
        internal static void MergeTwoCellsForDate(int lRow, int lColumn)
        {
            Application oApp = LegacyReportsGlobalVariables.oxlAPP;
            Range nullCell = LegacyReportsGlobalVariables.oxlAPP.Cells[lRow, lColumn];
            Range postCell = LegacyReportsGlobalVariables.oxlAPP.Cells[lRow, lColumn + 1];
            oApp.Range[nullCell, postCell].Select();
            Range mergeArea = LegacyReportsGlobalVariables.oxlAPP.Selection;
            mergeArea.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            mergeArea.MergeCells = true;
        }

        /// <summary>
        /// Sets all eight border kinds of the current Selection, edges, diagonals and inside lines,
        /// to no line. It acts on whatever is selected, so the caller must select the range first.
        /// </summary>
        internal static void SetBorderLineNone()
        {
            Range myBorderArea = LegacyReportsGlobalVariables.oxlAPP.Selection;
            myBorderArea.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlLineStyleNone;
            myBorderArea.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlLineStyleNone;
        }

        /// <summary>
        /// Returns the new workpaper id, or null when the unique-name lookup gives an empty name or
        /// the insert returns an empty id; on an exception it shows the error and returns
        /// false.ToString().
        /// </summary>
        public static string Insert_Workpaper(string Name, string index, string TBName,
   string myType, int iInsertType, string binderGUID)
        {
            using (new FunctionTimer(string.Format("{0},{1}", Name, index)))
            {
                try
                {
                    string sWPName;
                    if (!string.IsNullOrEmpty(TBName))
                    {
                        // For example, TBName "TB1 ", myType "Lead" and Name "Cash" give "TB1
                        // Lead-Cash"; without TBName the result is "Cash Lead".
                        sWPName = string.Format("{0} {1}-{2}", TBName.Trim(),
myType, Name);
                    }
                    else
                    {
                        sWPName = string.Format("{0} {1}", Name, myType);
                    }
                    // The name is cut to 64 characters and the index to 8 before any further
                    // checks.
                    if (sWPName.Length > 64)
                        sWPName = Strings.Left(sWPName, 64);
                    if (index.Length > 8)
                        index = Strings.Left(index, 8);
                    string sFileName;
                    sFileName = GlobalPaths.AppPath + "\\" + "AOTemp.xls";
                    // The index is cleaned only when this check reports a positive count.
                    if (InvalidCharacters.IsePaceExeReserveChars(index) > 0)
                    {
                        index = RemoveExeInvalidChar(index);
                    }
                    //
                    // Check if workpaper already exists in this binder
                    //
                    sWPName = WorkpaperEntityQueries.GetUniqueName(
                     (BinderGuid)binderGUID, sWPName.Trim());
                    string sResult = null;
                    // An empty result from GetUniqueName means no usable name was found, so the
                    // user is warned and nothing is inserted.
                    if (sWPName.Length == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(
                         Localizer.GetMessage(MessageId.HmrcMsgEdgeDuplicateWPName),
                         System.Windows.Forms.Application.ProductName);
                    }
                    else
                    {
                        //
                        // Insert import as workpaper into this binder
                        //
                        string sWPId = AutoAppProxy.InsertWorkpaper(sFileName,
(BinderGuid)binderGUID, string.Empty,
                         sWPName, string.Empty, iInsertType, 0);
                        if (sWPId.Length > 0)
                        {
                            sResult = sWPId;
                        }
                    }
                    // Called on both the success and the warning path, before the method returns.
                    GlobalFunctions.CallDoEvents();
                    return sResult;
                }
                catch (Exception cbrEx)
                {
                    GaldalinTrace.WriteException(cbrEx);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), cbrEx);
                    return false.ToString();
                }
            }
        }

        /// <summary>
        /// Repeatedly finds the first reserved character with IsReservedWord and cuts it out. For
        /// example, "a|b'c" loses the apostrophe first (position 4) to give "a|bc", then the pipe
        /// (position 2) to give "abc". The loop ends when IsReservedWord returns 0.
        /// </summary>
        internal static string RemoveExeInvalidChar(string my_str)
        {
            int i = IsReservedWord(my_str);
            while (i > 0)
            {
                // Strings.Mid is 1-based, so this keeps the characters before position i and
                // everything after it, removing exactly one character.
                my_str = Strings.Mid(my_str, 1, i - 1) + Strings.Mid(my_str, i + 1, my_str.Length);
                i = IsReservedWord(my_str);
            }
            return my_str;
        }

        /// <summary>
        /// Returns the 1-based position of an apostrophe if there is one, otherwise of a pipe, then
        /// a comma, then a double quote. It returns 0 when none of these four is present.
        /// </summary>
        internal static int IsReservedWord(string my_str)
        {
            int i = 0;
            if (!(my_str.IndexOf('\'') < 0 && my_str.IndexOf('|') < 0 && my_str.IndexOf(':') < 0 && my_str.IndexOf("\"") < 0) || !(my_str.IndexOf(',') < 0))
            {
                if (!(my_str.IndexOf('\'') < 0))
                {
                    i = my_str.IndexOf('\'') + 1;
                }
                else
                    if (!(my_str.IndexOf('|') < 0))
                {
                    i = my_str.IndexOf('|') + 1;
                }
                else
                        if (!(my_str.IndexOf(',') < 0))
                {
                    i = my_str.IndexOf(',') + 1;
                }
                else
                            if (!(my_str.IndexOf("\"") < 0))
                {
                    i = my_str.IndexOf("\"") + 1;
                }
            }
            return i;
        }


        /// <summary>
        /// Sets page layout on sheet number iMy_Sheet of the shared application. Each property sits
        /// in its own try block, so a failure on one does not stop the others. Failures are traced,
        /// except for Zoom, where they are silently ignored. The method always returns null.
        /// </summary>
        internal static object SetPrintArea(int iMy_Sheet)
        {
            try
            {
                Microsoft.Office.Interop.Excel.PageSetup mypageSetup = null;
                {
                    mypageSetup = LegacyReportsGlobalVariables.oxlAPP.Sheets[iMy_Sheet].PageSetup;
                    try
                    {
                        mypageSetup.Zoom = false;
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Repeats rows 11 and 12 at the top of every printed page.
                        mypageSetup.PrintTitleRows = "$11:$12";
                    }
                    catch (Exception cbrEx)
                    {
                        GaldalinTrace.WriteException(cbrEx);
                    }
                    try
                    {
                        // Excel header and footer codes: &D and &T print the date and time, &F the
                        // file name, and &P of &N the page number out of the total.
                        mypageSetup.RightHeader = "&D\n&T";
                    }
                    catch (Exception cbrEx)
                    {
                        GaldalinTrace.WriteException(cbrEx);
                    }
                    try
                    {
                        mypageSetup.CenterFooter = "&F\n";
                    }
                    catch (Exception cbrEx)
                    {
                        GaldalinTrace.WriteException(cbrEx);
                    }
                    try
                    {
                        mypageSetup.RightFooter = "&P of &N";
                    }
                    catch (Exception cbrEx)
                    {
                        GaldalinTrace.WriteException(cbrEx);
                    }
                }
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return null;
        }

        /// <summary>
        /// True only when both searches return a positive index: "-4" with 1, and "-1" with 10.
        /// </summary>
        internal static bool FindNecessaryTokens()
        {
            int lRow = FindRow("-4", 1);
            int lColumn = FindColumn("-1", 10);
            return lRow > 0 && lColumn > 0;
        }

        /// <summary>
        /// Walks the 1-based COM collection from Count down to 1 and stops at the first exact,
        /// case-sensitive match on Name. The result is traced at level 5, and any exception is
        /// traced and then rethrown.
        /// </summary>
        internal static bool IsCommandBarExist(CommandBars oCommBar, string iName)
        {
            try
            {
                bool found = false;
                for (int iCounter = oCommBar.Count; iCounter > 0; iCounter--)
                {
                    if (oCommBar[iCounter].Name == iName)
                    {
                        found = true;
                        break;
                    }
                }

                GaldalinTrace.WriteFunctionCall(5, iName, found.ToString());
                return found;
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
                throw;
            }
        }


        /// <summary>
        /// Counts the commas and closing parentheses in a formula.
        /// </summary>
        public static int MaxFormulaPara(string myFormula)
        {
            // Reads each character in turn with 1-based Strings.Mid; for example, "=SUM(A1,B1)"
            // gives 2, one comma and one closing parenthesis.
            int cntSeperator = 0;
            for (int i = 1; i <= myFormula.Length; i++)
            {
                if (Strings.Mid(myFormula, i, 1) == ",")
                    cntSeperator = cntSeperator + 1;
                else
                if (Strings.Mid(myFormula, i, 1) == ")")
                    cntSeperator = cntSeperator + 1;
            }
            return cntSeperator;
        }
        /// <summary>
        /// Affects only the workbook's active sheet. Errors are traced and shown to the user, and
        /// the method always returns null.
        /// </summary>
        public static object PrintSheetAsBlackAndWhite(Microsoft.Office.Interop.Excel.Workbook wb, bool bBlackWhite)
        {
            try
            {
                wb.ActiveSheet.PageSetup.BlackAndWhite = bBlackWhite;
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), cbrEx);
            }
            return null;
        }
        /// <summary>
        /// Reads the binder's period begin and end dates as short date strings.
        /// </summary>
        internal static void GetWUBinderDate(ref string sCPBDate, ref string sCPEDate)
        {
            try
            {
                using (IContext context = Context.Instance)
                {

                    // The binder is looked up with the shared binderGuid. The context is disposed
                    // when the using block ends.
                    IBinderEntity binder = context.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                    DateTime tParseDate;
                    // A missing binder or an unset date falls back to the OLE Automation zero
                    // date, so both outputs always receive a formatted string unless an exception
                    // occurs.
                    tParseDate = ((binder != null) && binder.CpbDate.HasValue) ? binder.CpbDate.Value : DateTime.FromOADate(0);
                    sCPBDate = tParseDate.ToString(Localizer.DateFormatShort);
                    tParseDate = ((binder != null) && binder.CpeDate.HasValue) ? binder.CpeDate.Value : DateTime.FromOADate(0);
                    sCPEDate = tParseDate.ToString(Localizer.DateFormatShort);
                }
            }
            catch (Exception cbrEx)
            {
                // On an exception the error is only traced, so any ref value not yet assigned
                // keeps whatever the caller passed in.
                GaldalinTrace.WriteException(cbrEx);
            }
        }
        /// <summary>
        /// Enables or disables calculation on every worksheet of the workbook.
        /// </summary>
        internal static void SetCalcModeForAllWS(Microsoft.Office.Interop.Excel.Workbook oWB, bool bEnable)
        {
            // Only members of Worksheets are changed, so chart sheets are not touched.
            foreach (Microsoft.Office.Interop.Excel.Worksheet oWS in oWB.Worksheets)
            {
                oWS.EnableCalculation = bEnable;
            }
        }

        /// <summary>
        /// Ensures we have entered enough sheets
        /// </summary>
        internal static void CheckNeededSheets(Microsoft.Office.Interop.Excel._Workbook workbook)
        {
            // Adds default worksheets until the workbook has at least five; a workbook that
            // already has five or more is left as it is.
            while (workbook.Worksheets.Count < 5)
                workbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// If oApp is given, it replaces the shared application reference for all later calls. The
        /// method returns the column found by searching row 10 for "-1", or 0 when the search
        /// fails.
        /// </summary>
        internal static int EndOfCol(Application oApp = null)
        {
            try
            {
                if (oApp != null)
                {
                    LegacyReportsGlobalVariables.oxlAPP = oApp;
                }
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            int lCol = FindColumnIndexInRow(10, "-1");
            return lCol;
        }

        /// <summary>
        /// Returns the row just above the "-4" marker in column 1 of the active sheet; a marker in
        /// row 45 gives 44. If no marker is found the lookup gives 0, so the result is -1. A given
        /// oApp replaces the shared application reference.
        /// </summary>
        internal static int EndOfRow2(Microsoft.Office.Interop.Excel._Application oApp = null)
        {
            if (oApp != null)
            {
                LegacyReportsGlobalVariables.oxlAPP = oApp as Microsoft.Office.Interop.Excel.Application;
            }
            int EndOfRow = FindRowIndexInColumn(1, "-4") - 1;
            return EndOfRow;
        }

        /// <summary>
        /// Unlike EndOfRow2, this returns the marker's own row rather than the row above it. It
        /// returns 0 for a null sheet, and falls back to UsedRange.Rows.Count when no "-4" is found
        /// in column 1.
        /// </summary>
        internal static int EndOfRow1(Microsoft.Office.Interop.Excel.Worksheet oSheet)
        {
            int EndOfRow = 0;
            if (oSheet == null)
            {
                EndOfRow = 0;
            }
            else
            {
                EndOfRow = FindRowIndexInColumn1(oSheet, 1, "-4");
                if (EndOfRow <= 0)
                {
                    EndOfRow = oSheet.UsedRange.Rows.Count;
                }
            }
            return EndOfRow;
        }

        /// <summary>
        /// Converts the range found in the active sheet to its row number. It returns 0 when
        /// nothing is found or the search throws.
        /// </summary>
        internal static int FindRowIndexInColumn(int lColumn, string sValue)
        {
            int lRow = 0;
            Range oRange = null;
            try
            {
                oRange = FindRowInColumn(lColumn, sValue);
                if (oRange != null)
                {
                    lRow = oRange.Row;
                }
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return lRow;
        }

        /// <summary>
        /// Same as FindRowIndexInColumn, but it searches the given sheet instead of the active one.
        /// </summary>
        internal static int FindRowIndexInColumn1(Microsoft.Office.Interop.Excel.Worksheet oSheet, int lColumn, string sValue)
        {
            int lRow = 0;
            Range oRange = null;
            try
            {
                oRange = FindRowInColumn1(oSheet, lColumn, sValue);
                if (oRange != null)
                {
                    lRow = oRange.Row;
                }
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return lRow;
        }

        /// <summary>
        /// Returns the column number of the matching cell in row lRow, or 0 when there is no match
        /// or the search throws.
        /// </summary>
        internal static int FindColumnIndexInRow(int lRow, string sValue)
        {
            int lCol = 0;
            Range oRange = null;
            try
            {
                oRange = FindColumnInRow(lRow, sValue);
                if (oRange != null)
                {
                    lCol = oRange.Column;
                }
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return lCol;
        }

        /// <summary>
        /// Searches one column of the active sheet for a cell whose formula matches sValue in full,
        /// ignoring case, so "-4" does not match "-40". With no After cell given, Excel starts
        /// after the column's top cell and checks row 1 last. The method returns null when nothing
        /// matches or when an exception is traced.
        /// </summary>
        internal static Range FindRowInColumn(int lColumn, string sValue)
        {
            Range oFindRange = null;
            Range oColumnRange = null;
            try
            {
                oFindRange = null;
                oColumnRange = LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Columns[lColumn];
                oFindRange = oColumnRange.Find(sValue, System.Reflection.Missing.Value,
                    XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false);
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return oFindRange;
        }
        
        /// <summary>
        /// Same search as FindRowInColumn, but against the given sheet rather than the active sheet
        /// of the shared application.
        /// </summary>
        internal static Range FindRowInColumn1(Microsoft.Office.Interop.Excel.Worksheet Sheet, int lColumn, string sValue)
        {
            Range oFindRange = null;
            Range oColumnRange = null;
            try
            {
                oColumnRange = Sheet.Columns[lColumn];
                oFindRange = oColumnRange.Find(sValue, System.Reflection.Missing.Value,
                    XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false);
            }
            catch (Exception cbrEx)
            {
                GaldalinTrace.WriteException(cbrEx);
            }
            return oFindRange;
        }
    }
}
