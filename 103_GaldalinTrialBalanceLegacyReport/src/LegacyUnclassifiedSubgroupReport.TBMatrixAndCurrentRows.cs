/*
 * Reads trial-balance matrix values from cells of an Excel workbook while keeping a running row
 * position on sheet 1 and on sheet 4. TBMatrix moves the sheet 1 row forward by one whenever a new
 * sheet 4 row is requested, then reads the cell through GetTBMatrixValue. GetTBMatrixValue maps a
 * column header key to a sheet 1 column via g_oMatrixSheet1Dictionary. CalculateTbMatrix builds
 * type 2 columns by adding the values of the headers they refer to. GetColumnFormula and the two
 * sum parsers pull those header references out of a column's stored formula, and
 * InitSheetCurrentRow sets the starting rows.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        #region Sheet4
        private int GetSheet4CurrentRow()
        {
            return (g_Sheet4CurrentRow);
        }
        #endregion
       
        #region Matrix Functions
        /// <summary>
        /// Takes the text after "(" and up to ",", so "SUM(4,7)" gives "4,7)" and then "4", which
        /// returns 4. A null or empty formula returns 0, and any failure is traced and shown, and
        /// the method then returns 0.
        /// </summary>
        private int GetCurrentFirstSumValue(string sFormula)
        {
            int GetCurrentFirstSumValue = 0;
            try
            {
                GetCurrentFirstSumValue = 0;
                string sTempFormula = string.Empty;
                int iTempSumValue = 0;

                if (!string.IsNullOrEmpty(sFormula))
                {
                    sTempFormula = sFormula.FindAfter("(");
                    iTempSumValue = GaldalinConvert.ToInt32(sTempFormula.Find_Before(","));
                    GetCurrentFirstSumValue = iTempSumValue;
                }
                else
                {
                    GetCurrentFirstSumValue = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return GetCurrentFirstSumValue;
        }


        /// <summary>
        /// Skips past "(" and then past ",", and reads up to ")", so "SUM(4,7)" gives "7)" and then
        /// 7. An empty piece is left as 0 instead of being converted.
        /// </summary>
        private int GetCurrentSecondSumValue(string sFormula)
        {
            int GetCurrentSecondSumValue = 0;
            try
            {
                GetCurrentSecondSumValue = 0;
                string sTempFormula = string.Empty;
                string sTempSumValue = string.Empty;

                if (!string.IsNullOrEmpty(sFormula))
                {
                    sTempFormula = sFormula.FindAfter("(");
                    sTempFormula = sTempFormula.FindAfter(",");

                    sTempSumValue = sTempFormula.Find_Before(")");
                    if (sTempSumValue.Length != 0)
                    {
                        GetCurrentSecondSumValue = GaldalinConvert.ToInt32(sTempSumValue);
                    }
                  
                }
                else
                {
                    GetCurrentSecondSumValue = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);

            }

            return GetCurrentSecondSumValue;
        }
       

        /// <summary>
        /// The sheet 1 row moves by exactly one whenever lRow differs from the stored sheet 4 row,
        /// however far lRow jumped. Starting from 12 and 15, a call with lRow 16 moves the rows to
        /// 13 and 16, and a second call with 16 reads row 13 again.
        /// </summary>
        private double TBMatrix(int lRow, int iColumn, int iCurrentHeader)
        {
            double TBMatrix = 0;

            double iTemp1 = 0;

            int tSheet4CurrentRow = 0;
            int tSheet1CurrentRow = 0;
            iTemp1 = 0;
            try
            {
                tSheet4CurrentRow = GetSheet4CurrentRow();
                if ((lRow != tSheet4CurrentRow))
                {
                    // The rows must be advanced before the sheet 1 row is read, so that a new
                    // sheet 4 row reads the next sheet 1 row.
                    IncrementSheet1CurrentRow();
                    IncrementSheet4CurrentRow(lRow);
                }
                tSheet1CurrentRow = GetSheet1CurrentRow();
                iTemp1 = GetTBMatrixValue(tSheet1CurrentRow, iCurrentHeader);

                TBMatrix = iTemp1;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return TBMatrix;
        }


        //'Gets the Formula of the Column Header 
        public string GetColumnFormula(int iCurrentHeader)
        {
            string GetColumnFormula = string.Empty;
            try
            {
                GetColumnFormula = string.Empty;

                TBSearchResult oSearchResult = null;

                string sReturnValue = string.Empty;
                string sTableNameArg = "Columns";


                // Looks up the header by primary key in the Columns table, and passes g_oColumnsRS
                // by reference so that the search can reuse or replace it.
                oSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sTableNameArg, "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                if (!(oSearchResult is  null))
                {
                    // Only columns of type 2 return their formula; every other case returns an
                    // empty string.
                    if ((oSearchResult.Type == 2))
                    {
                        if (!string.IsNullOrEmpty(oSearchResult.Formula))
                        {
                            sReturnValue = oSearchResult.Formula;
                        }
                    }
                }

                GetColumnFormula = sReturnValue;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);

            }

            return GetColumnFormula;
        }


        /// <summary>
        /// The header 3 amount is read first and acts as a guard, and for any other header
        /// dTotalAmount stays 0. Unlike the other methods here, exceptions are traced and then
        /// rethrown to the caller.
        /// </summary>
        public double CalculateTbMatrix(int iType, int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader, int lSheet1Row)
        {
            double dResult = 0;
            try
            {
                double dTotalAmount = 0;
                if ((iCurrentHeader == 3))
                {
                    dTotalAmount = GetTBMatrixValue(lSheet1Row, iCurrentHeader);
                }
                // For type 2 with at least one sum header, the result is the first sum header,
                // expanded with its own sheet 4 sums, plus the second sum header read directly.
                // For example, header 5 with sums 6 and 8 gives Calc(6, first(6), second(6)) +
                // value(8). Recursion stops when a header has no sum headers, because it then
                // falls to a direct read. A nonzero header 3 amount also skips the sum and reads
                // the cell directly.
                if (((iType == 2) && ((iFirstSumHeader != 0) || (iSecondSumHeader != 0))) && ((dTotalAmount == 0)))
                {
                    dResult = CalculateTbMatrix(iType, iFirstSumHeader, GetMatrixSheet4FirstSum(iFirstSumHeader), GetMatrixSheet4SecondSum(iFirstSumHeader), lSheet1Row) + CalculateTbMatrix(0, iSecondSumHeader, 0, 0, lSheet1Row);
                }
                else
                {
                    dResult = GetTBMatrixValue(lSheet1Row, iCurrentHeader);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return dResult;
        }

        private double GetTBMatrixValue(int lSheet1Row, int iCurrentHeader)
        {
            double GetTBMatrixValue = 0;
            try
            {
                int tempColumn = 0;
                // A header that is not in the dictionary yields 0. For a header that is present,
                // the stored value is the column number on sheet 1.
                if (g_oMatrixSheet1Dictionary.Exists(iCurrentHeader))
                {
                    tempColumn = Convert.ToInt32(g_oMatrixSheet1Dictionary[iCurrentHeader]);

                    GetTBMatrixValue = Convert.ToDouble(GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[lSheet1Row, tempColumn].Value));
                }
                else
                {
                    GetTBMatrixValue = 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);

            }

            return GetTBMatrixValue;
        }
        #endregion

        #region Sheet1
        private int GetSheet1CurrentRow()
        {
            return (g_lSheet1CurrentRow);
        }

        #endregion
        private object IncrementSheet1CurrentRow()
        {
            g_lSheet1CurrentRow++;
            return null;
        }
        /// <summary>
        /// Resets the sheet 1 row to 12 and the sheet 4 row to 15, then searches sheet 4 for "G1"
        /// in column 3.
        /// </summary>
        private object InitSheetCurrentRow()
        {
            string sTemp = string.Empty;
            g_lSheet1CurrentRow = 12;  // INITIAL ROW NUMBER
            g_Sheet4CurrentRow = 15;   // INITIAL ROW NUMBER
            try
            {
                // The active sheet index is saved so that it can be reactivated once FindRow has
                // run on sheet 4.
                int lCurrentSheetIndex = LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Index;
                LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Activate();
                var lFrom = LegacyReportsStaticFunctions.FindRow("G1", 3);
                LegacyReportsGlobalVariables.oxlAPP.Sheets[lCurrentSheetIndex].Activate();
                // A negative result from FindRow skips the scan.
                if (lFrom >= 0)
                {
                    sTemp = string.Empty;
                    // Walks down column 3 of sheet 4 until it reaches "G2" or "G5".
                    while (sTemp != "G2" && sTemp != "G5")
                    {
                        lFrom += 1;
                        sTemp = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lFrom, 3].Value);
                        // Stops past row 65000 or on "-4", so that a sheet without either marker
                        // cannot keep the loop running.
                        if (lFrom > 65000 || sTemp == "-4")
                            return null;
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);

                return null;
            }
        }
        #region Sheet4
        private object IncrementSheet4CurrentRow(double lRow)
        {
            // Sets the stored row to lRow rather than adding to it, converting the double with
            // Convert.ToInt32, which rounds halves to even.
            g_Sheet4CurrentRow = Convert.ToInt32(lRow);
            return null;
        }
        #endregion
    }
}
