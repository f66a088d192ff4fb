/*
 * Reads the computed columns of the second worksheet into a shared ordered dictionary keyed by
 * column header number, and sizes a number format on the first worksheet from stored pivot
 * dimensions. CreateMatrixSheet4Dictionary scans the header row of sheet 2 and stores each column
 * whose formula sums two columns, together with those two column numbers.
 * AddMissingColumnToSheet4Dictionary then walks the stored operands, and
 * AddColumnToSheet4Dictionary recursively adds any operand that is itself a two-column sum.
 * SavePivotDimension sets g_lPivotWidth and g_lPivotHeight, which SetSheet1NumberFormat reads, so
 * it must run first.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		#region "Sub-Routines"
        private void CreateMatrixSheet4Dictionary()
		{
			try
			{
                #region "Local Variables"
                double dblColumnVal = 0;
                #endregion //Local Variables

				// Rebuilt on each call, so entries from an earlier run are discarded.
				g_oMatrixSheet4Dictionary = new OrderedDictionary();

				// We are interested in reading and saving in the collection only the columns that contain formulas.
				for (int iCurrentColumn = 7; LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iCurrentColumn].Text.ToString() != "-1"; iCurrentColumn++)
				{
					// Header cells are read from column 7 rightwards until one reads "-1"; cells
					// whose text does not parse as a number are skipped, not treated as the end.
					if (double.TryParse(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iCurrentColumn].Text.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblColumnVal))
					{
						// Get current header column
						int iCurrentColumnHeader = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, iCurrentColumn].Text.ToString(), System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
						// Get the computed columns

						string strCurrentColFormula = GetColumnFormula(iCurrentColumnHeader);

						// A zero operand means the formula is not a sum of two columns, and the
						// header is then left out below.
						int iCurrentFirstSumValue = GetCurrentFirstSumValue(strCurrentColFormula);
						int iCurrentSecondSumValue = GetCurrentSecondSumValue(strCurrentColFormula);

						// The GUID keys only give each entry a unique key; readers fetch the
						// operands by position, the first at index 0 and the second at index 1.
						OrderedDictionary oColumnValue = new OrderedDictionary();
						oColumnValue.Add(Guid.NewGuid().ToString(), iCurrentFirstSumValue);
						oColumnValue.Add(Guid.NewGuid().ToString(), iCurrentSecondSumValue);

						//The column header will be saved only if it has a formula that sums two columns
						if (strCurrentColFormula.Length > 0 && iCurrentFirstSumValue != 0 && iCurrentSecondSumValue != 0)
						{
							// Add throws on a header already present, which ends the scan in the
							// catch block.
							g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oColumnValue);
						}
					}
				}

				//Determine if there are any columns that were not visited
                AddMissingColumnToSheet4Dictionary();
            }

            catch (Exception oEx)
			{
				// Errors are logged and shown but not rethrown, so the caller continues with
				// whatever the dictionary holds so far.
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), oEx);
			}
		}

        private void AddMissingColumnToSheet4Dictionary()
		{
			try
			{
				// The count is captured before the loop, so only columns found by the sheet scan
				// are walked here; entries added during the walk are covered by the recursion.
				for (int iCurrentDictionaryElementIndex = g_oMatrixSheet4Dictionary.Count, i = 0; i <= iCurrentDictionaryElementIndex - 1; i++)
				{
					OrderedDictionary oCurrentDictionarySheet4 = (OrderedDictionary)g_oMatrixSheet4Dictionary[i];
					int iCurrentFirstSumValue = (int)(oCurrentDictionarySheet4)[0];
					int iCurrentSecondSumValue = (int)(oCurrentDictionarySheet4)[1];

					AddColumnToSheet4Dictionary(iCurrentFirstSumValue);
					AddColumnToSheet4Dictionary(iCurrentSecondSumValue);
				}
			}

			catch (Exception oEx)
			{
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), oEx);
			}
		}

        /// <summary>
        /// For example, if column 10 sums 8 and 9 and column 9 sums 5 and 6, a call with 9 stores 9
        /// with operands 5 and 6, then recurses into 5 or 6 only if they have sum formulas.
        /// </summary>
        private void AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
		{
			try
			{
				//Inserting the current column n into dictionary sheet4
				string strCurrentColFormula = GetColumnFormula(iCurrentColumnHeader);

				int iCurrentFirstSumValue = GetCurrentFirstSumValue(strCurrentColFormula);
				int iCurrentSecondSumValue = GetCurrentSecondSumValue(strCurrentColFormula);

				OrderedDictionary oColumnValue = new OrderedDictionary();
				oColumnValue.Add(Guid.NewGuid().ToString(), iCurrentFirstSumValue);
				oColumnValue.Add(Guid.NewGuid().ToString(), iCurrentSecondSumValue);

				if (strCurrentColFormula.Length > 0 && iCurrentFirstSumValue != 0 && iCurrentSecondSumValue != 0)
				{
					// This check stops a column that feeds more than one sum from throwing on a
					// duplicate key when it is visited again.
					if (! g_oMatrixSheet4Dictionary.Contains(iCurrentColumnHeader))
					{
						g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oColumnValue);
					}
				}


				//Inserting the first column in the sum into dictionary sheet4
				strCurrentColFormula = GetColumnFormula(iCurrentFirstSumValue);

				int iSubFirstSumValue = GetCurrentFirstSumValue(strCurrentColFormula);
				int iSubSecondSumValue = GetCurrentSecondSumValue(strCurrentColFormula);

				if (strCurrentColFormula.Length > 0 && iSubFirstSumValue != 0 && iSubSecondSumValue != 0)
				{
                    // Recursion happens only when the operand is itself a two-column sum, so the
                    // descent stops at plain columns.
                    AddColumnToSheet4Dictionary(iCurrentFirstSumValue);
				}


				//Inserting the second column in the sum into dictionary sheet4
				strCurrentColFormula = GetColumnFormula(iCurrentSecondSumValue);

				iSubFirstSumValue = GetCurrentFirstSumValue(strCurrentColFormula);
				iSubSecondSumValue = GetCurrentSecondSumValue(strCurrentColFormula);

				if (strCurrentColFormula.Length > 0 && iSubFirstSumValue != 0 && iSubSecondSumValue != 0)
				{
                    AddColumnToSheet4Dictionary(iCurrentSecondSumValue);
				}
			}

			catch (Exception oEx)
			{
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), oEx);
			}
		}

        private void SetSheet1NumberFormat()
		{
			try
			{
				// Cells takes the row first, so the range runs from row 12, column 7 to row
				// g_lPivotHeight + 12, column g_lPivotWidth + 4; with width 5 and height 20 that
				// is rows 12 to 32, columns 7 to 9.
				int iCurrentPosTop = 7;
				int iCurrentPosLeft = 12;
				int iCurrentPosRight = g_lPivotWidth + 3 + 1;

				int iCurrentPosBottom = g_lPivotHeight + 12;

				LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Range[LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[iCurrentPosLeft, iCurrentPosTop], LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[iCurrentPosBottom, iCurrentPosRight]].Select();
				// The format goes to the application's current selection, so it depends on the
				// Select above.
				LegacyReportsGlobalVariables.oxlAPP.Selection.NumberFormat = "0.00";
			}

			catch (Exception oEx)
			{
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), oEx);
			}
		}

        private void SavePivotDimension(ADORecordSetHelper rsPivot)
		{
			try
			{
				// The moves run only when rows exist, and they leave the recordset on its first
				// row.
				if (rsPivot.Tables[0].Rows.Count > 0)
				{
					rsPivot.MoveLast();
					rsPivot.MoveFirst();
				}

				// One field is left out of the width, so 6 fields and 20 rows give a width of 5
				// and a height of 20.
				g_lPivotWidth = rsPivot.FieldsMetadata.Count - 1;
				g_lPivotHeight = rsPivot.Tables[0].Rows.Count;
			}

			catch (Exception oEx)
			{
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), oEx);
			}
		}
		#endregion //Sub-Routines
	}
}
