/*
 * Fills one row of a classified subgroup report on an Excel worksheet, with one method for each
 * kind of row: a subgroup detail row, a subgroup sum row, the total of all groups, and a net
 * income row. Each method walks HeaderCollection in order and skips the ACCOUNT and DESCRIPTION
 * columns. For every other column it formats the cell with ProcessRowFormat and then writes to the
 * cell chosen by the header's column type. Variance columns get their stored formula converted for
 * that cell, WpRef columns are cleared, and columns whose header name is numeric get content that
 * depends on the row kind. The net income method hands each column to FillInNetIncomeRowExtracted,
 * and every method returns null.
 */
using System;
using System.Linq;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Microsoft.VisualBasic;

using Galdalin.TrialBalance.LegacyReports.Enums;
using PostSharp.Patterns.Diagnostics;
using System.Globalization;
using Galdalin.CommonLibrary;
using Localizer = Galdalin.TrialBalance.Infrastructure.Localizer;
using Microsoft.Office.Interop.Excel;


namespace Galdalin.TrialBalance.LegacyReports
{
    /// <summary>
    /// this class contains function specific to display of the report
    /// includes methods for filling up the cells
    /// </summary>
	public partial class LegacyClassifiedSubgroupReport:LegacyReport
	{
        #region Class methods

        /// <summary>
        /// this method fills in the sub group rows with the db values in the report
        /// </summary>
        private object FillInSubGroupRow(ADORecordSetHelper rsPivot, int iRowEnd, Worksheet Sheet4, bool bApplyFormat, int nUnderline, ReportSubGrp tGrp)
		{
			// declaration section
			double i = 0;
            DbColumnType tColumnType = DbColumnType.Undefined;
			int iColumn = 0;
			string sExcFormula = String.Empty;
			string sColumnName = String.Empty;
			string sValue = String.Empty;

			// All writes go to this single worksheet row; the method never moves to another row.
			int j = iRowEnd;

			// HeaderCollection is zero-based, so the one-based counter c reads entry c - 1.
			for (int c = 1; c <= HeaderCollection.Count; c++)
			{
				sColumnName = ((CellInfo) HeaderCollection[c - 1]).Name;
				// The name is upper-cased before comparing, so any casing of Account or
				// Description is skipped and those cells are left as they are.
				if (sColumnName.ToUpper() == "ACCOUNT" || sColumnName.ToUpper() == "DESCRIPTION")
				{
					//no need to fill out the value, this is part of attrebute
				}
				else
				{
					// This starting column can be changed by ProcessRowFormat, which takes it by
					// ref, so the cell written afterwards is the one ProcessRowFormat settles on.
					iColumn = ((CellInfo) HeaderCollection[c - 1]).Column;
					tColumnType = (DbColumnType) ((CellInfo) HeaderCollection[c - 1]).ColumnType;
					double dummy = 0;

					if (tColumnType == DbColumnType.VarianceColumnType)
					{
						// Variance cells are always formatted with an underline of 0, whatever
						// nUnderline the caller passed.
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);
						// The header's formula is rewritten by EPFormulaToExcelFormula for this
						// row and column before it is stored in the cell.
						sExcFormula = ((CellInfo) HeaderCollection[c - 1]).Formula;
						((Range)Sheet4.Cells[j, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(j, iColumn, sExcFormula);
					}
					else if (tColumnType == DbColumnType.WpRefColumnType)
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
						((Range)Sheet4.Cells[j, iColumn]).Formula = string.Empty;
					}
					else if (double.TryParse(sColumnName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dummy))
					{
						// A header name that parses as a number in the current culture marks a
						// data column; any other non-variance, non-WpRef column is formatted
						// nowhere and written nowhere.
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);

						// With no g_oMatrixSheet4Dictionary loaded, the cell gets "0" and TBMatrix
						// is never called.
						if (g_oMatrixSheet4Dictionary == null)
						{
							sValue = "0";
						}
						else
						{
							// The numeric header name, converted to an integer, selects the value
							// that TBMatrix returns for the current rsPivot record.
							sValue = TBMatrix(rsPivot, GaldalinConvert.ToInt32(sColumnName)).ToString();
						}

                        // The cell is written only when its current formula text differs from the
                        // new value, so unchanged cells are left alone.
                        if (Convert.ToString(((Range)Sheet4.Cells[j, iColumn]).Formula) != sValue)
                        {
                            // Under French Canada the value is parsed and stored as a double, so
                            // Excel gets a number rather than a string.
                            if (Localizer.IsFrenchCanada)
                            {
                                i = GaldalinConvert.ToDouble(sValue);
                                ((Range)Sheet4.Cells[j, iColumn]).Formula = i;
                            }
                            else
                                ((Range)Sheet4.Cells[j, iColumn]).Formula = sValue;
                        }
					}
				}
			}
			// Nothing is returned; the result of the method is its effect on the worksheet.
			return null;
		}


		/// <summary>
		/// this method fills in the sub group total rows with the sum formulas in the report
		/// </summary>
		private object FillInSumRow(Worksheet Sheet4, int iRowEnd, string sRowSum, bool bApplyFormat, int nUnderline = 2, bool bFillValue = false)
		{
			// declaration section
			DbColumnType tColumnType = DbColumnType.Undefined;
			int iColumn = 0;
			string sExcFormula = String.Empty;
			string sColumnName = String.Empty;
            string sColumnLetter = String.Empty;
            string sValue = String.Empty;

			int j = iRowEnd;

