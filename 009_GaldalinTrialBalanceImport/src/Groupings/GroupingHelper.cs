/*
 * Clears and rebuilds account-to-grouping mappings for a trial balance, and checks whether a
 * proposed tax subgroup may take an external grouping. Mapping joins accounts to engagement
 * groupings through shared external grouping indexes. It then deletes existing mappings, either
 * one account at a time or for the whole grouping list. Finally it writes the new mappings to a
 * file and imports that file over the legacy connection. Whole-list deletion goes through a data
 * request on a context, and single-account deletion goes through legacy data commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class GroupingHelper
    {
        internal static void DeleteMappedAccounts(ITrialBalanceEntity trialBalanceEntity,
            IGroupingListEntity groupingListEntity)
        {
            var r = new ConsolidatedMappedAccountsDeleteDataRequest
            {
                TrialBalanceId = trialBalanceEntity.DataModel.TrialBalanceIntId,
                GroupingListId = groupingListEntity.Id
            };
            // The context from Context.Instance is disposed when the using block ends, right after
            // the delete request is handled.
            using (var ctx = Context.Instance)
            {
                ctx.TBDataContext.RequestSink.Handle(r);
            }
        }

        internal static void DeleteAccountMappingsInefficiently(int groupingListIntId,
            IEnumerable<IAccountMapping> accountMappings, ITrialBalanceEntity trialBalanceEntity,
            ITrialBalanceLegacyConnection trialBalanceConnection)
        {
            // Issues one delete per mapping, keyed only by account number; the grouping held by
            // each mapping is not passed on.
            foreach (var a in accountMappings) DeleteAccountMapping(groupingListIntId, a.AccountNumber, trialBalanceEntity, trialBalanceConnection);
        }

        internal static void DeleteAccountMapping(int groupingListIntId, string sAccountNumber, ITrialBalanceEntity trialBalanceEntity,
            ITrialBalanceLegacyConnection trialBalanceConnection)
        {
            // The connection must implement the AccessDataLayer-typed legacy interface or the cast
            // throws. The account id is -1 when no account has this character number, and
            // SingleOrDefault throws if two accounts share it.
            ImportConversionWizardDataCommands.DeleteMapAccountGrouping(sAccountNumber: sAccountNumber, 
                groupingListId: groupingListIntId, 
                connection: ((ITrialBalanceLegacyConnection<AccessDataLayer>)trialBalanceConnection).Connection, 
                trialBalanceIntId: trialBalanceEntity.DataModel.TrialBalanceIntId, 
                accountId: trialBalanceEntity.Accounts.Where(a => a.AccountCharNo == sAccountNumber).Select(a => a.AccountIntId).DefaultIfEmpty(-1).SingleOrDefault());
        }

        /// <summary>
        ///     Maps the external grouping list onto the engagement grouping list by creating Account Mappings.
        /// </summary>
        internal static void MapExternalGroupingListToEngagementGroupingList(IGroupingListEntity engagementGroupingList,
            IEnumerable<IGroupingInfoMapping> engagementGroupingsToExternalGroupings, List<IAccountMapping> accountsToExternalGroupings,
            IBaseImportRequest request, ITrialBalanceLegacyConnection trialBalanceConnection, ITrialBalanceEntity trialBalanceEntity)
        {
            // Inner join on grouping index: an account whose external grouping has no engagement
            // counterpart gets no mapping, and one matched by two engagement mappings gets two.
            // For example, account 4000 in external grouping 12, with 12 mapped to engagement
            // grouping 7, yields a mapping of 4000 to 7.
            var accountsToEngagementGroupings = accountsToExternalGroupings
                .Join(engagementGroupingsToExternalGroupings,
                    a => a.Grouping.GroupingIndex,
                    eg => eg.ExternalGroupingInfo.Identity.GroupingIndex,
                    (a, eg) => AccountMapping.Create(a.AccountNumber, eg.EngagementGroupingInfo.Identity, -1))
                .ToList();

            // Append removes only the mappings of accounts about to be rewritten; otherwise every
            // mapped account on the grouping list is cleared first.
            if (request.Append) DeleteAccountMappingsInefficiently(engagementGroupingList.Id, accountsToEngagementGroupings, 
                trialBalanceEntity, trialBalanceConnection);
            else DeleteMappedAccounts(trialBalanceEntity, engagementGroupingList);

            // Write and import the mapping file.
            using (var mappingFileWriter = new AccountMappingsTextFileImporter())
            {
                mappingFileWriter.WriteFile(trialBalanceConnection, 
                    trialBalanceEntity, 
                    engagementGroupingList.Id, 
                    accountsToEngagementGroupings);
                // ImportFromFile runs after WriteFile so that the mappings just written are the
                // ones imported.
                mappingFileWriter.ImportFromFile(trialBalanceConnection);
            }
        }
        
        internal static bool IsValidTaxSubgroup(string externalGroupingIndex, IGroupingIdentity proposedTaxSubgroup,
            IEnumerable<ITaxGroupingConversionEntity> mappableTaxConversions, 
            IEnumerable<ITaxLineEntity> aoptxDetailTaxLines, ITaxGroupingImportRequest request)
        {
            // A GIFI request accepts any proposal. Otherwise the proposal must be a subgroup and
            // must not match a detail tax line's index. Every mappable conversion must also have
            // an external grouping whose index differs from externalGroupingIndex; with no
            // conversions, that last check passes.
            return request.IsGifi ||
                  (proposedTaxSubgroup.IsSubgroup &&
                      !IsFarmOrRental(proposedTaxSubgroup, aoptxDetailTaxLines) &&
                      mappableTaxConversions.All(taxConv => taxConv.ExternalGrouping != null && taxConv.ExternalGrouping.GroupingIndex != externalGroupingIndex));
        }

        private static bool IsFarmOrRental(IGroupingIdentity proposedTaxSubgroup, IEnumerable<ITaxLineEntity> aoptxDetailTaxLines)
        {
            return aoptxDetailTaxLines.Any(tl => tl.Index == proposedTaxSubgroup.GroupingIndex);
        }
    }
}
