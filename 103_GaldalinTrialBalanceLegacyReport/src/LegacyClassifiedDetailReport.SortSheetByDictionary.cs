/*
 * Reorders a worksheet's rows against a write-to-index dictionary, and separately maps each
 * first-column key to the block of rows it heads. SortSheetByDictionary walks rows from RowB and
 * deletes rows whose key GetWriteToIndexSeq rejects. It marks out-of-sequence groups with -1 in
 * column 2, then passes the original start row to MoveReSequenceGroupToEnd. BuildDictionary fills
 * g_oDicSheet4 with one row Range per key. Both skip their work when
 * ProcessWriteToIndex(string.Empty) is true, and inner exceptions are traced and shown rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Scripting;
using DataTable = System.Data.DataTable;
using Excel = Microsoft.Office.Interop.Excel;
using Dictionary = Scripting.Dictionary;
using Convert = System.Convert;
using Trace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;


namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private void SortSheetByDictionary(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int RowB)
		{
			try
			{
				using (new FunctionTimer(RowB.ToString())) try
				{
					// Sorting runs only when ProcessWriteToIndex returns false and
					// g_oWriteToIndexDic is not null.
					if (this.ProcessWriteToIndex(string.Empty) == true)
					{ }
					else if (this.g_oWriteToIndexDic == null) { }
					else
					{
						int iRowNumber = RowB;
						int Sheet4Rows = Sheet4.UsedRange.Rows.Count;

						int SheetRows = 0;
						int ReSequenceCount = 0;
						int SheetMaybe = 0;
						_progressBar.ResetRange(Sheet4Rows - RowB);

						// Column 2 is scratch space for the -1 marks, so it is cleared both before
						// the scan and after the move.
						Sheet4.Columns[2].Clear();

						while (RowB <= Sheet4Rows)
						{
							_progressBar.Increment();
							SheetRows++;

							string sWrite = Convert.ToString(((Excel.Range)Sheet4.Cells[RowB, 1]).Value);

							// A "-4" in column 1 stops the scan early.
							if (sWrite == "-4")
							{
								break;
							}
							else if (!string.IsNullOrEmpty(sWrite))
							{
								if ((!GetWriteToIndexSeq(ref sWrite, ref SheetMaybe)))
								{
									// RowB is not advanced after a delete because the next row
									// shifts up into it, and Sheet4Rows shrinks so the loop bound
									// stays correct.
									Sheet4.Rows[RowB].EntireRow.Delete();
									Sheet4Rows--;
								}
								else if (SheetRows < SheetMaybe + ReSequenceCount)
								{
									ReSequenceCount++;

									Sheet4.Cells[RowB, 2].Value2 = -1;

									// Mark the following rows of the group (blank first column) as well.
									while (RowB < Sheet4Rows && string.IsNullOrEmpty(Convert.ToString(((Excel.Range)Sheet4.Cells[RowB + 1, 1]).Value)))
									{
										Sheet4.Cells[RowB + 1, 2].Value2 = -1;
										RowB++;
									}
									RowB++;
								}
								else
								{
									RowB++;
								}
							}
							else
							{
								RowB++;
							}
						}
						// iRowNumber keeps the starting row, since RowB has moved past the data.
						MoveReSequenceGroupToEnd(Sheet4, iRowNumber);
						Sheet4.Columns[2].Clear();
					}
				}
				catch (System.Exception e1)
				{
					Trace.WriteException(e1);
					AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(), e1);
				}
			}

			catch (System.Exception e2)
			{
				Trace.WriteException(e2);
				throw;
			}

		}
		private void BuildDictionary(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int RowB)
		{
			try
			{
			try
			{
				if (this.ProcessWriteToIndex(string.Empty) == true)
				{ }
				else
				{
					g_oDicSheet4 = new Scripting.Dictionary();
					int i = 0;
					string sB = string.Empty;
					string sB2 = string.Empty;
					i = Sheet4.UsedRange.Rows.Count;
					string sWrite = string.Empty;
					// Reading the block once into an array avoids a separate interop call per
					// cell.
					dynamic Frusheem = ((Excel.Worksheet)(LegacyReportsGlobalVariables.oxlAPP.Sheets[4]))
					.Range["A1:I50000", Type.Missing].Value;

					_progressBar.ResetRange(i - RowB);
					while (RowB <= i)
					{
						_progressBar.Increment();
						sWrite = Convert.ToString(Frusheem[RowB, 1]);
						if (!string.IsNullOrEmpty(sWrite))
						{
							sB = RowB.ToString();
							while (true)
							{
								// A group ends at the last used row or just before the next
								// non-empty key. For example, keys at rows 5 and 8 give the group
								// "5:7".
								if (RowB >= i || (!string.IsNullOrEmpty(Convert.ToString(Frusheem[RowB + 1, 1]))))
								{
									sB2 = RowB.ToString();
									Microsoft.Office.Interop.Excel.Range z = (Excel.Range)Sheet4.Rows[sB + ":" + sB2];
									// When a key repeats, the first group found is kept.
									if ((!g_oDicSheet4.Exists(sWrite)))
									{
										g_oDicSheet4.Add(sWrite, z);
									}

									break;
								}
								else
								{
									RowB++;
								}
							}
						}
						RowB++;
					}
				}
			}
			catch (System.Exception e1)
			{
				Trace.WriteException(e1);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(), e1);
			}
			
		}
			catch (System.Exception e2)
			{
				Trace.WriteException(e2);
				throw;
			}

		}
	}
}
