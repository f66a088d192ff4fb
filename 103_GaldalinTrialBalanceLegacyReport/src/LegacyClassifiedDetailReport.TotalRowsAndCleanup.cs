/*
 * Builds the closing total rows of the classified detail sheet and tidies the sheet afterwards.
 * The three insert methods follow one pattern. If ProcessWriteToIndex claims the row key, they
 * return without touching the sheet. Otherwise InsertOldRow may reuse a row; when it returns zero
 * or less, a bold row is inserted at RowB, tagged with its key in column A and a code in column C.
 * The label and values are then written and RowB moves past the row. The cleanup methods mark rows
 * with a temporary column D formula, freeze it to values and select the marked rows with
 * SpecialCells.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_c1efbdb9;
using System;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// Returns the key even when the index path handled the row, so callers get the same key
		/// either way.
		/// </summary>
		private string InsertNI2Row(Worksheet Sheet4, ref int RowB)
		{
			try
			{
				bool bContainsCdxFormulas = false;
				string sRow = "NetIncomeLoss";
				if (ProcessWriteToIndex(sRow))
				{
					return sRow;
				}
				// A positive result is how far RowB advances; zero or less means a fresh row is
				// built below, with its step set to 1.
				int indRow = InsertOldRow(Sheet4, ref RowB, sRow);
				if (indRow <= 0)
				{
					((Range) Sheet4.Rows[RowB, Type.Missing]).Insert(Type.Missing, Type.Missing);
					((Range) Sheet4.Rows[RowB, Type.Missing]).Font.SetBoldSafely(true);
					((Range) Sheet4.Cells[RowB, 1]).Value2 = sRow;
					((Range) Sheet4.Cells[RowB, 3]).Value2 = "G10";
					// Only a freshly inserted row is flagged as containing formulas, and that flag
					// is passed to the fill routine.
					bContainsCdxFormulas = true;
					indRow = 1;
					Range labelStart = ((Range) Sheet4.Cells[RowB, 5]);
					Sheet4.Range[labelStart, ((Range) Sheet4.Cells[RowB, 6])].HorizontalAlignment = Constants.xlLeft;
					Sheet4.Range[labelStart, ((Range) Sheet4.Cells[RowB, 6])].Font.SetColorIndexSafely(5);
				}
				((Range) Sheet4.Cells[RowB, 6]).Value2 = "NET (INCOME) LOSS";
				FillInNIRow(Sheet4, RowB, bContainsCdxFormulas, 2);
				RowB = RowB + indRow;
				return sRow;
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				// The exception goes to this method's aspect handler and is rethrown with throw;
				// so its original stack trace is kept.
				AspectExceptionSupport.InsertNI2RowAspect.OnException(args);
				
				throw;
			}
		}
		private void InsertTotalGroupRowValue(Worksheet Sheet4, ref int RowB)
		{
			try
			{
				bool bContainsCdxFormulas = false;
				string sRow = "TotalAllGroup";
				if (ProcessWriteToIndex(sRow))
				{
					return;
				}
				int indRow = InsertOldRow(Sheet4, ref RowB, sRow);
				if (indRow <= 0)
				{
					((Range) Sheet4.Rows[RowB, Type.Missing]).Insert(Type.Missing, Type.Missing);
					((Range) Sheet4.Rows[RowB, Type.Missing]).Font.SetBoldSafely(true);
					((Range) Sheet4.Cells[RowB, 1]).Value2 = sRow;
					((Range) Sheet4.Cells[RowB, 3]).Value2 = "G11";
					bContainsCdxFormulas = true;
					indRow = 1;
					Range labelStart = ((Range) Sheet4.Cells[RowB, 5]);
					Range labelRange = Sheet4.Range[labelStart, ((Range) Sheet4.Cells[RowB, 6])];
					labelRange.HorizontalAlignment = Constants.xlLeft;
					labelRange.Font.SetBoldSafely(true);
					labelRange.Interior.SetColorIndexSafely(37);
				}
				((Range) Sheet4.Cells[RowB, 6]).Value2 = CONST_TAG_DESC;
				FillInTotalAllGroup(Sheet4, RowB, bContainsCdxFormulas, 0);
				string idProp = "bIncludeSumAG";
				// The property defaults to true, so the row stays visible unless the workbook sets
				// bIncludeSumAG to false.
				bool isProp = (LegacyReportsStaticFunctions.GetCDPropertyWithDefault(((Workbook) Sheet4.Application.ActiveWorkbook), idProp, true));
				((Range) Sheet4.Rows[RowB, Type.Missing]).Hidden = !isProp;
				RowB = RowB + indRow;
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.InsertTotalGroupRowValueAspect.OnException(args);
				
				throw;
			}
		}
		private string InsertLandERow(Worksheet Sheet4, ref int RowB, string sRowTotLE, string sRowLEDesc)
		{
			try
			{
				bool bContainsCdxFormulas = false;
				string sRow = "AT_E_L";
				if (ProcessWriteToIndex(sRow))
				{
					return sRow;
				}
				int indRow = InsertOldRow(Sheet4, ref RowB, sRow);
				if (indRow <= 0)
				{
					((Range) Sheet4.Rows[RowB, Type.Missing]).Insert(Type.Missing, Type.Missing);
					((Range) Sheet4.Rows[RowB, Type.Missing]).Font.SetBoldSafely(true);
					((Range) Sheet4.Cells[RowB, 1]).Value2 = sRow;
					((Range) Sheet4.Cells[RowB, 3]).Value2 = "G12";
					bContainsCdxFormulas = true;
					indRow = 1;
					Range labelStart = ((Range) Sheet4.Cells[RowB, 5]);
					Sheet4.Range[labelStart, ((Range) Sheet4.Cells[RowB, 6])].HorizontalAlignment = Constants.xlLeft;
					Sheet4.Range[labelStart, ((Range) Sheet4.Cells[RowB, 6])].Font.SetColorIndexSafely(5);
				}
				((Range) Sheet4.Cells[RowB, 6]).Value2 = sRowLEDesc.ToUpper();
				// sRowTotLE goes to FillInSumRow for this row's sum; only the label cell gets the
				// uppercased description.
				FillInSumRow(Sheet4, RowB, sRowTotLE, bContainsCdxFormulas, 2, false);
				RowB = RowB + indRow;
				return sRow;
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.InsertLandERowAspect.OnException(args);
				
				throw;
			}
		}
		private void CreateProBarIfNotExist()
		{
			try
			{
				// Creates the progress bar lazily, so repeated calls reuse the first instance.
				if (_progressBar == null)
				{
					_progressBar = ProgressBarFactory();
				}
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.CreateProBarIfNotExistAspect.OnException(args);
				
				throw;
			}
		}
		private void DeleteAllJEDetail(Worksheet Sheet4, int RowB)
		{
			try
			{
				if (!ProcessWriteToIndex(string.Empty))
				{
					// The used range's row count bounds the helper column; for example, RowB 20
					// with 50 used rows gives D20:D50.
					int LRow = Sheet4.UsedRange.Rows.Count;
					{
						Range helperColumn = Sheet4.Range["D" + RowB.ToString() + ":D" + LRow.ToString(), Type.Missing];
						// The formula gives 123 where column C holds G4, an empty string where C
						// is blank, and FALSE otherwise.
						helperColumn.FormulaR1C1 = "=IF(RC[-1]=\"\",\"\",IF(RC[-1]=\"G4\",123))";
						// Freezing to values turns the markers into constants that SpecialCells
						// can find.
						helperColumn.Value2 = helperColumn.get_Value(Type.Missing);
						try
						{
							// Type 1 selects numeric constants, so only rows that held 123 (column
							// C equal to G4) are deleted.
							helperColumn.SpecialCells(XlCellType.xlCellTypeConstants, 1).EntireRow.Delete(Type.Missing);
						}
						catch (System.Exception ex)
						{
							// SpecialCells throws when no cell matches; that case is traced and
							// cleanup carries on.
							GaldalinTrace.WriteException(ex);
						}
						// Clearing the helper leaves column D empty again on the remaining rows.
						helperColumn.FormulaR1C1 = string.Empty;
					}
				}
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.DeleteAllJEDetailAspect.OnException(args);
				
				throw;
			}
		}
		private void MoveReSequenceGroupToEnd(Worksheet Sheet4, int RowB)
		{
			try
			{
				if (!ProcessWriteToIndex(string.Empty))
				{
					// Shapes travel with copied cells, so the moved rows keep their shapes.
					Sheet4.Application.CopyObjectsWithCells = true;
					int LRow = (LegacyReportsStaticFunctions.EndOfRow1(Sheet4));
					Range tArrRows = null;
					{
						Range helperColumn = Sheet4.Range["D" + RowB.ToString() + ":D" + LRow.ToString(), Type.Missing];
						// NA() marks rows whose column B is -1; no other formula outcome is an
						// error.
						helperColumn.FormulaR1C1 = "=IF(RC[-2]=\"\",\"\",IF(RC[-2]=-1,NA()))";
						helperColumn.Value2 = helperColumn.get_Value(Type.Missing);
						try
						{
							// Type 16 selects error constants, so only the -1 rows are picked; if
							// there are none, tArrRows stays null.
							tArrRows = ((Range) helperColumn.SpecialCells(XlCellType.xlCellTypeConstants, 16).EntireRow);
						}
						catch (System.Exception)
						{
						}
					}
					// Opens one empty row at LRow per found row; 3 rows give LRow:LRow+2. A null
					// tArrRows throws here and in the next block, and both are ignored, so nothing
					// moves.
					try
					{
						((Range) Sheet4.Rows[LRow + ":" + (LRow + tArrRows.Rows.Count - 1), Type.Missing]).Insert(Type.Missing, Type.Missing);
					}
					catch (System.Exception)
					{
					}
					try
					{
						// Copies first, then deletes the shapes anchored in the source rows,
						// because the copies already carry their own shapes, and finally removes
						// the source rows.
						tArrRows.Copy(((Range) Sheet4.Rows[LRow, Type.Missing]));
						DelShapesInRange(Sheet4, tArrRows);
						tArrRows.Delete(Type.Missing);
					}
					catch (System.Exception)
					{
					}
				}
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.MoveReSequenceGroupToEndAspect.OnException(args);
				
				throw;
			}
		}
		private void DelShapesInRange(Worksheet Sheet4, Range @r)
		{
			try
			{
				// Deletes each shape whose top-left cell lies in @r; Intersect returns null when
				// there is no overlap.
				foreach (Shape objShape in Sheet4.Shapes)
				{
					if (!(((Application) Sheet4.Application).Intersect(objShape.TopLeftCell, @r) == null))
					{
						objShape.Delete();
					}
				}
			}
			catch (System.Exception ex)
			{
				MethodExecutionArgs args = new MethodExecutionArgs(null, null);
				args.Exception = ex;
				AspectExceptionSupport.DelShapesInRangeAspect.OnException(args);
				
				throw;
			}
		}
	}
}
