/*
 * Builds parts of a classified summary report in Excel through COM interop and works out the
 * numbers placed in its columns. The Excel steps hide header columns, select the data block and
 * set column B to text, set a date format on the fourth sheet, and write work-paper notes down one
 * column. The value steps read a pivot field by header id, fetch a header's formula through the
 * global search, and compute TAG totals by recursively adding up matrix sum headers until each
 * branch ends in a stored-procedure balance. They share the Excel application, trial balance ids
 * and connections in LegacyReportsGlobalVariables, along with class fields such as
 * g_oMatrixSheet4Dictionary and mTbType. Inner catches trace the error, and some also show it,
 * then fall back to 0 or an empty string; outer catches only rethrow.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using System;
using System.Collections.Specialized;
using System.Data;
using Galdalin.CommonLibrary.Office;
using Convert = Galdalin.CommonLibrary.GaldalinConvert;
using System.Globalization;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Walks the header collection with a 1-based index i and reads entry i-1 as a CellInfo, so
        /// index 0 of the collection goes with loop pass 1.
        /// </summary>
        private object HideTBColumnsLS(OrderedDictionary oHeadercollection)
        {
            /// <summary> Hides TB Columns </summary>

            try
            {
                for (var i = 1; i <= oHeadercollection.Count; i++)
                {
                    // Any header flagged bHidden has its sheet column hidden, whether or not
                    // mBeginColHidden is set.
                    if (System.Convert.ToBoolean(((CellInfo)oHeadercollection[i - 1]).bHidden))
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)oHeadercollection[i - 1]).Column].Hidden = true;
                    }
                    if (mBeginColHidden)
                    {
                        // With mBeginColHidden on, a header whose Name converts to 1 is hidden as
                        // well. For example, i=3 with Column 7 and Name "1" hides column 7.
                        if (Convert.ToDouble(((CellInfo)oHeadercollection[i - 1]).Name) == 1)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)oHeadercollection[i - 1]).Column].Hidden = true;
                            // The emptiness test reads row 10 at loop position i, not at the
                            // header's Column. In the example above it checks Cells[10,3], and if
                            // that cell's text is empty it also hides column 8.
                            if (string.Equals(((LegacyReportsGlobalVariables.oxlAPP.Cells[10, i])).Text, string.Empty))
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)(oHeadercollection[i - 1])).Column + 1].Hidden = true;
                            }
                        }
                    }
                }


                return null;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
        /// <summary>
        /// The selection runs in its own try, so a failed Select is only traced and column B still
        /// gets its format.
        /// </summary>
        private object SetFilter()
        {
            /// <summary> Sets Filter </summary>

            try
            {
                try
                {
                    // Selects from row 12, column 1 down to one row past Sheet1Bottom, column 5,
                    // so the row just below the block is included.
                    LegacyReportsGlobalVariables.oxlAPP[LegacyReportsGlobalVariables.oxlAPP.Cells[12, 1], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, 5]].Select();
                }
                catch (Exception exc)
                {


                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);

                }

                //prevent Leading zeroes
                LegacyReportsGlobalVariables.oxlAPP.Columns["B"].NumberFormat = "@";
            }
            catch (Exception exc)
            {


                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);

            }

            return null;
        }

        /// <summary>
        /// Gives the count of the rightmost used column, counting from Sheet1Left.
        /// </summary>
        private int TotalCol()
        {
            /// <summary> Returns total columns. Left offset + size of columns </summary>

            try
            {
                // Each JE column takes two sheet columns. Example: Sheet1Left 2, iNumberOfColumns
                // 5 and 3 JE columns give 2 + 5 + 6 + 1 = 14.
                return Sheet1Left + iNumberOfColumns + (JeColumnCollection.Count * 2) + 1;


            }
            catch (Exception exc)
            {


                throw;
            }
        }
        /// <summary>
        /// Writes one note per returned row straight down from (atY, atX), in account-number order.
        /// atY is a local copy, so the caller's row value does not move.
        /// </summary>
        private object WPRefColumnToExcel(int idColumn, int atX, int atY)
        {
            var rs = new ADORecordSetHelper(string.Empty);
            string strSQL;
            // The WHERE clause tests a column of W, so accounts with no WorkPaperReferenceText row
            // for idColumn give no rows and are not written as blanks.
            strSQL = "SELECT " + " W.Note" + " FROM " + " Account AS A LEFT JOIN WorkPaperReferenceText AS W ON" + " (W.TrialBalanceIntID = A.TrialBalanceIntID " + " AND " + " W.AccountIntID = A.AccountIntID)" + " WHERE " + " W.BalanceTypePeriodMappingIntID = " + idColumn + " AND " + " A.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ORDER BY A.AccountCharNo ";

            rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
            while (!rs.EOF)
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX].Value2 = rs["Note"];
                atY = atY + 1;
                rs.MoveNext();
            }
            return null;

        }
        /// <summary>
        /// Applies m_sDateFormat to row 3, column 6 of the fourth sheet; Excel's Sheets collection
        /// is 1-based.
        /// </summary>
        public void SetDateFormat(_Application myApp)
        {
            /// <summary>Sets format for Upgrade Date/ To date </summary>
            /// <returns>void</returns>
            try
            {
                myApp.Sheets[4].Cells[3, 6].NumberFormat = m_sDateFormat;
            }
            catch (Exception exc)
            {


                throw;

            }
        }
        /// <summary>
        /// Passes GetTBMatrixValue's result through. Failures that escape it are shown to the user,
        /// and the method then returns 0.
        /// </summary>
        private double TBMatrix(ADORecordSetHelper rsPivot, int iCurrentHeader)
        {
            /// <summary>Calculate TB Matrix Side of the Classified Summary Report.</summary>
            try
            {
                double tempGetTBMatrixValue = 0;
                try
                {
                    tempGetTBMatrixValue = GetTBMatrixValue(rsPivot, iCurrentHeader);

                }
                catch (Exception exc)
                {


                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);

                }
                return tempGetTBMatrixValue;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
        private double GetTBMatrixValue(ADORecordSetHelper rsPivot, int iCurrentHeader)
        {
            /// <summary> This function gets value for TB Matrix for specified field </summary>
            /// <param name="rsPivot"> Pivot table </param>
            /// <param name="iCurrentHeader">Header id</param>
            /// <returns>value</returns>

            try
            {
                double iReturnValue = 0;

                try
                {
                    // The pivot field is named by the header id, so header 12 reads field "12". A
                    // missing field, a non-numeric value or DBNull makes the conversion throw, and
                    // the method returns 0.
                    iReturnValue = System.Convert.ToDouble(rsPivot[iCurrentHeader.ToString()]);
                }
                catch (Exception exc)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                }

                return iReturnValue;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
        /// <summary>
        /// Looks up the "Columns" entry whose PrimaryKey equals iCurrentHeader, using the second
        /// trial balance id and connection. Only a Type 2 result with a non-empty Formula yields
        /// text; any other result, or an error, yields an empty string.
        /// </summary>
        public string GetColumnFormula(int iCurrentHeader)
        {
            /// <summary>Returns formula from the search results. </summary>
            /// <param name="iCurrentHeader">Column Dictionary Key</param>
            /// <returns>Formula</returns>
            try
            {
                string sReturnValue = string.Empty;
                TBSearchResult oTBSearchResult = null;

                try
                {
                    string sKey;

                    string formula;

                    formula = string.Empty;
                    sKey = "Columns";

                    // g_oColumnsRS is passed by ref, so Search may replace the shared recordset
                    // that later calls use.
                    oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sKey, "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if ((oTBSearchResult != null))
                    {
                        if (oTBSearchResult.Type == 2)
                        {
                            if (!string.IsNullOrEmpty(oTBSearchResult.Formula))
                            {
                                formula = oTBSearchResult.Formula;
                            }
                        }

                    }
                    sReturnValue = formula;
                }

                catch (Exception exc)
                {


                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);
                }
                finally
                {
                    oTBSearchResult = null;
                }

                return sReturnValue;


            }
            catch (Exception exc)
            {


                throw;
            }
        }
        /// <summary>
        /// Returns 0 when no matrix dictionary is loaded.
        /// </summary>
        private double CalculateTAG(int iCurrentHeader)
        {
            /// <summary>Returns TAG for the column. </summary>
            /// <param name="iCurrentHeader">Column Dictionary Key</param>
            /// <returns>TAG</returns>
            try
            {
                double iReturnValue = 0;
                try
                {
                    int iFirstSumHeader = 0;
                    int iSecondSumHeader = 0;
                    if (g_oMatrixSheet4Dictionary == null)
                    {
                        return iReturnValue;
                    }
                    // A header missing from the dictionary keeps both sum headers at 0, so
                    // CalcTAGFormula queries that header's own balance.
                    if (g_oMatrixSheet4Dictionary.Contains(
                        iCurrentHeader))
                    {
                        iFirstSumHeader = GetMatrixSheet4FirstSum(iCurrentHeader);
                        iSecondSumHeader = GetMatrixSheet4SecondSum(iCurrentHeader);

                    }
                    iReturnValue = CalcTAGFormula(iCurrentHeader, iFirstSumHeader, iSecondSumHeader);

                }
                catch (Exception exc)
                {


                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);
                    iReturnValue = 0;
                }
                return iReturnValue;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
        /// <summary>
        /// The case where both sum headers are 0 is the leaf: it returns the stored-procedure
        /// balance for iCurrentHeader. Otherwise iCurrentHeader is not used, and the result is the
        /// TAG of the first sum header plus the TAG of the second, each found with its own matrix
        /// sums.
        /// </summary>
        private double CalcTAGFormula(int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
        {
            /// <summary>Recursive Function to calculate TAG. </summary>
            /// <param name="iCurrentHeader">Column Header Primary key</param>
            /// <param name="iFirstSumHeader">First Sum Column Header Primary key</param>
            /// <param name="iSecondSumHeader">Second Sum Column Header Primary key</param>

            try
            {
                double iCalculateResult = 0;
                try
                {
                    int iSum1 = 0;
                    int iSum2 = 0;
                    // Example: header 10 has sums 4 and 5, and neither 4 nor 5 has sums of its
                    // own, so the result is the balance of 4 plus the balance of 5.
                    if (iFirstSumHeader == 0 & iSecondSumHeader == 0)
                    {
                        iCalculateResult = CalcTAGQueryValue(iCurrentHeader);
                    }
                    else
                    {
                        iSum1 = GetMatrixSheet4FirstSum(iFirstSumHeader);
                        iSum2 = GetMatrixSheet4SecondSum(iFirstSumHeader);
                        // Recursion descends through both iFirstSumHeader and iSecondSumHeader
                        // and their own matrix sums. A cycle in the sum chain would recurse until
                        // the stack overflows.
                        iCalculateResult = CalcTAGFormula(iFirstSumHeader, iSum1, iSum2) + CalcTAGFormula(iSecondSumHeader, GetMatrixSheet4FirstSum(iSecondSumHeader), GetMatrixSheet4SecondSum(iSecondSumHeader));
                    }

                }
                catch (Exception exc)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    // Unlike the other methods here, a failure is rethrown after tracing. A
                    // failure deep in the recursion therefore reaches CalculateTAG, which reports
                    // it and returns 0.
                    throw;
                }
                return iCalculateResult;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
        private double CalcTAGQueryValue(int nColumnID)
        {
            /// <summary>This function returns Total Group Balance </summary>
            /// <param name="nColumnID"> Column id </param>
            /// <returns>value</returns>

            try
            {
                double iReturnValue = 0;

                try
                {
                    // Column 0 returns 0 without a database call; the recursion can pass 0 when a
                    // sum header is empty.
                    if (nColumnID == 0)
                    {
                        iReturnValue = 0;
                        return iReturnValue;
                    }
                    // When mTbType converts to 0, column 1 is queried as column 3 in its place.
                    if (StringsHelper.ToDoubleSafe(mTbType) == 0)
                    {
                        if (nColumnID == 1)
                        { nColumnID = 3; }
                    }


                    string strSQL;

                    // The type is written with the invariant culture, so a fractional value uses
                    // '.' in the SQL text whatever the machine's locale.
                    strSQL = "EXEC [dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID] " + " @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iTrialBalanceTypeIntID =" + StringsHelper.ToDoubleSafe(mTbType).ToString(CultureInfo.InvariantCulture) + " ,@i_iGroupingListIntID = " + GroupingID + " ,@i_iColumnIntID = " + nColumnID;


                    DataSet rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCIForNesting(strSQL);


                    // The first row's Balance of the first table is used. No rows, or a DBNull
                    // Balance, leaves 0.
                    if (rs.Tables[0].Rows.Count > 0)
                    {
                        if (!DBNull.Value.Equals(rs.Tables[0].Rows[0]["Balance"]))
                        {
                            iReturnValue = System.Convert.ToDouble(rs.Tables[0].Rows[0]["Balance"]);
                        }
                    }

                }
                catch (Exception exc)
                {


                    // Query or conversion errors are traced only, so the caller sees 0 as the
                    // balance.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                }

                return iReturnValue;
            }
            catch (Exception exc)
            {


                throw;
            }
        }
    }
}
