/*
 * Writes journal-entry detail lines into the summary worksheet beneath the matching account rows.
 * It queries journal entry details for the current trial balance, ordered by account and mapping
 * UID, and restricts them to view iColumnViewID unless blnLSReport is set. For each account it
 * finds in column 5 from row 13 down, it inserts rows for the entries, fills an ID cell, a
 * reference cell and an amount cell in columns located through row 10, and then outlines the new
 * rows under the account row. Inserting rows and columns changes shared state: Sheet1Bottom grows
 * and HeaderCollection column positions shift. The method returns null.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Reflection;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.Utils;
using Conversion = Microsoft.VisualBasic.Conversion;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		private object ProcessJEinTB(bool blnLSReport = false)
		{
			using (new FunctionTimer())
			{
				string strSQL = string.Empty;
				int iStartRow = 0;
				string strAccount = string.Empty;
				int iLastCol = 0;
				int iAcctStartRow = 0;
				int iMoveCol = 0;
				int iLastUID = 0;
				int iRowOffset = 0;
				Range range = null;
				string strAmt = string.Empty;
				// Account numbers are searched in this column, and the row-10 header scan in the
				// LS branch stops here.
				int iAccountCol = 5;
				int iFirstRow = 13;
				if (blnLSReport)
				{
					// The LS query still joins ViewColumns but has no ViewIntId filter. Both
					// queries sort by account, then UID, because the inner loop consumes
					// consecutive records of one account and detects UID changes between them.
					strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, a.AccountCharNo AS Account," + "m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, jd.Debit, jd.Credit FROM  JournalEntryHeader AS jh " + "INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON   m.BalanceTypeIntID = t.BalanceTypeIntID" + " ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER " + "JOIN ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   " + "m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) ON   jh.JournalEntryGuid = jd.JournalEntryGuid WHERE" + "    jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY" + "    a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
				}
				else
				{
					strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, jd.Debit, jd.Credit FROM" + "   JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON" + "   m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID =" + " m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID" + " AND   m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER JOIN JournalEntryDetail AS jd" + " ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) ON   jh.JournalEntryGuid = jd.JournalEntryGuid WHERE" + "   v.ViewIntId = " + iColumnViewID.ToString() + " AND   jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY" + "   a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
				}
				UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
				int iColNumID = 0;
				int iColNumUQ = 0;
				string strIDHeader = string.Empty;
				string strUQHeader = string.Empty;
				if (!rs.EOF)
				{
					// Seeds the account that the inner loop compares each record against.
					strAccount = Convert.ToString(rs["Account"]);
					while (!rs.EOF)
					{
						// The search range reaches Sheet1Bottom + 1, and that bound moves down as
						// rows are inserted.
						LegacyReportsGlobalVariables.oxlAPP.get_Range((object)LegacyReportsGlobalVariables.oxlAPP.Cells[iFirstRow, iAccountCol], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, iAccountCol]).Select();
						// Whole-cell match against formulas. A null result means the account has
						// no row on the sheet, so the record is skipped.
						range = LegacyReportsGlobalVariables.oxlAPP.Selection.Find(rs["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false);
						if (range == null)
						{
							rs.MoveNext();
							continue;
						}
						range.Activate();
						iStartRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
						if (iStartRow <= 0)
						{
							iStartRow++;
							strAccount = Convert.ToString(rs["Account"]);
							continue;
						}
						// iAcctStartRow stays on the account row, and iStartRow follows the last
						// inserted row. iRowOffset - 1 counts the rows inserted so far, and
						// iMoveCol is the offset below the account row for the next entry under
						// the current UID.
						iAcctStartRow = iStartRow;
						iLastUID = Convert.ToInt32(rs["UID"]);
						iRowOffset = 1;
						iMoveCol = 1;
						iLastCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rs["UID"]));
						if (iLastCol > 0)
						{
							while (!rs.EOF)
							{
								iLastCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rs["UID"]));
								if (Convert.ToString(rs["Account"]) == strAccount)
								{
									// Entries of different UIDs share the inserted rows. With 2
									// entries for UID A and 3 for UID B: A1 inserts row +1, and A2
									// inserts row +2. B1 resets iMoveCol and reuses +1, B2 reuses
									// +2, and B3 inserts +3, since iRowOffset 3 <= iMoveCol 3.
									if (iLastUID != Convert.ToDouble(rs["UID"]))
									{
										iLastUID = Convert.ToInt32(rs["UID"]);
										iMoveCol = 1;
									}
									else if (iRowOffset <= iMoveCol)
									{
										// The new row is cleared and marked "G4" in column 3.
										// Sheet1Bottom and iStartRow move down so that later
										// searches and the grouping cover it.
										LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + iMoveCol, Missing.Value].Insert(Missing.Value, Missing.Value);
										LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + iMoveCol, Missing.Value].ClearContents();
										LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, 3].Value2 = "G4";
										Sheet1Bottom++;
										iStartRow++;
										iRowOffset++;
									}
									if (iLastCol > 0)
									{
										if (blnLSReport)
										{
											iColNumID = 0;
											iColNumUQ = 0;
											strIDHeader = "ID-" + iLastUID;
											strUQHeader = "UQ-" + iLastUID;
											// Scans row 10 leftward from the amount column.
											// Because later matches overwrite earlier ones, the
											// leftmost matching header wins.
											for (int iCol = iLastCol - 1; iCol >= iAccountCol; iCol--)
											{
												if (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Text.ToString() == strIDHeader)
												{
													iColNumID = iCol;
												}
												if (LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Text.ToString() == strUQHeader)
												{
													iColNumUQ = iCol;
												}
											}
											// With no reference column, one is inserted at
											// iLastCol as a text-formatted "JE Ref#" column, and
											// the amount column moves one place right.
											if (iColNumUQ == 0)
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[iLastCol, Missing.Value].Insert(Missing.Value, Missing.Value);
												iColNumUQ = iLastCol;
												LegacyReportsGlobalVariables.oxlAPP.Columns[iColNumUQ, Missing.Value].NumberFormat = "@";
												LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColNumUQ].Value2 = strUQHeader;
												LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColNumUQ].Activate();
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Missing.Value, Missing.Value] = "JE Ref#";
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(bold: true);
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);
												LegacyReportsGlobalVariables.oxlAPP.Columns[iColNumUQ, Missing.Value].Select();
												LegacyReportsGlobalVariables.oxlAPP.Columns[iColNumUQ, Missing.Value].ColumnWidth = 15;
												LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = XlHAlign.xlHAlignCenter;
												// Cached header cells at or right of the insertion
												// point shift one column so they stay aligned with
												// the sheet.
												for (int i = 1; i <= HeaderCollection.Count; i++)
												{
													if (((CellInfo)HeaderCollection[i - 1]).Column >= iLastCol)
													{
														((CellInfo)HeaderCollection[i - 1]).Column++;
													}
												}
												iLastCol++;
											}
											if (iColNumID == 0)
											{
												// With no ID column, one is inserted at the
												// reference column's position, so ID sits left of
												// the reference column and both shift the amount
												// column right again.
												LegacyReportsGlobalVariables.oxlAPP.Columns[iColNumUQ, Missing.Value].Insert(Missing.Value, Missing.Value);
												iColNumID = iColNumUQ;
												iColNumUQ++;
												LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColNumID].Value2 = strIDHeader;
												LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColNumID].Activate();
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Missing.Value, Missing.Value] = strIDHeader;
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(bold: true);
												LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);
												for (int j = 1; j <= HeaderCollection.Count; j++)
												{
													if (((CellInfo)HeaderCollection[j - 1]).Column >= iLastCol)
													{
														((CellInfo)HeaderCollection[j - 1]).Column++;
													}
												}
												iLastCol++;
											}
										}
										else
										{
											// Outside LS mode, the ID and reference columns are
											// taken to be the two columns just left of the amount
											// column.
											iColNumID = iLastCol - 2;
											iColNumUQ = iLastCol - 1;
										}
										LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iColNumID].Value2 = rs["JD_UID"];
										// The reference reads as the abbreviation and journal
										// number joined by " - ".
										LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iColNumUQ].Formula = Convert.ToString(rs["Abbrev"]) + " - " + Convert.ToString(rs["JE_Num"]);
										// Net = Debit - Credit. A positive net is written black
										// with a trailing space. Zero or a negative net goes to
										// the red branch: Debit 100 and Credit 250 give
										// "(150.00)", and a net of 0 gives "(0.00)".
										if (Convert.ToDouble(rs["Debit"]) - Convert.ToDouble(rs["Credit"]) > 0.0)
										{
											// The leading apostrophe makes Excel keep the
											// formatted amount as text.
											LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].Formula = "'" + StringsHelper.Format(Convert.ToDouble(rs["Debit"]) - Convert.ToDouble(rs["Credit"]), "##,##0.00") + " ";
											LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].Font.Color = ColorTranslator.ToOle(Color.Black);
										}
										else
										{
											strAmt = "'(" + StringsHelper.Format(-1.0 * (Convert.ToDouble(rs["Debit"]) - Convert.ToDouble(rs["Credit"])), "##,##0.00") + ")";
											LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].Value2 = strAmt;
											LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].Font.Color = ColorTranslator.ToOle(Color.Red);
										}
										LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
										LegacyReportsGlobalVariables.oxlAPP.Cells[iAcctStartRow + iMoveCol, iLastCol].HorizontalAlignment = Constants.xlRight;
										// iMoveCol advances only when a value was written, so a
										// record whose UID has no column leaves the offset
										// unchanged.
										strAccount = Convert.ToString(rs["Account"]);
										iMoveCol++;
									}
								}
								else
								{
									// A record of another account ends this account without being
									// consumed. The outer loop then searches for that account
									// next. When strAccount still holds a skipped account, the
									// outer loop runs once more for the same record after
									// resetting strAccount.
									break;
								}
								rs.MoveNext();
							}
						}
						else
						{
							// No column for the first UID means only this record is dropped, and
							// the outer loop tries the next one.
							rs.MoveNext();
						}
						// Rows are grouped only if at least one was inserted, covering the
						// inserted rows themselves without the account row.
						if (iStartRow > iAcctStartRow)
						{
							// Conversion.Str puts a leading space before positive numbers, so Trim
							// is needed to build the "a:b" row address.
							LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(iAcctStartRow + 1).Trim() + ":" + Conversion.Str(iStartRow).Trim(), Missing.Value].Select();
							LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group();
							GlobalFunctions.CallDoEvents();
							if (bShowJEDetail)
							{
								// Older Excel versions (below 12) expand or collapse the group
								// through the row's ShowDetail. Newer ones use the SHOW.DETAIL
								// macro on the account row.
								if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
								{
									LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + 1, Missing.Value].ShowDetail = true;
								}
								else
								{
									LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iAcctStartRow.ToString() + ",TRUE)");
								}
							}
							else if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
							{
								LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + 1, Missing.Value].ShowDetail = false;
							}
							else
							{
								LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iAcctStartRow.ToString() + ",FALSE)");
							}
						}
						// iStartRow is moved past the grouped block, and strAccount takes the next
						// record's account so that the inner loop accepts it.
						if (!rs.EOF)
						{
							iStartRow++;
							strAccount = Convert.ToString(rs["Account"]);
							continue;
						}
						break;
					}
				}
				return null;
			}
		}
	}
}
