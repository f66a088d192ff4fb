namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public enum TaxGroupingUpdateOpCode
    {
        /// <summary>
        /// Zero is the default, so a result left unset reads as not updated.
        /// </summary>
        NotUpdatedForUnspecifiedReason = 0,
        NotAllSubgroupsUpdated,
        Updated,
        // Named by the tax grouping updater and numbered nowhere in the tree: -1 collides with no other.
        None = -1
    }
}
