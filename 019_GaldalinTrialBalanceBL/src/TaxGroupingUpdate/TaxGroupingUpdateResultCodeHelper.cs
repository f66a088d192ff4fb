/*
 * Folds the flags of one tax grouping update into a single overall result code.
 * RefineOverallResultCode first picks a base code: NotUpdatedNonGaldalinTaxGrouping when no
 * grouping lists were handled, a kept or promoted "not all subgroups" code, or NotFound or Updated
 * depending on the years processed. It then applies the subgroups-added adjustment and after that
 * the year-updated adjustment. Each adjustment maps only the codes listed in its switch and
 * returns every other code unchanged.
 */
using PostSharp.Patterns.Diagnostics;



namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal class TaxGroupingUpdateResultCodeHelper
    {
        [FullTrace(typeof(LogLevels), LogLevels.Trace, "ExitRefineOverallResultCode", normalLevel: LogLevels.Trace)]
        [ExcludeFromTrace]
        internal static TaxGroupingUpdateResultCode RefineOverallResultCode(
                TaxGroupingUpdateResult taxGroupingUpdateResult,
                TaxGroupingUpdateResultCode overallResultCode)
        {
            // This branch wins over all others, and neither adjustment changes
            // NotUpdatedNonGaldalinTaxGrouping.
            if (taxGroupingUpdateResult.GroupingListsHandled == 0)
            {
                overallResultCode = TaxGroupingUpdateResultCode.NotUpdatedNonGaldalinTaxGrouping;
            }
            else if (overallResultCode == TaxGroupingUpdateResultCode.PreviouslyUpdatedNotAllSubgroupsUpdated)
            {
                if (taxGroupingUpdateResult.AnyGroupingListsUpdated)
                {
                    overallResultCode = TaxGroupingUpdateResultCode.UpdatedNotAllSubgroupsUpdated;
                }
                // else resultCode remains PreviouslyUpdatedNotAllSubgroupsUpdated
            }
            else
            {
                // In this branch the incoming code is discarded; only YearsProcessed decides
                // between NotFound and Updated.
                overallResultCode = taxGroupingUpdateResult.YearsProcessed == 0 ? TaxGroupingUpdateResultCode.NotFound : TaxGroupingUpdateResultCode.Updated;
            }

            if (taxGroupingUpdateResult.SubgroupsAdded)
            {
                // For example, a base of Updated becomes UpdatedSubgroupsUpdated here, and the
                // year adjustment that follows leaves it as it is.
                overallResultCode = AdjustIfSubgroupsWereAdded(overallResultCode);
            }

            if (taxGroupingUpdateResult.YearUpdated)
            {
                // This runs after the subgroups adjustment, so a PreviouslyUpdated code turned
                // into PreviouslyUpdatedSubgroupsUpdated above ends as UpdatedSubgroupsUpdated.
                overallResultCode = AdjustIfYearWasUpdated(overallResultCode);
            }

            return overallResultCode;
        }

        [SlowTrace]
        [ExcludeFromTrace]
        internal static TaxGroupingUpdateResultCode AdjustIfSubgroupsWereAdded(
                TaxGroupingUpdateResultCode resultCode)
        {
            // Only Updated and PreviouslyUpdated gain the subgroups variant; NotFound and the "not
            // all subgroups" codes fall to the default.
            switch (resultCode)
            {
                case TaxGroupingUpdateResultCode.Updated:
                    return TaxGroupingUpdateResultCode.UpdatedSubgroupsUpdated;

                case TaxGroupingUpdateResultCode.PreviouslyUpdated:
                    return TaxGroupingUpdateResultCode.PreviouslyUpdatedSubgroupsUpdated;

                default:
                    return resultCode;
            }
        }

        [SlowTrace]
        [ExcludeFromTrace]
        internal static TaxGroupingUpdateResultCode AdjustIfYearWasUpdated(
                TaxGroupingUpdateResultCode resultCode)
        {
            // Each "previously updated" code is promoted to its "updated" counterpart, keeping its
            // subgroup qualifier.
            switch (resultCode)
            {
                case TaxGroupingUpdateResultCode.PreviouslyUpdatedNotAllSubgroupsUpdated:
                    return TaxGroupingUpdateResultCode.UpdatedNotAllSubgroupsUpdated;

                case TaxGroupingUpdateResultCode.PreviouslyUpdated:
                    return TaxGroupingUpdateResultCode.Updated;

                case TaxGroupingUpdateResultCode.PreviouslyUpdatedSubgroupsUpdated:
                    return TaxGroupingUpdateResultCode.UpdatedSubgroupsUpdated;

                default:
                    return resultCode;
            }
        }
    }
}
