/*
 * Imports accounts and groupings from an external source through the request's proxy into a trial
 * balance, then optionally maps an external grouping list onto an engagement grouping list and
 * converts tax codes into a tax grouping list. Execute builds one ImportContext holding the legacy
 * connection and the trial balance entity, and every later step reads and writes through it. The
 * tax path runs in a fixed order: groups, subgroups, resequencing, then account assignments. That
 * order matters because the static _replaceSubgroupId map is filled while subgroups are imported
 * and read while accounts are assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.AoConvert;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    public class SyvofenImporter
    {
        /// <summary>
        /// Returns true whenever it finishes without throwing, so callers learn the outcome from
        /// the result fields. With a null proxy, nothing is imported beyond building the context.
        /// </summary>
        public bool Execute(ISyvofenImportRequest request, ISyvofenImportResult result)
        {
            using (var context = Context.Instance)
            {
                var legacyConnection = new TrialBalanceLegacyConnection();
                // The connection must be configured before it goes into the context, because the
                // grouping helpers and text-file importers below all write through it.
                legacyConnection.Configure(request.SqlComputerName, request.TrialBalanceGuid);

                var importContext = new ImportContext
                {
                    TrialBalanceEntity = context.GetTrialBalance(request.TrialBalanceGuid),
                    TrialBalanceConnection = legacyConnection,
                };

                if (request.SyvofenImportProxy != null)
                {
                    // The proxy is configured with the request before any import call is made on
                    // it.
                    request.SyvofenImportProxy.Configure(request);

                    // Grouping mapping and tax conversion run only when the account import reports
                    // success.
                    if (ImportAccountsAndGroupings(importContext, request, result))
                    {
                        ImportGroupings(importContext, request, result);
                    }
                }

                return true;
            }
        }


        /// <summary>
        /// Copies the account count into the result even when the import returns false. Rounding
        /// details are copied only when the import succeeded and IsRounding converts to true. Any
        /// exception is turned into false, so Execute skips the grouping step instead of failing.
        /// </summary>
        private bool ImportAccountsAndGroupings(IImportContext importContext, ISyvofenImportRequest request, ISyvofenImportResult result)
        {
            try
            {
                var objSyvofenImport = request.SyvofenImportProxy;

                bool imported = objSyvofenImport.ImportAccountsAndGroupings();

                result.NumberOfAccountsImported = objSyvofenImport.NumberOfAccountsImported;

                if (imported && Convert.ToBoolean(objSyvofenImport.IsRounding))
                {
                    result.RoundingAccountNumber = Convert.ToString(objSyvofenImport.RoundingAccountId);
                    result.RoundingAccountDescription = Convert.ToString(objSyvofenImport.RoundingAccountDescription);
                    result.RoundingAmount = Convert.ToString(objSyvofenImport.RoundingAmount);
                }

                importContext.TrialBalanceEntity.Reset(); //Wipes out anything cached which might have been affected by the import.

                return imported;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void ImportGroupings(IImportContext context, ISyvofenImportRequest request, ISyvofenImportResult result)
        {
            // A null or empty list name skips the external-to-engagement mapping, while the tax
            // conversion and resequencing below still run.
            if (!string.IsNullOrEmpty(request.MapToEngagementGroupingListName))
            {
                var engagementGroupingList = GroupingListHelper.GetGroupingListByName(context.TrialBalanceEntity, request.MapToEngagementGroupingListName);
                var groupingMappings = GroupingInfoMappingMdbFile.ReadMappings(Paths.DefaultImportMappingFilePath);
                // Account mappings come from the proxy for the external grouping list index that
                // the request selects, and grouping mappings come from the default mapping file.
                var accountMappings = request.SyvofenImportProxy.GetMappedAccounts(request.MapFromExternalGroupingListIndex);
                GroupingHelper.MapExternalGroupingListToEngagementGroupingList(engagementGroupingList, groupingMappings, accountMappings, request, context.TrialBalanceConnection, context.TrialBalanceEntity);
                context.TrialBalanceEntity.Reset();
            }

            if (request.ConvertTaxCodes)
            {
                var importRequest = TaxGroupingImportRequest.Create(request, context.TrialBalanceEntity);
                ImportTaxGroupings(context, request.SyvofenImportProxy, importRequest, result);
            }


            // The name pairs are copied whether or not either optional step ran. The casts assume
            // the connection is an ITrialBalanceLegacyConnection<AccessDataLayer>; any other
            // implementation would throw InvalidCastException here.
            result.GroupingListNamePairs = request.SyvofenImportProxy.GroupingListNamePairs;
            context.TrialBalanceEntity.Reset();
            ImportConversionWizardDataCommands.ResequenceAllGroupingLists(((ITrialBalanceLegacyConnection<AccessDataLayer>)context.TrialBalanceConnection).Connection, ((ITrialBalanceLegacyConnection<AccessDataLayer>)context.TrialBalanceConnection).TrialBalanceIntId);
        }



        private void ImportTaxGroupings(IImportContext context, ISyvofenImportProxy objSyvofenImport, ITaxGroupingImportRequest request, ISyvofenImportResult result)
        {
            var mappableTaxConversions = GetTaxGroupingConversions(request);

            // With no conversions, the method returns before a tax grouping list is found or
            // added, so result.TaxGroupingListName stays unset.
            if (mappableTaxConversions == null || !mappableTaxConversions.Any())
                return;

            int taxGroupingListId = GroupingListHelper.FindOrAddTaxGroupingList(context, request);


            // The cache is reset before Single so that a list just added by
            // FindOrAddTaxGroupingList is visible. Single throws if no list has that id.
            context.TrialBalanceEntity.Reset();
            var taxGroupingList = context.TrialBalanceEntity.GroupingLists.Single(gl => gl.Id == taxGroupingListId);

            ImportTaxGroups(context, request, taxGroupingListId, mappableTaxConversions);
            // Groups receive every conversion, but subgroup import receives only conversions that
            // have an external grouping.
            var mappableTaxSubgroupConversions = mappableTaxConversions.Where(taxConv => taxConv.ExternalGrouping != null).ToList();
            ImportTaxSubgroups(context, objSyvofenImport, request, taxGroupingList, mappableTaxSubgroupConversions);

            // Resequencing runs after both groups and subgroups are written and before account
            // assignment reads the list.
            ImportConversionWizardDataCommands.ResequenceGroupingList(taxGroupingListId, ((ITrialBalanceLegacyConnection<AccessDataLayer>)context.TrialBalanceConnection).TrialBalanceIntId, ((ITrialBalanceLegacyConnection<AccessDataLayer>)context.TrialBalanceConnection).Connection);
            context.TrialBalanceEntity.Reset();

            AssignAccountsToTaxGroupings(context, objSyvofenImport, taxGroupingListId, mappableTaxConversions);
            result.TaxGroupingListName = request.TaxGroupingListName;
        }
        /// <summary>
        /// Maps each parent group index to its non-numeric subgroup indexes, each paired with the
        /// numeric string that replaces it. It is static, so it is shared across instances and
        /// keeps its contents between imports.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _replaceSubgroupId;
        private static List<ITaxGroupingConversionEntity> GetTaxGroupingConversions(ITaxGroupingImportRequest request)
        {
            var taxConv = new AoConvert.AoConvert();
            // Conversions are requested for the Detail source type, selected by the request's
            // entity type, vendor type and tax year.
            return taxConv.GetTaxGroupingConversions(ImportSourceType.Detail, request.TaxEntityType, request.TaxVendorType, request.TaxYear);
        }

        private static void ImportTaxGroups(IImportContext context, ITaxGroupingImportRequest request, int groupingListId, List<ITaxGroupingConversionEntity> taxConversions)
        {
            using (var importer = new TaxGroupingsTextFileImporter())
            {
                // Groups are written to a text file and then loaded through the connection. The
                // using block disposes the importer afterwards.
                importer.WriteTaxGroupsFile(groupingListId, request.TaxVendorType, taxConversions);
                importer.ImportFromFile(context.TrialBalanceConnection);
            }
        }

        private void ImportTaxSubgroups(IImportContext context, ISyvofenImportProxy objSyvofenImport, ITaxGroupingImportRequest request, IGroupingListEntity taxGroupingList, List<ITaxGroupingConversionEntity> mappableTaxConversions)
        {
            // Detail tax lines for the requested entity type; they are passed to
            // IsValidTaxSubgroup when subgroup conversions are filtered.
            var aoptxDetailTaxLines = taxGroupingList.TaxVendorYear.Lines.Where(l => l.TaxEntityId == (int)request.TaxEntityType).Where(l => l.Detail).ToList();
            var search = objSyvofenImport.GetTaxGroupings(request.IsGifi ? "Gifi" : "Tac_No");
            var subgroupIdentities = search.Where(g => g.IsSubgroup).ToList();

            // When there are no subgroups, the method returns before _replaceSubgroupId is
            // rebuilt, so the map keeps whatever an earlier call left in it.
            if (!subgroupIdentities.Any())
                return;

            // First pass: an external subgroup that has its own conversion goes under that
            // conversion's engagement group and keeps its external subgroup index. Invalid pairs
            // are then dropped.
            var importSubgroups = subgroupIdentities.Join(
                mappableTaxConversions,
                cw => cw.GroupingIndex,
                taxConv => taxConv.ExternalGrouping.GroupingIndex,
                (cw, taxConv) => CreateTaxSubgroupConversion(cw, taxCode => objSyvofenImport.GetTaxCodeDescription(taxCode, Convert.ToInt32(request.TaxEntityType)), taxConv.EngagementGrouping.GroupIndex)
                ).Where(subConv => GroupingHelper.IsValidTaxSubgroup(subConv.ExternalTaxGroupingIndex, subConv.EngagementTaxSubgroupIdentity, mappableTaxConversions, aoptxDetailTaxLines, request)).ToList();

            // Conversions of top-level groups; the second pass uses them to place subgroups that
            // have no conversion of their own.
            var groups = mappableTaxConversions.Where(taxConv => !taxConv.ExternalGrouping.IsSubgroup).ToList();
            // Groups subgroups by parent group index, ignoring case. Non-numeric subgroup indexes
            // are entered mapped to themselves for now and are renumbered below.
            _replaceSubgroupId = subgroupIdentities.GroupBy(g => g.GroupIndex, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Where(idx => !int.TryParse(idx.SubgroupIndex, out var code)).ToDictionary(v => v.SubgroupIndex, v => v.SubgroupIndex));

            // Numeric subgroup indexes already in use in each group; renumbering must not reuse
            // them.
            var subgroupIds = subgroupIdentities.GroupBy(g => g.GroupIndex, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Where(idx => int.TryParse(idx.SubgroupIndex, out var code)).Select(v => int.Parse(v.SubgroupIndex)).ToList());
            // Example: group A has numeric subgroups 1 and 3 and non-numeric X and Y. X becomes
            // "2" because 1 is taken, then Y becomes "4" because 3 is taken. The counter restarts
            // at 1 for each group.
            int ct = 1;

            // Both loops enumerate copies, so writing into _replaceSubgroupId does not change the
            // collection being enumerated.
            foreach (var groupId in _replaceSubgroupId.ToDictionary(k => k.Key, v => v.Value))
            {
                foreach (var subgroupId in groupId.Value.ToDictionary(k => k.Key, v => v.Value))
                {
                    while (subgroupIds[groupId.Key].Exists(n => n == ct))
                    {
                        ct++;
                    }
                    _replaceSubgroupId[groupId.Key][subgroupId.Key] = ct.ToString();
                    ct++;
                }
                ct = 1;
            }

            // Second pass: subgroups whose grouping index matches no top-level conversion are
            // joined on parent group index. Each lands under the engagement group mapped for its
            // parent, provided it is valid and has a non-blank description.
            importSubgroups.AddRange(subgroupIdentities.Where(cw => groups.All(taxConv => taxConv.ExternalGrouping.GroupingIndex != cw.GroupingIndex)).Join(
                groups,
                cw => cw.GroupIndex,
                taxConv => taxConv.ExternalGrouping.GroupIndex,
                (cw, taxConv) => CreateTaxSubgroupConversion(cw, taxCode => objSyvofenImport.GetTaxCodeDescription(taxCode, Convert.ToInt32(request.TaxEntityType)), taxConv.EngagementGrouping.GroupIndex)
            ).Where(subConv => GroupingHelper.IsValidTaxSubgroup(subConv.ExternalTaxGroupingIndex, subConv.EngagementTaxSubgroupIdentity, mappableTaxConversions, aoptxDetailTaxLines, request)).Where(d => !string.IsNullOrWhiteSpace(d.Description)).Select(s =>
            {
                // A numeric subgroup index is kept as is. A non-numeric one is replaced by its
                // number from _replaceSubgroupId, which is looked up through the parent group of
                // the external subgroup with the matching grouping index.
                var sc = new TaxSubgroupConversion
                {
                    Description = s.Description,
                    ExternalTaxGroupingIndex = s.EngagementTaxSubgroupIdentity.GroupingIndex,
                    EngagementTaxSubgroupIdentity = int.TryParse(s.EngagementTaxSubgroupIdentity.SubgroupIndex, out var sgi) ? s.EngagementTaxSubgroupIdentity : new GroupingIdentity(s.EngagementTaxSubgroupIdentity.GroupIndex, _replaceSubgroupId[subgroupIdentities.First(g => g.GroupingIndex == s.ExternalTaxGroupingIndex).GroupIndex][s.EngagementTaxSubgroupIdentity.SubgroupIndex])
                };

                return sc;
            }));

            // Indexes are compared as strings, so subgroup "10" sorts before "2".
            importSubgroups = importSubgroups.OrderBy(subConv => subConv.EngagementTaxSubgroupIdentity.GroupIndex).ThenBy(subConv => subConv.EngagementTaxSubgroupIdentity.SubgroupIndex).ToList();
            using (var importer = new TaxGroupingsTextFileImporter())
            {
                importer.WriteTaxSubgroupsFile(taxGroupingList.Id, request.TaxVendorType, importSubgroups);
                importer.ImportFromFile(context.TrialBalanceConnection);
            }
        }

        /// <summary>
        /// Builds the engagement identity from the given engagement group index and the external
        /// subgroup index. The description is looked up by the external grouping index, and any
        /// exception is rethrown unchanged.
        /// </summary>
        private static ITaxSubgroupConversion CreateTaxSubgroupConversion(IGroupingIdentity syvofenSubgroup, Func<string, string> getDescription, string engagementTaxGroupIndex)
        {
            try
            {
                var engagementTaxSubgroup = GroupingIdentity.Create(engagementTaxGroupIndex, syvofenSubgroup.SubgroupIndex);

                var taxSubgroupConversion = TaxSubgroupConversion.Create(syvofenSubgroup.GroupingIndex, getDescription(syvofenSubgroup.GroupingIndex), engagementTaxSubgroup);

                return taxSubgroupConversion;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void AssignAccountsToTaxGroupings(IImportContext context, ISyvofenImportProxy objSyvofenImport, int groupingListId, List<ITaxGroupingConversionEntity> taxConversions)
        {
            // Each account keeps its group index. A subgroup with a non-numeric index takes the
            // external subgroup index of a matching conversion when one exists; otherwise it takes
            // its renumbered value, so X in group A from the earlier example becomes "2". Other
            // indexes pass through unchanged.
            var accountMappings = objSyvofenImport.GetTaxAccountMappings().Select(sg => new AccountMapping(sg.AccountNumber, new GroupingIdentity(sg.Grouping.GroupIndex, (sg.Grouping.IsSubgroup && !int.TryParse(sg.Grouping.SubgroupIndex, out var sgi)) ?
                taxConversions.Exists(e => e.ExternalGrouping != null && e.ExternalGrouping.GroupingIndex == sg.Grouping.GroupingIndex && e.EngagementGrouping != null)
                ? taxConversions.Find(i => i.ExternalGrouping != null && i.ExternalGrouping.GroupingIndex == sg.Grouping.GroupingIndex && i.EngagementGrouping != null).ExternalGrouping.SubgroupIndex : _replaceSubgroupId[sg.Grouping.GroupIndex][sg.Grouping.SubgroupIndex] : sg.Grouping.SubgroupIndex), sg.GroupingListIntId)).ToList<IAccountMapping>();

            using (var importer = new AccountAssignmentsByIntIdTextFileImporter())
            {
                // The writer also receives the conversions, connection and entity. The resulting
                // file is then loaded through the same connection.
                importer.WriteFile(groupingListId, accountMappings, taxConversions, context.TrialBalanceConnection, context.TrialBalanceEntity);
                importer.ImportFromFile(context.TrialBalanceConnection);
            }
        }
    }
}
