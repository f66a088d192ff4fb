/*
 * Writes journal-entry detail lines into the fourth worksheet of an open Excel workbook, under the
 * account rows already on that sheet. One query returns the detail rows for the current trial
 * balance, sorted by account, then mapping UID, then JE number. For each account it finds the
 * matching cell in column 5 and inserts enough blank rows below it. Each entry goes into the
 * amount column that GetTBColumnIndex maps from its UID, with reference cells beside it. The
 * inserted rows are then grouped into an outline that is expanded or collapsed according to
 * bShowJEDetail.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports {
	public partial class LegacyClassifiedDetailReport : LegacyReport {
		/// <summary>
		/// When blnLSReport is true, the query is not limited to one column view, and the ID/UQ
		/// reference columns are looked up per UID and inserted when missing. Otherwise the two
		/// columns just left of each amount column are used. Column 3, Sheet1Bottom and
		/// HeaderCollection are changed as rows and columns are inserted.
		/// </summary>
		void ProcessJEinTB(bool blnLSReport = false)
		{
			// The timer is created with the flag's text and is disposed on every exit path,
			// including the rethrow below.
			using (var functionTimer = new FunctionTimer(blnLSReport.ToString(), (Func<string>)null)) {
				try {

					string strSQL;
					Scripting.Dictionary colTBIntID = null;
					// Both queries select the same columns and sort order, and differ only in the
					// WHERE clause.
					if (blnLSReport)
					{
						// Has no ViewIntId filter, so rows from every column view of the trial
						// balance come back. DISTINCT removes the duplicates that the view join
						// can produce.
						strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, " + "a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, " + "jd.Debit, jd.Credit " + "FROM  JournalEntryHeader AS jh INNER JOIN " + "BalanceTypePeriodMapping AS m INNER JOIN " + "luBalanceType AS t ON   m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN " + "ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN " + "Account AS a ON a.TrialBalanceIntID = v.TrialBalanceIntID INNER JOIN " + "JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) AND   jh.JournalEntryGuid = jd.JournalEntryGuid " + "WHERE    jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + "ORDER BY    a.AccountCharNo, m.BalanceTypePeriodMappingIntID, jh.JournalEntryNo ";
					}
					else
					{
						// Limits the rows to the column view iColumnViewID. Both IDs are joined
						// into the SQL text as numbers.
						strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, " + "a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, " + "jd.Debit, jd.Credit " + "FROM   JournalEntryHeader AS jh INNER JOIN " + "BalanceTypePeriodMapping AS m INNER JOIN " + "luBalanceType AS t ON   m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN " + "ViewColumns AS v ON   (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN " + "Account AS a ON a.TrialBalanceIntID = v.TrialBalanceIntID INNER JOIN " + "JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   jd.TrialBalanceIntID = a.TrialBalanceIntID) AND   jh.JournalEntryGuid = jd.JournalEntryGuid " + "WHERE   v.ViewIntId = " + iColumnViewID + " " + "AND   jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + "ORDER BY   a.AccountCharNo, m.BalanceTypePeriodMappingIntID, jh.JournalEntryNo";
					}
					// Rows arrive sorted by AccountCharNo, so each account's records are
					// contiguous and can be used up by a single inner pass.
					UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);


					if (!rs.EOF)
					{

						// All later Cells, Rows and ActiveCell references act on whichever sheet
						// is active, so this selection must come first.
						LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Select();
						while (!rs.EOF)
						{
							var strAccount = Convert.ToString(rs["Account"]);

							// Selecting column 5 of the current row makes Find start after it.
							// Each new search therefore continues below the account row that was
							// handled last.
							var oChkRange = ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row, 5]);
							oChkRange.Select();
							var oRange = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[5, Type.Missing];
							// Requires a whole-cell match on the cell formulas in column 5,
							// searching row by row in the forward direction.
							Microsoft.Office.Interop.Excel.Range makeJEDetailReportRange = oRange.Find(strAccount, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);

							// A null result means the account is not on the sheet, and its first
							// record is skipped in the else branch.
							if (makeJEDetailReportRange != null )
							{
								makeJEDetailReportRange.Activate();
								int iStartRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
								if (iStartRow > 0)
								{
									// iAcctStartRow stays fixed at the account row. iStartRow
									// grows by one for each inserted row, so the span between them
									// is the block that gets grouped.
									int iAcctStartRow = iStartRow;
									int iLastUID = Convert.ToInt32(rs["UID"]);
									// iMoveCol is the row offset below the account for the next
									// entry, and it restarts at 1 for each new UID. iRowOffset - 1
									// is the number of rows inserted so far, so rows are inserted
									// only when one UID has more entries than any UID before it.
									int iRowOffset = 1;
									int iMoveCol = 1;
									string strFirstUID = Convert.ToString(rs["UID"]);
									int iLastCol = LegacyReportsStaticFunctions.GetTBColumnIndex(ref colTBIntID, ref strFirstUID);
									// If the first UID has no column, the whole account block is
									// skipped, and the else branch moves past only that one
									// record.
									if (iLastCol > 0)
									{
										while (!rs.EOF)
										{
											string strUID = Convert.ToString(rs["UID"]);
											iLastCol = LegacyReportsStaticFunctions.GetTBColumnIndex(ref colTBIntID, ref strUID);
											var strCurrentAccount = Convert.ToString(rs["Account"]);
											// A new account ends this pass without MoveNext, so
											// the outer loop picks up that record and searches for
											// its row.
											if (strCurrentAccount == strAccount)
											{

												if (iLastUID == Convert.ToDouble(rs["UID"]))
												{
													// Example: UID 7 with three entries inserts three
													// rows. A following UID 9 with two entries reuses
													// rows 1 and 2, because iRowOffset is 4 and iMoveCol
													// never goes past 3.
													if (iRowOffset <= iMoveCol)
													{
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[(double)(iAcctStartRow + iMoveCol), Type.Missing]).Insert(Type.Missing, Type.Missing);
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[(double)(iAcctStartRow + iMoveCol), Type.Missing]).ClearContents();
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), 3]).Value2 = "G4";
														// Keeps Sheet1Bottom pointing at the last sheet row
														// as rows are inserted.
														this.Sheet1Bottom++;
														iStartRow++;
														iRowOffset++;
													}
												}
												else
												{
													// On a new UID the entries go back to the first row
													// below the account, in a different column.
													iLastUID = Convert.ToInt32(rs["UID"]);
													iMoveCol = 1;
												}

												// Records whose UID has no column are skipped, and
												// iMoveCol does not advance for them.
												if (iLastCol > 0)
												{
													int iColNumID;
													int iColNumUQ;
													double dAmt;
													if (blnLSReport)
													{
														string argvKey8_2 = "ID-" + iLastUID;
														string argvKey9_2 = "UQ-" + iLastUID;
														iColNumID = LegacyReportsStaticFunctions.GetTBColumnIndex(ref colTBIntID, ref argvKey8_2);
														
														iColNumUQ = LegacyReportsStaticFunctions.GetTBColumnIndex(ref colTBIntID, ref argvKey9_2);
														// A zero index means no UQ column exists for this
														// UID. The key is removed from colTBIntID, and a
														// column is inserted at the amount column's
														// position, which pushes the amounts one column to
														// the right.
														if (iColNumUQ == 0)
														{
															object argvKey_1 = argvKey9_2;
															colTBIntID.Remove(ref argvKey_1);
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(double)iLastCol, Type.Missing]).Insert(Type.Missing, Type.Missing);
															iColNumUQ = iLastCol;
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(double)iColNumUQ, Type.Missing]).NumberFormat = "@";
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (double)iColNumUQ]).Value2 = argvKey9_2;
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (double)iColNumUQ]).Activate();
															var activeCell = LegacyReportsGlobalVariables.oxlAPP.ActiveCell;
															activeCell[Type.Missing, Type.Missing] = "JE Ref#";
															activeCell.Font.SetBoldSafely(true);
															activeCell.Font.SetColorIndexSafely(2);
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(double)iColNumUQ, Type.Missing]).Select();
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(double)iColNumUQ, Type.Missing]).ColumnWidth = 15;
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
															// HeaderCollection entries at or right of the
															// insertion point shift by one so they still point
															// at their own columns.
															int tempForEndVar = HeaderCollection.Count;
															for (int j = 1; j <= tempForEndVar; j++)
															{
																if (((Galdalin.TrialBalance.LegacyReports.CellInfo)HeaderCollection[j - 1]).Column >= iLastCol)
																{
																	((Galdalin.TrialBalance.LegacyReports.CellInfo)HeaderCollection[j - 1]).Column++;
																}
															}
															// The amount column has moved right by one because
															// of the insert.
															iLastCol++;
														}
														// The ID column is inserted at the UQ column's
														// position. The ID takes that index, and UQ, the
														// amounts and the later headers all move one column
														// to the right.
														if (iColNumID == 0)
														{
															object argvKey_1 = argvKey8_2;
															colTBIntID.Remove(ref argvKey_1);
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[(double)iColNumUQ, Type.Missing]).Insert(Type.Missing, Type.Missing);
															iColNumID = iColNumUQ;
															iColNumUQ++;
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, (double)iColNumID]).Value2 = argvKey8_2;
															((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, (double)iColNumID]).Activate();
															Microsoft.Office.Interop.Excel.Range vCell = LegacyReportsGlobalVariables.oxlAPP.ActiveCell;
															vCell[Type.Missing, Type.Missing] = argvKey8_2;
															vCell.Font.SetBoldSafely(true);
															vCell.Font.SetColorIndexSafely(2);
															int tempForEndVar = HeaderCollection.Count;
															for (int j = 1; j <= tempForEndVar; j++)
															{
																if (((Galdalin.TrialBalance.LegacyReports.CellInfo)HeaderCollection[j - 1]).Column >= iLastCol)
																{
																	((Galdalin.TrialBalance.LegacyReports.CellInfo)HeaderCollection[j - 1]).Column++;
																}
															}
															iLastCol++;
														}
													}
													else
													{
														// In the default report the ID and UQ columns always
														// sit just left of the amount column.
														iColNumID = iLastCol - 2;
														iColNumUQ = iLastCol - 1;
													}

													((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iColNumID]).Value2 = rs["JD_UID"];
													((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iColNumUQ]).Formula = Convert.ToString(rs["Abbrev"]) + " - " + Convert.ToString(rs["JE_Num"]);
													// Debit minus credit gives the signed amount. Debit
													// 1234.5 and credit 0 writes the text "1,234.50 " in
													// black. Debit 100 and credit 250 writes "(150.00)"
													// in red.
													dAmt = Convert.ToDouble(rs["Debit"]) - Convert.ToDouble(rs["Credit"]);
													// Zero goes to the else branch and is shown in
													// parentheses in red.
													if (dAmt > 0d)
													{
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).Formula = "'" + dAmt.ToString("##,##0.00") + " ";
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
													}
													else
													{
														string strAmt = "'(" + (-dAmt).ToString("##,##0.00") + ")";
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).Value2 = strAmt;
														((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
													}
													((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
													((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[(double)(iAcctStartRow + iMoveCol), (double)iLastCol]).HorizontalAlignment = (object)Microsoft.Office.Interop.Excel.Constants.xlRight;
													// strAccount already equals this record's account
													// here, because the branch above only runs on a
													// match.
													strAccount = Convert.ToString(rs["Account"]);
													iMoveCol++;
												}
											}
											else
											{
												break;
											}
											// MoveNext is reached only for records of the current
											// account; the break above skips it.
											rs.MoveNext();
										}
									}
									else
									{
										// The inner loop did not run, so the record has to be
										// moved past here, or the outer loop would find the same
										// account again.
										rs.MoveNext();
									}


									// This is true only if at least one row was inserted under
									// this account.
									if (iStartRow > iAcctStartRow)
									{
										// Conversion.Str puts a leading space in front of positive
										// numbers, and Trim removes it before the row range text
										// is built.
										LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(iAcctStartRow + 1).Trim() + ":" + Conversion.Str(iStartRow).Trim(), Type.Missing].Select();
										((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
										GlobalFunctions.CallDoEvents();
										if (this.bShowJEDetail)
										{
											// Versions below 12 expand or collapse the group
											// through Range.ShowDetail. Later versions run the
											// SHOW.DETAIL Excel 4 macro with the account row
											// number.
											if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
											{
												((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + 1, Type.Missing]).ShowDetail = true;
											}
											else
											{
												var v = "SHOW.DETAIL(1," + iAcctStartRow.ToString() + ",TRUE)";
												LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro(v);
											}
										}
										else
										{
											if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
											{                                                
												((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iAcctStartRow + 1, Type.Missing]).ShowDetail = false;												
											}
											else
											{
												var v = "SHOW.DETAIL(1," + iAcctStartRow.ToString() + ",FALSE)";
												LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro(v);                                                                                                                                                                               
											}
										}
										((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
									}

									// Once the last record has been used up, the outer loop would
									// only skip further, so it ends here.
									if (rs.EOF)
									{
										break;
									}
								}
							}
							else
							{
								// When the account is not found, only its current record is
								// skipped, and the next record searches again.
								rs.MoveNext();
							}
						}
					}
				}

				catch (Exception exc) {
					// The exception is logged and rethrown, so callers still see the failure after
					// the timer is disposed.
					GaldalinTrace.WriteException(exc);
					throw;
				}
			}
		}

	}
}
