/*
 * Writes one report column's header cells into the worksheet held by the shared Excel application
 * object, either in full or refreshing only the dates and abbreviations. Full mode writes at
 * column iColumn + 1: a quoted UID in row 10, an optional formula in row 9, a date in row 12 for
 * types 2 and 6, and a bold centred abbreviation in row 11. For type 3 entries with certain iType
 * values it first adds two columns (ID and JE Ref #) and moves iColumn on by two through the ref
 * parameter, so callers must pass their running column counter. Date-only mode writes at
 * myCell.Column instead but moves iColumn the same way.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using System.Drawing;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		private object SetEachColumn(TBSearchResult rs,int iType,ref int iColumn,string sFormula,ref CellInfo myCell,int iTBType = 0,bool bUpdateDateOnly = false)
		{
			// Date-only mode writes just rows 11 and 12 at myCell.Column and leaves the UID and
			// formula rows untouched.
			if (bUpdateDateOnly)
			{

				if (rs.Type == 3)
				{

					switch (iType)
					{

						// Keeps iColumn in step with full mode, which adds two columns for these
						// types; an iColumn of 5 becomes 7.
						case 4 : 
						case 6 : 
						case 1 : 
						case 7 : 
						iColumn++;
						iColumn++;
						break;
						default:
							break;

					}

				}


				if (rs.Type == 2)
				{
					// With iTBType 2 and UID 1 the column shows the beginning date; every other
					// type 2 column shows the ending date.
					if (iTBType == 2 && rs.UID == 1)
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = g_szCPBDateByBinderGuid;
					}
					else
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = g_szCPEDateByBinderGuid;
					}
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).NumberFormat = m_sDateFormat;
				}
				else if (rs.Type == 6)
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid) LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, myCell.Column]).NumberFormat = m_sDateFormat;
				}

				// Type 5 abbreviations get an arrow: a Formula value of 2 gives "< abbrev", any
				// other value gives "abbrev >". Other types get a leading apostrophe so Excel
				// keeps the text as typed.
				if (rs.Type == 5)
				{
					if (GaldalinConvert.ToInt32(rs.Formula) == 2)
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 =(object) ("< " + rs.Abbrev);
					}
					else
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 = rs.Abbrev + " >";
					}
				}
				else
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, myCell.Column]).Value2 = "'" + rs.Abbrev;
				}

				LegacyReportsStaticFunctions.CenterAndBold(myCell, 1);
				LegacyReportsStaticFunctions.CenterAndBold(myCell, 2);
			}
			else
			{


				// For iType 4, 6, 1 or 7, a type 3 entry gets two extra columns before its own:
				// "ID-uid" in rows 10 and 11, then "UQ-uid" over a "JE Ref #" header.
				// Conversion.Str puts a leading space before non-negative numbers, so Trim is
				// needed; UID 12 gives "ID-12".
				if (rs.Type == 3)
				{

					switch (iType)
					{

						case 4 : 
						case 6 : 
						case 1 : 
						case 7 : 
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (object)(iColumn + 1)]).Value2 ="ID-" + Conversion.Str(rs.UID).Trim();
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Value2 = "ID-" + Conversion.Str(rs.UID).Trim();
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)(iColumn + 1),System.Type.Missing]).HorizontalAlignment = Excel.Constants.xlCenter;
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).HorizontalAlignment = Excel.Constants.xlCenter;
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Font.SetBoldSafely( true);
						// Each increment moves the next write one column right; starting from
						// iColumn 5, ID lands in 6, JE Ref # in 7 and the entry's own column in 8.
						iColumn++;

						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (object)(iColumn + 1)]).Value2 = "UQ-" + Conversion.Str(rs.UID).Trim();
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Value2 = "JE Ref #";
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(object)(iColumn + 1),System.Type.Missing]).HorizontalAlignment = Excel.Constants.xlCenter;
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).HorizontalAlignment = Excel.Constants.xlCenter;
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Font.SetBoldSafely( true);
						iColumn++;
						break;
						default:
							break;

					}

				}

				// sFormula is used only for type 4 entries with iType 5, 6, 7, 12, 13 or 14; in
				// every other case it is ignored.
				bool bWriteFormula = false;
				if (rs.Type == 4)
				{
					switch (iType)
					{
						case 7 : 
						case 6 : 
						case 5 : 
						case 12 : 
						case 13 : 
						case 14 : 
						bWriteFormula = true;
						break;
						default:
							break;
					}
				}

				// Both branches write the UID text with a leading apostrophe, so Excel does not
				// turn it into a number; only the formula row 9 differs.
				if (bWriteFormula)
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (object)(iColumn + 1)]).Value2 ="'" + rs.UID.ToString();
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, (object)(iColumn + 1)]).Value2 = sFormula;
				}
				else
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (object)(iColumn + 1)]).Value2 = "'" + rs.UID.ToString();
				}

				if (rs.Type == 2)
				{
					if (iTBType == 2 && rs.UID == 1)
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, (object)(iColumn + 1)]).Value2 = g_szCPBDateByBinderGuid;
					}
					else
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, (object)(iColumn + 1)]).Value2 = g_szCPEDateByBinderGuid;
					}
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, (object)(iColumn + 1)]).NumberFormat = m_sDateFormat;
				}
				else if (rs.Type == 6)
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, (object)(iColumn + 1)]).Value2 = DateTime.Parse(AutoAppProxy.PPEDATE((BinderGuid) LegacyReportsGlobalVariables.binderGuid, rs.Sequence));
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, (object)(iColumn + 1)]).NumberFormat = m_sDateFormat;
				}

				//   --------------------------------------
				//   -	 Abbrev (Row 11)
				//   --------------------------------------
				if (rs.Type == 5)
				{
					// GaldalinConvert.ToInt32 reads the Formula field as a direction flag here,
					// not as a formula.
					if (GaldalinConvert.ToInt32(rs.Formula) == 2)
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Value2 =(object) ("< " + rs.Abbrev);
					}
					else
					{
						((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Value2 = rs.Abbrev + " >";
					}
				}
				else
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Value2 = "'" + rs.Abbrev;
				}

				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).HorizontalAlignment = Excel.Constants.xlCenter;
				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (object)(iColumn + 1)]).Font.SetBoldSafely( true);
			}
			// Always returns null. The useful results are the sheet writes and the change to
			// iColumn. The entry's own column is not counted in iColumn, so the caller has to
			// advance past it.
			return  default(object);
		}
	}
}
