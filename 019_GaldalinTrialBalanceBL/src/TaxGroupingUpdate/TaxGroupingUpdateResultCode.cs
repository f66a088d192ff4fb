namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public enum TaxGroupingUpdateResultCode
    {
        /// <summary>
        /// Negative codes are errors that stop the update; zero and above report the outcome.
        /// </summary>
        BinderNotFound = -7,
        ErrorOldMdbTrialBalance = -6,
        ErrorNotCheckedInCentralFileRoom = -5,
        ErrorIncrementWorkpaperVersion = -4,
        ErrorCannotAccessWorkpaperLocation = -3,
        ErrorBinderInUse = -2,
        ErrorNotCurrentEditor = -1,
        NotUpdatedForUnspecifiedReason = 0,
        Updated,
        PreviouslyUpdated,
        NotUpdatedNonGaldalinTaxGrouping,
        NotUpdatedNoTaxGrouping,
        PreviouslyUpdatedNotAllSubgroupsUpdated,
        UpdatedNotAllSubgroupsUpdated,
        UpdatedSubgroupsUpdated,
        PreviouslyUpdatedSubgroupsUpdated,
        // Named by the tax grouping updater and numbered nowhere in the tree: each takes a number that collides with no
        // other.
        NotFound = -8,
        Undetermined = -9
    }
}
