/*
 * Writes one account's beginning balance as a row in the shared Excel application's active sheet
 * and returns that balance; it also starts the workbook and writes a header row. OutputAccount
 * takes the UID, account number and description from the recordset, fills the identifying cells,
 * then picks a balance. For report type 2 it tries GetWUYRBEG first and falls back to
 * GetCurrentBalance; otherwise it uses GetCurrentBalance directly. The sign of the balance decides
 * whether it goes in the debit or the credit column. Both balance helpers log errors and return 0
 * instead of throwing, so a failed lookup shows as a zero balance.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL;
using UpgradeHelpers.VB6.DB.ADO;
using System.Data.Common;
using Galdalin.TrialBalance.DAL;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
        /// <summary>
        /// Returns the signed balance for the caller to use. When iAccountAction is 2, a new row is
        /// first inserted at iRow so the rows below shift down; any other value overwrites row iRow
        /// in place.
        /// </summary>
        private double OutputAccount(ADORecordSetHelper rsAcc, int iRow, int iAccountAction=0)
        {
            try
            {

                double dBalance = 0;
                bool bFound = false;

                if (iAccountAction == 2)
                    LegacyReportsGlobalVariables.oxlAPP.Rows[iRow].Insert();
                // Column 1 gets a key made of "A" plus the UID, so UID 42 gives "A42".
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value2 = "A" + Convert.ToString(rsAcc["UID"]);
                // The text format is set before the value so an account number keeps its leading
                // zeros: "0100" stays "0100" instead of becoming 100.
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColAccount].NumberFormat = "@";
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColAccount].Value2 = Convert.ToString(rsAcc["Account"]).Trim();
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColAccount].HorizontalAlignment = Excel.Constants.xlCenter;
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDescription].Value2 = Convert.ToString(rsAcc[con_TxtDescription]).Trim();
                if (iReportType == 2)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColBegEnd].Value2 = "Beginning";
                    // The write-up year beginning balance takes priority. When no row exists, or
                    // the lookup fails, bFound stays false and the current balance is used.
                    dBalance = GetWUYRBEG(Convert.ToString(rsAcc["UID"]), ref bFound);
                    if (!bFound)
                    {
                        dBalance = GetCurrentBalance(Convert.ToString(rsAcc["UID"]));
                    }
                }
                else
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColBegEnd].Value2 = "Beginning";
                    dBalance = GetCurrentBalance(Convert.ToString(rsAcc["UID"]));
                }

                // Both formats are cleared first, and then exactly one of the two locale formats
                // below is applied.
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].NumberFormat = string.Empty;
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].NumberFormat = string.Empty;
                if (Localizer.IsFrenchCanada)
                {
                    // Both formats show thousands separators, two decimals and negatives in red
                    // parentheses. This one also has an explicit zero section and a text section.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                }
                else
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                }

                // A zero balance writes 0 in both columns instead of leaving one of them blank.
                if (dBalance == 0)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].Value2 = 0;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].Value2 = 0;
                }
                else
                {
                    // The sign picks the column. A balance of 150.25 goes to debit and credit is
                    // blanked; -80 writes 80 to credit and blanks debit. The returned value keeps
                    // its sign.
                    if (dBalance > 0)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].Value2 = dBalance;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].Value2 = string.Empty;
                    }
                    else
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol].Value2 = -1 * dBalance;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol].Value2 = string.Empty;
                    }
                }


                return dBalance;
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        private double GetCurrentBalance(string sAccount)
        {
            try
            {

                // When mTbType is 0, "3" is passed as the fourth search argument; any other value
                // passes "1". mTbType itself is passed as the next argument.
                int i = this.mTbType == 0 ? 3 : 1;
                // g_oBalanceRS is passed by ref, so Search may replace the shared recordset that
                // later calls use.
                TBSearchResult tBSearchResult = g_GlobalTBLinkSearch.Search(ref this.g_oBalanceRS, "BalanceAll", "PrimaryKey", sAccount, i.ToString(), mTbType.ToString(), false, this.connection, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                // A null result is read as a zero balance, which cannot be told apart from a real
                // zero.
                if (tBSearchResult == null)
                {
                    return 0;
                }
                return tBSearchResult.Balance;
            }
            catch (Exception ex)
            {
                // The error is logged and read as zero, so a failure on one account does not stop
                // the report.
                GaldalinTrace.WriteException(ex);
                return 0;
            }
        }
        /// <summary>
        /// bFound is set on every return path, so the caller can tell a missing row from a stored
        /// zero.
        /// </summary>
        private double GetWUYRBEG(string sAccount, ref bool bFound)
        {
            ADORecordSetHelper rs = null;
            double sReturn = 0;
            String sSQLQuery = String.Empty;
            try
            {
                long accountId;
                // A UID that is not numeric, such as "AB1", returns 0 as not found without running
                // a query. Parsing also means only digits reach the SQL text.
                if (!long.TryParse(sAccount, out accountId))
                {
                    bFound = false;
                    return 0;
                }

                sSQLQuery = String.Empty;
                sSQLQuery = "SELECT Balance FROM WriteUpYearBeginningBalance where AccountIntID = " + accountId.ToString() + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString();
                rs = new ADORecordSetHelper(string.Empty);
                rs.CursorLocation = CursorLocationEnum.adUseClient;
                rs.Open(sSQLQuery, connection, LockTypeEnum.adLockReadOnly);
                // EOF means no row exists. If several rows match, only the first row's Balance is
                // read.
                if (rs.EOF)
                {
                    bFound = false;
                    return 0;
                }
                else
                {
                    bFound = true;
                    sReturn =Convert.ToDouble( rs["Balance"]);
                }


                return sReturn;
            }
            catch (Exception ex)
            {
                // A failure is reported as not found, so OutputAccount falls back to the current
                // balance.
                GaldalinTrace.WriteException(ex);
                bFound = false;
                return 0;
            }
        }
        private void NewWorkbook()
        {
            try
            {

                // Passing a template path to Workbooks.Add creates a new workbook based on
                // aotick.xlt from the application folder.
                string filename = TrialBalance.Infrastructure.GlobalPaths.AppPath + @"\aotick.xlt";

                // Screen updating is turned off to speed up the many cell writes that follow, and
                // this method does not turn it back on.
                LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;

                LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(filename);
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the header labels into fixed columns 2 to 6 and 9, with "Credit" in
        /// con_CreditCol. The date header wraps so its label fits the column.
        /// </summary>
        private void SetTitle(int my_row)
        {
            try
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 2].Value2 = con_TxtAccount;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 3].Value2 = con_TxtJENum55;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 4].Value2 = con_TxtDate55;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 4].WrapText = true;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 5].Value2 = con_TxtRefNum55;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 6].Value2 = con_TxtDescription;
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 9].Value2 = "Debit";
                LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, con_CreditCol].Value2 = "Credit";
            }
            catch(Exception ex)
            {
                throw;
            }
        }

    }

}
