/*
 * Reads trial-balance values from Excel and tracks two cursors, one for the Sheet1 row and one for
 * the Sheet4 row, in the fields g_lSheet1CurrentRow and g_Sheet4CurrentRow. InitSheetCurrentRow
 * must run first to seed them. After that, TBMatrix moves the Sheet1 cursor down one row each time
 * the Sheet4 row it is given changes. GetTBMatrixValue turns a header number into a Sheet1 column
 * through g_oMatrixSheet1Dictionary and reads that cell. CalculateTbMatrix builds summed headers
 * by walking their first-sum chain recursively.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Scripting;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {

        private int GetSheet4CurrentRow()
        {
            int functionReturnValue = default(int);


            functionReturnValue = g_Sheet4CurrentRow;

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the integer between "(" and "," in the formula text, so a formula like X(3,5)
        /// gives 3. Empty input gives 0. A conversion failure is traced and shown, and also gives
        /// 0, because the result was zeroed before parsing.
        /// </summary>
        private int GetCurrentFirstSumValue(string sFormula)
        {
            int functionReturnValue = default(int);
            string sArg = null;
            int iValue = 0;

            try
            {
                functionReturnValue = 0;

                if (!string.IsNullOrEmpty(sFormula))
                {
                    sArg = GlobalFunctions.FindAfter(sFormula, "(");
                    iValue = GaldalinConvert.ToInt32(GlobalFunctions.Find_Before(sArg, ","));
                    functionReturnValue = iValue;
                }
                else
                {
                    functionReturnValue = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the integer between "," and ")", so X(3,5) gives 5. If nothing is found there,
        /// or the input is empty, the result stays 0.
        /// </summary>
        private int GetCurrentSecondSumValue(string sFormula)
        {
            int functionReturnValue = default(int);
            string sArg = null;
            string sValue = null;
            int iValue = 0;

            try
            {
                functionReturnValue = 0;

                if (!string.IsNullOrEmpty(sFormula))
                {
                    sArg = GlobalFunctions.FindAfter(sFormula, "(");
                    sArg = GlobalFunctions.FindAfter(sArg, ",");

                    sValue = GlobalFunctions.Find_Before(sArg, ")");
                    if (sValue.Length > 0)
                    {
                        iValue = GaldalinConvert.ToInt32(sValue);
                        functionReturnValue = iValue;
                    }
                }
                else
                {
                    functionReturnValue = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Sheet1 and Sheet4 rows move in step here. Any lRow that differs from the stored Sheet4
        /// row adds exactly one to the Sheet1 row, however far lRow has jumped. For example, after
        /// init (12, 14), a call with lRow 20 reads Sheet1 row 13 and stores 20. A second call with
        /// 20 reads row 13 again.
        /// </summary>
        private double TBMatrix(int lRow, int iColumn, int iCurrentHeader)
        {
            double functionReturnValue = default(double);


          try
          {
            double douValue = 0;
            int lCurrentRow = 0;
            int iCurrentColumn = 0;

            douValue = 0;
            lCurrentRow =  GetSheet4CurrentRow();
            if ((lRow != lCurrentRow))
            {
              IncrementSheet1CurrentRow();
                IncrementSheet4CurrentRow(lRow);
            }

            // Despite its name, this holds the Sheet1 row cursor, which is passed as the row to
            // GetTBMatrixValue.
            iCurrentColumn = GetSheet1CurrentRow();
            douValue = GetTBMatrixValue(iCurrentColumn, iCurrentHeader);
            functionReturnValue = douValue;
          }
          catch (Exception ex)
          {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
          }


            return functionReturnValue;
        }

        /// <summary>
        /// Looks up the "Columns" record whose PrimaryKey is the header number. A formula is
        /// returned only when that record has Type 2 and a non-empty Formula. Every other case,
        /// including a failed search, returns an empty string.
        /// </summary>
        public string GetColumnFormula(int iCurrentHeader)
        {
            string functionReturnValue = string.Empty;
            TBSearchResult oDataRow = null;

          try
          {
            string sFormula = "";
            string sFilter = "";

            sFormula = string.Empty;
            sFilter = "Columns";

            oDataRow = g_GlobalTBSearch.Search(ref g_oColumnsRS, sFilter, "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

            if ((oDataRow != null))
            {
              if (oDataRow.Type == 2)
              {
                if (!string.IsNullOrEmpty(oDataRow.Formula))
                  sFormula = oDataRow.Formula;
              }
            }

            functionReturnValue = sFormula;
          }
          catch (Exception ex)
          {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
          }
          finally
          {

            oDataRow = null;
          }

            return functionReturnValue;
        }


        public double CalculateTbMatrix(int iType, int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader, int lSheet1Row)
        {
            double functionReturnValue = default(double);


          try
          {
            double douCurrentValue = 0;

            // Only header 3 is pre-read. For every other header douCurrentValue stays 0, so the
            // summing branch is taken whenever iType is 2 and a sum header is set.
            if (iCurrentHeader == 3)
            {
                douCurrentValue = GetTBMatrixValue(lSheet1Row, iCurrentHeader);
            }

            // Now we are looking for a value
            if (iType == 2 && (iFirstSumHeader != 0 || iSecondSumHeader != 0) && douCurrentValue == 0)
            {
                // The first-sum header recurses with its own sum headers from the Sheet4 lookups.
                // The second-sum header is read as a plain value (iType 0). Only the first operand
                // can expand further.
                functionReturnValue =  CalculateTbMatrix(iType, iFirstSumHeader, GetMatrixSheet4FirstSum(iFirstSumHeader), GetMatrixSheet4SecondSum(iFirstSumHeader), lSheet1Row) + CalculateTbMatrix(0, iSecondSumHeader, 0, 0, lSheet1Row);
            }
            else
            {
                // Simple operation
                functionReturnValue = GetTBMatrixValue(lSheet1Row, iCurrentHeader);
            }
          }
          catch (Exception ex)
          {
                GaldalinTrace.WriteException(ex);
                // Unlike the other methods here, errors are rethrown after tracing rather than
                // shown, so the caller must handle them.
                throw;
            }


            return functionReturnValue;
        }


        /// <summary>
        /// A header with no entry in g_oMatrixSheet1Dictionary reads as 0. Otherwise the mapped
        /// column is read from worksheet 1 at the given row and converted to double.
        /// </summary>
        private double GetTBMatrixValue(int lSheet1Row, int iCurrentHeader)
        {
            double douValue = 0;
            int iColumn = 0;

            try
            {
                douValue = 0;
                iColumn = 0;

                if (g_oMatrixSheet1Dictionary.Exists(iCurrentHeader))
                {
                    iColumn = Convert.ToInt32(g_oMatrixSheet1Dictionary[iCurrentHeader]);

                    douValue = GaldalinConvert.ToDouble(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lSheet1Row, iColumn]).Value);
                }
                else
                {
                    douValue = 0;
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
            }

            return douValue;
        }

        private int GetSheet1CurrentRow()
        {
            int functionReturnValue = default(int);


            functionReturnValue = g_lSheet1CurrentRow;

            return functionReturnValue;
        }

        /// <summary>
        /// Returns null only to fit the object return type. The real effect is the one-row advance.
        /// </summary>
        private object IncrementSheet1CurrentRow()
        {
            object functionReturnValue = default(object);

            g_lSheet1CurrentRow += 1;
            functionReturnValue = null;

            return functionReturnValue;
        }

        private object InitSheetCurrentRow()
        {
            object functionReturnValue = default(object);


            int iSheet = 0;
            int lRow = 0;

            // Here we start the value of 12 that is used to determine info on Sheet1
            g_lSheet1CurrentRow = 12;
            g_Sheet4CurrentRow = 14;

            try
            {
                // Get the Current Active Sheet
                iSheet = ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index;

                // Switch to the Active Sheet4 to find the first G1
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

                // Find out if this sheet has G1 stored and it returns the row where G1 is stored.
                lRow = LegacyReportsStaticFunctions.FindRow("G1", 3);

                // Reset the Active Sheet
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Activate();

                // Check to see if there was a G1 on there.
                if (lRow > 0)
                {
                    // Set the Current Row to the row of G1
                    g_Sheet4CurrentRow = lRow;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(
                    Reflector.GetFunctionName(true), ex);
            }


            return functionReturnValue;
        }

        /// <summary>
        /// This sets the Sheet4 row to lRow rather than adding to it. Convert.ToInt32 rounds a
        /// fractional double to the nearest integer, with halves going to the even value.
        /// </summary>
        private object IncrementSheet4CurrentRow(double lRow)
        {
            object functionReturnValue = default(object);

            g_Sheet4CurrentRow = Convert.ToInt32(lRow);
            functionReturnValue = null;

            return functionReturnValue;
        }
    }
}
