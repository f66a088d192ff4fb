/*
 * Fills the detail area of the report workbook from the trial balance database, then writes
 * work-paper references under numeric column headers. PopulateDetails chooses one query by sheet
 * index 1 to 3: account descriptions, or level 1 or level 2 grouping names of the current grouping
 * list. It writes the single returned field down from row 13, column F, picking a transfer routine
 * by the Excel version string. ProcessWPRefInColumn walks row 10 from column 7 to TotalCol() and
 * looks up each numeric header; for a column-amount match it writes references starting at row 13.
 * Both methods trace and show any exception instead of rethrowing, and both return null.
 */
#region Imports

using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using UpgradeHelpers.VB6.DB.ADO;

using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL;

//***************************************************
// File:			LegacyUnclassifiedSummaryReport.cs
//***************************************************

#endregion Imports

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{



		#region Functions & Methods

		//*****************************************************
		// Procedure: PopulateDetails()
		// Description: This procedure will populate the 'Detail'
		//				table in the workbook-to-be-printed...
		//*****************************************************
		private object PopulateDetails(int iTHSheet)
		{
			// Exceptions stop at the catch below, so a failed query or transfer leaves a partly
			// filled sheet and the caller still receives null.
			try
			{

				ADORecordSetHelper recSet = null;


				string sSQL = string.Empty;


				// Any sheet index outside 1 to 3 skips the whole block and writes nothing.
				if (iTHSheet >= 1 && iTHSheet <= 3)
				{

					//This is the Account Sheet.  The information under consideration will 
					//come out of the Acount table.
					if (iTHSheet == 1)
					{

                        // The account sheet is filled only when Sheet1Bottom is at least 12; with
                        // 11 the sheet is left untouched.
                        if (Sheet1Bottom >= 12)
                        {
                            // Ordering by AccountCharNo fixes the order in which descriptions land
                            // down column F from row 13.
                            sSQL = "SELECT Description FROM Account WHERE TrialBalanceIntID = " + (LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString() + " Order By AccountCharNo";

                            recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQL);

                            // A version string containing the character '8', such as "8.0", takes
                            // the 97 routine; "9.0" takes the 2000 routine.
                            if ((LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') != -1))
                            {
                                string fieldName = "Description";
                                // Cells[13, 6] is row 13, column F, the first detail cell; the
                                // helper receives it by ref.
                                Range withVar6 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(recSet, fieldName, ref withVar6);
                            }
                            else
                            {
                                Range withVar7 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];

                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(recSet, "Description", ref withVar7);
                            }
                            // The record set is closed once its rows have been copied, before the
                            // reference is dropped.
                            recSet.Close();

                            recSet = null;   
                        }

                    }
					else if (iTHSheet == 2)
					{

						//This is for the Grouping Level 1 Sheet....

						sSQL = "SELECT Grouping.Name FROM " + "Grouping WHERE GroupingLevel = 1 " + "AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) 
							+ " AND TrialBalanceIntID = " + (LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString() 
							+ " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex ";

						// Level 1 grouping names come back ordered by Sequence, then
						// FirstLevelIndex, and fill the same column F range as the account sheet.
						recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQL);

						if ((LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') != -1))
						{
							string fieldName = "Name";
							Range withVar = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];
							ExcelDataTransferHelper.ADOFromAccessToExcel97(recSet, fieldName, ref withVar);
						}
						else
						{
							Range withVar1 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];
							ExcelDataTransferHelper.ADOFromAccessToExcel2000(recSet, "Name", ref withVar1);
						}

						recSet.Close();

						recSet = null;
					}
					else if (iTHSheet == 3)
					{

						//This is for the Grouping Level 2 Sheet....

						sSQL = "SELECT Grouping.Name FROM " + "Grouping WHERE GroupingLevel = 2 " 
							+ "AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) 
							+ " AND TrialBalanceIntID = " + (LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString() 
							+ " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";

						// Only GroupingLevel differs from the level 1 query, so both grouping
						// sheets share the same layout.
						recSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQL);

						if ((LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') != -1))
						{
							string fieldName = "Name";
							Range withVar2 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];
							ExcelDataTransferHelper.ADOFromAccessToExcel97(recSet, fieldName, ref withVar2);
						}
						else
						{
							Range withVar3 = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6];
							ExcelDataTransferHelper.ADOFromAccessToExcel2000(recSet, "Name", ref withVar3);
						}

						recSet.Close();

						recSet = null;
					}
					recSet = null;
				}

			}
			catch (Exception _Exception)
			{
				// The exception is traced before the message box, so it is logged even if the box
				// blocks.
				GaldalinTrace.WriteException(_Exception);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), _Exception);
			}
			finally
			{
			}
			return null;
		}


		//**************************************************
		// Private Function: ProcessWPRefInColumn()
		// Description: To handle WPRef transfers to the Report.
		//**************************************************
		private object ProcessWPRefInColumn(int iTHSheet)
		{
			try
			{

				string tempStr = string.Empty;

				TBSearchResult tbSR = null;

				// TotalCol() is read once, which fixes the loop's upper bound for the whole scan.
				int totalColumns = TotalCol();

				// The scan starts at column 7, to the right of the column F detail names.
				for (int totalC = 7; totalC <= totalColumns; totalC++)
				{
					tempStr = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, totalC]).get_Value());


					double rValue = 0;
					// Only headers that parse as numbers in the current culture are looked up;
					// blank or text headers are skipped.
					if (double.TryParse(tempStr, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out rValue))
                    {
						string objectInRS = "Columns";

						// The raw header text is used as the PrimaryKey value in the Columns
						// search, with the second trial balance ID and connection.
						tbSR = g_GlobalTBSearch.Search(ref g_oColumnsRS, objectInRS, "PrimaryKey", tempStr, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						if (tbSR != null)
						{
							// A null result or any other result type skips the column.
							if (tbSR.Type == (int) TBSearchType.tbsTypeColumnAmount)
							{
                                // References start at row 13 so they line up with the detail rows
                                // PopulateDetails writes.
                                WPRefColumnToExcel(GaldalinConvert.ToInt32(tempStr), totalC, 13);
							}
						}
					}
				}

				tbSR = null;

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			finally
			{
			}
			return null;
		}


		#endregion 'Functions & Methids

	}
}
