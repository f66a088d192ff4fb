/*
 * Builds the data for a classified summary report kept in an Excel workbook.
 * SetPivotReportSummaryFromDB formats sheet 1, saves the selected groups, and writes the grouping
 * ID to sheet 1 when that cell is blank. It then runs a stored procedure for the current trial
 * balance, grouping and column view, and returns the resulting recordset.
 * CreateMatrixSheet4Dictionary reads column numbers from row 10 of sheet 2 and stores the two sum
 * values found in each column's formula in a shared field. Both methods log and show any exception
 * instead of throwing it.
 */
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Specialized;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
	/// <summary>
	/// Generate classified summary report 
	/// </summary>
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		/// <summary>
		/// Set pivot report summary from database
		/// </summary>
		/// <param name="colLeadSel"></param>
		/// <returns></returns>
		private UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SetPivotReportSummaryFromDB(OrderedDictionary colLeadSel)
		{
			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsResult = null;
			try
			{
				string sSQL = string.Empty;
				UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsReport;
				rsReport = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);

				SetSheet1AccountFormat();

				LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);

				//Get the columns selected for the report
				string sColumns = string.Empty;
				// The column list is put into the SQL text as it is, as the last argument, so it
				// must already be in a form the procedure accepts.
				sColumns = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(HeaderCollection);
				// Cell row 8, column 5 is set only when blank, so a value already there is kept.
				if (LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5].Text.ToString() == string.Empty)
				{
					LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5].Value2 = GroupingID;
				}

				//AP-5373 for new column view feature. 
				sSQL = "EXEC [dbo].[USP_TB_Bin_TBClassifiedReportSelectByGroup] "
					 + "@i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " "
					 + ",@i_iGroupingListIntID = " + GroupingID + " "
	                 + ",@i_iViewIntID = "+ iColumnViewID + " "
	                 + ",@i_cFilterByFirstLevelIndexFlg = 'F' "
	                 + ",@i_sFirstLevelIndexList = NULL "
					 + ",@i_cFilterByBalanceTypePeriodFlg   = 'T' "
					 + ",@i_sBalanceTypePeriodMappingIntIDList  = " + sColumns;
				rsReport = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(sSQL);

				rsResult = rsReport;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			// This is still null if any step above threw.
			return rsResult;
		}

		/// <summary>
		/// Create matrix sheet 4 dictionary
		/// </summary>
		/// <returns></returns>
		private object CreateMatrixSheet4Dictionary()
		{
			try
			{
				g_oMatrixSheet4Dictionary = new OrderedDictionary();
				// The loop walks across row 10 from column 7 and stops only at a cell whose value
				// reads "-1". Cells whose text is not numeric are skipped by the parse below.
				for (int iRowCount = 7; Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iRowCount].Value) != "-1"; iRowCount++)
				{
					double dColumnValue = 0.0;
					if (Double.TryParse(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iRowCount].Text), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dColumnValue))
					{
						int iColumnValue = Convert.ToInt32(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iRowCount].Text));
						string sColumnFormula = GetColumnFormula(iColumnValue);

						int iFirstSumValue = GetCurrentFirstSumValue(sColumnFormula);
						int iSecondSumValue = GetCurrentSecondSumValue(sColumnFormula);
						//To add it into g_oMatrixSheet4Dictionary dictionary
						OrderedDictionary oColmnCalculationInfo = new OrderedDictionary();

						// Both keys are random GUIDs, so only the order of insertion (first sum,
						// then second) tells the two values apart.
						string sColumnCalculation = Guid.NewGuid().ToString();

						oColmnCalculationInfo.Add(sColumnCalculation, iFirstSumValue);
						sColumnCalculation = Guid.NewGuid().ToString();
						oColmnCalculationInfo.Add(sColumnCalculation, iSecondSumValue);

						// A column is kept only if its formula is non-empty and both sums are
						// nonzero; for example, sums of 5 and 0 drop the column. A repeated column
						// number makes Add throw, which ends the scan in the catch.
						if(sColumnFormula.Length > 0 && (iFirstSumValue != 0 && iSecondSumValue != 0))
						{
							g_oMatrixSheet4Dictionary.Add(iColumnValue, oColmnCalculationInfo);
						}
					}
				}
				AddMissingColumnToSheet4Dictionary();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			// The result is held in g_oMatrixSheet4Dictionary, so this method always returns null.
			return null;
		}
	}
}
