/*
 * Builds g_oMatrixSheet4Dictionary, which maps column header numbers on the second worksheet to
 * the pair of sum values taken from that column's formula, and answers lookups into it.
 * CreateMatrixSheet4Dictionary scans the header row and stores each column whose formula is
 * non-empty and gives two non-zero sums. AddMissingColumnToSheet4Dictionary then walks those
 * entries, and AddColumnToSheet4Dictionary adds each column they reference, following the
 * references recursively. The two getters give useful results only after this build has run. Every
 * method catches exceptions, traces them and shows an error box instead of rethrowing.
 */
using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        object CreateMatrixSheet4Dictionary()
		{
			try {
				int i = 0;
				int iColumnHeader = 0;
				string sFormula = string.Empty;
				int iFirstSum = 0;
				int iSecondSum = 0;
                OrderedDictionary oColumnDictionary = new OrderedDictionary();
                // The field is replaced before scanning, so each call rebuilds the map from
                // scratch.
                g_oMatrixSheet4Dictionary = new OrderedDictionary();

				// Walks row 10 from column 7 to the right and stops at the first cell whose value
				// reads -1. Cells whose text is not numeric are skipped, but they do not stop the
				// scan.
				for(i= 7; !(Convert.ToString(((Range)(LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[10, i]).Value) == @"-1");i ++){
					double dHolder = 0;
					if(double.TryParse(Convert.ToString(((Range)(LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[10, i]).Text), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dHolder)){
						iColumnHeader = Convert.ToInt32(((Range)(LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[10, i]).Text);
			
						sFormula = GetColumnFormula(iColumnHeader);

						iFirstSum = GetCurrentFirstSumValue(sFormula);
						iSecondSum = GetCurrentSecondSumValue(sFormula);

						oColumnDictionary = new OrderedDictionary();

						// The inner keys are fresh GUIDs, so the two sums can only be reached by
						// position: index 0 holds the first sum and index 1 the second.
						oColumnDictionary.Add(Guid.NewGuid().ToString(), iFirstSum);
						oColumnDictionary.Add(Guid.NewGuid().ToString(), iSecondSum);

						// Columns with an empty formula, or with either sum zero, are left out.
						// Example: if header 15's formula yields sums 12 and 14, the entry 15 ->
						// {12, 14} is stored.
						if (sFormula.Length > 0 && (iFirstSum != 0 && iSecondSum != 0)){
							g_oMatrixSheet4Dictionary.Add(iColumnHeader, oColumnDictionary);
						}

					}
				}
				// Runs after the scan so that referenced columns which are missing from the header
				// row still get entries.
				AddMissingColumnToSheet4Dictionary();
			} catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return null;
		}

		object AddMissingColumnToSheet4Dictionary(){
			/*
				Travel through the dictionary (column #, OrderedDictionary)
				Deconstruct the OrderedDictionary and extract its two sums.
				Use GetColumnFormula(column #) to extract the formula
				Discover the column numbers
				Add column number to Dictionary if not already contained, adding the sum values as ordered dictionary.
			 */
			try {
				int iCount = 0;
				OrderedDictionary oCurrentColumnDictionary = null;
				int iCurrentFirstSum = 0;
				int iCurrentSecondSum = 0;

				// The bound is read once, so this loop visits only the entries present before it
				// starts. Entries added during the loop are reached through the recursion in
				// AddColumnToSheet4Dictionary instead.
				iCount = g_oMatrixSheet4Dictionary.Count -1;

				for(int i = 0; !(i > iCount); i ++){
					oCurrentColumnDictionary = new OrderedDictionary();
					// An int indexer on OrderedDictionary is positional, so this reads the i-th
					// entry in insertion order, not the entry with key i.
					oCurrentColumnDictionary = (OrderedDictionary)g_oMatrixSheet4Dictionary[i];

					iCurrentFirstSum = (int)oCurrentColumnDictionary[0];
					iCurrentSecondSum = (int)oCurrentColumnDictionary[1];

					AddColumnToSheet4Dictionary(iCurrentFirstSum);
					AddColumnToSheet4Dictionary(iCurrentSecondSum);

				}
			} catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return null;
		}

		object AddColumnToSheet4Dictionary(int iCurrentColumnHeader){
			string sFormula = string.Empty;
			int iFirstSum = 0;
			int iSecondSum = 0;
			OrderedDictionary oColumnDictionary = null;

			int iFirstSumCalculation = 0;
			int iSecondSumCalculation = 0;
			
			try{
				sFormula = GetColumnFormula(iCurrentColumnHeader);

				iFirstSum = GetCurrentFirstSumValue(sFormula);
				iSecondSum = GetCurrentSecondSumValue(sFormula);

				oColumnDictionary = new OrderedDictionary() { {Guid.NewGuid().ToString(), iFirstSum}, { Guid.NewGuid().ToString(), iSecondSum} };

				if (sFormula.Length > 0 && (iFirstSum != 0 && iSecondSum != 0)){
					// The scan or an earlier recursion may already have stored this column, and
					// Add would throw on a duplicate key.
					if(!g_oMatrixSheet4Dictionary.Contains(iCurrentColumnHeader)){
						g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oColumnDictionary);
					}
				}

				// Recursion runs whether or not this column was just added. In the example, if
				// column 12's first sum is 3 and column 3 has a formula with two non-zero sums,
				// the method recurses into 3. It stops at columns whose formula is empty or gives
				// a zero sum.
				sFormula = GetColumnFormula(iFirstSum);

				iFirstSumCalculation = GetCurrentFirstSumValue(sFormula);
				iSecondSumCalculation = GetCurrentSecondSumValue(sFormula);

				if (sFormula.Length > 0 && (iFirstSumCalculation != 0 && iSecondSumCalculation != 0)){
					AddColumnToSheet4Dictionary(iFirstSum);
				}

				sFormula = GetColumnFormula(iSecondSum);

				iFirstSumCalculation = GetCurrentFirstSumValue(sFormula);
				iSecondSumCalculation = GetCurrentSecondSumValue(sFormula);

				if (sFormula.Length > 0 && (iFirstSumCalculation != 0 && iSecondSumCalculation != 0)){
					AddColumnToSheet4Dictionary(iSecondSum);
				}
			} catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return null;
		}

		int GetMatrixSheet4FirstSum(int iColumn){
			try{
				int iFirstSumIcColumn = 0;
				OrderedDictionary oColumnDictionary = null;
				// A column that was never stored yields 0, which is also the value returned after
				// a caught exception.
				if(g_oMatrixSheet4Dictionary.Contains(iColumn)){
					// The cast to object forces a key lookup, because passing the int directly
					// would select an entry by position.
					oColumnDictionary = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
					iFirstSumIcColumn = (int)oColumnDictionary[0];
				} else {
					iFirstSumIcColumn = 0;
				}
				return iFirstSumIcColumn;
			} catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return 0;
		}

		int GetMatrixSheet4SecondSum(int iColumn){
			try{
				int iSecondSumIcColumn = 0;
				OrderedDictionary oColumnDictionary = null;
				if(g_oMatrixSheet4Dictionary.Contains(iColumn)){
					// Same lookup as the first-sum getter, but it reads position 1, the second
					// sum.
					oColumnDictionary = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
					iSecondSumIcColumn = (int)oColumnDictionary[1];
				} else {
					iSecondSumIcColumn = 0;
				}
				return iSecondSumIcColumn;
			} catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return 0;
		}
    }
}
