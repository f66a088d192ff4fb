/*
 * Fills the header block of one report column on the Excel sheet in
 * LegacyReportsGlobalVariables.oxlAPP. Row 9 holds a formula, row 10 the UID or an ID tag, row 11
 * the abbreviation title and row 12 a date. In full mode the column written is iColumn + 1, and a
 * Type 3 result under iType 1, 4, 6 or 7 first gets two extra columns that move iColumn by two.
 * With bUpdateDateOnly set, only rows 11 and 12 are rewritten, at myCell.Column, while iColumn
 * moves the same two steps as in full mode.
 */
#region

using System;
using System.Drawing;
using System.Data.OleDb;
using System.Reflection;


using Microsoft.Office.Interop.Excel;

using Galdalin.TrialBalance.LegacyReports.LegacyReferences;
using Galdalin.TrialBalance.LegacyReports.LegacyReferences.UsersCode;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;

using PostSharp.Aspects;

using Microsoft.VisualBasic;
using Microsoft.CSharp.RuntimeBinder;

#endregion

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Writes the header cells of a column to the sheet.
        /// </summary>
        private object SetEachColumn(TBSearchResult rs, int iType, ref int iColumn, string sFormula, ref CellInfo myCell, int iTBType = 0, bool bUpdateDateOnly = false)
        {
            object wb;
            object setEachColumn;

            // In this mode rows 9 and 10 are left alone, every write targets myCell.Column, and
            // iColumn changes only in the Type 3 step below.
            if (bUpdateDateOnly)
            {
                // Advances iColumn by two without writing, matching the ID and UQ columns the full
                // branch adds for the same Type and iType pairs; e.g. 5 becomes 7.
                if (rs.Type == 3 && (iType == 4 || iType == 6 || iType == 1 || iType == 7))
                {
                    iColumn = iColumn + 1;
                    iColumn = iColumn + 1;
                }

                // Type 2 takes one of two stored date strings, and Type 6 takes the string PPEDATE
                // returns for rs.Sequence. DateTime.Parse throws FormatException if that string is
                // not a date. Both cases set m_sDateFormat on row 12.
                if (rs.Type == 2)
                {
                    // Only a UID of 1 under iTBType 2 gets g_szCPBDateByBinderGuid; any other Type
                    // 2 column gets g_szCPEDateByBinderGuid.
                    if (iTBType == 2 && rs.UID == 1)
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = g_szCPBDateByBinderGuid;
                    else
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = g_szCPEDateByBinderGuid;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column] as Microsoft.Office.Interop.Excel.Range).NumberFormat = m_sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = System.DateTime.Parse(AutoAppProxy.PPEDATE(LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column] as Microsoft.Office.Interop.Excel.Range).NumberFormat = m_sDateFormat;
                }

                if (rs.Type == 5)
                {
                    // For Type 5 the Formula text is converted to a number. A value of 2 puts the
                    // marker before the abbreviation ("< " + Abbrev); any other value puts it
                    // after (Abbrev + " >"). Other types get a leading apostrophe, which Excel
                    // reads as a text marker, so the abbreviation is never turned into a number or
                    // date.
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = "< " + rs.Abbrev;
                    else
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = rs.Abbrev + " >";
                }
                else
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column] as Microsoft.Office.Interop.Excel.Range).Value2 = "'" + rs.Abbrev;
                }

                // The full branch centers and bolds row 11 directly, but here the styling goes
                // through CenterAndBold on myCell, once with 1 and once with 2.
                LegacyReportsStaticFunctions.CenterAndBold(myCell, 1);
                LegacyReportsStaticFunctions.CenterAndBold(myCell, 2);
            }
            else
            {
                // Two extra columns come before the main one. Each gets its label in rows 10 and
                // 11, whole-column centering and a bold row 11 cell. Conversion.Str puts a leading
                // space before a positive number, which Trim removes, so UID 42 gives "ID-42" and
                // "UQ-42".
                if (rs.Type == 3 && (iType == 4 || iType == 6 || iType == 1 || iType == 7))
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
                    (LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1, Type.Missing] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
                    ((LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Font).SetBoldSafely(true);
                    // Steps past the ID column so the UQ writes land one column further right.
                    iColumn = iColumn + 1;

                    (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "UQ-" + Conversion.Str(rs.UID).Trim();
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "JE Ref #";
                    (LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1, Type.Missing] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
                    ((LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Font).SetBoldSafely(true);
                    // The main column therefore lands two places right: starting at 5, ID goes to
                    // 6, UQ to 7 and the UID header to 8. Writing the main column never advances
                    // iColumn.
                    iColumn = iColumn + 1;
                }
                // Row 10 always gets the UID as text. Only Type 4 under iType 5, 6 or 7 also
                // writes sFormula into row 9; for all other cases sFormula is ignored.
                if (rs.Type == 4 && (iType == 7 || iType == 6 || iType == 5))
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "'" + rs.UID;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[9, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = sFormula;
                }
                else
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "'" + rs.UID;

                // Same date rules as the update-only branch, applied to column iColumn + 1.
                if (rs.Type == 2)
                {
                    if (iTBType == 2 && rs.UID == 1)
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = g_szCPBDateByBinderGuid;
                    else
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = g_szCPEDateByBinderGuid;

                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat = m_sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = DateTime.Parse(AutoAppProxy.PPEDATE(LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).NumberFormat = m_sDateFormat;
                }

                // Same title rules as above. Unlike the update-only branch, centering and bold are
                // then set on this single row 11 cell directly.
                if (rs.Type == 5)
                {
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "< " + rs.Abbrev;
                    else
                        (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = rs.Abbrev + " >";
                }
                else
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "'" + rs.Abbrev;
                }


                (LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
                ((LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1] as Microsoft.Office.Interop.Excel.Range).Font).SetBoldSafely(true);
            }

            // The returned object is always null, so callers see results only on the sheet and
            // through the ref parameter iColumn.
            wb = null;
            setEachColumn = wb;

            return setEachColumn;
        }
    }
}
