/*
 * Fills sheet 1 of the open Excel report from a stored procedure result. It builds ID lists from
 * the selected groups and the report's header columns, runs the procedure, writes the result's
 * column names as headers in row 11 and pastes the rows from row 12 down. It then maps each
 * numeric header to its sheet column so later steps can locate columns by that number.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{
		private object SetPivotReportSummaryFromDB(OrderedDictionary colLeadSel)
		{
			ADORecordSetHelper CurRecordSet = null;
			try
			{
				string sSqlStmt = string.Empty;
				int f = 0;
				this.SetSheet1AccountFormat();

				string sFirstLevelIndexIDs = string.Empty;
				sFirstLevelIndexIDs = LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);
				this.g_sFirstLevelIndexList = sFirstLevelIndexIDs;

				string sBalanceTypePeriodMappingIDs = string.Empty;
				sBalanceTypePeriodMappingIDs = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(this.HeaderCollection);

				// Sheet 1 must be active because the unqualified Application.Cells writes below go
				// to the active sheet.
				LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Activate();
				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 4].Value2 = "Sum of Balance";
				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 7].Value2 = "UID4";

				LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5].Value2 = this.GroupingID;

				// Both ID lists are spliced in as the helpers return them; the view ID is fixed at
				// 1 and both filter flags are 'T'.
				sSqlStmt = "EXEC [dbo].[USP_TB_Bin_TBReportSelectByGroup] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ,@i_iGroupingListIntID = " + this.GroupingID.ToString() + " ,@i_iViewIntID = 1 ,@i_cFilterByFirstLevelIndexFlg = 'T' ,@i_sFirstLevelIndexList = " + sFirstLevelIndexIDs + " ,@i_cFilterByBalanceTypePeriodFlg   = 'T' ,@i_sBalanceTypePeriodMappingIntIDList  = " + sBalanceTypePeriodMappingIDs;
				CurRecordSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(sSqlStmt);
				// Field 0 is skipped: with 5 fields, i runs 1 to 4 and the headers fill columns 4
				// to 7, next to the paste starting at column 3.
				f = ((RecordSetHelper)CurRecordSet).FieldsMetadata.Count - 1;
				for (int i = 1; i <= f; i++)
				{
					// A column named "99999" gets the label text instead of its name.
					if (((RecordSetHelper)CurRecordSet).FieldsMetadata[i].ColumnName == "99999")
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, 3 + i].Value2 = "(blank)\"";
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, 3 + i].Value2 = ((RecordSetHelper)CurRecordSet).FieldsMetadata[i].ColumnName;
					}
				}


				this.SavePivotDimension(CurRecordSet);
				this.SetSheet1NumberFormat();



				ExcelDataTransferHelper.PasteToExcelForReport(CurRecordSet, 12, 3, LegacyReportsGlobalVariables.oxlAPP);

				// Must run after the headers are written, since it reads row 11.
				this.CreateMatrixSheet1Dictionary();
				this.InitSheetCurrentRow();
			}
			catch (System.Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);

			}

			// Always null; failures are only traced and shown, so the caller cannot detect them.
			return null;
		}

		private object CreateMatrixSheet1Dictionary()
		{
			try
			{
				int i = 0;
				this.g_oMatrixSheet1Dictionary = new Scripting.Dictionary();

				double dTestDouble = 0.0;
				// Scans row 11 from column 5 to the first empty cell; non-numeric headers are
				// skipped, so header "3" in column 6 maps key 3 to 6.
				for (i = 5; Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text) != string.Empty; i++)
				{
					dTestDouble = 0.0;
					if (double.TryParse(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTestDouble))
					{
						int tempHeaderIndex = Convert.ToInt32(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text));
						object key = tempHeaderIndex;
						object item = i;
						this.g_oMatrixSheet1Dictionary.Add(key, item);
					}
				}
			}
			catch (System.Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);

			}

			return null;
		}
	}
}
