namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public enum TaxGroupingUpdateOpCode
    {
        /// <summary>
        /// Zero is the default, so a result left unset reads as not updated.
        /// </summary>
        NotUpdatedForUnspecifiedReason = 0,
        NotAllSubgroupsUpdated,
        Updated
    }
}
