/*
 * Places journal entry detail lines from the database under their accounts on the active Excel
 * trial balance sheet, driving the shared Excel application object. ProcessJEinTB runs one query
 * for the current trial balance, ordered by account and mapping UID. For each account it finds the
 * account's row, inserts detail rows beneath it, and writes each line's id, reference and signed
 * amount into the balance column found by FindColumnInRow10 and two reference columns to its left.
 * It shares Sheet1Bottom and HeaderCollection with the rest of the class, growing the first for
 * each inserted row and shifting the second for each inserted column.
 */
using System;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;
using Galdalin.TrialBalance.Infrastructure;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Foundation.Diagnostics;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Normal completion returns null; all results are side effects on the sheet. When
		/// blnLSReport is true, the view filter is dropped from the query, and ID-/UQ- columns are
		/// found or created instead of being assumed to sit just left of the balance column.
		/// </summary>
		private object ProcessJEinTB(bool blnLSReport = false)
		{
			object ProcessJEinTBRet = default(object);
			// The timer is disposed when the using block ends, on both the normal and the rethrow
			// path.
			using( var ft = new FunctionTimer() )
			{
				try
				{
					string strSQLLocal = String.Empty;
					int numRow = 0;
					string curAcctNo = String.Empty;
					int numCol = 0;
					int curUID = 0;
					int jeRow = 0;
					int addCol = 0;
					int jeCol = 0;
					Range rngACCT = null;
					string wsName = String.Empty;
					int intWSStartRow = 5;
					int intWSColBalance = 13;
					
					ADORecordSetHelper tRS;
					if ( blnLSReport == true )
					{
						// Ordering by account, then UID, makes each account's lines one contiguous
						// run, which the inner loop below relies on.
						strSQLLocal = "SELECT DISTINCT " + " jh.JournalEntryNo AS JE_Num," + " jd.JournalEntryDetailIntID AS JD_UID," + " a.AccountCharNo AS Account," + "m.BalanceTypePeriodMappingIntID AS UID," + " m.Abbreviation AS Abbrev," + " jd.Debit," + " jd.Credit" + " FROM " + " JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON " + "  m.BalanceTypeIntID = t.BalanceTypeIntID ON " + "  (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND " + "  jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON " + "  (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND " + "  m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER JOIN JournalEntryDetail AS jd ON" + " (a.AccountIntID = jd.AccountIntID AND " + "  jd.TrialBalanceIntID = a.TrialBalanceIntID) ON " + "  jh.JournalEntryGuid = jd.JournalEntryGuid" + " WHERE " + "   jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + "" + " ORDER BY " + "   a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
					}
					else
					{
						// Same query, restricted to the columns of view iColumnViewID.
						strSQLLocal = "SELECT DISTINCT " + " jh.JournalEntryNo AS JE_Num," + " jd.JournalEntryDetailIntID AS JD_UID," + " a.AccountCharNo AS Account," + "m.BalanceTypePeriodMappingIntID AS UID," + " m.Abbreviation AS Abbrev," + " jd.Debit," + " jd.Credit" + " FROM " + "  JournalEntryHeader AS jh INNER JOIN BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON " + "  m.BalanceTypeIntID = t.BalanceTypeIntID ON " + "  (jh.JournalEntryTypeIntID = t.BalanceTypeIntID AND " + "  jh.TrialBalanceIntID = m.TrialBalanceIntID) INNER JOIN ViewColumns AS v ON " + "  (m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID AND " + "  m.TrialBalanceIntID = v.TrialBalanceIntID) INNER JOIN Account AS a INNER JOIN JournalEntryDetail AS jd ON" + " (a.AccountIntID = jd.AccountIntID AND " + "  jd.TrialBalanceIntID = a.TrialBalanceIntID) ON " + "  jh.JournalEntryGuid = jd.JournalEntryGuid" + " WHERE " + "  v.ViewIntId = " + iColumnViewID.ToString() + " AND " + "  jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + "" + " ORDER BY " + "  a.AccountCharNo, m.BalanceTypePeriodMappingIntID";
					}
					
					tRS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQLLocal);
					int iSubRow = 0;
					int iUQRow = 0;
					string strID = String.Empty;
					string strUQ = String.Empty;
					// An empty result leaves the sheet untouched.
					if ( !tRS.EOF )
					{
						curAcctNo = Convert.ToString(tRS["Account"]);
						
						while ( !tRS.EOF )
						{
							// Selects rows 13 to Sheet1Bottom + 1 of column 5, then finds the cell
							// whose formula equals the account exactly, searching after the active
							// cell. If the account is not found, its record is skipped in the else
							// branch.
							LegacyReportsGlobalVariables.oxlAPP.get_Range((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[intWSColBalance, intWSStartRow], (Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, intWSStartRow]).Select();
							rngACCT = ((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Find(tRS["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
							
							if ( rngACCT != null )
							{
								rngACCT.Activate();
								
								numRow = (int) LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
								if ( numRow > 0 )
								{
									// jeRow fixes the account row. addCol is the offset below
									// jeRow of the next detail row for the current UID. jeCol - 1
									// counts the detail rows already inserted for this account.
									jeRow = numRow;
									curUID = Convert.ToInt32(tRS["UID"]);
									jeCol = 1;
									addCol = 1;
									
									numCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(tRS["UID"]));
									if ( numCol > 0 )
									{
										// Consumes every consecutive record of this account. On an
										// account change it breaks without MoveNext, so the outer
										// loop handles that record next.
										while ( !tRS.EOF )
										{
											numCol = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(tRS["UID"]));
											
											//Add a column and set the header
											if ( Convert.ToString(tRS["Account"]) == curAcctNo )
											{
												// Detail rows are shared across UID columns: a new
												// UID resets addCol to 1 and reuses rows already
												// inserted. A row is inserted only when jeCol <=
												// addCol. Example: UID 7 with two lines inserts
												// jeRow+1 and jeRow+2, leaving jeCol at 3; UID 9
												// with three lines then writes to those two rows and
												// inserts only jeRow+3.
												if ( curUID == Convert.ToDouble(tRS["UID"]) )
												{
													//Add a row for detail
													if ( jeCol <= addCol )
													{
														LegacyReportsGlobalVariables.oxlAPP.Rows[jeRow + addCol].Insert(Type.Missing, Type.Missing);
														LegacyReportsGlobalVariables.oxlAPP.Rows[jeRow + addCol].ClearContents();
														LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, 3].Value2 = "G4";
														
														// Growing Sheet1Bottom keeps later Find ranges
														// covering the shifted rows. numRow marks the last
														// detail row for the grouping below.
														Sheet1Bottom = Sheet1Bottom + 1;
														numRow = numRow + 1;
														jeCol = jeCol + 1;
													}
												}
												else
												{
													// No row is inserted for a new UID's first line,
													// because jeRow+1 already exists from the first UID.
													curUID = Convert.ToInt32(tRS["UID"]);
													addCol = 1;
												}
												
												if ( numCol > 0 )
												{
													if ( blnLSReport == true )
													{
														iSubRow = 0;
														iUQRow = 0;
														strID = "ID-" + curUID.ToString();
														strUQ = "UQ-" + curUID.ToString();
														
														// Scans from numCol - 1 down to column 5. Later
														// matches overwrite earlier ones, so the leftmost
														// matching ID- or UQ- header wins; 0 means none was
														// found.
														for ( var i = numCol - 1; i >= 5; i-- )
														{
															if ( LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Text == strID )
															{
																iSubRow = i;
															}
															if ( LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Text == strUQ )
															{
																iUQRow = i;
															}
														}
														if ( iUQRow == 0 )
														{
															// Inserting at numCol pushes the balance column one
															// to the right. numCol and every HeaderCollection
															// entry at or beyond it are advanced by one so they
															// still point at the same cells.
															LegacyReportsGlobalVariables.oxlAPP.Columns[numCol].Insert(Type.Missing, Type.Missing);
															iUQRow = numCol;
															LegacyReportsGlobalVariables.oxlAPP.Columns[iUQRow].NumberFormat = "@";
															LegacyReportsGlobalVariables.oxlAPP.Cells[10, iUQRow].Value2 = strUQ;
															LegacyReportsGlobalVariables.oxlAPP.Cells[11, iUQRow].Activate();
															LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Type.Missing, Type.Missing] = "JE Ref#";
															ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font, true);
															ExtensionFunctions_ExcelFont.SetColorIndexSafely(LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font, 2);
															
															LegacyReportsGlobalVariables.oxlAPP.Columns[iUQRow].Select();
															LegacyReportsGlobalVariables.oxlAPP.Columns[iUQRow].ColumnWidth = 15;
															LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = Constants.xlCenter;
															for ( var i = 1; i <= HeaderCollection.Count; i++ )
															{
																if ( ((CellInfo) HeaderCollection[i - 1]).Column >= numCol )
																{
																	((CellInfo) HeaderCollection[i - 1]).Column = ((CellInfo) HeaderCollection[i - 1]).Column + 1;
																}
															}
															numCol = numCol + 1;
														}
														if ( iSubRow == 0 )
														{
															// The ID column is inserted at the UQ column's
															// position, so it lands directly left of UQ and UQ
															// moves right by one. numCol and the headers shift
															// again.
															LegacyReportsGlobalVariables.oxlAPP.Columns[iUQRow].Insert(Type.Missing, Type.Missing);
															iSubRow = iUQRow;
															iUQRow = iUQRow + 1;
															LegacyReportsGlobalVariables.oxlAPP.Cells[10, iSubRow].Value2 = strID;
															LegacyReportsGlobalVariables.oxlAPP.Cells[11, iSubRow].Activate();
															LegacyReportsGlobalVariables.oxlAPP.ActiveCell[Type.Missing, Type.Missing] = strID;
															ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font, true);
															ExtensionFunctions_ExcelFont.SetColorIndexSafely(LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Font, 2);
															
															for ( var i = 1; i <= HeaderCollection.Count; i++ )
															{
																if ( ((CellInfo) HeaderCollection[i - 1]).Column >= numCol )
																{
																	((CellInfo) HeaderCollection[i - 1]).Column = ((CellInfo) HeaderCollection[i - 1]).Column + 1;
																}
															}
															numCol = numCol + 1;
														}
													}
													else
													{
														// Outside the LS report, ID and UQ columns are taken
														// to be the two columns immediately left of the
														// balance column, with no header check.
														iSubRow = numCol - 2;
														iUQRow = numCol - 1;
													}
													LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, iSubRow].Value2 = tRS["JD_UID"];
													
													// The reference text is the mapping abbreviation and
													// the journal entry number joined by " - ".
													LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, iUQRow].Formula = Convert.ToString(tRS["Abbrev"]) + " - " + Convert.ToString(tRS["JE_Num"]);
													// Debit - Credit is written as text because of the
													// leading apostrophe. A positive value is written in
													// black with a trailing space; otherwise it is
													// negated and wrapped in red parentheses. Debit 100
													// and Credit 250 give '(150.00). A zero net falls
													// into the red branch as '(0.00).
													if ( Convert.ToDouble(tRS["Debit"]) - Convert.ToDouble(tRS["Credit"]) > 0 )
													{
														LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].Formula = "'" + StringsHelper.Format(Convert.ToDouble(tRS["Debit"]) - Convert.ToDouble(tRS["Credit"]), "##,##0.00") + " ";
														LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Black));
													}
													else
													{
														wsName = "'(" + StringsHelper.Format(-1 * (Convert.ToDouble(tRS["Debit"]) - Convert.ToDouble(tRS["Credit"])), "##,##0.00") + ")";
														LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].Value2 = wsName;
														LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Red));
													}
													LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
													LegacyReportsGlobalVariables.oxlAPP.Cells[jeRow + addCol, numCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
													
													// addCol advances only when a value was written, so
													// a record whose UID has no balance column does not
													// consume a detail row.
													curAcctNo = Convert.ToString(tRS["Account"]);
													addCol = addCol + 1;
												}
											}
											else
											{
												break;
											}
											tRS.MoveNext();
										} //While Not tRS.EOF
									}
									else
									{
										// When the first record's UID has no balance column, only
										// that record is skipped. The outer loop then searches for
										// the account again.
										tRS.MoveNext();
									}
									
									// Grouping happens only if rows were inserted. Example: jeRow
									// 40 and numRow 43 give the address "41:43", built from
									// Conversion.Str values trimmed of their leading space.
									if ( numRow > jeRow )
									{
										LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(jeRow + 1).Trim() + ":" + Conversion.Str(numRow).Trim()].Select();
										((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
										TrialBalance.Infrastructure.GlobalFunctions.CallDoEvents();
										
										//Hide the rows
										if ( bShowJEDetail == true )
										{
											// Excel versions before 12 accept ShowDetail on the
											// first grouped row. Later versions go through the
											// Excel 4 SHOW.DETAIL macro, given the account row above
											// the group.
											if ( Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12 )
											{
												LegacyReportsGlobalVariables.oxlAPP.Rows[jeRow + 1].ShowDetail = true;
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + jeRow.ToString() + ",TRUE)");
											}
										}
										else
										{
											if ( Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12 )
											{
												LegacyReportsGlobalVariables.oxlAPP.Rows[jeRow + 1].ShowDetail = false;
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + jeRow.ToString() + ",FALSE)");
											}
										}
										((Worksheet) LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
									}
									
									// Stopping here avoids reading Account from the recordset
									// after its end on the next lines.
									if ( tRS.EOF )
									{
										break;
									}
								} //If numRow > 0 Then
								
								// curAcctNo takes the account of the record that stopped the inner
								// loop, so that record starts a new run.
								numRow = numRow + 1;
								curAcctNo = Convert.ToString(tRS["Account"]);
							}
							else
							{
								tRS.MoveNext();
							}
						} //While Not tRS.EOF
					}
					
					ProcessJEinTBRet = null;
				}
				catch( Exception exc )
				{
					// The exception is passed to DiscoverTrackEventsAttribute.OnException with no
					// method or instance arguments, then rethrown with throw, which keeps its
					// original stack trace.
					var exceptionAspect = new DiscoverTrackEventsAttribute();
					exceptionAspect.OnException( new MethodExecutionArgs(null,null ) { Exception = exc } );
					throw;
				} //End Try
			} //End Using
			return ProcessJEinTBRet;
		}
	} //End Class
} //End Namespace
