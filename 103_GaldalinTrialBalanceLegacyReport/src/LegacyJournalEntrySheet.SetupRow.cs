/*
 * Fills one worksheet row of the journal-entry report from the current record of a recordset. The
 * UID goes in column 1. Then the header row just above _baseRow is scanned from column 2
 * rightward, and each header named Account, Description, Debit or Credit (case-insensitive)
 * decides what is written to the same column of myRow. Account and description text come from a
 * lookup by the record's AccountID, and amounts come from the record itself.
 */
using System;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        private static void SetupRow(ADORecordSetHelper rs, int myRow)
        {
            int i;
            ADORecordSetHelper r;

            i = 2;

            // The account lookup is keyed by the global trial balance ID and this record's
            // AccountID, and it feeds only the Account and Description columns.
            r = LegacyReportsGlobalVariables.gConnectionObject.GetAccountInfoByUID(LegacyReportsGlobalVariables.gTrialBalanceIntID, Convert.ToInt32(rs["AccountID"]));

            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value2 = rs[UidColumn];
            // The template header row must hold a cell whose value reads "-1", as nothing else
            // ends this scan.
            while (!(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Value != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Value) == "-1"))
            {
                // Blank headers, and headers matching none of the four names, leave the target
                // cell untouched while i still advances.
                if (!(LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Text.Trim().Length == 0 || LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i] == null))
                {
                    if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Text.ToString().ToUpper() == ("Account").ToUpper())
                    {
                        // Setting text format "@" before writing keeps Excel from converting
                        // account codes to numbers, which would drop leading zeros.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "@";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = r["Account"].ToString();
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].HorizontalAlignment = Constants.xlCenter;
                    }
                    else if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Text.ToString().ToUpper() == ("Description").ToUpper())
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "@";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = r["Description"].ToString();
                    }
                    else if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Text.ToString().ToUpper() == ("Debit").ToUpper())
                    {
                        // A zero debit shows a single space instead of 0. A nonzero one such as
                        // 1234.5 displays as 1,234.50, and negatives appear red in parentheses.
                        if (Convert.ToDouble(rs["Debit"]) == 0)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = " ";
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = rs["Debit"];
                        }
                        if (Galdalin.TrialBalance.Infrastructure.Localizer.IsFrenchCanada)
                        {
                            // This format adds a third section for zero values and a fourth for
                            // text.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                        }
                    }
                    else if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, i].Text.ToString().ToUpper() == ("Credit").ToUpper())
                    {
                        if (Convert.ToDouble(rs["Credit"]) == 0)
                        {
                            // Unlike Debit, a zero credit leaves the cell empty rather than
                            // writing a space.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = null;
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].Value2 = rs["Credit"];
                        }

                        if (Galdalin.TrialBalance.Infrastructure.Localizer.IsFrenchCanada)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, i].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                        }
                    }
                }
                i++;
            }
        }

    }
}
