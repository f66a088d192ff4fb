/*
 * Builds a grid of the account lines behind a trial balance link string, with amounts and totals.
 * The constructor creates a five-column table and fills it at once. The link text is split into
 * links, and GetDetail fetches each link's account rows through a data layer configured for that
 * link's trial balance. Each row is turned into an account link so its amount can be evaluated.
 * When there is more than one link, each one with rows ends in a subtotal row, and a final total
 * row is always added.
 */
using System;
using System.Data;
using System.Globalization;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models
{
    public class TBLinkDrillDownModel
    {
        private readonly ICommandContext _commandContext;
        public string TbLink;
        /// <summary>
        /// Columns are, in order, TB Name, Account, Description, Balance Type and Amount.
        /// PopulateSubtotalOrTotal writes to them by index 0 and 4, so that order must not change.
        /// </summary>
        public DataTable GridDataSource;
        public TBLinkDrillDownModel(ICommandContext commandContext, string tbLink)
        {
            GridDataSource = new System.Data.DataTable();
            GridDataSource.Columns.Add("TB Name");
            GridDataSource.Columns.Add("Account");
            GridDataSource.Columns.Add("Description");
            GridDataSource.Columns.Add("Balance Type");
            GridDataSource.Columns.Add("Amount");
            _commandContext = commandContext;
            TbLink = tbLink;
            PopulateAllTBLinkData();
        }

        public void PopulateAllTBLinkData()
        {
            // Running total across all links. For example, links summing to 15 and 20 give
            // subtotal rows of 15 and 20 and a final total of 35.
            decimal subtotal = 0.0m;
            using (Context.Instance)
            {

                var tbLinkList = TBLinkFactory.CreateTBLinks(TbLink, _commandContext.Binder);
                // Subtotal rows only help when the grid mixes several links. A single link gets
                // just the final total.
                var showSubtotal = tbLinkList.Count > 1;
                foreach (var tbLink in tbLinkList)
                {
                    if (tbLink.TrialBalance == null)
                    {
                        // A link whose trial balance cannot be found stops the whole fill. Rows
                        // already added for earlier links remain, but no total row is written.
                        ErrorHandler.DisplayMessageBox(MessageId.RECORD_NOT_FOUND, MsgBoxStyle.Information);
                        return;
                    }
                    subtotal += PopulateSingleTBLink(tbLink, showSubtotal);
                }
            }
            PopulateSubtotalOrTotal(false, subtotal);
        }

        private decimal PopulateSingleTBLink(ITBLink link, bool showSubtotal)
        {
            var subtotal = 0.0m;
            // A null DataSet, which GetDetail returns for unhandled link types, is treated the
            // same as a result with no rows and adds nothing.
            DataSet listing = GetDetail(link);
            if (listing != null && listing.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow row in listing.Tables[0].Rows)
                {
                    // Each detail row becomes an account-level link that inherits the parent's
                    // trial balance, grouping and balance type mapping, so account.Value yields
                    // that account's amount for the same period mapping.
                    var account = TBLinkFactory.CreateTBLink(TBLinkType.Account, link.Binder);
                    account.TrialBalanceName = link.TrialBalanceName;
                    account.GroupingListIntID = link.GroupingListIntID;
                    account.BalanceTypePeriodMappingIntID = link.BalanceTypePeriodMappingIntID;
                    // The first column of the detail result is the account identifier and the
                    // second is its description.
                    account.Target = Convert.ToString(row[0]);

                    var newRow = GridDataSource.NewRow();
                    newRow["TB Name"] = account.TrialBalanceName;
                    newRow["Account"] = account.Target;
                    newRow["Description"] = Convert.ToString(row[1]);

                    newRow["Balance Type"] = link.BalanceTypePeriodMappingAbbreviation;

                    var value = account.Value;
                    // Only decimal amounts are shown and added to the subtotal. Any other value
                    // leaves the Amount cell blank and contributes nothing.
                    if (value is decimal)
                    {
                        // The N format uses group separators and the culture's default decimal
                        // places, for example 1234.5 becomes 1,234.50 under en-US.
                        newRow["Amount"] = ((decimal)value).ToString("N", CultureInfo.CurrentCulture);
                        subtotal += ((decimal)value);
                    }
                    else
                    {
                        newRow["Amount"] = "";
                    }
                    GridDataSource.Rows.Add(newRow);
                }
                if (showSubtotal)
                {
                    // The subtotal row is written only after the link's own rows, and only when
                    // the link returned at least one row.
                    PopulateSubtotalOrTotal(true, subtotal);
                }
                return subtotal;
            }

            return subtotal;
        }

        public void PopulateSubtotalOrTotal(bool isSubtotal, decimal subtotal)
        {
            DataRow newRow;
            newRow = GridDataSource.NewRow();
            if (isSubtotal)
            {
                // The label goes in the TB Name column (index 0). The amount goes in the Amount
                // column (index 4), and the other cells stay empty.
                newRow[0] = "Subtotal : ";
            }
            else
            {
                newRow[0] = "Total : ";
            }
            newRow[4] = subtotal.ToString("N", CultureInfo.CurrentCulture);
            GridDataSource.Rows.Add(newRow);
        }

        public DataSet GetDetail(ITBLink link)
        {
            using (Context.Instance)
            {
                AccessDataLayer accessDataLayer = null;
                var trialBalanceIntId = 0;
                // A valid trial balance GUID identifies the database directly. Otherwise it is
                // located through the binder and workpaper GUIDs. Both calls fill
                // trialBalanceIntId and accessDataLayer through ref.
                if (link.TrialBalance.TrialBalanceGuid.IsValid)
                {
                    AoDB.ConfigureByTrialBalanceGuid(link.TrialBalance.TrialBalanceGuid, ref trialBalanceIntId, ref accessDataLayer);
                }
                else
                {
                    AoDB.Configure(link.Binder.BinderGuid, link.TrialBalance.WorkpaperGuid, ref trialBalanceIntId, ref accessDataLayer);
                }

                switch (link.LinkType)
                {
                    case TBLinkType.AccountType:
                        // Every query takes the fund filter as the fund link type's enum name and
                        // its target. Both are empty strings when the link has no fund link.
                        return accessDataLayer.GetAccDetailAccountType(
                            trialBalanceIntId,
                            link.GroupingListIntID,
                            link.Target,
                            link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                            link.FundLink != null ? link.FundLink.Target : string.Empty);

                    case TBLinkType.AccountClass:
                        return accessDataLayer.GetAccDetailAccountClass(
                            trialBalanceIntId,
                            link.GroupingListIntID,
                            link.Target,
                            link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                            link.FundLink != null ? link.FundLink.Target : string.Empty);

                    case TBLinkType.RatioClass:
                        return accessDataLayer.GetAccDetailRatioClass(
                            trialBalanceIntId,
                            link.GroupingListIntID,
                            link.Target,
                            link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                            link.FundLink != null ? link.FundLink.Target : string.Empty);

                    case TBLinkType.Group:
                        return GetDetailGroup(link as GroupTBLink, trialBalanceIntId, accessDataLayer);

                    case TBLinkType.Subgroup:
                        return GetDetailSubGroup(link as SubgroupTBLink, trialBalanceIntId, accessDataLayer);

                    case TBLinkType.Account:
                        return GetDetailAccount(link as AccountTBLink, trialBalanceIntId, accessDataLayer);

                    case TBLinkType.GroupSubgroupNone:
                        return GetDetailGroupSubGroupNone(link as GroupSubgroupNoneTBLink, trialBalanceIntId, accessDataLayer);
                        
                    default:
                        // Link types not listed here have no detail query. Returning null makes
                        // PopulateSingleTBLink add no rows for them.
                        return null;
                }
            }
        }

        /// <summary>
        /// A subgroup range is turned into a span of group sequence numbers. Each end is located by
        /// its group and subgroup pair, and the span is passed as strings with the range flag set
        /// to 1.
        /// </summary>
        private DataSet GetDetailSubGroup(SubgroupTBLink link, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            if (link.GroupIndex.IsMultipleTargets)
            {
                var groupSequenceStartNumber = DAL_TBLink.GetGroupSequenceNumber(trialBalanceIntId, link.GroupingListIntID, link.GroupIndex.Start, link.SubgroupIndex.Start, accessDataLayer);
                var groupSequenceEndNumber = DAL_TBLink.GetGroupSequenceNumber(trialBalanceIntId, link.GroupingListIntID, link.GroupIndex.End, link.SubgroupIndex.End, accessDataLayer);
                //
                // Swap the sequence numbers if they are out of order.
                //
                if (groupSequenceStartNumber > groupSequenceEndNumber)
                {
                    int sequenceNumber = groupSequenceStartNumber;
                    groupSequenceStartNumber = groupSequenceEndNumber;
                    groupSequenceEndNumber = sequenceNumber;
                }

                return accessDataLayer.GetAccDetailSubGroup(
                            trialBalanceIntId,
                            link.GroupingListIntID,
                            link.GroupIndex.Target,
                            link.SubgroupIndex.Target,
                            groupSequenceStartNumber.ToString(),
                            groupSequenceEndNumber.ToString(),
                            1,
                            link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                            link.FundLink != null ? link.FundLink.Target : string.Empty);
            }

            // A single subgroup passes "0" for both sequence bounds and flag 0, so only the group
            // and subgroup targets select the accounts.
            return accessDataLayer.GetAccDetailSubGroup(
                trialBalanceIntId,
                link.GroupingListIntID,
                link.GroupIndex.Target,
                link.SubgroupIndex.Target,
                "0",
                "0",
                0,
                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                link.FundLink != null ? link.FundLink.Target : string.Empty);
        }

        /// <summary>
        /// Works like GetDetailSubGroup, except the sequence numbers are looked up by group alone,
        /// with a null subgroup.
        /// </summary>
        private DataSet GetDetailGroup(GroupTBLink link, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            if (link.GroupIndex.IsMultipleTargets)
            {
                var groupSequenceStartNumber = DAL_TBLink.GetGroupSequenceNumber(trialBalanceIntId, link.GroupingListIntID, link.GroupIndex.Start, null, accessDataLayer);
                var groupSequenceEndNumber = DAL_TBLink.GetGroupSequenceNumber(trialBalanceIntId, link.GroupingListIntID, link.GroupIndex.End, null, accessDataLayer);
                //
                // Swap the sequence numbers if they are out of order.
                //
                if (groupSequenceStartNumber > groupSequenceEndNumber)
                {
                    int sequenceNumber = groupSequenceStartNumber;
                    groupSequenceStartNumber = groupSequenceEndNumber;
                    groupSequenceEndNumber = sequenceNumber;
                }
                return accessDataLayer.GetAccDetailGroup(
                    trialBalanceIntId,
                    link.GroupingListIntID,
                    link.GroupIndex.Target,
                    groupSequenceStartNumber.ToString(),
                    groupSequenceEndNumber.ToString(),
                    1,
                    link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                    link.FundLink != null ? link.FundLink.Target : string.Empty);
            }

            return accessDataLayer.GetAccDetailGroup(
                trialBalanceIntId,
                link.GroupingListIntID,
                link.GroupIndex.Target,
                "0",
                "0",
                0,
                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                link.FundLink != null ? link.FundLink.Target : string.Empty);
        }

        /// <summary>
        /// Account ranges pass Start and End unchanged, without sequence lookup or reordering. Only
        /// the flag, 1 for a range and 0 otherwise, differs between the two calls.
        /// </summary>
        private DataSet GetDetailAccount(AccountTBLink link, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            if (link.AccountIndex.IsMultipleTargets)
            {
                return accessDataLayer.GetAccDetailAccount(
                    trialBalanceIntId,
                    link.AccountIndex.Target,
                    link.AccountIndex.Start,
                    link.AccountIndex.End,
                    1,
                    link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                    link.FundLink != null ? link.FundLink.Target : string.Empty);
            }

            return accessDataLayer.GetAccDetailAccount(
                trialBalanceIntId,
                link.AccountIndex.Target,
                link.AccountIndex.Start,
                link.AccountIndex.End,
                0,
                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                link.FundLink != null ? link.FundLink.Target : string.Empty);
        }

        /// <summary>
        /// Links with no group or subgroup query at account level, using the group index's start
        /// and end as given. As with accounts, only the range flag varies.
        /// </summary>
        private DataSet GetDetailGroupSubGroupNone(GroupSubgroupNoneTBLink link, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            if (link.GroupIndex.IsMultipleTargets)
            {
                return accessDataLayer.GetAccDetailAccountLevel(
                    trialBalanceIntId,
                    link.GroupIndex.Target,
                    link.GroupIndex.Start,
                    link.GroupIndex.End,
                    1,
                    link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                    link.FundLink != null ? link.FundLink.Target : string.Empty);
            }

            return accessDataLayer.GetAccDetailAccountLevel(trialBalanceIntId, link.GroupIndex.Target, link.GroupIndex.Start, link.GroupIndex.End, 0, link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty, link.FundLink != null ? link.FundLink.Target : string.Empty);
        }
    }

}
