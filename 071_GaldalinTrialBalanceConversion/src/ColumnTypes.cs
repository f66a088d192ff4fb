namespace Galdalin.TrialBalance.Conversion
{
    /// <summary>
    /// Column Type values of the Access trial balance's Columns table that a consolidated trial
    /// balance adds. They follow the Access column types (2 balance, 3 journal entry, 4 variance,
    /// 5 workpaper reference, 6 prior period / consolidated; 133 maps SQL columns back the same
    /// way): a whole source trial balance is a Type 2 column with UID 10000 and up, and a source's
    /// balance columns are Type 6 columns whose CurrentColID is that source's UID.
    /// </summary>
    public enum AccessColumnType
    {
        ConsolidatedOnlyTB = 2,
        ConsolidatedOnlyColumn = 6,
        /// <summary>Not named by any other part; the next free type.</summary>
        ConsolidatedOnlyForumla = 7
    }

    /// <summary>
    /// Balance types (luBalanceType.BalanceTypeIntID) of the consolidated columns written to
    /// BalanceTypePeriodMapping: 103 is the consolidation source column (019 Consolidate
    /// Constants.ConsolidationSourceId, 116 RF_GetAllConsolidationSourceID); 101 variance and 102
    /// workpaper reference come before it.
    /// </summary>
    public enum BalTypePerPerMapping
    {
        BalType_ConsolidatedTB = 103,
        /// <summary>Not named by any other part; the next free balance type.</summary>
        BalType_Forumla = 104
    }
}
