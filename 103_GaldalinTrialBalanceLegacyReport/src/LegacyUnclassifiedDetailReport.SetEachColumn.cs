/*
 * Writes the header block for one report column into the Excel worksheet held by
 * LegacyReportsGlobalVariables.oxlAPP, using row 9 for a formula, row 10 for the UID, row 11 for
 * the caption and row 12 for a date. The method has two modes. With bUpdateDateOnly it rewrites
 * only the caption and date cells at myCell.Column. Otherwise it builds the full header at iColumn
 * + 1. In both modes, a column whose rs.Type is 3 and whose iType is 1, 4, 6 or 7 is preceded by
 * two extra columns, and iColumn is advanced by two through its ref parameter.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.Db;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Always returns null; its effects are the worksheet writes and the change to iColumn.
        /// iColumn is advanced only past the two extra ID and reference columns, never past the
        /// main column itself, so iColumn + 1 names the main column both before and after the extra
        /// pair.
        /// </summary>
        private object SetEachColumn(TBSearchResult rs, int iType, ref int iColumn, string sFormula, ref CellInfo myCell, int iTBType = 0, bool bUpdateDateOnly = false)
        {
            if (bUpdateDateOnly)
            {
                // A Type 3 column gets the ID and JE reference pair when iType is 1, 4, 6 or 7;
                // any other Type or iType gets none.
                bool hasExtraColumns;
                if (rs.Type == 3)
                {
                    if (iType != 4 && iType != 6 && iType != 1)
                    {
                        hasExtraColumns = (iType == 7);
                    }
                    else
                    {
                        hasExtraColumns = true;
                    }
                }
                else
                {
                    hasExtraColumns = false;
                }
                if (hasExtraColumns)
                {
                    // No cells are written for the pair in this mode; moving iColumn by two keeps
                    // it in step with what the full mode produces for the same column.
                    iColumn++;
                    iColumn++;
                }
                if (rs.Type == 2)
                {
                    // Only UID 1 under iTBType 2 takes the CPB date. Every other Type 2 column,
                    // including UID 1 under other iTBType values, takes the CPE date.
                    if (iTBType == 2 && rs.UID == 1)
                    {
                        Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column];
                        dateCell.Value2 = g_szCPBDateByBinderGuid;
                    }
                    else
                    {
                        Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column];
                        dateCell.Value2 = g_szCPEDateByBinderGuid;
                    }
                    // The format is applied to row 12 whichever of the two dates was written.
                    Range dateFormatCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column];
                    dateFormatCell.NumberFormat = _sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column];
                    // PPEDATE's string is parsed with the current culture; an unparseable value
                    // throws FormatException and stops the header partway, after earlier cells
                    // were already written.
                    dateCell.Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
                    Range dateFormatCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column];
                    dateFormatCell.NumberFormat = _sDateFormat;
                }
                if (rs.Type == 5)
                {
                    // For Type 5, Formula holds a number. A value of 2 puts the arrow before the
                    // abbreviation, so Abbrev "NI" gives "< NI", and any other value gives "NI >".
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                    {
                        Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column];
                        captionCell.Value2 = $"< {rs.Abbrev}";
                    }
                    else
                    {
                        Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column];
                        captionCell.Value2 = $"{rs.Abbrev} >";
                    }
                }
                else
                {
                    Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column];
                    // The leading apostrophe makes Excel keep the abbreviation as text even if it
                    // looks like a number or date.
                    captionCell.Value2 = "'" + rs.Abbrev;
                }
                // Unlike the full mode, centering and bolding here go through CenterAndBold on
                // myCell, called with 1 and then 2.
                LegacyReportsStaticFunctions.CenterAndBold(myCell, 1);
                LegacyReportsStaticFunctions.CenterAndBold(myCell, 2);
            }
            else
            {
                bool hasExtraColumns;
                if (rs.Type == 3)
                {
                    if (iType != 4 && iType != 6 && iType != 1)
                    {
                        hasExtraColumns = (iType == 7);
                    }
                    else
                    {
                        hasExtraColumns = true;
                    }
                }
                else
                {
                    hasExtraColumns = false;
                }
                if (hasExtraColumns)
                {
                    // Example: with iColumn 5 and UID 42, column 6 gets "ID-42" in rows 10 and 11
                    // and iColumn becomes 6. Column 7 then gets "UQ-42" in row 10 and "JE Ref #"
                    // in row 11, and iColumn ends at 7, so the main column lands at 8.
                    Range idCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1];
                    // Conversion.Str puts a leading space before non-negative numbers, so Trim is
                    // needed to get "ID-42" rather than "ID- 42".
                    idCell.Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
                    Range idCaptionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    idCaptionCell.Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
                    // The whole column is centered, not just its header cells.
                    Range idColumn = (Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1];
                    idColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    Range idAlignCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    idAlignCell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    Range idBoldCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    idBoldCell.Font.SetBoldSafely(true);
                    iColumn++;
                    Range refCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1];
                    refCell.Value2 = "UQ-" + Conversion.Str(rs.UID).Trim();
                    Range refCaptionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    refCaptionCell.Value2 = "JE Ref #";
                    Range refColumn = (Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1];
                    refColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    Range refAlignCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    refAlignCell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    Range refBoldCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    refBoldCell.Font.SetBoldSafely(true);
                    iColumn++;
                }
                bool hasFormulaRow;
                // A Type 4 column with iType 5, 6 or 7 also gets sFormula in row 9; all other
                // columns leave row 9 untouched.
                if (rs.Type == 4)
                {
                    if (iType != 7 && iType != 6)
                    {
                        hasFormulaRow = (iType == 5);
                    }
                    else
                    {
                        hasFormulaRow = true;
                    }
                }
                else
                {
                    hasFormulaRow = false;
                }
                if (hasFormulaRow)
                {
                    Range uidCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1];
                    // Convert.ToString adds no leading space, so no trim is needed; the apostrophe
                    // keeps the UID stored as text in row 10.
                    uidCell.Value2 = "'" + Convert.ToString(rs.UID);
                    Range formulaCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, iColumn + 1];
                    // sFormula is stored as the cell value, so Excel evaluates it only if its
                    // content is a formula, such as one starting with an equals sign.
                    formulaCell.Value2 = sFormula;
                }
                else
                {
                    Range uidCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1];
                    uidCell.Value2 = "'" + Convert.ToString(rs.UID);
                }
                // Same date rules as the update-only branch, but addressed at iColumn + 1 instead
                // of myCell.Column.
                if (rs.Type == 2)
                {
                    if (iTBType == 2 && rs.UID == 1)
                    {
                        Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1];
                        dateCell.Value2 = g_szCPBDateByBinderGuid;
                    }
                    else
                    {
                        Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1];
                        dateCell.Value2 = g_szCPEDateByBinderGuid;
                    }
                    Range dateFormatCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1];
                    dateFormatCell.NumberFormat = _sDateFormat;
                }
                else if (rs.Type == 6)
                {
                    Range dateCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1];
                    dateCell.Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
                    Range dateFormatCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1];
                    dateFormatCell.NumberFormat = _sDateFormat;
                }
                // Same caption rules as the update-only branch: Formula 2 puts the arrow first,
                // anything else puts it last, and other types get an apostrophe-prefixed
                // abbreviation.
                if (rs.Type == 5)
                {
                    if (GaldalinConvert.ToInt32(rs.Formula) == 2)
                    {
                        Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                        captionCell.Value2 = $"< {rs.Abbrev}";
                    }
                    else
                    {
                        Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                        captionCell.Value2 = $"{rs.Abbrev} >";
                    }
                }
                else
                {
                    Range captionCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                    captionCell.Value2 = "'" + rs.Abbrev;
                }
                // The caption in row 11 is centered and bolded directly here rather than through
                // CenterAndBold; the UID, formula and date cells get no explicit alignment.
                Range captionAlignCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                captionAlignCell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                Range captionBoldCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1];
                captionBoldCell.Font.SetBoldSafely(true);
            }
            // The return value carries no data, so callers can ignore it.
            return null;
        }
    }
}
