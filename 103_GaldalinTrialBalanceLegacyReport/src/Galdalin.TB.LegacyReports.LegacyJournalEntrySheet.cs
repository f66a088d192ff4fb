/*
 * Rearranges columns and fills journal entry rows in the Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP. ProcessUpdate reads the summary records for the entry in
 * _glbJeid and finds the DEBIT, CREDIT and W/P Ref header columns. It then hands each summary that
 * has detail to ProcessEachSummary, which returns the next free row. Afterwards it clears the rows
 * below, colors the content and hides the sheet. Both methods share static fields of the partial
 * class and the global workbook and connection objects.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Infrastructure.Utility.ExcelGeneration;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{
		/// <summary>
		/// Moves the given column range one column to the right and copies the formats of the previous column into the freed column
		/// </summary>
		/// <param name="fromColumn">First column of the range</param>
		/// <param name="toColumn">Last column of the range</param>
		private static void MyXlInsert(int fromColumn, int toColumn)
        {
			try
			{
				var column = string.Empty;
				var column2 = string.Empty;
				var column3 = string.Empty;
				var column4 = string.Empty;
				// Each conversion is traced on its own, so a failing one leaves its string empty
				// and the steps below still run.
				try
				{
					column = LegacyReportsStaticFunctions.NumToXlLetter(fromColumn).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(toColumn).Trim();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
				try
				{
					column2 = LegacyReportsStaticFunctions.NumToXlLetter(fromColumn + 1).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(toColumn + 1).Trim();
				}
				catch (Exception ex2)
				{
					GaldalinTrace.WriteException(ex2);
				}
				try
				{
					column3 = LegacyReportsStaticFunctions.NumToXlLetter(fromColumn - 1).Trim();
				}
				catch (Exception ex3)
				{
					GaldalinTrace.WriteException(ex3);
				}
				try
				{
					column4 = LegacyReportsStaticFunctions.NumToXlLetter(fromColumn).Trim();
				}
				catch (Exception ex4)
				{
					GaldalinTrace.WriteException(ex4);
				}
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[column]).Cut();
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[column2]).Select();
				((dynamic)((Microsoft.Office.Interop.Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Paste();
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[column3]).Copy();
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[column4]).Select();
				// With fromColumn 3 and toColumn 5, columns 3 to 5 move to 4 to 6. Only the
				// formats of column 2 are then pasted into the emptied column 3.
				LegacyReportsGlobalVariables.oxlAPP.Selection.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
			}
			catch (Exception ex5)
			{
				// Any Excel error is traced and swallowed, so the caller never sees a failure
				// here.
				GaldalinTrace.WriteException(ex5);
			}
		}

		/// <summary>
		/// The main method called to process the data
		/// </summary>
		/// <param name="bRefreshTmp">Whether the temporary data is refreshed</param>
		/// <param name="oPro">Progress bar that is updated while processing</param>
		private static void ProcessUpdate(bool bRefreshTmp, IProgressBar oPro)
        {
            oPro.UpdateBar(40);
            // i is the worksheet row where the next summary is written, and it advances as
            // summaries are processed.
            int i = My_Next_Row(_baseRow1, 1);
            GetRsByJETYPE(_glbJeid);
            ADORecordSetHelper summary = GetSummary(_glbJeid);
            // The header columns are found before the loop, so these fields are set before any
            // summary row is written.
            _debitColumn = Find_In_Minus_1_Col(_baseRow, "DEBIT");
            _creditColumn = Find_In_Minus_1_Col(_baseRow, "CREDIT");
            _wpReferenceColumn = Find_In_Minus_1_Col(_baseRow, "W/P Ref");
            AddWpRefBackIfneeded();
            oPro.UpdateBar(50);
            while (!((RecordSetHelper)(object)summary).EOF)
            {
                object cellValue = LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1].Value2;
                if (cellValue != null && int.TryParse(cellValue.ToString(), out var result) && result == -4 && ((RecordSetHelper)(object)summary).EOF)
                {
                    break;
                }
                // Detail rows are fetched for the summary's UidColumn value, with the GUID text
                // wrapped in single quotes.
                ADORecordSetHelper rs = LegacyReportsGlobalVariables.gConnectionObject.SelectJEDetailAllbyGUID(LegacyReportsGlobalVariables.gTrialBalanceIntID, "'" + GlobalFunctions.RemoveBracketsFromGuid(Convert.ToString(((RecordSetHelper)(object)summary)[UidColumn])) + "'");
                if (rs != null && !((RecordSetHelper)(object)rs).EOF)
                {
                    // A summary is processed only when detail exists and the first detail row's
                    // UidColumn value is above zero. Otherwise it is skipped and uses no row.
                    if (Convert.ToDouble(((RecordSetHelper)(object)rs)[UidColumn]) > 0.0)
                    {
                        i = ProcessEachSummary(i, summary, bRefreshTmp);
                        // A result of -1 aborts the whole update, skipping the clearing, coloring,
                        // hiding and the 70 and 80 progress steps.
                        if (i == -1)
                        {
                            return;
                        }
                    }
                }
                if (!((RecordSetHelper)(object)summary).EOF)
                {
                    ((RecordSetHelper)(object)summary).MoveNext();
                }
            }
            oPro.UpdateBar(70);
            // Everything from row i onward is cleared, removing rows left over from earlier
            // output.
            Delete_Rest(i);
            // If the next row is past 13, rows 1 to i are colored. Otherwise ColorContent gets the
            // fixed arguments 3 and 0.
            if (i > 13)
            {
                ColorContent(1, i);
            }
            else
            {
                ColorContent(3, 0);
            }
            HideSheet();
            oPro.UpdateBar(80);
        }
	}
}
