/*
 * Writes the header cells for one report column into the Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP, choosing the content by the column's Type. In full mode it
 * fills rows 9 to 12 at column iColumn + 1. In date-only mode it rewrites just the row 11 label
 * and row 12 date at myCell's column. iColumn is passed by ref so that a Type 3 column, which adds
 * two leading columns, moves the caller's position forward. Any exception is traced and swallowed.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data.SqlLibrary;
using Galdalin.CommonLibrary.Exceptions;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.BusinessEntities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Log;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.TrialBalance.DAL;
using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// iTBType only matters for Type 2 columns, where together with UID it picks the beginning
		/// or ending period date for row 12.
		/// </summary>
		private void SetEachColumn(TBSearchResult rs, ref int iColumn, string sFormula, ref CellInfo myCell, int iTBType = 0, bool bUpdateDateOnly = false)
		{
			try
			{
				// Date-only mode writes at myCell.Column, not at iColumn. It still advances
				// iColumn by two for Type 3, so column counting matches what full mode does for
				// the same columns.
				if (bUpdateDateOnly)
				{
					if (rs.Type == 3)
					{
						iColumn = iColumn + 1;
						iColumn = iColumn + 1;
					}
					if (rs.Type == 2)
					{
						// With trial balance type 2, the column whose UID is 1 shows the beginning
						// date (g_szCPBDateByBinderGuid) and every other Type 2 column shows the
						// ending date. The leading apostrophe makes Excel keep the value as text.
						if (iTBType == 2 && rs.UID == 1)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = "'" + g_szCPBDateByBinderGuid;
						}
						else
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = "'" + g_szCPEDateByBinderGuid;
						}
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).NumberFormat = m_sDateFormat;
					}
					else if (rs.Type == 6)
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).NumberFormat = m_sDateFormat;
					}
					// A Type 5 label gets an arrow: "< " before the abbreviation when Formula
					// converts to 2, otherwise " >" after it. Other types get the abbreviation as
					// text.
					if (rs.Type == 5)
					{
						if (GaldalinConvert.ToInt32(rs.Formula) == 2)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 = "< " + rs.Abbrev;
						}
						else
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 = rs.Abbrev + " >";
						}
					}
					else
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 = "'" + rs.Abbrev;
					}
					// This mode styles the cell through the shared CenterAndBold helper rather
					// than setting alignment and bold directly.
					LegacyReportsStaticFunctions.CenterAndBold(myCell, 1);
					LegacyReportsStaticFunctions.CenterAndBold(myCell, 2);
				}
				else
				{
					// Conversion.Str puts a leading space before non-negative numbers, so Trim is
					// needed to get "ID-7" instead of "ID- 7".
					if (rs.Type == 3)
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1]).Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
						((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
						ExtensionFunctions_ExcelFont.SetBoldSafely(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font, true);
						// Each increment moves the following writes one column right. For example,
						// with iColumn 5, ID goes in column 6, "JE Ref #" goes in column 7, the
						// UID and label go in column 8, and iColumn leaves as 7.
						iColumn = iColumn + 1;
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1]).Value2 = "UQ-" + Conversion.Str(rs.UID).Trim();
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Value2 = "JE Ref #";
						((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
						ExtensionFunctions_ExcelFont.SetBoldSafely(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font, true);
						iColumn = iColumn + 1;
					}
					// Only Type 4 columns also put the caller's formula in row 9; every type
					// writes its UID as text in row 10.
					if (rs.Type == 4)
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1]).Value2 = "'" + rs.UID.ToString();
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, iColumn + 1]).Value2 = sFormula;
					}
					else
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1]).Value2 = "'" + rs.UID.ToString();
					}
					if (rs.Type == 2)
					{
						if (iTBType == 2 && rs.UID == 1)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1]).Value2 = "'" + g_szCPBDateByBinderGuid;
						}
						else
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1]).Value2 = "'" + g_szCPEDateByBinderGuid;
						}
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1]).NumberFormat = m_sDateFormat;
					}
					else if (rs.Type == 6)
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1]).Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid)LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iColumn + 1]).NumberFormat = m_sDateFormat;
					}
					// Uses the same arrow rule as date-only mode, but writes to the current
					// iColumn + 1 position.
					if (rs.Type == 5)
					{
						if (GaldalinConvert.ToInt32(rs.Formula) == 2)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Value2 = "< " + rs.Abbrev;
						}
						else
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Value2 = rs.Abbrev + " >";
						}
					}
					else
					{
						((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Value2 = "'" + rs.Abbrev;
					}
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
					ExtensionFunctions_ExcelFont.SetBoldSafely(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn + 1]).Font, true);
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged, so iColumn may already have been advanced for Type 3
				// while some cells are left unwritten.
				GaldalinTrace.WriteException(ex);
			}
		}
	}
}
