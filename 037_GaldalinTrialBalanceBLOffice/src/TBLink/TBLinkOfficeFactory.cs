/*
 * Turns a selected Excel range into trial-balance link objects, one for each non-empty target cell
 * in column 5 of the range's rows. The public method picks one of two sheet layouts from the
 * command context's fund-sheet flag. In the older layout the link level comes from column 3 and
 * the balance type from row 10. In the fund layout the level comes from a prefix in column 1, and
 * the balance type and any fund link come from header rows found by name. Both paths fill one
 * template link and copy it per target, and they return an empty list whenever a cell rules the
 * range out.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.TBLink;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.OfficeUtility.AOP;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public static class TBLinkOfficeFactory
    {
        /// <summary>
        /// Returns the links built by whichever layout handler matches the active sheet; neither
        /// handler returns null.
        /// </summary>
        [TBLog]
        public static List<ITBLink> CreateTBLinksFromTBRange(ICommandContextExcel commandContext, Range range, int groupingListId)
        {
            List<ITBLink> tbLinks = null;

            if (!commandContext.IsActiveSheetFund) // Old Format - Pre-Fund Categories
            {
                tbLinks = CreateTBLinkFromTBRange_OldSheet(commandContext, range, groupingListId);
            }
            else // New Format - Funds First (Categories/Types/SubTypes)
            {
                tbLinks = CreateTBLinkFromTBRange_FundSheet(commandContext, range, groupingListId);
            }

            return tbLinks;
        }

        [TBLog]
        private static List<ITBLink> CreateTBLinkFromTBRange_OldSheet(ICommandContextExcel commandContext,
                                                                      Range range, int groupingListId)
        {
            List<ITBLink> tbLinks = new List<ITBLink>();

            // The balance type is read from row 10 of the range's first column only, so the whole
            // range shares one balance type; blank cells or identifiers containing "ID-" yield an
            // empty list.
            string cell1 = commandContext.ExcelApp.Cells[10, range.Column].Value2?.ToString();
            // Skip columns without a balance type identifier on this row.
            // e.g: the ID column
            if (string.IsNullOrEmpty(cell1) || cell1.Contains("ID-")) return tbLinks;
            string row = commandContext.ExcelApp.Cells[range.Row, 3].Value2.ToString();

            ITBLink tbLink;
            // Column 3 of the range's first row sets the level: G1 is a group, G2 a subgroup and
            // G3 an account; any other marker yields no links.
            switch (row)
            {
                case "G1":
                    tbLink = new GroupTBLink(commandContext.Binder);
                    break;
                case "G2":
                    tbLink = new SubgroupTBLink(commandContext.Binder);
                    break;
                case "G3":
                    // Account rows whose balance type identifier contains "UQ" are left out.
                    if (cell1.Contains("UQ")) return tbLinks;
                    tbLink = new AccountTBLink(commandContext.Binder);
                    break;
                default:
                    return tbLinks;
            }
            tbLink.TrialBalanceName = commandContext.Workpaper.Name;
            tbLink.BalanceTypePeriodMappingIntID = TBLinkFactory.GetBalanceTypePeriodMappingIntID(cell1);
            tbLink.GroupingListIntID = groupingListId;

            // The end is exclusive, so a range starting at row 12 with 3 rows visits rows 12, 13
            // and 14.
            int start = range.Row, end = range.Row + range.Rows.Count;
            for (int i = start; i < end; i++)
            {
                string cell5 = commandContext.ExcelApp.Cells[i, 5].Value2?.ToString() ?? string.Empty;

                if (!string.IsNullOrEmpty(cell5))
                {
                    // Each target is set on a copy from TBLinkFactory.CopyTBLink, never on the
                    // template itself.
                    ITBLink tbLink2 = TBLinkFactory.CopyTBLink(tbLink);
                    tbLink2.Target = cell5;
                    tbLinks.Add(tbLink2);
                }
            }
            return tbLinks;
        }

        [TBLog]
        private static List<ITBLink> CreateTBLinkFromTBRange_FundSheet(ICommandContextExcel commandContext,
                                                                       Range range, int groupingListId)
        {
            // The using block disposes the context on every exit, including the early returns
            // below.
            using (TBLinkOfficeContext tbContext = TBLinkOfficeContext.Instance)
            {
                List<ITBLink> tbLinks = new List<ITBLink>();

                // Despite the lookup's name, both results are used as row numbers in the Cells
                // calls below.
                int FileNameCol = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet, "Col_Header_1");
                int BlockColumn = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet,
                    "Col_Metadata_row_2");

                // cell1 is the alias in column 1 of the first row, and cell2 is the block marker
                // in the row found for "Col_Metadata_row_2", read in the range's first column.
                string cell1 = commandContext.ExcelApp.Cells[range.Row, 1].Value2.ToString();
                string cell2 = commandContext.ExcelApp.Cells[BlockColumn, range.Column].Value2.ToString();

                // Determine type of link by leading alias
                ITBLink tbLink;
                // "SG_" must be tested before "G_" because every "SG_" alias also contains "G_".
                if (cell1.Contains("SG_")) // Sub Group
                {
                    tbLink = new SubgroupTBLink(commandContext.Binder);
                }
                else if (cell1.Contains("G_")) // Group
                {
                    tbLink = new GroupTBLink(commandContext.Binder);
                }
                else if (cell1.Contains("AD_")) // Account
                {
                    if (cell2.Contains("UQ")) return tbLinks; // Skip Unique
                    tbLink = new AccountTBLink(commandContext.Binder);
                }
                else
                {
                    return tbLinks;
                }

                // Set some default data
                tbLink.TrialBalanceName = commandContext.Workpaper.Name;
                tbLink.GroupingListIntID = groupingListId;

                // Fund Type, Fund Sub Type & Balance Type
                if (cell2.Contains("-")) // Financial
                {
                    int fundTypeRow = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet,
                        "RPT_HEADERFUNDTYPE");
                    int fundSubTypeRow = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet,
                        "RPT_HEADERFUNDSUBTYPE");
                    int fundRow = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet,
                        "RPT_HEADERFUND");

                    // "FT" links by fund type, "FS" links by fund type plus subtype, and anything
                    // else links to a single fund.
                    if (cell2.Contains("FT"))
                        tbLink.FundLink = new FundTypeLink(commandContext.ExcelApp.Cells[fundTypeRow, range.Column].Value2.ToString());
                    else if (cell2.Contains("FS"))
                        tbLink.FundLink = new FundSubTypeLink(
                            commandContext.ExcelApp.Cells[fundTypeRow, range.Column].Value2.ToString(),
                            commandContext.ExcelApp.Cells[fundSubTypeRow, range.Column].Value2.ToString());
                    else
                    {
                        int fundDescriptionRow = tbContext.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet,
                            "RPT_HEADERFUNDDESCRIPTION");
                        // Columns whose fund description reads "Unassigned" produce no links.
                        if (commandContext.ExcelApp.Cells[fundDescriptionRow, range.Column].Value2.ToString() == "Unassigned") return tbLinks;
                        tbLink.FundLink = new FundLink(commandContext.ExcelApp.Cells[fundRow, range.Column].Value2.ToString());
                    }

                    // Only the text before the first hyphen is kept as the balance type, so "ABC -
                    // FT" becomes "ABC".
                    cell2 = cell2.Substring(0, cell2.IndexOf("-")).Trim();
                    tbLink.BalanceTypePeriodMappingIntID =
                        TBLinkFactory.GetBalanceTypePeriodMappingIntID(cell2);
                }
                else if (cell2.Contains("NameCol") || cell2.Contains("DescCol"))
                {
                    // Name and description columns take their balance type from the row found for
                    // "Col_Header_1" instead of from the marker.
                    tbLink.BalanceTypePeriodMappingIntID =
                        Convert.ToInt32(TBLinkFactory.GetBalanceTypePeriodMappingIntID(commandContext.ExcelApp.Cells[FileNameCol, range.Column].Value2.ToString()));
                }
                else // Statutory Only
                {
                    // Without a hyphen, the whole marker is passed as the balance type identifier.
                    tbLink.BalanceTypePeriodMappingIntID =
                        TBLinkFactory.GetBalanceTypePeriodMappingIntID(cell2);
                }

                // All Target IDs
                int start = range.Row, end = range.Row + range.Rows.Count;
                for (int i = start; i < end; i++)
                {
                    // A null value is caught by the IsNullOrEmpty check below, so no empty-string
                    // fallback is needed here.
                    string cell5 = commandContext.ExcelApp.Cells[i, 5].Value2?.ToString();

                    if (!string.IsNullOrEmpty(cell5))
                    {
                        ITBLink tbLink2 = TBLinkFactory.CopyTBLink(tbLink);
                        tbLink2.Target = cell5;
                        tbLinks.Add(tbLink2);
                    }
                }

                return tbLinks;
            }
        }
    }
}
