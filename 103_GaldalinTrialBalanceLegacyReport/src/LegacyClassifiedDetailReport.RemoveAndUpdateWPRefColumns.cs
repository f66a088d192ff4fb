using System;
using System.Globalization;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

#pragma warning disable IDE0005

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		//*******************************************************************************************
		//This Subroutine removes the wpref< and wpref> columns from the Trial Balance.
		//*******************************************************************************************
		private void RemoveWPRefcolumns()
		{
			
			try
			{
				//'Get the wpref< and the wpref> columns
				int RowIndex = 5;
				while (true)
				{
					//Start Loop
					string sAccountNumber = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, RowIndex].Value);
					
					// Row 10 holds "-1" in the column after the last data column; it is the only
					// exit, so a sheet without that marker loops past the used range.
					if (sAccountNumber == "-1")
					{
						break;
					}
					else if (sAccountNumber != "Account" && sAccountNumber != "Description")
					{
						double nAccountNumber = 0;
						// Only numeric headers are column keys; text headers such as "Account" or
						// "Description" are left in place.
						if (double.TryParse(sAccountNumber, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out nAccountNumber))
						{
							//'Check to see if the colum is valid
							string sQuery = "Columns";
							
							// A null result means the column is not in the table, and such columns
							// are kept; only a found column of type 5 is deleted.
							TBSearchResult g_rsColumnsRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, sQuery, "PrimaryKey", sAccountNumber, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							if (g_rsColumnsRS != null)
							{
								//user did not delete it
								if (g_rsColumnsRS.Type == 5)
								{
									//'Delete Column
									LegacyReportsGlobalVariables.oxlAPP.Columns[RowIndex].Delete();
									// Deleting a column shifts the next one into this index, so
									// step back; the increment below then rechecks the same index
									// rather than skipping a column.
									RowIndex--;
								}
							}
							
						}
						
					}
					RowIndex++;
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				// Rethrown to the caller, whereas UpdateWPRefColumns shows the error and
				// continues.
				throw;
			}
			return;
		}
		
		private void UpdateWPRefColumns()
		{
			
			try
			{
				//'Get the wpref< and the wpref> columns
				int RowIndex = 5;
				while (true)
				{
					//Start Loop
					string sAccountNumber = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, RowIndex].Value);
					string sLeftSideRightSideOfColumn = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[11, RowIndex].Text);
					
					if (sAccountNumber == "-1")
					{
						break;
					}
					else if (sAccountNumber != "Account" && sAccountNumber != "Description")
					{
						double nAccountNumber = 0;
						if (double.TryParse(sAccountNumber, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out nAccountNumber))
						{
							// Row 11 tells whether the work-paper reference sits on the left ("WPRef
							// >", side "1") or right ("< WPRef", side "2") of its column, as
							// AddWPRefcolumns placed it.
							if (sLeftSideRightSideOfColumn == "WPRef >" || sLeftSideRightSideOfColumn == "< WPRef")
							{
								//'Check to see if the colum is valid
								string sQuery = "Wpref_Columns";
								
								TBSearchResult g_rsColumnsRS = null;
								if (sLeftSideRightSideOfColumn == "WPRef >")
								{
									g_rsColumnsRS = g_GlobalTBSearch.Search(ref g_oWPRef_ViewRS, sQuery, "IncludeView", 0, "1", sAccountNumber, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
								}
								else if (sLeftSideRightSideOfColumn == "< WPRef")
								{
									g_rsColumnsRS = g_GlobalTBSearch.Search(ref g_oWPRef_ViewRS, sQuery, "IncludeView", 0, "2", sAccountNumber, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
								}
								
								// A reference column with no matching included-view entry is
								// deleted.
								if (g_rsColumnsRS == null)
								{
									//'Delete Column
									LegacyReportsGlobalVariables.oxlAPP.Columns[RowIndex].Delete();
									RowIndex--;
								}
							}
						}
					}
					RowIndex++;
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return;
		}
	}
}
