/*
 * Writes the header cells for one trial-balance report column into the Excel application held by
 * LegacyReportsGlobalVariables.oxlAPP, using the fields of one TBSearchResult. Row 9 takes an
 * optional formula, row 10 the UID, row 11 the abbreviation and row 12 a date. A full mode writes
 * at iColumn + 1 and, for type 3 results, first inserts two extra columns. A date-only mode
 * rewrites rows 11 and 12 at myCell.Column. Both modes advance iColumn by two for those extra
 * columns, so the column positions derived from iColumn agree between the two modes.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using AA = Galdalin.TrialBalance.Infrastructure.AutoAppProxy;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// The return value is always null. The real outputs are the sheet writes and the change to
        /// the ref iColumn. iColumn is never advanced for the main column written at iColumn + 1,
        /// only for the inserted extra columns.
        /// </summary>
        [MethodExecutionAspect]
        private object SetEachColumn(TBSearchResult rs, int iType, ref int iColumn, string sFormula,
            ref CellInfo myCell, int iTBType = 0, bool bUpdateDateOnly = false)
        {
            object result;
            if (bUpdateDateOnly)
            {
                // Steps past the ID and JE Ref columns that full mode inserts for this same
                // condition without writing them. For example, iColumn 5 becomes 7.
                if (rs.Type == 3 && (iType == 4 || iType == 6 || iType == 1 || iType == 7))
                {
                    iColumn = iColumn + 1;
                    iColumn = iColumn + 1;
                }

                if (rs.Type == 2)
                {
                    // Only a type 2 result with UID 1 under iTBType 2 shows the beginning date.
                    // Every other type 2 column shows the ending date.
                    if (iTBType == 2 && rs.UID == 1)
                        LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 =
                            g_szCPBDateByBinderGuid;
                    else
                        LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 =
                            g_szCPEDateByBinderGuid;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].NumberFormat =
                        m_sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    // The date text from AA.PPEDATE for this result's Sequence is parsed into a
                    // DateTime. A string that cannot be parsed makes DateTime.Parse throw a
                    // FormatException.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 =
                        System.DateTime.Parse(AA.PPEDATE(LegacyReportsGlobalVariables.binderGuid,
                            rs.Sequence));
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].NumberFormat =
                        m_sDateFormat;
                }

                if (rs.Type == 5)
                {
                    // A Formula of 2 puts the marker before the abbreviation, so abbreviation X
                    // gives "< X". Any other value gives "X >".
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                        LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 =
                            "< " + rs.Abbrev;
                    else
                        LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 =
                            rs.Abbrev + " >";
                }
                else
                {
                    // The leading apostrophe makes Excel store the abbreviation as text instead of
                    // converting it to a number or a date.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 =
                        "'" + rs.Abbrev;
                }

                LegacyReportsStaticFunctions.CenterAndBold(myCell, 1);
                LegacyReportsStaticFunctions.CenterAndBold(myCell, 2);
            }
            else
            {
                // For type 3 results under iType 4, 6, 1 or 7, two columns are inserted ahead of
                // the main one: an ID column, then a JE Ref column.
                if (rs.Type == 3 && (iType == 4 || iType == 6 || iType == 1 || iType == 7))
                {
                    // Conversion.Str pads non-negative numbers with a leading space, so Trim is
                    // needed. For example, UID 42 gives "ID-42".
                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "ID-" +
                        Conversion.Str(rs.UID).Trim();
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "ID-" +
                        Conversion.Str(rs.UID).Trim();
                    LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1].HorizontalAlignment =
                        XlVAlign.xlVAlignCenter;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment =
                        XlVAlign.xlVAlignCenter;

                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font.SetBoldSafely(
                        true);

                    // Advancing after each extra column makes the next write at iColumn + 1 land
                    // in a fresh column. Starting at 5, the ID column is 6, the UQ column is 7 and
                    // the main column is 8.
                    iColumn = iColumn + 1;

                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "UQ-" +
                        Conversion.Str(rs.UID).Trim();
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 =
                        "JE Ref #";
                    LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1].HorizontalAlignment =
                        XlVAlign.xlVAlignCenter;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment =
                        XlVAlign.xlVAlignCenter;

                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font.SetBoldSafely(
                        true);

                    iColumn = iColumn + 1;
                }

                // Only type 4 results under iType 6, 7 or 5 also get sFormula in row 9. Row 10
                // gets the UID either way, as text.
                if (rs.Type == 4 && (iType == 6 || iType == 7 || iType == 5))
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "'" +
                        rs.UID;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[9, iColumn + 1].Value2 = sFormula;
                }
                else
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "'" +
                                                                                        rs.UID;
                }

                // The date rules here are the same as in date-only mode, applied at iColumn + 1
                // instead of myCell.Column.
                if (rs.Type == 2)
                {
                    if (iTBType == 2 && rs.UID == 1)
                        LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 =
                            g_szCPBDateByBinderGuid;
                    else
                        LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 =
                            g_szCPEDateByBinderGuid;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].NumberFormat =
                        m_sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 =
                        DateTime.Parse(AA.PPEDATE(LegacyReportsGlobalVariables.binderGuid,
                            rs.Sequence));
                    LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].NumberFormat =
                        m_sDateFormat;
                }

                if (rs.Type == 5)
                {
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                        LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 =
                            "< " + rs.Abbrev;
                    else
                        LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 =
                            rs.Abbrev + " >";
                }
                else
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "'" +
                        rs.Abbrev;
                }

                // In this mode, centering and bold are applied directly to the row 11 cell, not
                // through CenterAndBold.
                LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment =
                    XlVAlign.xlVAlignCenter;
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font.SetBoldSafely(
                    true);
            }

            // Nothing meaningful is returned. Callers see the effect only in the sheet and in
            // iColumn.
            result = null;

            return result;
        }
    }
}
