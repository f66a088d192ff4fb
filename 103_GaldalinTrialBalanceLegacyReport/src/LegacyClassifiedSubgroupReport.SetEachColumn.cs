/*
 * Writes the header cells of one trial-balance column into the active Excel sheet through the
 * shared oxlAPP object. Row 9 holds a formula, row 10 the column's UID key, row 11 its
 * abbreviation and row 12 a period date. SetEachColumn has two modes. It either fills a new column
 * at iColumn + 1, or only refreshes the label and date of the existing column found through
 * myCell. Type 3 columns take two helper columns, and in both modes the caller's iColumn moves
 * past them by two.
 */
using Microsoft.VisualBasic;
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Constants = Microsoft.Office.Interop.Excel.Constants;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{



		/// <summary>
		/// Returns null on every path; the work is done in the sheet and in iColumn. In full mode
		/// the main column is written at iColumn + 1, but iColumn itself is raised only for the two
		/// helper columns. myCell is only read for its Column.
		/// </summary>
		private object SetEachColumn(TBSearchResult rs, int iType, ref int iColumn, string sFormula, ref CellInfo myCell, int iTBType = 0, bool bUpdateDateOnly = false)
		{

			if (bUpdateDateOnly)
			{
				// The bitwise test reduces to rs.Type == 3. The right operand is either -1 or 13,
				// never zero, so for type 3 it gives -1 & 13 = 13, and for any other type 0.
				if (((rs.Type == 3 ? -1 : 0) & ((new int[]{4, 6, 1, 7, 14}.Contains(iType) ? -1 : 0) | 13)) != 0)
				{
					// Add an empty column for the TB UID for a linked column
					iColumn = iColumn + 1;
					// Skips both helper columns without writing them, matching the two increments
					// made in full mode.
					iColumn = iColumn + 1;
				}
				if (rs.Type == 2)
				{
					// Only UID 1 in a type 2 trial balance shows the CPB date; every other type 2
					// column shows the CPE date.
					if (iTBType == 2 && rs.UID == 1)
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 = g_szCPBDateByBinderGuid;
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 = g_szCPEDateByBinderGuid;
					}
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].NumberFormat = m_sDateFormat;
				}
				else if (rs.Type == 6)
				{
					// PPEDATE yields a string for the column's Sequence, which is parsed into a
					// DateTime; a string DateTime.Parse cannot read throws here.
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].NumberFormat = m_sDateFormat;
				}
				if (rs.Type == 5)
				{
					// For type 5, a Formula of 2 puts the marker before the abbreviation ("< X");
					// any other value puts it after ("X >").
					if (GaldalinConvert.ToInt32(rs.Formula) == 2)
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 = "< " + rs.Abbrev;
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 = rs.Abbrev + " >";
					}
				}
				else
				{
					// The leading apostrophe makes Excel keep the abbreviation as text, so entries
					// that look like numbers or dates are not converted.
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Value2 = "'" + rs.Abbrev;
				}

				LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].HorizontalAlignment = (int)Constants.xlCenter;
				ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column].Font, true);
				LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].HorizontalAlignment = (int)Constants.xlCenter;
				ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column].Font, true);
			}
			else
			{
				// Same test as in the date-only mode, true only when rs.Type is 3.
				if (((rs.Type == 3 ? -1 : 0) & ((new int[]{4, 6, 1, 7, 14}.Contains(iType) ? -1 : 0) | 13)) != 0)
				{
					// Include for an empty column for a linked column
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "ID-" + Strings.Trim(Conversion.Str(rs.UID));
					// Rows 10 and 11 both get "ID-" plus the UID. Conversion.Str pads a
					// non-negative number with a leading space, which Trim removes, so UID 42
					// gives ID-42.
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "ID-" + Strings.Trim(Conversion.Str(rs.UID));
					//bf. Formatting
					LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1, Type.Missing].HorizontalAlignment = (int)Constants.xlCenter;
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment = (int)Constants.xlCenter;
					ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Font, true);
					iColumn = iColumn + 1;
					// The second helper column is keyed "UQ-" plus the UID in row 10 and titled
					// "JE Ref #" in row 11.
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "UQ-" + Strings.Trim(Conversion.Str(rs.UID));
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "JE Ref #";
					LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1, Type.Missing].HorizontalAlignment = (int)Constants.xlCenter;
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment = (int)Constants.xlCenter;
					ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Font, true);
					// After the two increments, iColumn + 1 points past both helper columns, where
					// the main column is written.
					iColumn = iColumn + 1;
				}
				// Only type 4 columns under these report types get sFormula in row 9. Every column
				// gets its apostrophe-prefixed UID in row 10.
				if (rs.Type == 4 && new int[]{7, 6, 5, 13, 14, 12}.Contains(iType))
				{
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "'" + rs.UID.ToString();
					LegacyReportsGlobalVariables.oxlAPP.Cells[9, iColumn + 1].Value2 = sFormula;
				}
				else
				{
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1].Value2 = "'" + rs.UID.ToString();
				}
				if (rs.Type == 2)
				{
					if (iTBType == 2 && rs.UID == 1)
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 = g_szCPBDateByBinderGuid;
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 = g_szCPEDateByBinderGuid;
					}
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].NumberFormat = m_sDateFormat;
				}
				else if (rs.Type == 6)
				{
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
					LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1].NumberFormat = m_sDateFormat;
				}
				if (rs.Type == 5)
				{
					if (GaldalinConvert.ToInt32(rs.Formula) == 2)
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "< " + rs.Abbrev;
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = rs.Abbrev + " >";
					}
				}
				else
				{
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Value2 = "'" + rs.Abbrev;
				}

				// Unlike the date-only mode, this mode centres and bolds row 11 only, so the row
				// 12 date keeps its default alignment and weight.
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].HorizontalAlignment = (int)Constants.xlCenter;
				ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1].Font, true);
			}
			return null;
		}
	}
}