			for (int c = 1; c <= HeaderCollection.Count; c++)
			{
				sColumnName = ((CellInfo) HeaderCollection[c - 1]).Name;
				if (sColumnName.ToUpper() == "ACCOUNT" || sColumnName.ToUpper() == "DESCRIPTION")
				{
					//no need to fill out the value, this is part of attrebute
				}
				else
				{
					// As in the detail row, ProcessRowFormat may shift this column through its ref
					// parameter before the sum is written.
					iColumn = ((CellInfo) HeaderCollection[c - 1]).Column;
					tColumnType = (DbColumnType) ((CellInfo) HeaderCollection[c - 1]).ColumnType;
					double dummy = 0;

					if (tColumnType == DbColumnType.VarianceColumnType)
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);
						sExcFormula = ((CellInfo) HeaderCollection[c - 1]).Formula;
						((Range)Sheet4.Cells[j, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(j, iColumn, sExcFormula);
					}
					else if (tColumnType == DbColumnType.WpRefColumnType)
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
						((Range)Sheet4.Cells[j, iColumn]).Formula = string.Empty;
					}
					else if (double.TryParse(sColumnName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dummy))
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
						// Converts the final column number to its Excel column letter, which the
						// sum template needs.
						sColumnLetter = LegacyReportsStaticFunctions.NumToXlLetter(iColumn);
						// sRowSum is a template in which every capital "C" is replaced by the
						// column letter. For example, "=SUM(C5:C9)" for a column whose letter is D
						// becomes "=SUM(D5:D9)". When bFillValue is true, EvaluateLongFormula is
						// given that formula and its result is written instead of the formula.
						sValue = sRowSum;
						sValue = Microsoft.VisualBasic.Strings.Replace(sValue, "C", sColumnLetter);

						if (bFillValue)
							((Range)Sheet4.Cells[j, iColumn]).Formula = LegacyReportsStaticFunctions.EvaluateLongFormula(Sheet4, sValue);
						else
							((Range)Sheet4.Cells[j, iColumn]).Formula = sValue;
					}
				}
			}
			// Always null, like the other fill methods.
			return null;
		}

        /// <summary>
        /// this method fills in the total of all groups row in the report
        /// </summary>
        private object FillInTotalAllGroup(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
		{
			// declaration section
			DbColumnType tColumnType = DbColumnType.Undefined;
			int iColumn = 0;
			string sExcFormula = String.Empty;
			string sColumnName = String.Empty;

			int j = iRowEnd;

			for (int c = 1; c <= HeaderCollection.Count; c++)
			{
				sColumnName = ((CellInfo) HeaderCollection[c - 1]).Name;
				if (sColumnName.ToUpper() == "ACCOUNT" || sColumnName.ToUpper() == "DESCRIPTION")
				{
					//no need to fill out the value, this is part of attrebute
				}
				else
				{
					// The column may again be adjusted by ProcessRowFormat before the total is
					// written.
					iColumn = ((CellInfo) HeaderCollection[c - 1]).Column;
					tColumnType = (DbColumnType) ((CellInfo) HeaderCollection[c - 1]).ColumnType;
					double dummy = 0;

					if (tColumnType == DbColumnType.VarianceColumnType)
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);
						sExcFormula = ((CellInfo) HeaderCollection[c - 1]).Formula;
						((Range)Sheet4.Cells[j, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(j, iColumn, sExcFormula);
					}
					else if (tColumnType == DbColumnType.WpRefColumnType)
					{
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
						((Range)Sheet4.Cells[j, iColumn]).Formula = string.Empty;
					}
					else if (double.TryParse(sColumnName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dummy))
					{
						// CalculateTAG, keyed by the numeric header name, supplies the content of
						// each data cell in the all-groups total row.
						ProcessRowFormat(Sheet4, j, ref iColumn, (CellInfo) HeaderCollection[c - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
						((Range)Sheet4.Cells[j, iColumn]).Formula = CalculateTAG(GaldalinConvert.ToInt32(sColumnName));
					}
				}
			}
			// Always null.
			return null;
		}

        /// <summary>
        /// this method fills in the Net Income rows with the db values in the report
        /// </summary>
        private object FillInNIRow(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
		{
			// declaration section
			DbColumnType tColumnType = DbColumnType.Undefined;
			int iColumn = 0;
			string sExcFormula = String.Empty;
			string sColumnName = String.Empty;
			string sValue = String.Empty;
			// These working values are declared outside the loop and passed by ref, so whatever
			// FillInNetIncomeRowExtracted leaves in them carries over from one column to the next.
			string sRowFrom = String.Empty;
			string sRowTo = String.Empty;
			double dRowFrom = 0;
			double dRowTo = 0;

			int j = iRowEnd;

			for (int c = 1; c <= HeaderCollection.Count; c++)
			{
				sColumnName = ((CellInfo) HeaderCollection[c - 1]).Name;
				if (sColumnName.ToUpper() == "ACCOUNT" || sColumnName.ToUpper() == "DESCRIPTION")
				{
					//no need to fill out the value, this is part of attrebute
				}
				else
				{
					iColumn = ((CellInfo) HeaderCollection[c - 1]).Column;
					tColumnType = (DbColumnType) ((CellInfo) HeaderCollection[c - 1]).ColumnType;
					// Unlike those values, dblValue starts again at 0 for each column.
					double dblValue = 0;

					// All per-column handling for net income, including formatting and the choice
					// of what to write, happens in FillInNetIncomeRowExtracted, which also
					// receives the header index c and the GroupingID member.
					FillInNetIncomeRowExtracted(Sheet4, bApplyFormat, nUnderline, tColumnType, ref iColumn, ref sExcFormula, sColumnName, ref sRowFrom, ref sRowTo, ref sValue, ref dRowFrom, ref dRowTo, j, c, ref dblValue, GroupingID);
				}
			}
			// Always null.
			return null;
		}


        #endregion
	}
}
