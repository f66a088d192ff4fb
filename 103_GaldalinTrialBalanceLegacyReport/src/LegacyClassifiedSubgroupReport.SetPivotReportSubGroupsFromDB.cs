/*
 * Two report helpers share the workbook held in oxlAPP and pass exceptions to the user instead of
 * rethrowing. The first formats sheet 1, saves the selected groups and builds a column list from
 * HeaderCollection, then runs a stored procedure and returns its recordset. The second scans row
 * 10 of sheet 2 and rebuilds g_oMatrixSheet4Dictionary, mapping each column ID to the two sum
 * values taken from that column's formula.
 */
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Specialized;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		#region "Functions"

		/// <summary>
		/// Returns null when any step throws, after the error is shown, so callers must handle a
		/// null recordset.
		/// </summary>
		private ADORecordSetHelper SetPivotReportSubGroupsFromDB(OrderedDictionary colLeadSel)
		{
			ADORecordSetHelper ret;
			ret = null;
			ADORecordSetHelper rrsSPParam;
			try
			{
				rrsSPParam = null;
				string SPString;
				SPString = string.Empty;
				this.SetSheet1AccountFormat();
				LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);
				string sBalanceTypePeriodMappingIntIDList;
				sBalanceTypePeriodMappingIntIDList = string.Empty;
				sBalanceTypePeriodMappingIntIDList = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(this.HeaderCollection);
				// Cell E8 on sheet 1 gets GroupingID only when its displayed text is empty, so an
				// existing value is kept.
				if (((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5]).Text.ToString() == string.Empty)
				{
					((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5]).Value2 = GroupingID;
				}
				rrsSPParam = new ADORecordSetHelper(string.Empty);
				// First-level index filtering is switched off ('F') and balance-type period
				// filtering on ('T'), using the column list built above.
				SPString = "EXEC [dbo].[USP_TB_Bin_TBClassifiedReportSelectBySubGroup] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ,@i_iGroupingListIntID = " + GroupingID.ToString() + " ,@i_iViewIntID = " + iColumnViewID.ToString() + " ,@i_cFilterByFirstLevelIndexFlg = 'F' ,@i_sFirstLevelIndexList = NULL ,@i_cFilterByBalanceTypePeriodFlg   = 'T' ,@i_sBalanceTypePeriodMappingIntIDList  = " + sBalanceTypePeriodMappingIntIDList;
				rrsSPParam = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(SPString);
				ret = rrsSPParam;
			}
			catch (Exception e)
			{
				AppMessageBox.ShowError(e);
			}
			return ret;
		}

		/// <summary>
		/// Always returns null; its useful effect is rebuilding g_oMatrixSheet4Dictionary.
		/// </summary>
		private object CreateMatrixSheet4Dictionary()
		{
			object ret;
			ret = null;
			int i;
			int iColumnID;
			string sFormula;
			int iFirstSum;
			int iSecondSum;
			OrderedDictionary oFirstAndSecondSum;
			double temp;
			try
			{
				#region "Load Matrix Dictionary based on Data Report and Identifying Dynamic Sums"
				i = 0;
				iColumnID = 0;
				sFormula = string.Empty;
				iFirstSum = 0;
				iSecondSum = 0;
				oFirstAndSecondSum = null;
				oFirstAndSecondSum = new OrderedDictionary();
				g_oMatrixSheet4Dictionary = new OrderedDictionary();
				// Scanning starts at column 7 and stops at the first row-10 cell whose value reads
				// "-1"; cells that do not parse as numbers are skipped.
				for (i = 7; Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Value) != "-1"; i++)
				{
					temp = 0;
					if (double.TryParse(Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Text), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out temp))
					{
						iColumnID = Convert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Text);
						sFormula = GetColumnFormula(iColumnID);
						iFirstSum = GetCurrentFirstSumValue(sFormula);
						iSecondSum = GetCurrentSecondSumValue(sFormula);
						oFirstAndSecondSum = new OrderedDictionary();
						// Guid keys keep both entries distinct even when the two sums are equal,
						// with the first sum stored before the second.
						oFirstAndSecondSum.Add(Guid.NewGuid().ToString(), iFirstSum);
						oFirstAndSecondSum.Add(Guid.NewGuid().ToString(), iSecondSum);
						// A column is kept only with a non-empty formula and both sums nonzero;
						// sums 3 and 0 leave it out.
						if (sFormula.Length>0 && ((iFirstSum!=0) && (iSecondSum!=0)))
						{
							this.g_oMatrixSheet4Dictionary.Add(iColumnID, oFirstAndSecondSum);
						}
					}
				}

				#endregion

				// Runs after the scan, so it sees the columns already added.
				AddMissingColumnToSheet4Dictionary();
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
			}
			return ret;
		}

		#endregion
	}
}
