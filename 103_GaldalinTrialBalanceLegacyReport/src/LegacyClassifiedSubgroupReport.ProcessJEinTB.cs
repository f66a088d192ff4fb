/*
 * Writes journal-entry detail lines under each matching account row of the active Excel
 * trial-balance sheet. It reads detail records sorted by account and then by balance-type mapping,
 * and finds each account's row in column 5 from row 13 down. It inserts one new row below that
 * account row for each additional detail line. Each detail line gets its ID, an "abbreviation -
 * entry number" reference, and a signed amount in the columns that belong to its mapping. The new
 * rows are then grouped into a collapsible outline. HeaderCollection column positions and
 * Sheet1Bottom are updated whenever columns or rows are inserted, so later lookups stay aligned
 * with the sheet.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using PostSharp.Extensibility;

using System.Linq;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.Utils;

using UpgradeHelpers.VB6.DB.ADO;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.TrialBalance.BusinessLayer;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// When blnLSReport is true, the query is not limited to a column view, and the reference
		/// and ID columns are found or created by their row-10 keys. When it is false, the query is
		/// limited to iColumnViewID, and those columns are taken to be the two just left of the
		/// mapping's column. The return value is always null.
		/// </summary>
		private dynamic ProcessJEinTB(bool blnLSReport = false)
		{
			dynamic result = null;
			using (new FunctionTimer())
			{

				string strSQL = string.Empty;

				int lngJDRow = 0;
				int lngJDStartRow = 0;
				string strAccount = string.Empty;
				int lngHeaderColumn = 0;
				int lngHeaderRow = 0;
				int lngAcctKEY = 0;
				int lngUQKey = 0;
				int dc = 0;
				Microsoft.Office.Interop.Excel.Range fndrange = null;
				string dcrStr = string.Empty;

				// Worksheet column that holds the account numbers searched for each record.
				var JEIniColInSheet = 5;

				// First sheet row of the account search range.
				var FTBarRow = 13;

				if (blnLSReport)
				{
					strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, "
						+ "a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, "
						+ "jd.Debit, jd.Credit FROM  JournalEntryHeader AS jh INNER JOIN "
						+ "BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON   "
						+ "m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   "
						+ "jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON   "
						+ "(m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   "
						+ "m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER "
						+ "JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   "
						+ "jd.TrialBalanceIntID = a.TrialBalanceIntID) ON   jh.JournalEntryGuid = "
						+ "jd.JournalEntryGuid WHERE    jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " "
						+ "ORDER BY    a.AccountCharNo, m.BalanceTypePeriodMappingIntID";

				}
				else
				{
					strSQL = "SELECT DISTINCT  jh.JournalEntryNo AS JE_Num, jd.JournalEntryDetailIntID AS JD_UID, "
						+ "a.AccountCharNo AS Account,m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, "
						+ "jd.Debit, jd.Credit FROM   JournalEntryHeader AS jh INNER JOIN "
						+ "BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON   "
						+ "m.BalanceTypeIntID = t.BalanceTypeIntID ON   (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND   "
						+ "jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON   "
						+ "(m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND   "
						+ "m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER "
						+ "JOIN JournalEntryDetail AS jd ON (a.AccountIntID = jd.AccountIntID AND   "
						+ "jd.TrialBalanceIntID = a.TrialBalanceIntID) ON   "
						+ "jh.JournalEntryGuid = jd.JournalEntryGuid WHERE   v.ViewIntId = " + iColumnViewID + " AND   "
						+ "jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " "
						+ "ORDER BY   a.AccountCharNo, m.BalanceTypePeriodMappingIntID";

				}

				// Rows arrive ordered by account and then by mapping ID, so each account's details
				// are contiguous and the inner loop can stop at the first record for another
				// account.
				ADORecordSetHelper rstemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);

				lngHeaderRow = 0;
				lngUQKey = 0;

				string strTemplateKey = String.Empty;
				string strFormKey = String.Empty;

				if (!rstemp.EOF)
				{
					strAccount = Convert.ToString(rstemp["Account"]);

					while (!rstemp.EOF)
					{
						// The search range runs to Sheet1Bottom + 1, which grows as detail rows
						// are inserted, so accounts pushed down by earlier insertions stay inside
						// it.
						LegacyReportsGlobalVariables.oxlAPP.get_Range((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[FTBarRow, JEIniColInSheet], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, JEIniColInSheet]).Select();
						// The search matches whole cell contents, so account "10" does not match a
						// cell holding "100"; a miss returns null and the record is skipped.
						fndrange = ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(rstemp["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false);

						if (fndrange != null)
						{
							fndrange.Activate();

							lngJDRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;

							if (lngJDRow > 0)
							{
								//Done with find

								// Start inserting JD Balance column at the current account, just in case there
								// are more than 1 same account

								lngJDStartRow = lngJDRow;
								// lngAcctKEY tracks the mapping currently being written; dc is the
								// offset below the account row for the next detail line, starting
								// at the row just under it.
								lngAcctKEY = Convert.ToInt32(rstemp["UID"]);

								dc = 1;

								// A record whose mapping has no column in row 10 skips the detail
								// loop, and only that one record is consumed.
								lngHeaderColumn = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rstemp["UID"]));

								if ((lngHeaderColumn > 0))
								{
									// Consumes every record for strAccount, leaving the recordset
									// on the first record of the next account or at EOF.
									while (!rstemp.EOF)
									{
										lngHeaderColumn = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(rstemp["UID"]));

										if (Convert.ToString(rstemp["Account"]) == strAccount)
										{
											if (lngAcctKEY == Convert.ToDouble(rstemp["UID"]))
											{

												//  Add More Row for each JD UID

												if (lngJDStartRow + dc > lngJDRow)
												{
													// A row is inserted only when the offset passes the
													// last detail row already made. For example, two
													// mappings with three and two lines for one account
													// insert rows start+1 through start+3, and the
													// second mapping reuses start+1 and start+2.
													LegacyReportsGlobalVariables.oxlAPP.Rows[lngJDStartRow + dc].Insert();
													LegacyReportsGlobalVariables.oxlAPP.Rows[lngJDStartRow + dc].ClearContents();

													LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, 3].Value2 = "G4";

													Sheet1Bottom += 1;

													lngJDRow += 1;
												}
											}
											else
											{
												// A new mapping within the same account restarts at
												// the first detail row, so its lines share rows with
												// earlier mappings but use different columns.
												lngAcctKEY = Convert.ToInt32(rstemp["UID"]);
												dc = 1;
											}

											//  Find New Header
											if (lngHeaderColumn > 0)
											{
												if (blnLSReport)
												{
													//Check for Header

													lngHeaderRow = 0;

													lngUQKey = 0;

													strTemplateKey = "ID-" + lngAcctKEY.ToString();

													strFormKey = "UQ-" + lngAcctKEY.ToString();

													// Scans row 10 leftward from just before the amount
													// column to column 5. Because the scan runs right to
													// left, the leftmost cell matching each key is the
													// one kept.
													for (int i = lngHeaderColumn - 1, loopTo = 5; i >= loopTo; i--)
													{
														if (LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Text == strTemplateKey)
														{
															lngHeaderRow = i
;
														}

														if (LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Text == strFormKey)
														{
															lngUQKey = i
;
														}
													}

													// Check, in case shift is off, form and template will go same columns

													if (lngUQKey == 0)
													{
														// Inserting at the amount column pushes it one
														// column right, so the new reference column sits
														// just to its left.
														LegacyReportsGlobalVariables.oxlAPP.Columns[lngHeaderColumn].Insert();

														lngUQKey = lngHeaderColumn;

														LegacyReportsGlobalVariables.oxlAPP.Columns[lngUQKey].NumberFormat = "@";
														LegacyReportsGlobalVariables.oxlAPP.Cells[10, lngUQKey].Value2 = strFormKey;
														LegacyReportsGlobalVariables.oxlAPP.Cells[11, lngUQKey].Activate();
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Type.Missing, Type.Missing] = "JE Ref#";
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(true);
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);

														LegacyReportsGlobalVariables.oxlAPP.Columns[lngUQKey].Select();
														LegacyReportsGlobalVariables.oxlAPP.Columns[lngUQKey].ColumnWidth = 15;

														LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;

														//Adjust the Collection for the new header location

														for (
															int i = 1;
															i <= HeaderCollection.Count;
															i++
														)

														{
															// Any stored header at or right of the insertion
															// point moves one column to match the sheet.
															if (((CellInfo)this.HeaderCollection[i - 1]).Column >= lngHeaderColumn)
															{
																((CellInfo)this.HeaderCollection[i - 1]).Column += 1;
															}
														}

														lngHeaderColumn += 1;
													}

													if (lngHeaderRow == 0)
													{
														// Inserting at the reference column puts the ID
														// column to its left and shifts both the reference
														// and amount columns right by one.
														LegacyReportsGlobalVariables.oxlAPP.Columns[lngUQKey].Insert();

														lngHeaderRow = lngUQKey;
														lngUQKey += 1;
														LegacyReportsGlobalVariables.oxlAPP.Cells[10, lngHeaderRow].Value2 = strTemplateKey;
														LegacyReportsGlobalVariables.oxlAPP.Cells[11, lngHeaderRow].Activate();
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Type.Missing, Type.Missing] = strTemplateKey;
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetBoldSafely(true);
														LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font.SetColorIndexSafely(2);

														//Adjust the Collection for the new header location


														for (
															int i =
																1;

															i <= HeaderCollection.Count;

															i++
														)

														{
															if (((CellInfo)this.HeaderCollection[i - 1]).Column >= lngHeaderColumn)
															{
																((CellInfo)this.HeaderCollection[i - 1]).Column += 1;
															}
														}

														lngHeaderColumn += 1;
													}
												}
												else
												{
													// Assumes the view layout places the ID and
													// reference columns immediately left of each amount
													// column.
													lngHeaderRow = lngHeaderColumn - 2;
													lngUQKey = lngHeaderColumn - 1;
												}

												LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderRow].Value2 = rstemp["JD_UID"];

												LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngUQKey].Formula = Convert.ToString(rstemp["Abbrev"]) + " - " + Convert.ToString(rstemp["JE_Num"]);

												// A positive net (debit minus credit) is written as
												// black text with a trailing space. For example,
												// debit 100 and credit 250.5 give -150.5, which is
												// written as "(150.50)" in red. A zero net also
												// takes the red branch and shows "(0.00)".
												if ((Convert.ToDouble(rstemp["Debit"]) - Convert.ToDouble(rstemp["Credit"])) > 0)
												{
													LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].Formula = "'" + StringsHelper.Format(Convert.ToDouble(rstemp["Debit"]) - Convert.ToDouble(rstemp["Credit"]), "##,##0.00") + " ";

													LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
												}
												else
												{
													// The leading apostrophe makes Excel store the
													// formatted amount as text rather than a number.
													dcrStr = "'(" + StringsHelper.Format(-1 * (Convert.ToDouble(rstemp["Debit"]) - Convert.ToDouble(rstemp["Credit"])), "##,##0.00") + ")";

													LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].Value2 = dcrStr;
													LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
												}

												// This number format only affects cells that still
												// hold numeric values; the text written above keeps
												// its own formatting.
												LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
												LegacyReportsGlobalVariables.oxlAPP.Cells[lngJDStartRow + dc, lngHeaderColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;

												strAccount = Convert.ToString(rstemp["Account"]);

												dc += 1;
											}
										}
										else
										{
											// The record belongs to another account, so it is left
											// unconsumed for the next Find.
											break;
										}

										rstemp.MoveNext();
									}
								}
								else
								{
									rstemp.MoveNext();
								}

								// Group JEs together
								if (lngJDRow > lngJDStartRow)
								{
									// Groups only the inserted detail rows, keeping the account
									// row itself visible as the summary above them.
									LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(lngJDStartRow + 1).Trim() + ":" + Conversion.Str(lngJDRow).Trim()].Select();

									LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group();

									GlobalFunctions.CallDoEvents();

									// Now Hide the JE section and do the changes
									if (bShowJEDetail)
									{
										// On Excel versions below 12, Range.ShowDetail is used; on
										// later versions, the same outline expand or collapse is
										// done through the SHOW.DETAIL macro on the account row.
										if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
										{
											LegacyReportsGlobalVariables.oxlAPP.Rows[lngJDStartRow + 1].ShowDetail = true;
										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + lngJDStartRow.ToString() + ",TRUE)");
										}
									}
									else
									{
										if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
										{
											LegacyReportsGlobalVariables.oxlAPP.Rows[lngJDStartRow + 1].ShowDetail = false;
										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + lngJDStartRow.ToString() + ",FALSE)");
										}
									}


									LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
								}
								// Stops after the last record; reading a field at EOF below would
								// fail.
								if (rstemp.EOF)
								{
									break;
								}
							}
							// Moves past the last detail row. strAccount is set to the next
							// record's account, so that account's detail loop starts matching.
							lngJDRow += 1;
							strAccount = Convert.ToString(rstemp["Account"]);
						}
						else
						{
							rstemp.MoveNext();
						}
					}
				}

				// No value is produced; callers use only the effects on the workbook.
				result = null;
			}
			return result;
		}
	}
}
