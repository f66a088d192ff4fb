using System;
using System.Collections.Specialized;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Walks every entry already in g_oMatrixSheet4Dictionary and makes sure both sum columns
        /// each entry refers to are also present, recursively. The loop bound is fixed before the
        /// loop, so entries appended while it runs are not revisited here.
        /// </summary>
        private object AddMissingColumnToSheet4Dictionary()
        {
            object result = default;
            try
            {
                var iNumberOfElements = default(int);
                OrderedDictionary iElementCollection = default(OrderedDictionary);
                int iCurrentFirstColumnHeader = default;
                int iCurrentSecondColumnHeader = default;
                int iInnerLoop = default;

                iNumberOfElements = 0;
                iElementCollection = null;
                iCurrentFirstColumnHeader = 0;
                iCurrentSecondColumnHeader = 0;
                iNumberOfElements = g_oMatrixSheet4Dictionary.Count - 1;
                // Loops to validate if there is a missing column to add it in the collection
                iInnerLoop = 0;
                // Inclusive bound because iNumberOfElements is Count - 1; an empty dictionary
                // gives -1 and the loop does not run.
                while (iInnerLoop <= iNumberOfElements)
                {
                    iElementCollection = new OrderedDictionary();
                    // Positional index into the ordered dictionary; each value is the two-entry
                    // OrderedDictionary built in AddColumnToSheet4Dictionary.
                    iElementCollection = (OrderedDictionary)g_oMatrixSheet4Dictionary[iInnerLoop];
                    // Gets the first and the second header column of the current element in the collection
                    iCurrentFirstColumnHeader = Convert.ToInt32(iElementCollection[0]);
                    iCurrentSecondColumnHeader = Convert.ToInt32(iElementCollection[1]);
                    // Tries to add anything to the collection
                    AddColumnToSheet4Dictionary(iCurrentFirstColumnHeader);
                    AddColumnToSheet4Dictionary(iCurrentSecondColumnHeader);
                    iInnerLoop++;
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and shown, not rethrown, so the caller carries on with
                // whatever was collected before the failure.
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        /// <summary>
        /// Records iCurrentColumnHeader with its two sum columns when its formula is a custom sum,
        /// then recurses into each sum column whose own formula is also a custom sum. A column is
        /// only stored when the formula is non-empty and both sums are non-zero.
        /// </summary>
        private object AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
        {
            object result = default;
            try
            {
                string strFormula = default;
                int iCurrentFirstSum = default;
                int iCurrentSecondSum = default;
                OrderedDictionary iColumn = default(OrderedDictionary);
                int iInnerFirstSum = default;
                int iInnerSecondSum = default;

                strFormula = string.Empty;
                iCurrentFirstSum = 0;
                iCurrentSecondSum = 0;
                iColumn = null;
                iInnerFirstSum = 0;
                iInnerSecondSum = 0;
                // Gets formula of the current column header
                strFormula = GetColumnFormula(iCurrentColumnHeader);
                // Gets the first and second sum of the formula
                iCurrentFirstSum = GetCurrentFirstSumValue(strFormula);
                iCurrentSecondSum = GetCurrentSecondSumValue(strFormula);
                // Creates items collection to store it into the main collection
                iColumn = new OrderedDictionary();
                // Keys are fresh GUIDs, so the pair is read back by position only: index 0 is the
                // first sum, index 1 the second.
                iColumn.Add(Guid.NewGuid().ToString(), iCurrentFirstSum);
                iColumn.Add(Guid.NewGuid().ToString(), iCurrentSecondSum);
                // Verifies that the col header formula is not empty and also that it has a custom formula
                if (strFormula.Length > 0 & iCurrentFirstSum != 0 & iCurrentSecondSum != 0)
                {
                    // Validates that the column is not inside the collection
                    if (!g_oMatrixSheet4Dictionary.Contains(iCurrentColumnHeader))
                    {
                        // Stores the column in the collection
                        g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, iColumn);
                    }
                }
                // Gets formula of the current sum column
                strFormula = GetColumnFormula(iCurrentFirstSum);
                // Gets the first and second sum of the formula
                iInnerFirstSum = GetCurrentFirstSumValue(strFormula);
                iInnerSecondSum = GetCurrentSecondSumValue(strFormula);
                // Verifies that the col header formula is not empty and also that it has a custom formula
                if (strFormula.Length > 0 & iInnerFirstSum != 0 & iInnerSecondSum != 0)
                {
                    // Validates that the column is not inside the collection and is a custom column
                    AddColumnToSheet4Dictionary(iCurrentFirstSum);
                }
                // Gets formula of the current sum column
                strFormula = GetColumnFormula(iCurrentSecondSum);
                // Gets the first and second sum of the formula
                iInnerFirstSum = GetCurrentFirstSumValue(strFormula);
                iInnerSecondSum = GetCurrentSecondSumValue(strFormula);
                // Verifies that the col header formula is not empty and also that it has a custom formula
                if (strFormula.Length > 0 & iInnerFirstSum != 0 & iInnerSecondSum != 0)
                {
                    // Validates that the column is not inside the collection and is a custom column
                    AddColumnToSheet4Dictionary(iCurrentSecondSum);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        /// <summary>
        /// Returns the first sum column stored for iColumn, or 0 when iColumn was never collected.
        /// </summary>
        private int GetMatrixSheet4FirstSum(int iColumn)
        {
            int result = 0;
            try
            {
                OrderedDictionary iOrderedColumns = default(OrderedDictionary);
                int iValue = default;

                iOrderedColumns = null;
                iValue = 0;
                // Verifies if the column exists in the collection
                if (g_oMatrixSheet4Dictionary.Contains(iColumn))
                {
                    // The (object) cast selects the key indexer; an int argument alone would pick
                    // the positional indexer.
                    iOrderedColumns = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
                    iValue = Convert.ToInt32(iOrderedColumns[0]);
                }
                else
                {
                    iValue = 0;
                }
                result = iValue;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        /// <summary>
        /// Returns the second sum column stored for iColumn, or 0 when iColumn was never collected.
        /// </summary>
        private int GetMatrixSheet4SecondSum(int iColumn)
        {
            int result = 0;
            try
            {
                OrderedDictionary iOrderedColumns = default(OrderedDictionary);
                int iValue = default;

                iOrderedColumns = null;
                iValue = 0;
                // Verifies if the column exists in the collection
                if (g_oMatrixSheet4Dictionary.Contains(iColumn))
                {
                    iOrderedColumns = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
                    iValue = Convert.ToInt32(iOrderedColumns[1]);
                }
                else
                {
                    iValue = 0;
                }
                result = iValue;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        /// <summary>
        /// Text format "@" on columns B to E of the first sheet keeps account codes from being
        /// turned into numbers, which would drop leading zeros.
        /// </summary>
        private object SetSheet1AccountFormat()
        {
            object result = default;
            try
            {
                ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Columns["B:E"]).Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).NumberFormat = "@";
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        private int GetPivotHeight()
        {
            int result = 0;
            result = g_lPivotHeight;
            return result;
        }

        private int GetPivotWidth()
        {
            int result = 0;
            result = g_lPivotWidth;
            return result;
        }

        /// <summary>
        /// Sets the first sheet's data area. Left is column 5 and top is row 12, so the right edge
        /// is the pivot width plus 3, e.g. a pivot 10 wide ends at column 13. The parameter iType
        /// is not read here.
        /// </summary>
        private object StoreSheetDimension(int iType)
        {
            object result = default;
            try
            {
                ADORecordSetHelper oADO = default(ADORecordSetHelper);

                oADO = null;
                Sheet1Left = 5;
                Sheet1Top = 12;
                Sheet1Right = GetPivotWidth() + 3;
                Sheet1Bottom = GetSheet1Bottom();
                oADO = (ADORecordSetHelper)LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
                // Records how many columns the current column view defines for this trial balance.
                iNumberOfColumns = ((RecordSetHelper)oADO).RecordCount;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }

        /// <summary>
        /// The data starts on row 12, so the last row is 12 + height - 1; a pivot 20 rows high ends
        /// on row 31. A height of 1 or less gives row 12.
        /// </summary>
        private int GetSheet1Bottom()
        {
            int result = 0;
            int iPivotHeigth = GetPivotHeight();
            if (iPivotHeigth > 1)
            {
                result = iPivotHeigth - 1 + 12;
            }
            else
            {
                result = 12;
            }
            return result;
        }
    }
}
