/*
 * Builds and refreshes an Excel ledger sheet in which each account row is followed by its WU rows,
 * starting at row 13. GetPeriod counts how many leading periods fall between one year before the
 * prior year end and the current period end. PopulateData writes every account from a fresh query.
 * RefreshData walks an existing sheet: it re-syncs accounts that still match the query, removes
 * blocks for accounts that no longer exist, and hands any leftover accounts to PopulateRestData.
 * Each writer first rebuilds the shared oDateArr of period end dates, and column 1 holds -4 after
 * the data as the end marker RefreshData stops on.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using System.Data.OleDb;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.DB.DataGridViewHelpers;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.Utils;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
        /// <summary>
        /// Returns the number of consecutive periods, starting at period 1 and capped at 12, whose
        /// end dates lie inclusively between one year before the prior year end and the current
        /// period end.
        /// </summary>
        private int GetPeriod()
        {
            try
            {
                int i = 0;
                string PYE = "";
                DateTime pye;
                // When PYEDATE(0) parses, it is normalised to yyyy/MM/dd before being parsed
                // again; otherwise the raw text goes to DateTime.Parse, which throws if it cannot
                // read it, and the catch rethrows.
                DateTime tempdate = DateTime.Parse(
                    DateTime.TryParse(AutoAppProxy.PYEDATE(binderGuid: _binderGuid, period: 0), out pye)
                        ? pye.ToString("yyyy/MM/dd")
                        : AutoAppProxy.PYEDATE(binderGuid: _binderGuid, period: 0));
                // The lower bound is one year before the prior year end, held as a yyyy/MM/dd
                // string so it can be compared textually against the period dates.
                tempdate = tempdate.AddYears(-1);
                PYE = tempdate.ToString("yyyy/MM/dd");
                string CPE;
                using (var ctx = Context.Instance)
                {
                    var binder = ctx.GetBinder(LegacyReportsGlobalVariables.binderGuid);
                    // With no binder or no CpeDate, the OLE Automation base date is used, so no
                    // real period end satisfies the upper bound and the result is 0.
                    tempdate = binder != null && binder.CpeDate != null
                        ? binder.CpeDate.Value
                        : DateTime.FromOADate(0);
                    CPE = tempdate.ToString("yyyy/MM/dd");
                }
                // The count stops at the first period outside the window, so a later period back
                // inside the window is not counted.
                for (int x = 1; x <= 12; x++)
                {
                    var dt = DateTime.FromOADate(0);
                    var d = DateTime.TryParse(AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: x), out dt)
                        ? dt.ToString("yyyy/MM/dd")
                        : AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: x);
                    // Ordinal comparison of yyyy/MM/dd strings orders them like dates because
                    // every field is fixed width and the most significant field comes first; an
                    // unparsed raw PPEDATE string is compared only as text.
                    if (string.CompareOrdinal(PYE, d) <= 0)
                    {
                        var dt2 = DateTime.FromOADate(0);
                        var d2 = DateTime.TryParse(AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: x),
                                     out dt2)
                            ? dt2.ToString("yyyy/MM/dd")
                            : AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: x);
                        // Within the lower bound and not after the current period end, the period
                        // counts; the first one past the current period end ends the loop.
                        if (string.CompareOrdinal(CPE, d2) >= 0)
                        {
                            i = i + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                return i;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes every account of the trial balance and its WU rows from row 13 down, shows
        /// progress as it goes, and ends with the -4 marker; it always returns null.
        /// </summary>
        private object PopulateData(int iPeriods, Func<IProgressBar> progressBarFactory)
        {
            try
            {
                double SzTime;
                Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar progressBar;
                int icnt;
                ADORecordSetHelper rsAcc;

                string tempSort;

                //array holding each periods starting and ending date.
                oDateArr = ArraysHelper.InitializeArray<string>(iPeriods + 1);

                SzTime = 0;

                //Replace statusbar with progress bar 
                progressBar = progressBarFactory();
                icnt = 0;
                progressBar.ShowBar();

                // Entries are stored newest first, so with iPeriods 3 the array holds periods 3,
                // 2, 1 and 0 at indexes 0 to 3; unparseable dates are kept as their raw text.
                for (var i = 0; i <= iPeriods; i++)
                {
                    var dt = DateTime.FromOADate(0);
                    oDateArr[i] =
                        DateTime.TryParse(AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i),
                            out dt)
                            ? dt.ToString("yyyy/MM/dd")
                            : AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i);
                }

                //Get the whole TB and WU data and pass it to the output subs to get the period
                //data and indeed and formatting
                rsAcc = new ADORecordSetHelper(string.Empty);

                // Selects all accounts of the current trial balance, opened client-side and
                // read-only so RecordCount is available for the progress percentage.
                tempSort = SelectAllAccountsList(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                rsAcc.CursorLocation = CursorLocationEnum.adUseClient;
                rsAcc.Open(tempSort, connection, LockTypeEnum.adLockReadOnly);

                int row;

                // Data starts at row 13, the same row RefreshData begins scanning from.
                row = 13;
                while (!rsAcc.EOF)
                {
                    //Populate the general ledger data
                    SzTime = OutputAccount(rsAcc, row, 0);
                    // OutputAccount's return value is passed on to OutputWU, which returns the row
                    // after the last WU row it wrote.
                    row += 1;
                    //Fills the wu itno the spreadsheet alond with its periods and balances.
                    row = OutputWU(SzTime, Convert.ToInt32(rsAcc["UID"]), row, 0);
                    // The progress percentage is accounts written times 100 divided by the record
                    // total; the loop body only runs when the query returned rows.
                    icnt += 1;

                    //Replace statusbar with progress bar
                    progressBar.UpdateBar(Convert.ToInt32((icnt * 100) / rsAcc.RecordCount));
                    // Leaves one blank row between account blocks, which RefreshData skips as an
                    // empty cell.
                    row += 1;
                    rsAcc.MoveNext();
                }

                //Clear off that status bar
                //Replace statusbar with progress bar
                progressBar.UnloadBar();
                progressBar = null;

                Excel.Range temp_VB6_2;
                temp_VB6_2 = (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[row, 1];
                // The -4 in column 1 after the last block is the marker RefreshData looks for to
                // stop scanning.
                temp_VB6_2.Value2 = -4;
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }

        /// <summary>
        /// Appends the remaining accounts from the current position of an already open recordset,
        /// starting at iRow. iCounter continues the caller's count so the progress bar resumes
        /// where it stopped. The bar comes from the _progressBarFactory field, not a parameter.
        /// </summary>
        private int PopulateRestData(ADORecordSetHelper rsAcc, int iPeriods, int iCounter, int iRow)
        {
            try
            {
                double SzTime;
                IProgressBar progressBar;

                //Replace statusbar with progress bar 
                progressBar = _progressBarFactory();
                progressBar.ShowBar();

                //array holding each periods starting and ending date.
                oDateArr = ArraysHelper.InitializeArray<string>(iPeriods + 1);

                SzTime = 0;
                // Rebuilds oDateArr newest first, in the same way PopulateData does, before any
                // rows are written.
                for (var i = 0; i <= iPeriods; i++)
                {
                    var dt = DateTime.FromOADate(0);
                    oDateArr[i] =
                        DateTime.TryParse(AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i),
                            out dt)
                            ? dt.ToString("yyyy/MM/dd")
                            : AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i);
                }

                // Starts at whatever record the caller has reached, so accounts already synced on
                // the sheet are not written again.
                while (!rsAcc.EOF)
                {
                    //Populate the general ledger data
                    SzTime = OutputAccount(rsAcc, iRow, 0);
                    iRow += 1;
                    //Fills the wu itno the spreadsheet alond with its periods and balances.
                    iRow = OutputWU(SzTime, Convert.ToInt32(rsAcc["UID"]), iRow, 0);
                    iCounter += 1;

                    //Replace statusbar with progress bar
                    progressBar.UpdateBar(Convert.ToInt32((iCounter * 100) / rsAcc.RecordCount));
                    iRow += 1;
                    rsAcc.MoveNext();
                }

                //Clear off that status bar
                //Replace statusbar with progress bar 
                progressBar.UnloadBar();
                Excel.Range temp_VB6_2;
                temp_VB6_2 = (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1];
                // The -4 marker is rewritten below the appended blocks, moving the end of data
                // down.
                temp_VB6_2.Value2 = -4;

                //then done
                progressBar = null;

                // Returns 0, not the final row.
                return 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Re-syncs an existing sheet with the current account query, using the iPeriods field
        /// rather than a parameter, and walks the sheet rows and the recordset together.
        /// </summary>
        private object RefreshData(Func<IProgressBar> progressBarFactory)
        {
            try
            {
                ADORecordSetHelper rsAccTemp = null;
                string cellValue;

                string tempSort;

                int iRow;
                int accounts_count;
                IProgressBar progressBar;
                int iAcccount_up;
                double iAccumPerValue;
                int icnt;
                //New Modifications
                //array holding each periods starting and ending date.
                oDateArr = ArraysHelper.InitializeArray<string>(iPeriods + 1);
                cellValue = string.Empty;

                progressBar = progressBarFactory();
                iAcccount_up = 0;
                accounts_count = 0;
                iAccumPerValue = 0;
                icnt = 0;
                base_row = con_CreditCol;
                progressBar.ShowBar();

                // Period dates are rebuilt newest first before the sheet scan begins, as in the
                // other two writers.
                for (var i = 0; i <= iPeriods; i++)
                {
                    var dt = DateTime.FromOADate(0);
                    oDateArr[i] =
                        DateTime.TryParse(AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i),
                            out dt)
                            ? dt.ToString("yyyy/MM/dd")
                            : AutoAppProxy.PPEDATE(binderGuid: _binderGuid, period: iPeriods - i);
                }

                var rsAcc = new ADORecordSetHelper(string.Empty);

                tempSort = SelectAllAccountsList(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                rsAcc.CursorLocation = CursorLocationEnum.adUseClient;
                rsAcc.Open(tempSort, connection, LockTypeEnum.adLockReadOnly);

                //Loop through the rows of the  Worksheet to get the relevant data
                iRow = 13;
                // Only a -4 cell ends this loop. Rows that match no branch are deleted without
                // advancing iRow, because Excel shifts the rows below up into the same row number.
                do
                {
                    //To find out the end of the line.
                    //Note potential end of range.
                    //Tests for blank lines after the end of the line
                    if (((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value == null)
                    {
                        cellValue = string.Empty;
                    }
                    else
                    {
                        cellValue = Convert.ToString(((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value);
                    }

                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Select();

                    // Account rows hold "A" followed by the account UID; the text after "A" is
                    // compared with the current record's UID.
                    if (Strings.Left(cellValue, 1) == "A")
                    {
                        cellValue = GlobalFunctions.FindAfter(cellValue, "A");
                        if (cellValue != Convert.ToString(rsAcc["UID"]))
                        {
                            //Get accout number.
                            rsAccTemp = new ADORecordSetHelper(string.Empty);

                            tempSort = GetAccountInfoByUID(LegacyReportsGlobalVariables.gTrialBalanceIntID,
                                Convert.ToInt32(Conversion.Val(cellValue)));
                            rsAccTemp.CursorLocation = CursorLocationEnum.adUseClient;
                            rsAccTemp.Open(tempSort, connection, LockTypeEnum.adLockReadOnly);

                            // The sheet's account no longer exists, so its block is removed up to
                            // the end-of-line marker. iRow stays put so the next pass reads
                            // whatever moved into this row.
                            if (rsAccTemp.EOF)
                            {

                                iAcccount_up = 3;
                                RemoveUntil(iRow, con_END_OF_LINE);

                                cellValue =
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Text.ToString();
                                if (cellValue.Length == 0)
                                {
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Delete();
                                }
                            }
                            else
                            {

                                // The sheet's account still exists but differs from the current
                                // record, so the record's account is written here in mode 2 with a
                                // new row inserted for its WU rows, and the recordset advances
                                // while the sheet's own account is met again on a later row.
                                iAcccount_up = 2;
                                iAccumPerValue = OutputAccount(rsAcc, iRow, iAcccount_up);
                                iRow += 1;
                                ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Insert
                                (
                                    Type.Missing, Type.Missing);
                                //Fills the wu itno the spreadsheet alond with its periods and balances.
                                iRow = OutputWU(iAccumPerValue, Convert.ToInt32(rsAcc["UID"]), iRow,
                                    iAcccount_up);

                                iRow += 1;

                                icnt += 1;

                                //Replace statusbar with progress bar
                                progressBar.UpdateBar(Convert.ToInt32((icnt * 100) / rsAcc.RecordCount));
                                rsAcc.MoveNext();
                            }
                        }
                        else
                        {
                            // The row and the record match, so accounts_count remembers this row
                            // for OutputWUEnding, and SynWUPeriods re-syncs the existing WU rows
                            // and returns the next row to read.
                            iAcccount_up = 1;
                            accounts_count = iRow;
                            OutputAccount(rsAcc, iRow, 0);
                            iRow += 1;
                            iRow = SynWUPeriods(Convert.ToInt32(rsAcc["UID"]), iRow);
                            icnt += 1;

                            //Replace statusbar with progress bar
                            progressBar.UpdateBar(Convert.ToInt32((icnt * 100) / rsAcc.RecordCount));
                            rsAcc.MoveNext();
                        }
                    }
                    else if (cellValue.Length == 0)
                    {
                        // Blank rows, including the separators PopulateData leaves, are skipped.
                        iRow += 1;
                    }
                    else if (cellValue == con_END_OF_LINE)
                    {
                        //Before we go here, we need to go back and change the account, missing
                        //period data, always keep it in so finish it.
                        OutputWUEnding(accounts_count, iRow, 0);

                        // Moves past the end-of-line row once the ending for the last matched
                        // account has been written.
                        iRow += 1;
                    }
                    else if (cellValue == "-4")
                    {
                        // When the end marker is reached but records remain, they are appended
                        // from this row, and FormatSheet runs only in that case.
                        if (!rsAcc.EOF)
                        {
                            iRow = PopulateRestData(rsAcc, iPeriods, icnt, iRow);
                            FormatSheet();
                        }

                        break;
                    }
                    else
                    {
                        ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Delete();
                    }
                }
                while (true);
                //Last update
                //Replace statusbar with progress bar                 
                progressBar.UnloadBar();
                progressBar = null;

                // The progress bar has been unloaded above, and null is always returned.
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
