/*
 * Reconciles one summary record with the journal-entry rows at the current worksheet row by
 * summing, deleting or inserting rows. It returns the row where work resumes, or -1 when a step
 * fails. SetPara reads the entry number and id at the row. A match goes to ProcessEachJeSum, a
 * sheet entry ordered before the record goes to DeleteJeid, and any other case goes to
 * ProcessInsert. Most paths then re-sort the _jeRow block by debit and credit. The static _jeRow,
 * column and base-row fields and the global Excel application hold the shared state.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB.ADO;
using Range = Microsoft.Office.Interop.Excel.Range;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        private static int ProcessEachSummary(int myRow, ADORecordSetHelper rsSummary, bool bRefreshTmp)
		{
			int nextRow = 0;
			try
			{
				int jeNum = 0;
				string id = string.Empty;
				bool akStartsWith = false;

				// Only a successful DeleteJeid repeats the loop, which compares the next sheet
				// entry with the same record; every other path reaches the break.
				while (true)
				{
					// SetPara fills jeNum, id and akStartsWith; a row of zero or less skips all
					// work and is returned unchanged.
					myRow = Convert.ToInt32(SetPara(myRow, ref jeNum, ref id, ref akStartsWith));
					if (myRow > 0)
					{
						if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
						{
							ProcessSortByAccount(_jeRow.FirstContent, _jeRow.Tail, _debitColumn, _creditColumn);
						}
						// This test ignores case; the next one compares the id exactly and the
						// number as a double.
						if (jeNum == GaldalinConvert.ToInt32(rsSummary[con_JE_Num_str]) && id.ToLower() == Convert.ToString(rsSummary[UidColumn]).ToLower())
						{
							if (ProcessEachJeSum(ref myRow, rsSummary))
							{
								// In refresh mode the row advances by one; otherwise My_Next_Row
								// picks it.
								if (bRefreshTmp)
								{
									myRow++;
								}
								else
								{
									myRow = My_Next_Row(myRow, 1);
								}
							}
							else
							{
								nextRow = -1;
								return nextRow;
							}
							ProcessSortByDebitCredit(_jeRow.FirstContent, _jeRow.Tail, _debitColumn, _creditColumn);
						}
						else if (jeNum == Convert.ToDouble(rsSummary[con_JE_Num_str]) && id == Convert.ToString(rsSummary[UidColumn]))
						{
							if (ProcessEachJeSum(ref myRow, rsSummary))
							{
								if (bRefreshTmp)
								{
									myRow++;
								}
								else
								{
									myRow = My_Next_Row(myRow, 1);
								}
							}
							else
							{
								nextRow = -1;
								return nextRow;
							}
							ProcessSortByDebitCredit(_jeRow.FirstContent, _jeRow.Tail, _debitColumn, _creditColumn);
						}
						else
						{
							// Deletes when akStartsWith is false, the sheet number is lower, or
							// numbers tie and the id sorts ordinally lower, and column 1 is not
							// "-4".
							if (!akStartsWith && (jeNum < Convert.ToDouble(rsSummary[con_JE_Num_str]) || jeNum == Convert.ToDouble(rsSummary[con_JE_Num_str]) && string.CompareOrdinal(id, Convert.ToString(rsSummary[UidColumn])) < 0) && Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
							{
								if (DeleteJeid(ref myRow))
								{
									continue;
								}
								else
								{
									nextRow = -1;
									return nextRow;
								}
							}
							else
							{
								object rs = LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1].Value2;
                                if (rs != null && rs.ToString() != "-4")
								{
									if (_jeRow.Head != 0)
									{
										myRow--;
									}
									else
									{
										// With no heading yet, heading and sub rows sit just below
										// _baseRow1; for example, base 5 gives 6 and 7.
										_jeRow.SetHeadingPos(_baseRow1 + 1);
										_jeRow.SetSubPos(_baseRow1 + 2);
									}
									myRow = ProcessInsert(myRow, rsSummary, bRefreshTmp);
								}
								else
								{
									// An empty or "-4" first cell always inserts in refresh mode,
									// then places the heading at the returned row unless that cell
									// is "-4" too.
									myRow = ProcessInsert(myRow, rsSummary, true);
									if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
									{
										_jeRow.SetHeadingPos(myRow);
										_jeRow.SetSubPos(myRow + 1);
									}
								}
								ProcessSortByDebitCredit(_jeRow.FirstContent, _jeRow.Tail, _debitColumn, _creditColumn);
								if (bRefreshTmp)
								{
									if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
									{
										myRow++;
									}
								}
								else
								{
									myRow = My_Next_Row(myRow, 1);
								}
							}
						}
					}
					break;
				}
			}
			catch (Exception e)
			{
				// Exceptions are traced and swallowed, so the caller gets the row reached so far
				// instead of -1.
				GaldalinTrace.WriteException(e);
			}
			
			nextRow = myRow;

			return nextRow;
		}
    }
}
