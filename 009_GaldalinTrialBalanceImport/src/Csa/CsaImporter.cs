/*
 * Runs an import into a trial balance through the request's proxy. Execute builds an import
 * context from a legacy connection and the trial balance entity, configures the proxy, and imports
 * accounts and groupings. Only if that succeeds does it run a second grouping stage. That stage
 * can map an external grouping list onto an engagement grouping list and can convert tax codes
 * into a tax grouping list. It then has the proxy insert its account grouping list and resequences
 * all grouping lists.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Import.Csa
{
    public class CsaImporter
    {
        /// <summary>
        /// Returns false only when the request has no proxy. A failed account import still returns
        /// true; it just skips the grouping stage.
        /// </summary>
        public bool Execute(ICsaImportRequest request, ICsaImportResult result)
        {
            using (var context = Context.Instance)
            {
                var trialBalanceConnection = new TrialBalanceLegacyConnection();
                trialBalanceConnection.Configure(request.SqlComputerName, request.TrialBalanceGuid);

                var importContext = new ImportContext()
                {
                    TrialBalanceEntity = context.GetTrialBalance(request.TrialBalanceGuid),
                    TrialBalanceConnection = trialBalanceConnection,
                };

                // This check comes after the connection and context are built, so those are set up
                // even on the false path.
                if (request.CsaImportProxy == null)
                    return false;

                // The proxy has to be configured with the request before any of its import calls
                // below.
                request.CsaImportProxy.Configure(request);

                // first, import the accounts and groupings

                if (this.ImportAccountsAndGroupings(importContext, request, result))
                    this.ImportCsaGroupings(importContext, request, result);

                return true;
            }
        }
        private bool ImportAccountsAndGroupings(IImportContext context, ICsaImportRequest request, ICsaImportResult result)
        {
            var proxy = request.CsaImportProxy;
            bool success = proxy.ImportAccountsAndGroupings();
            result.NumberOfAccountsImported = proxy.NumberOfAccountsImported;

            // Rounding details are copied only when the import succeeded and rounding is flagged.
            // Otherwise the result's rounding fields keep whatever they held.
            if (success && Convert.ToBoolean(proxy.IsRounding))
            {
                result.RoundingAccountNumber = Convert.ToString(proxy.RoundingAccountId);
                result.RoundingAccountDescription = Convert.ToString(proxy.RoundingAccountDescription);
                result.RoundingAmount = Convert.ToString(proxy.RoundingAmount);
            }

            // Reset runs whether or not the import succeeded, and always before the grouping stage
            // reads the entity.
            context.TrialBalanceEntity.Reset();

            return success;
        }
        private void ImportCsaGroupings(IImportContext context, ICsaImportRequest request, ICsaImportResult result)
        {
            // Mapping runs only when a target engagement list name is given. The proxy then
            // returns assignments from the external list at MapFromExternalGroupingListIndex.
            if (!string.IsNullOrEmpty(request.MapToEngagementGroupingListName))
            {
                var externalGroupingList = GroupingListHelper.GetGroupingListByName(context.TrialBalanceEntity, request.MapToEngagementGroupingListName);
                var mappings = GroupingInfoMappingMdbFile.ReadMappings(BL.Misc.Paths.DefaultImportMappingFilePath);
                var assignments = request.CsaImportProxy.GetMappedAccounts(request.MapFromExternalGroupingListIndex);

                GroupingHelper.MapExternalGroupingListToEngagementGroupingList(
                    externalGroupingList, mappings, assignments, request, context.TrialBalanceConnection, context.TrialBalanceEntity);
            }

            // Tax codes are converted only on request, using the proxy's tax account mappings.
            if (request.ConvertTaxCodes)
            {
                var taxRequest = TaxGroupingImportRequest.CreateForUsa(request, context.TrialBalanceEntity);
                var taxAccountMappings = request.CsaImportProxy.GetTaxAccountMappings();

                this.ImportCsaTaxAccountGroupings(context, taxRequest, result, taxAccountMappings);
            }

            // This runs whether or not mapping or tax conversion ran. The name pairs the proxy
            // exposes afterwards are handed to the result.
            request.CsaImportProxy.InsertCsaAccountGroupingList();
            result.GroupingListNamePairs=request.CsaImportProxy.GroupingListNamePairs;

            // Resequencing comes last so that it covers every grouping list touched by the steps
            // above.
            TrialBalance.Data.DataCommands.TbBin.ImportConversionWizardDataCommands.ResequenceAllGroupingLists(context.TrialBalanceConnection.Connection, context.TrialBalanceConnection.TrialBalanceIntId);
        }
        private void ImportCsaTaxAccountGroupings(IImportContext context, ITaxGroupingImportRequest taxRequest, ICsaImportResult result, List<IAccountMapping> taxAccountMappings)
        {
            // The tax list is found or added before conversions are checked. It can therefore
            // exist even when nothing is imported into it.
            var taxGroupingListId = GroupingListHelper.FindOrAddTaxGroupingList(context, taxRequest);

            var aoConvert = new AoConvert.AoConvert();

            var taxGroupingConversions = aoConvert.GetTaxGroupingConversions(
                Infrastructure.Enums.ImportSourceType.Aov, taxRequest.TaxEntityType, taxRequest.TaxVendorType, taxRequest.TaxYear);

            // Null or empty conversions skip both file imports, and the result's
            // TaxGroupingListName is then left unset.
            if (taxGroupingConversions != null && taxGroupingConversions.Any())
            {
                using (var groupingAssignmentsFileImporter = new AccountAssignmentsByIntIdTextFileImporter())
                using (var taxGroupingsFileImporter = new TaxGroupingsTextFileImporter())
                {
                    // Groups go in first: they are written, imported and resequenced, and the
                    // entity is reset. Only after that is the assignment file written against the
                    // entity and imported.
                    taxGroupingsFileImporter.WriteTaxGroupsFile(taxGroupingListId, taxRequest.TaxVendorType, taxGroupingConversions);
                    taxGroupingsFileImporter.ImportFromFile(context.TrialBalanceConnection);

                    TrialBalance.Data.DataCommands.TbBin.ImportConversionWizardDataCommands.ResequenceGroupingList(taxGroupingListId,context.TrialBalanceConnection.TrialBalanceIntId,context.TrialBalanceConnection.Connection);

                    context.TrialBalanceEntity.Reset();

                    groupingAssignmentsFileImporter.WriteFile(taxGroupingListId, taxAccountMappings, taxGroupingConversions, context.TrialBalanceConnection, context.TrialBalanceEntity);
                    groupingAssignmentsFileImporter.ImportFromFile(context.TrialBalanceConnection);
                    
                    result.TaxGroupingListName = taxRequest.TaxGroupingListName;
                }
            }
        }
    }
}
