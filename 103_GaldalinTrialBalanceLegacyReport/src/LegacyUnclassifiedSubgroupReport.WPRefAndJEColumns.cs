/*
 * Fills two kinds of extra columns in a trial balance report worksheet through the Excel interop
 * application object. ProcessWPRefColumns walks the header collection and writes a looked-up note
 * beside each matching header column for one row. Process_JE_in_TB queries journal entry detail
 * lines for one account, once per JE column, and inserts child rows below the account row when
 * needed. It writes each detail's UID, its entry label, and either an amount or a link formula
 * into those rows. It then groups the child rows into an outline that is expanded or collapsed
 * according to report settings.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using static Galdalin.TrialBalance.Infrastructure.GlobalFunctions;
using UpgradeHelpers.VB6.DB.VB6Extensions;


namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Acts only on cells and returns null in every case; the search key is the value in column
		/// 1 of row iRow, paired with the header's trimmed name.
		/// </summary>
		object	 ProcessWPRefColumns(int iRow)
		{
			TBSearchResult GlobalTBSearchExecuteResult = default(TBSearchResult);
			string[] s = new string[] { string.Empty, string.Empty };
			for (int i = 1; i <= HeaderCollection.Count; i++)
			{
				// Only headers whose ColumnType is 5 are handled, and the note goes one column to
				// the right of the header's Column, so a header at column 4 fills column 5.
				if (((CellInfo) HeaderCollection[i - 1]).ColumnType == 5)
				{                       
					s[0] = Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value);
					//Get the result of th search
					s[1] = ((CellInfo) HeaderCollection[i - 1]).Name.Trim();
					const string key = "WPRef_Text";
					GlobalTBSearchExecuteResult = g_GlobalTBSearch.Search(ref g_oWPRef_TextRS, key, "PrimaryKey", s[0], s[1], LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
					// A null search result leaves the cell as it was.
					if (GlobalTBSearchExecuteResult != null)
					{
						((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,((CellInfo) HeaderCollection[i - 1]).Column + 1]).Value2 = GlobalTBSearchExecuteResult.Note;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Returns my_row plus the largest number of detail rows found for any single JE column;
		/// with no detail at all it returns my_row unchanged and nothing is grouped.
		/// </summary>
		private int Process_JE_in_TB(int my_row, string sGroup, string sSubGroup, string my_Account)
		{
			int	Process_JE_in_TBRet = default(int);
			int iChildRow = 0;
			string sJEDetail = string.Empty;
			// Counts the child rows already inserted below my_row and is shared by all JE columns,
			// so later columns write into the rows earlier columns created.
			int iJEAdded = 0;
			int iCol = 0;
			string sAcct = string.Empty;
			string sAcct2 = string.Empty;
			string sOrderBy = string.Empty;
			ADORecordSetHelper oJEDetailRS = null;

			string sTBName = WorkpaperEntityQueries.GetName((BinderGuid) LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid) LegacyReportsGlobalVariables.TrialBalanceGuid);

			for (int j = 1; j <= JeColumnCollection.Count; j++)
			{
				sAcct = ((CellInfo) JeColumnCollection[j - 1]).Name;
				sOrderBy = " ORDER BY AccountDetail.Account, Columns.UID ";
				// Single quotes are doubled so the account and column name can sit inside SQL
				// string literals, and null is treated as empty.
				sAcct2 = " WHERE AccountDetail.Account = '" + (my_Account ?? string.Empty).Replace("'", "''") + "' And Columns.UID = '" + (sAcct ?? string.Empty).Trim().Replace("'", "''") + "'";
				iCol = ((CellInfo) JeColumnCollection[j - 1]).Column; //Integer: Column of Debit
				sJEDetail = "SELECT DISTINCT  jd.JournalEntryDetailIntID AS UID, m.Abbreviation + '-' + CONVERT(CHAR(15),jh.JournalEntryNo) AS Exp1, jd.Debit - jd.Credit AS Exp2," + " m.Abbreviation AS Abbrev, a.AccountCharNo, m.BalanceTypePeriodMappingIntID" + " FROM  JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN" + " luBalanceType AS t ON  m.BalanceTypeIntID = t.BalanceTypeIntID ON  (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND " + " jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON  (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND " + " m.TrialBalanceIntID = v.TrialBalanceIntID ) INNER JOIN" + " Account AS a INNER JOIN" + " JournalEntryDetail AS jd ON  (a.AccountIntID = jd.AccountIntID AND  a.TrialBalanceIntID = jd.TrialBalanceIntID) ON " + " (jh.JournalEntryGuid = jd.JournalEntryGuid AND  jh.TrialBalanceIntID = jd.TrialBalanceIntID) " + sAcct2 + sOrderBy;
				oJEDetailRS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sJEDetail);
				if (oJEDetailRS.RecordCount > 0)
				{
					// Rows are only added for the shortfall: if the first column has 3 details, 3
					// rows are inserted at my_row+1; if the next has 5, 2 more go in at my_row+4
					// and iJEAdded becomes 5; a column with 2 just reuses rows.
					if (iJEAdded < oJEDetailRS.RecordCount)
					{
						LegacyReportsStaticFunctions.InsertRowsForJE(iJEAdded + my_row + 1, Convert.ToInt32(oJEDetailRS.RecordCount - iJEAdded),  sGroup,  sSubGroup,  my_Account);
						// Sheet1Bottom is moved down by the same count so it stays on the sheet's
						// last row after the insert.
						Sheet1Bottom = Sheet1Bottom + Convert.ToInt32(oJEDetailRS.RecordCount - iJEAdded);
						iJEAdded = oJEDetailRS.RecordCount;
					}
					if (!bPropertyOrCreate)
					{
						// Without bPropertyOrCreate the output shifts two columns right; the UID
						// is written at iCol-1, the label at iCol and the amount or formula at
						// iCol+1.
						iCol = iCol + 2;
					}
					iChildRow = my_row;
					while (!oJEDetailRS.EOF)
					{
						((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iChildRow + 1,iCol - 1]).Value2 = oJEDetailRS[0];
						((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iChildRow + 1,iCol]).Value2 = oJEDetailRS[1];
						
						// With iWPType 1 the stored Debit minus Credit value is written; otherwise
						// a formula is built from the detail's UID (field 0) and mapping ID (field
						// 5).
						if (iWPType == 1)
						{
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iChildRow + 1,iCol + 1]).Value2 = oJEDetailRS[2];
						}
						else
						{
							using (var context = Context.Instance)
							{
								var binder = context.GetBinder((BinderGuid) TBLinkOfficeStaticFunctions.GetBinderGuid(LegacyReportsGlobalVariables.oxlAPP));
								var balance = new JournalEntryDetailTBLink(binder)
								{
									TrialBalanceName = sTBName,
									JournalEntryDetailIntID = (int) oJEDetailRS[0],
									BalanceTypePeriodMappingIntID = (int) oJEDetailRS[5]
								};
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iChildRow + 1, iCol + 1]).Value2 = "=" + balance.Formula;
							}

						}
						
						iChildRow++;
						oJEDetailRS.MoveNext();
					}
				}
			}

			Process_JE_in_TBRet = my_row + iJEAdded;

			if (iJEAdded > 0)
			{					
				// Groups the child rows from my_row+1 to the returned row, and puts the summary
				// row above them so my_row is the row that expands or collapses the group.
				LegacyReportsGlobalVariables.oxlAPP.Range[(Range) LegacyReportsGlobalVariables.oxlAPP.Cells[my_row + 1, 1],(Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Process_JE_in_TBRet, 1]].Select();
				((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group();
				((Worksheet) LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
				CallDoEvents();
				if (bShowJEDetail)
				{
					if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
					{
						((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).ShowDetail = true;
					}
					else
					{
						// From version 12 on the outline is toggled through this macro string at
						// the summary row my_row; below 12 the row's ShowDetail is set
						// directly.
						LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row + ",TRUE)");
					}
				}
				else
				{
					if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
					{
						((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).ShowDetail = false;
					}
					else
					{
						LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + my_row + ",FALSE)");
					}
				}								
				// Because the account now has journal detail, its row is unhidden when empty
				// accounts are being hidden.
				if (bHideEmptyAccounts)
				{
					if (Convert.ToBoolean(((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Hidden))
					{
						((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Hidden = false;
					}										
				}					
			}

			return Process_JE_in_TBRet;
		}
	}
}
