/*
 * Compares a source engagement's trial balance columns with a destination trial balance and
 * collects per-account balance differences for the current and prior periods. BuildDifferences
 * runs the current-period check first and the prior-period check second, stopping at the first one
 * that does not work and passing on that step's log display type. Each check does no comparison
 * and reports success when the request names no source column for its period. Account data comes
 * from the injected queries, while trial balances are read through a Context that each check opens
 * and disposes.
 */
using System;
using System.Linq;
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementTrialBalanceBalanceDifferenceBuilder :
        IBuildDifferencesBetweenTrialBalanceBalances
    {
        private readonly IFormulaHelper _formulaHelper;
        private readonly IVerifyEntityGuids _guidVerifier;
        private readonly IImportEngagementQueries _queries;

        public ImportEngagementTrialBalanceBalanceDifferenceBuilder(
            IImportEngagementQueries queries, 
            IFormulaHelper formulaHelper, 
            IVerifyEntityGuids guidVerifier)
        {
            _queries = queries;
            _formulaHelper = formulaHelper;
            _guidVerifier = guidVerifier;
        }

        /// <summary>
        /// The result starts as Display with Worked false, so any early return leaves Worked false
        /// and carries the failing step's display type. Worked becomes true only once both steps
        /// have succeeded.
        /// </summary>
        public TrialBalanceBalancesDifferenceResults BuildDifferences(
            CheckForSourceChangesRequest request)
        {
            var results = new TrialBalanceBalancesDifferenceResults
                {LogDisplayType = ImportEngagementTbSourceLogDisplayType.Display, Worked = false};

            var currentPeriodResults = CurrentPeriodDifferences(request);
            if (!currentPeriodResults.Worked)
            {
                results.LogDisplayType = currentPeriodResults.LogDisplay;
                return results;
            }
            results.CurrentPeriodDifferences = currentPeriodResults.Differences;

            var priorPeriodResults = PriorPeriodDifferences(request);
            if (!priorPeriodResults.Worked)
            {
                results.LogDisplayType = priorPeriodResults.LogDisplay;
                return results;
            }
            results.PriorPeriodDifferences = priorPeriodResults.Differences;

            // When both steps succeeded and neither list has entries, the display type switches to
            // NoChange; otherwise it stays Display.
            if (!results.CurrentPeriodDifferences.Any() &&
                !results.PriorPeriodDifferences.Any())
            {
                results.LogDisplayType = ImportEngagementTbSourceLogDisplayType.NoChange;
            }

            results.Worked = true;

            return results;
        }

        public PriorPeriodResults PriorPeriodDifferences(CheckForSourceChangesRequest request)
        {
            // A null request is rejected before any of its fields are read.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var results = new PriorPeriodResults();

            // With no prior-period column selected there is nothing to compare, so the step
            // succeeds and Differences is left unset.
            if (!request.SourcePriorPeriodColumnId.HasValue)
            {
                results.Worked = true;
                return results;
            }

            // Resolves the account information behind the chosen source prior-period column, which
            // is passed unchanged to the balance query below.
            var priorPeriodInfo = _queries.GetSelectedPriorPeriodsAccountId(
                request.SourceBinderGuid, 
                request.SourceWorkpaperGuid, 
                request.SourcePriorPeriodColumnId.Value);
            
            using (var ctx = Context.Instance)
            {
                // The destination trial balance is loaded only for its workpaper GUID, which the
                // prior-period query uses in place of the trial balance GUID.
                var destinationTb = ctx.GetTrialBalance(
                    request.DestinationBinderGuid, 
                    request.DestinationTrialBalanceGuid);
                
                var data = _queries.GetImportPriorPeriodBalanceInfo(
                    request.SourceBinderGuid, 
                    request.SourceWorkpaperGuid,
                    request.DestinationBinderGuid, 
                    destinationTb.WorkpaperGuid,
                    priorPeriodInfo);

                results.Worked = true;
                results.Differences = data;
            }

            return results;
        }

        /// <summary>
        /// Runs each request GUID through the verifier: destination binder and trial balance, then
        /// source client, binder, trial balance and workpaper.
        /// </summary>
        private void VerifyGuids(CheckForSourceChangesRequest request)
        {
            _guidVerifier.IsBinderGuid(request.DestinationBinderGuid);
            _guidVerifier.IsTrialBalanceGuid(request.DestinationTrialBalanceGuid);
            _guidVerifier.IsClientId(request.SourceClientGuid);
            _guidVerifier.IsBinderGuid(request.SourceBinderGuid);
            _guidVerifier.IsTrialBalanceGuid(request.SourceTrialBalanceGuid);
            _guidVerifier.IsWorkpapaerGuid(request.SourceWorkpaperGuid);
        }

        public CurrentPeriodResults CurrentPeriodDifferences(CheckForSourceChangesRequest request)
        {
            var results = new CurrentPeriodResults();
            CheckForSourceChangesRequest r = request;

            // The GUIDs are verified before the column check, so they are passed to the verifier
            // even when no current-period column is selected.
            VerifyGuids(r);

            // With no current-period column selected, the step succeeds and Differences is left
            // unset.
            if (!r.SourceCurrentPeriodColumnId.HasValue)
            {
                results.Worked = true;
                return results;
            }

            var formula = string.Empty;
            using (var ctx = Context.Instance)
            {
                // The source trial balance is looked up by binder and workpaper GUID. A missing
                // one fails the step with ErrorSourceTbMissing, which BuildDifferences passes on.
                var sourceTb = ctx.GetTrialBalance(r.SourceBinderGuid, r.SourceWorkpaperGuid);
                
                if (sourceTb == null)
                {
                    results.LogDisplay = ImportEngagementTbSourceLogDisplayType.ErrorSourceTbMissing;
                    return results; 
                }

                // If the chosen column is not found, formula stays empty and the period length
                // below stays 0.
                var sourceColumn = sourceTb.Columns.FirstOrDefault(c => c.Id == r.SourceCurrentPeriodColumnId.Value);
                if (sourceColumn != null) formula = sourceColumn.Formula;

                var destinationTbType = ctx.GetTrialBalance(r.DestinationBinderGuid, r.DestinationTrialBalanceGuid).TrialBalanceType;
                var destinationPeriodLength = 0;
                // The period length is read as an integer from formula parameter 2, but only when
                // a formula exists.
                if (formula.Length > 0) destinationPeriodLength = _formulaHelper.GetParameterAsInt(formula, 2);

                int workpaperType;
                // Maps the destination type to the workpaper type code passed to the balance
                // query. Prepared and Excel share one code and Approved has another. Consolidated
                // and any other type throw instead of returning a failed result.
                switch (destinationTbType)
                {
                    case TrialBalanceType.Consolidated:
                        throw new Exception("Destination cannot be a consolidated trial balance");
                    case TrialBalanceType.Prepared:
                    case TrialBalanceType.Excel:
                        workpaperType = 3;
                        break;
                    case TrialBalanceType.Approved:
                        workpaperType = 1;
                        break;
                    default:
                        throw new Exception("Destination not suitable for import");
                }

                // The query compares the source column with the destination trial balance, using
                // the workpaper type and period length found above.
                var data = _queries.GetImportTbAccountBalanceInfo(
                    r.SourceBinderGuid, r.SourceTrialBalanceGuid,
                    r.SourceCurrentPeriodColumnId.Value,
                    r.DestinationBinderGuid, r.DestinationTrialBalanceGuid,
                    workpaperType, destinationPeriodLength);

                results.Differences = data;
                results.Worked = true;
            }

            return results;
        }
    }
}
