/*
 * Builds a map from worksheet column headers to the two column numbers that each column's formula
 * refers to, starting from the numeric headers in row 10 of the second sheet and then following
 * those references down through nested formulas. CreateMatrixSheet4Dictionary fills the shared
 * g_oMatrixSheet4Dictionary field and then calls AddMissingColumnToSheet4Dictionary, which uses
 * the recursive AddColumnToSheet4Dictionary to add referenced columns. GetMatrixSheet4FirstSum and
 * GetMatrixSheet4SecondSum read the pairs back and return 0 for columns that are not in the map.
 * Errors are traced and shown to the user instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

using Microsoft.Office.Interop.Excel;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.Infrastructure;

using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		#region - Private Methods -
		/// <summary>
		/// Replaces g_oMatrixSheet4Dictionary with a new map on each call, so any earlier entries
		/// are discarded. It always returns null.
		/// </summary>
		private object CreateMatrixSheet4Dictionary()
		{
			int i = default(int);
			string strFormula = default(string);
			OrderedDictionary oColumnValues = default(OrderedDictionary);

			try
			{
				i = 0;
				strFormula = string.Empty;
				oColumnValues = null;

				oColumnValues = new OrderedDictionary();
				g_oMatrixSheet4Dictionary = new OrderedDictionary();

				// Headers start in column 7, and the scan stops only at a cell whose text is "-1".
				// Empty or non-numeric cells are skipped but do not end the scan.
				for (i = 7; Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Value) != "-1"; i++)
				{
					double dValue = 0;
					if (double.TryParse(Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Value), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dValue))
					{
						// The cell has already passed TryParse, so this conversion uses the cell
						// value as a number. A fractional header is rounded to an int.
						int iCurrentColumnHeader = Convert.ToInt32(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[10, i]).Value);

						strFormula = GetColumnFormula(iCurrentColumnHeader);
						var iFirstValue = GetCurrentFirstSumValue(strFormula);
						var iSecondValue = GetCurrentSecondSumValue(strFormula);

						// The GUID keys are never looked up. Readers get the two values by
						// position, where index 0 is the first sum and index 1 is the second.
						oColumnValues = new OrderedDictionary { { Guid.NewGuid().ToString(), iFirstValue }, { Guid.NewGuid().ToString(), iSecondValue } };

						// A column is kept only if it has a formula and both referenced columns
						// are non-zero. For example, if column 12's formula yields 8 and 9, the
						// entry is 12 → (8, 9).
						if (strFormula.Length > 0 && iFirstValue != 0 && iSecondValue != 0)
						{
							g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oColumnValues);
						}
					}

				}

				// This must run after the scan, because it walks the entries the scan created.
				AddMissingColumnToSheet4Dictionary();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
			}
			return null;
		}

		private object AddMissingColumnToSheet4Dictionary()
		{
			int i = default(int);
			int iCurrentHeaderColumn = default(int);
			OrderedDictionary oColumnValues = default(OrderedDictionary);
			int iCurrentFirstSum = default(int);
			int iCurrentSecondSum = default(int);

			try
			{
				i = 0;
				// The count is read before the loop, so only the top-level entries are walked
				// here. Entries added by the recursive calls are reached through recursion
				// instead.
				i = g_oMatrixSheet4Dictionary.Count;

				for (int j = 0; j <= i - 1; j++)
				{
					oColumnValues = new OrderedDictionary();
					// The int argument selects the entry by position, not by key.
					oColumnValues = (OrderedDictionary)g_oMatrixSheet4Dictionary[j];
					iCurrentFirstSum = (int)oColumnValues[0];
					iCurrentSecondSum = (int)oColumnValues[1];

					AddColumnToSheet4Dictionary(iCurrentFirstSum);
					AddColumnToSheet4Dictionary(iCurrentSecondSum);
				}

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
			}
			return null;
		}

		/// <summary>
		/// Adds this column if its formula refers to two non-zero columns. It then recurses into
		/// each referenced column whose own formula also refers to two non-zero columns.
		/// </summary>
		private void AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
		{
			try
			{
				var strFormula = GetColumnFormula(iCurrentColumnHeader);
				var iFirstValue = GetCurrentFirstSumValue(strFormula);
				var iSecondValue = GetCurrentSecondSumValue(strFormula);

				int iTempFirstValue = 0;
				int iRempSecondValue = 0;

				var oColumnValues = new OrderedDictionary { { Guid.NewGuid().ToString(), iFirstValue }, { Guid.NewGuid().ToString(), iSecondValue } };

				if (strFormula.Length > 0 && iFirstValue != 0 && iSecondValue != 0)
				{
					// OrderedDictionary.Add throws on a duplicate key, and a column can be reached
					// from several formulas, so this check keeps the first pair.
					if (!g_oMatrixSheet4Dictionary.Contains(iCurrentColumnHeader))
					{
						g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oColumnValues);
					}
				}

				// Check the first column of the sum formula.
				if (iFirstValue != 0)
				{
					strFormula = GetColumnFormula(iFirstValue);
					iTempFirstValue = GetCurrentFirstSumValue(strFormula);
					iRempSecondValue = GetCurrentSecondSumValue(strFormula);

					if (strFormula.Length > 0 && iTempFirstValue != 0 && iRempSecondValue != 0)
					{
						// The recursive call recomputes this column's formula and values.
						AddColumnToSheet4Dictionary(iFirstValue);
					}
				}

				// Check the second column of the sum formula.
				if (iSecondValue != 0)
				{
					strFormula = GetColumnFormula(iSecondValue);
					iTempFirstValue = GetCurrentFirstSumValue(strFormula);
					iRempSecondValue = GetCurrentSecondSumValue(strFormula);

					if (strFormula.Length > 0 && iTempFirstValue != 0 && iRempSecondValue != 0)
					{
						AddColumnToSheet4Dictionary(iSecondValue);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
			}

		}

		/// <summary>
		/// Returns the first referenced column for iColumn. It returns 0 when the column is not
		/// mapped or when the lookup fails.
		/// </summary>
		private int GetMatrixSheet4FirstSum(int iColumn)
		{
			int iReturnFunctionResult = default(int);
			OrderedDictionary oColumnValues = default(OrderedDictionary);

			iReturnFunctionResult = 0;

			try
			{
				int iReturnValue = 0;
				if (g_oMatrixSheet4Dictionary.Contains(iColumn))
				{
					// The cast to object forces a lookup by key. With a plain int, the indexer
					// would treat iColumn as a position instead.
					oColumnValues = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
					iReturnValue = (int)oColumnValues[0];
				}
				else
				{
					iReturnValue = 0;
				}
				iReturnFunctionResult = iReturnValue;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
			}
			return iReturnFunctionResult;
		}

		/// <summary>
		/// Same as GetMatrixSheet4FirstSum, except that it reads the value at position 1.
		/// </summary>
		private int GetMatrixSheet4SecondSum(int iColumn)
		{
			int iReturnFunctionResult = default(int);
			OrderedDictionary oColumnValues = default(OrderedDictionary);

			iReturnFunctionResult = 0;

			try
			{
				int iReturnValue = 0;
				if (g_oMatrixSheet4Dictionary.Contains(iColumn))
				{
					oColumnValues = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
					iReturnValue = (int)oColumnValues[1];
				}
				else
				{
					iReturnValue = 0;
				}
				iReturnFunctionResult = iReturnValue;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
			}
			return iReturnFunctionResult;
		}
		#endregion
	}
}
