/*
 * Formats and tidies an Excel worksheet for the classified trial balance with subgroup report
 * through Office interop. ProcessRowFormat sets one cell's number format, alignment and borders
 * from its header cell's column type, name and formula. It only acts when the locale is en-CA,
 * when the caller passes bApplyFormat, or when row 8 of the column holds 1, which is what
 * IsNewlyInsertedColumn checks. UnMarkNewlyInsertedColumn clears that row 8 marker across the used
 * columns, and DeleteAllNonUserRows removes rows that have a value in column A. Each method passes
 * any exception to an aspect hook and then rethrows it.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_c1efbdb9;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
	/// <summary>
	/// Definition for Report: Classifed Trial Balance with Subgroup.
	/// </summary>
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Deletes, from the given row on, every row whose first cell holds a value.
		/// </summary>
		private object DeleteAllNonUserRows(Worksheet Sheet4, ref double RowB)
		{
			int j = 0;
			string strFirstFCount = string.Empty;
			// Created before the try block so that the catch block can attach the caught exception
			// to it.
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);

			try
			{
				// Get the count for row count
				j = Sheet4.UsedRange.Rows.Count;
				strFirstFCount = string.Empty;

				// j is the used row count, read once and then kept in step by hand as rows are
				// deleted.
				while (RowB <= j)
				{
					strFirstFCount = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 1]).Value);
					// Deleting a row shifts the rows below it up by one, so RowB stays put and the
					// next row is tested at the same index. For example, with RowB 5, j 7, rows 5
					// and 6 filled and row 7 empty: two deletes bring j to 5, the old row 7 lands
					// at 5 and is empty, RowB becomes 6 and the loop ends.
					if (!string.IsNullOrEmpty(strFirstFCount))
					{

						((Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB]).Delete();
						// One row fewer remains, so the upper bound drops with it.
						j--;//-1
					}
					else
					{
						// Empty first cell: the row is kept and the scan moves on.
						RowB++;//+1
					}
				}
				// The return value is always null. Callers see the outcome through RowB, which
				// ends one past the last row checked.
				return null;
			}
			catch (Exception exCatch)
			{
				methodExecutionArgs.Exception = exCatch;
				AspectExceptionHooks.a564.OnException(methodExecutionArgs);
				// A bare throw rethrows the original exception with its stack trace after the hook
				// has seen it.
				throw;
			}
		}

		private bool IsNewlyInsertedColumn(Worksheet Sheet4, ref int iColumn)
		{
			bool bNewlyInserted = false;
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);

			try
			{
				bNewlyInserted = false;
				// A column counts as newly inserted only when its row 8 cell converts to exactly
				// 1.
				if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[8, iColumn]).Value) == 1)
				{
					bNewlyInserted = true;
				}
				return bNewlyInserted;
			}
			catch (Exception exCatch)
			{
				methodExecutionArgs.Exception = exCatch;
				AspectExceptionHooks.a565.OnException(methodExecutionArgs);
				throw;
			}
		}

		private void UnMarkNewlyInsertedColumn(Worksheet Sheet4)
		{
			int i = 0;
			int j = 0;
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);

			try
			{
				i = 1;
				j = Sheet4.UsedRange.Columns.Count;
				// Runs from column 1 up to and including the used column count.
				while (!(i > j))
				{
					((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[8, i]).Value2 = string.Empty;
					i++;
				}
			}
			catch (Exception exCatch)
			{
				methodExecutionArgs.Exception = exCatch;
				AspectExceptionHooks.a566.OnException(methodExecutionArgs);
				throw;
			}
		}

		/// <summary>
		/// Applies excel styles and decimal formatting to the report.
		/// </summary>
		/// <param name="sheet">Worksheet object.</param>
		/// <param name="iRow">Row offset.</param>
		/// <param name="iColumn">Column offset.</param>
		/// <param name="oHeaderCell">Header cell value.</param>
		/// <param name="bApplyFormat">Apply column format.</param>
		protected override void ProcessRowFormat(Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0, LegacyReports.Enums.FormatShowZeroOrBlank eShowZeroOrBlank = LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero)
		{
			string s = default;
			string q = default;
			int t = 0;
			double p = 0;
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);

			try
			{
				// Because of short-circuiting, the row 8 check runs only outside en-CA. That check
				// uses the iColumn passed in, before it is overwritten below.
				if (Localizer.Locale == "en-CA" || this.IsNewlyInsertedColumn(sheet, ref iColumn) || bApplyFormat)
				{

					s = oHeaderCell.Name;
					q = oHeaderCell.Formula;
					// iColumn is passed by ref, so the caller gets the header cell's column back
					// even when no format is applied.
					iColumn = oHeaderCell.Column;
					t = oHeaderCell.ColumnType;

					Microsoft.Office.Interop.Excel.Range objRange = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[iRow, iColumn];
					p = 0.0;

					// Currency format
					if (t == 4)
					{
						// Formulas containing PDIFF get a percentage format with two decimals,
						// with negatives in red parentheses.
						if (q.IndexOf("PDIFF") >= 0) // format to percentage
						{
							objRange.NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
						}
						else
						{
							if (Localizer.IsFrenchCanada)
							{
								objRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
							}
							else
							{
								objRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
							}
						}
					}
					else if (t == 5)
					{
						// The cell is set to text format and right-aligned so values keep their
						// typed form and still line up like numbers.
						objRange.NumberFormat = "@";
						objRange.HorizontalAlignment = Constants.xlRight;

						// The underline codes work as follows: 1 is a thin bottom border, 2 a
						// double bottom, 3 thin top and bottom, and 4 a thin top. Any other value
						// adds no border.
						if (nUnderline == 1)
						{
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 2)
						{
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 3)
						{
							objRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 4)
						{
							objRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
						}
					}
					else if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out p))
					{

						// This is the same choice as the non-percentage path for column type 4.
						// Under French Canada the aligned, padded form is used, and otherwise the
						// shorter form.
						objRange.NumberFormat = Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
						objRange.HorizontalAlignment = Constants.xlRight;

						if (nUnderline == 1)
						{
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 2)
						{
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 3)
						{
							objRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
						}
						else if (nUnderline == 4)
						{
							objRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
							objRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
							objRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
						}
					}
				}
			}
			catch (Exception exCatch)
			{
				methodExecutionArgs.Exception = exCatch;
				AspectExceptionHooks.a567.OnException(methodExecutionArgs);
				throw;
			}
		}
	}
}
