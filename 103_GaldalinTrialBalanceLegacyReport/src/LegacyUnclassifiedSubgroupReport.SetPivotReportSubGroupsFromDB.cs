using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using VB = Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{

		[PMFHandler.PMFClassHandler]
		object SetPivotReportSubGroupsFromDB(OrderedDictionary colLeadSel)
		{
			string sql_statement;
			int i_cnt;
			string strFirstLevelIndexList;
			string strBalanceTypePeriodMappingList;
			int iRow;
			string sSelectedGroup;
			dynamic recordSelectedGroupsByMapping;

			sql_statement = string.Empty;
			i_cnt = 0;
			strFirstLevelIndexList = string.Empty;
			strBalanceTypePeriodMappingList = string.Empty;
			iRow = 0;
			sSelectedGroup = string.Empty;

			try
			{
				recordSelectedGroupsByMapping = null;

				sql_statement = string.Empty;
				i_cnt = 0;

				SetSheet1AccountFormat();

				// get list of groups to be derived based on given Level Group Index
				strFirstLevelIndexList = string.Empty;
				strFirstLevelIndexList = LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);
				g_sFirstLevelIndexList = strFirstLevelIndexList;

				// get list of report table columns in string format to format on the spreadsheet
				strBalanceTypePeriodMappingList = string.Empty;
				strBalanceTypePeriodMappingList = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(HeaderCollection);

				// Application.Cells always refers to the active sheet, so sheet 1 must be active
				// before any of the Cells writes below.
				LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Activate();
				// begin excel formatting
				LegacyReportsGlobalVariables.oxlAPP.Cells[8, 4].Value2 = "UID";
				// Overwritten straight after by GroupingID, written through sheet 1 explicitly.
				LegacyReportsGlobalVariables.oxlAPP.Cells[8, 5].Value2 = "(ALL)";
				// Account
				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 4].Value2 = "Sum of Balance";
				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 7].Value2 = "UID4";
				// UID
				((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[8, 5].Value2 = GroupingID;

				// Both lists are joined into the statement text as-is. They must already be in the
				// form the procedure parameters accept.
				sql_statement = "EXEC [dbo].[USP_TB_Bin_TBReportSelectByGroupAndSubGroup] " + "@i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + ",@i_iGroupingListIntID = " + GroupingID + " " + ",@i_iViewIntID = 1 " + ",@i_cFilterByFirstLevelIndexFlg = 'T' " + ",@i_sFirstLevelIndexList = " + strFirstLevelIndexList + " " + ",@i_cFilterByBalanceTypePeriodFlg   = 'T' " + ",@i_sBalanceTypePeriodMappingIntIDList  = " + strBalanceTypePeriodMappingList;

				recordSelectedGroupsByMapping = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(sql_statement);

				// Field 0 is left out of the header loop. Header field n goes to column 3 + n, so
				// field 1 lands in column 4. This matches the paste at column 3, where field 0
				// fills column 3.
				i_cnt = ((UpgradeHelpers.VB6.DB.RecordSetHelper)recordSelectedGroupsByMapping).FieldsMetadata.Count - 1;

				for(int countVariable3 = 1; countVariable3 <= i_cnt; countVariable3++)
				{
					// A field named "99999" is shown as a "(blank)" subgroup header instead of its
					// raw name.
					if(((UpgradeHelpers.VB6.DB.RecordSetHelper)recordSelectedGroupsByMapping).FieldsMetadata[countVariable3].ColumnName == "99999")
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, 3 + countVariable3].Value2 = "(blank)\"";
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, 3 + countVariable3].Value2 = ((UpgradeHelpers.VB6.DB.RecordSetHelper)recordSelectedGroupsByMapping).FieldsMetadata[countVariable3].ColumnName;
					}
				}

				// get the last column number and pivot the dimension on the spreadsheet
				SavePivotDimension( recordSelectedGroupsByMapping);

				// format the cells by setting their numbers to accounting
				SetSheet1NumberFormat();

				// paste the dataset on the spreadsheet
				ExcelDataTransferHelper.PasteToExcelForReport( recordSelectedGroupsByMapping, 12, 3, LegacyReportsGlobalVariables.oxlAPP);

				// create a dictionary (Collection) that contains information about the where to print the row Totals in the report
				CreateMatrixSheet1Dictionary();

                // Get the Sheet Common Information
				InitSheetCurrentRow();

				// The walk starts at row 12, the paste origin. It stops at the first row whose
				// group cell (column 4) shows no text, so a data row with an empty group ends it
				// early.
				iRow = 0;
				sSelectedGroup = string.Empty;
				// Start where the first row begins
				iRow = 12;
				// Checks to see if there are any more rows left
				while (LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 4].Text != string.Empty)
				{
					//Checks to see if the account group differs from the previous row
					if (LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 4].Text.ToString() != sSelectedGroup)
					{
						//Get the account value
						sSelectedGroup = LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 4].Text.ToString();
						if (sSelectedGroup != string.Empty && LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Text.ToString() == string.Empty)
						{
							LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "(blank)";
						}
					}
					else
					{
						//Clear the repeated account group value
						LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 4].Value2 = string.Empty;
						// Only the first row of a group keeps the group name. Later rows get an
						// empty group cell, and their empty subgroups are shown as "(blank)".
						if (LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Text.ToString() == string.Empty)
						{
							LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "(blank)";
						}
						else if (LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Text.ToString() == "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz")
						{
							// print the subtotal
							LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = string.Empty;
							// A subgroup of all "z" characters marks the subtotal row of a group.
							// It is only checked on rows repeating the previous group, and it is
							// rewritten as "<group> Total" with the subgroup cell cleared.
							LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 4].Value2 = sSelectedGroup + " Total";
						}
					}
					// Checks to see how many rows were processed... new row
					iRow = iRow + 1;
				}
			}
			catch (System.Exception excep)
			{
				// Errors are logged and shown to the user but not rethrown, so the caller always
				// gets null and a partly written sheet may remain.
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}

			return null;
		}
	}
    }
