/*
 * Fills report sheets in the shared Excel application with text read through the shared database
 * connection. PopulateDetails picks one query by sheet number (account descriptions for sheet 1,
 * level-1 grouping names for sheet 2, level-2 grouping names for sheet 3) and hands the recordset
 * to a transfer helper anchored at cell F13. ProcessWPRefInColumn reads column IDs from row 10,
 * looks each one up, and for matching columns calls WPRefColumnToExcel to write notes down that
 * column from row 13. All of them depend on the global Excel application, connections and trial
 * balance IDs being set up beforehand.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
		/// <summary>
		/// Sheet numbers outside 1 to 3 do nothing. Any exception is traced and shown in a message
		/// box rather than rethrown, so the caller carries on.
		/// </summary>
		private void PopulateDetails(int iTHSheet)
		{
			using (new FunctionTimer($"{iTHSheet}"))
			{
				try
				{
					if (iTHSheet >= 1 && iTHSheet <= 3)
					{
						ADORecordSetHelper rstTemp = null;
						string strSql;

						if (iTHSheet == 1)
						{
							// Sheet 1 is filled only when Sheet1Bottom is at least 12; otherwise
							// the method writes nothing.
							if (Sheet1Bottom >= 12)
							{
								strSql = "SELECT Description FROM Account WHERE TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " Order By AccountCharNo";
								rstTemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSql);
								// The transfer helper is chosen by whether the Excel version
								// string contains the character '8' anywhere in it.
								if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
								{
									// Both branches target the same single cell, row 13 column 6
									// (F13), as the anchor for the transferred column.
									Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
									ExcelDataTransferHelper.ADOFromAccessToExcel97(rstTemp, "Description", ref targetRange);
								}
								else
								{
									Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
									ExcelDataTransferHelper.ADOFromAccessToExcel2000(rstTemp, "Description", ref targetRange);
								}
								rstTemp.Close();
							}
						}
						else if (iTHSheet == 2)
						{
							// The names are ordered by Sequence and then by FirstLevelIndex, so
							// their row order follows the grouping list order.
							strSql = "SELECT Grouping.Name FROM Grouping " + "WHERE GroupingLevel = 1 AND Grouping.GroupingListIntID = " + GroupingID.ToStringInvariant() + " AND " + "TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + "ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex ";
							rstTemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSql);
							if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
							{
								Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
								ExcelDataTransferHelper.ADOFromAccessToExcel97(rstTemp, "Name", ref targetRange);
							}
							else
							{
								Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
								ExcelDataTransferHelper.ADOFromAccessToExcel2000(rstTemp, "Name", ref targetRange);
							}
							rstTemp.Close();
						}
						else if (iTHSheet == 3)
						{
							// This is the same query as for sheet 2, filtered to GroupingLevel 2
							// instead of 1.
							strSql = "SELECT Grouping.Name FROM Grouping " + "WHERE GroupingLevel = 2 AND Grouping.GroupingListIntID = " + GroupingID.ToStringInvariant() + " AND " + "TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + "ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
							rstTemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSql);
							if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
							{
								Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
								ExcelDataTransferHelper.ADOFromAccessToExcel97(rstTemp, "Name", ref targetRange);
							}
							else
							{
								Excel.Range targetRange = LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
								ExcelDataTransferHelper.ADOFromAccessToExcel2000(rstTemp, "Name", ref targetRange);
							}
							rstTemp.Close();
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
		}
		private void ProcessWPRefInColumn(int iTHSheet)
		{
			using (new FunctionTimer($"{iTHSheet}"))
			{
				// Only columns 7 through TotalCol are scanned, and row 10 is read as the column
				// ID.
				Int32 iLastColumn = TotalCol();
				for (Int32 i = 7; i <= iLastColumn; i++)
				{
					string idString = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].get_Value(Type.Missing));
					double id;
					// The value is parsed with the current culture, and only text that parses as a
					// number goes on. The ID used for the search, though, is
					// GaldalinConvert.ToInt32 of the original string.
					if (double.TryParse(idString, global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out id))
					{
						string strSQL = "Columns";
						var columnRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, strSQL, "PrimaryKey", GaldalinConvert.ToInt32(idString), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						if(columnRS != null )
						{
							// Only columns whose looked-up Type is 5 receive work paper notes.
							if (GaldalinConvert.ToInt32(columnRS.Type) == 5)
							{
								// The sheet column i is passed as atX, and the fixed start row 13
								// as atY.
								WPRefColumnToExcel(GaldalinConvert.ToInt32(idString), i, 13);
							}
						}
					}
				}
			}
		}
		int TotalCol()
		{
			// For example, with Sheet1Left 5, iNumberOfColumns 10 and 3 JE columns, the result is
			// 5 + 10 + 3 * 2 + 1 = 22.
			return Sheet1Left + iNumberOfColumns + JeColumnCollection.Count * 2 + 1;
		}

		private void WPRefColumnToExcel(int idColumn, int atX, int atY)
		{
			ADORecordSetHelper rstTmp = new ADORecordSetHelper(string.Empty);
			// The WHERE test on W.BalanceTypePeriodMappingIntID keeps only accounts that have a
			// note for this column, in AccountCharNo order.
			string strSql = "SELECT " + "W.Note " + "FROM " + "Account AS A " + "LEFT JOIN WorkPaperReferenceText AS W ON " + "(W.TrialBalanceIntID = A.TrialBalanceIntID " + " AND " + "W.AccountIntID = A.AccountIntID) " + "WHERE " + "W.BalanceTypePeriodMappingIntID = " + idColumn.ToString() + " AND " + "A.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + "ORDER BY " + "A.AccountCharNo ";
			rstTmp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSql);

			// Each note goes one row lower than the last. atY is a by-value copy, so the caller's
			// row is unchanged.
			while (!rstTmp.EOF)
			{
				LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX].Value2 = rstTmp["Note"];
				atY = atY + 1;
				rstTmp.MoveNext();
			}
		}
	}
}
