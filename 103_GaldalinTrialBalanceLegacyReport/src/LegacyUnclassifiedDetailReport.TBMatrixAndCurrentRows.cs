/*
 * Reads trial-balance matrix values from the first worksheet of the shared Excel application while
 * keeping two row cursors in instance fields. TBMatrix is the per-cell entry point: when the
 * requested row differs from the remembered sheet-4 row, it searches column F of sheet 1 for the
 * account, stores both rows, and then reads the cell in the column mapped to the header.
 * InitSheetCurrentRow sets the starting cursors, so it must run before the first lookup. Sum
 * column formulas are parsed as text into two header numbers, and CalculateTbMatrix adds the
 * columns they name recursively. Most failures are traced and shown, and the method then returns 0
 * or an empty result instead of throwing.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Scripting;
using static Galdalin.TrialBalance.Infrastructure.GlobalFunctions;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
        /// <summary>
        /// Returns the row last stored by IncrementSheet4CurrentRow, or 1 after
        /// InitSheetCurrentRow; TBMatrix compares it with the incoming row to decide whether a new
        /// account search is needed.
        /// </summary>
        private int GetSheet4CurrentRow()
        {
            int result = 0;
            try
            {
                result = this.g_Sheet4CurrentRow;
                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Takes the text after the first "(" and then the part before the first ",", and converts
        /// it to an int. If the helpers cut at those markers, X(3,7) gives "3,7)" and then 3. Blank
        /// input returns 0. A null formula throws inside the inner try, so the error is shown and 0
        /// is returned.
        /// </summary>
        private int GetCurrentFirstSumValue(string sFormula)
        {
            int result = 0;
            try
            {
                result = 0;
                try
                {
                    string sTempCurrentValue = string.Empty;
                    if (sFormula.Trim().Length != 0)
                    {
                        sTempCurrentValue = FindAfter(sFormula, "(");
                        int lTempCurrentValue = GaldalinConvert.ToInt32(Find_Before(sTempCurrentValue, ","));
                        result = lTempCurrentValue;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Skips past "(" and then ",", and keeps the text before ")": X(3,7) goes to "3,7)", then
        /// "7)", then "7", which gives 7. An empty piece before ")" leaves the result at 0 and
        /// skips the conversion.
        /// </summary>
        private int GetCurrentSecondSumValue(string sFormula)
        {
            int result = 0;
            try
            {
                result = 0;
                try
                {
                    string sTempCurrentValue = string.Empty;
                    string sTemplValue = string.Empty;
                    if (sFormula.Trim().Length != 0)
                    {
                        sTempCurrentValue = FindAfter(sFormula, "(");
                        sTempCurrentValue = FindAfter(sTempCurrentValue, ",");
                        sTemplValue = Find_Before(sTempCurrentValue, ")");
                        if (sTemplValue.Length != 0)
                        {
                            result = GaldalinConvert.ToInt32(sTemplValue);
                        }
                    }
                    else
                    {
                        result = 0;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Returns 0 when no account row is known. Otherwise it returns the sheet-1 cell at the
        /// current account row under the column mapped to iCurrentHeader.
        /// </summary>
        private double TBMatrix(int lRow, int iColumn, int iCurrentHeader, string sAccount)
        {
            double result = 0;
            try
            {
                result = 0;
                try
                {
                    double dblTBVal = 0;
                    int lCurrentSheet4Row = 0;
                    int lCurrentSheet1Row = 0;
                    dblTBVal = 0;

                    if (g_oMatrixSheet4Dictionary.Contains(iCurrentHeader))
                    {
                        GetMatrixSheet4FirstSum(iCurrentHeader);
                        GetMatrixSheet4SecondSum(iCurrentHeader);
                    }

                    lCurrentSheet4Row = GetSheet4CurrentRow();
                    // A new matrix row moves the sheet-1 cursor by searching for the account from
                    // the current sheet-1 row downward. Then lRow is remembered, so later headers
                    // on the same row reuse that account row without another search.
                    if (lRow != lCurrentSheet4Row)
                    {
                        IncrementSheet1CurrentRow(sAccount);
                        IncrementSheet4CurrentRow(lRow);
                    }

                    lCurrentSheet1Row = GetSheet1CurrentRow();
                    // Row 1 is the value GetSheet1RowByAccount returns when the account is not
                    // found, so such rows produce 0 instead of reading row 1.
                    if (lCurrentSheet1Row == 1)
                    {
                        result = 0;
                    }
                    else
                    {
                        dblTBVal = GetTBMatrixValue(lCurrentSheet1Row, iCurrentHeader);
                        result = dblTBVal;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    // Only COM errors from Excel are shown to the user. Any other error is just
                    // traced, and the method returns 0.
                    if (exc as COMException != null)
                    {
                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                    }
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Builds a column-F range from the current sheet-1 row down to pivot height plus 12 and
        /// returns the row of the first cell whose value matches. For example, current row 12 and
        /// pivot height 40 give "f12:f52". Because the search starts at the cursor, accounts must
        /// be met in sheet order, or earlier rows are missed.
        /// </summary>
        private int GetSheet1RowByAccount(string sAccount)
        {
            int result = 0;
            try
            {
                int lRow = 0;
                int lHeight = 0;
                string sFind = string.Empty;
                lRow = GetSheet1CurrentRow();
                lHeight = GetPivotHeight() + 12;
                sFind = "f" + lRow.ToString() + ":" + "f" + lHeight.ToString();

                Microsoft.Office.Interop.Excel.Range oRange = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1])).get_Range(sFind, System.Type.Missing);
                try
                {
                    // When Find matches nothing it returns null, so reading .Row throws. The catch
                    // below turns that into row 1, which is the not-found marker.
                    result = oRange.Find(sAccount, System.Type.Missing, ((int)Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues), System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, System.Type.Missing, System.Type.Missing, System.Type.Missing).Row;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    result = 1;
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Returns true only when column 6 of the given sheet-1 row reads exactly "(blank)",
        /// compared case-sensitively. Read errors are shown and give false.
        /// </summary>
        public bool IsGroupWithoutAccount(int lSheet1Row)
        {
            bool result = false;
            try
            {
                result = false;
                try
                {
                    string sTemp = string.Empty;
                    string sTemp2 = string.Empty;
                    sTemp = Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lSheet1Row, 5].Value);
                    sTemp2 = Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lSheet1Row, 6].Value);
                    if (string.Compare((string)(sTemp2), (string)("(blank)")) == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Looks up the Columns row whose primary key equals the header. Only a result of Type 2
        /// with a non-null Formula returns text. A missing row, another type or a null formula
        /// returns an empty string.
        /// </summary>
        public string GetColumnFormula(int iCurrentHeader)
        {
            string result = string.Empty;
            try
            {
                result = string.Empty;
                try
                {
                    TBSearchResult oTBSearchResult = null;
                    string sFormula = string.Empty;
                    sFormula = string.Empty;
                    string sSearchTable = "Columns";
                    oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sSearchTable, "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if ((object)oTBSearchResult != null)
                    {
                        if (oTBSearchResult.Type == 2)
                        {
                            if (!Convert.IsDBNull(oTBSearchResult.Formula))
                            {
                                sFormula = oTBSearchResult.Formula;
                            }
                        }
                    }
                    result = sFormula;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the plain cell value unless the column is Type 2 with at least one sum header.
        /// For a sum, it adds the first operand's value to the second operand's direct value. The
        /// first operand is evaluated again with its own sum headers, so nested sums unfold. For
        /// example, if header 9 = (3,7) and header 3 = (1,2), the result is col1 + col2 + col7.
        /// Passing type 0 forces a direct read. Unlike the other methods here, errors are rethrown.
        /// </summary>
        public double CalculateTbMatrix(int iType, int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader, int lSheet1Row)
        {
            double result = 0;
            try
            {
                result = 0;
                try
                {
                    if (iType != 2 || (iFirstSumHeader == 0 && iSecondSumHeader == 0))
                    {
                        result = GetTBMatrixValue(lSheet1Row, iCurrentHeader);
                    }
                    else
                    {
                        result = CalculateTbMatrix(iType, iFirstSumHeader, GetMatrixSheet4FirstSum(iFirstSumHeader), GetMatrixSheet4SecondSum(iFirstSumHeader), lSheet1Row) + CalculateTbMatrix(0, iSecondSumHeader, 0, 0, lSheet1Row);
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }

                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// g_oMatrixSheet1Dictionary maps a header key to a sheet-1 column number. A header that is
        /// not in the dictionary gives 0 without touching Excel.
        /// </summary>
        private double GetTBMatrixValue(int lSheet1Row, int iCurrentHeader)
        {
            double result = 0;
            try
            {
                result = 0;
                try
                {
                    if (g_oMatrixSheet1Dictionary.Exists(iCurrentHeader))
                    {
                        int lCurrCol = Convert.ToInt32(g_oMatrixSheet1Dictionary[iCurrentHeader]);
                        result = GaldalinConvert.ToDouble(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[lSheet1Row, lCurrCol].Value);
                    }
                    else
                    {
                        result = 0;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }

                return result;

            }
            catch { throw; }
        }

        private int GetSheet1CurrentRow()
        {
            int result = 0;
            try
            {
                result = this.g_lSheet1CurrentRow;
                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Replaces the cursor with the search result instead of adding to it, so an unfound
        /// account resets the cursor to 1 and the next search covers the range from row 1. It
        /// always returns null.
        /// </summary>
        private object IncrementSheet1CurrentRow(string sAccount)
        {
            object result = null;
            try
            {
                this.g_lSheet1CurrentRow = GetSheet1RowByAccount(sAccount);
                result = null;
                return result;

            }
            catch { throw; }
        }

        /// <summary>
        /// Row 12 is where sheet-1 account searches begin. Setting the sheet-4 cursor to 1 makes
        /// the first TBMatrix call with any other row trigger a search.
        /// </summary>
        private void InitSheetCurrentRow()
        {
            try
            {
                this.g_lSheet1CurrentRow = 12;
                this.g_Sheet4CurrentRow = 1;


            }
            catch { throw; }
        }

        /// <summary>
        /// The value is converted with Convert.ToInt32, which rounds a fractional double to the
        /// nearest integer instead of truncating it.
        /// </summary>
        private void IncrementSheet4CurrentRow(double lRow)
        {
            try
            {
                this.g_Sheet4CurrentRow = Convert.ToInt32(lRow);


            }
            catch { throw; }
        }
    }
}
