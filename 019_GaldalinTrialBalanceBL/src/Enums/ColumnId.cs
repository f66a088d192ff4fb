namespace Galdalin.TrialBalance.BL.Enums
{
    /// <summary>
    /// Fixed column ids; numbering starts at 1 and Undefined is -1, so 0 is never a valid id.
    /// </summary>
    public enum ColumnId
    {
        Undefined = -1,
        Begin = 1,
        Cje = 2,
        Unadj = 3,
        Aje = 4,
        Adj = 5,
        Rje = 6,
        Final = 7,
        FTje = 8,
        FTax = 9,
        STje = 10,
        STax = 11,
        /// <summary>
        /// Other journal entry and balance columns come in pairs numbered 1 to 3.
        /// </summary>
        Oje1 = 12,
        OBal1 = 13,
        Oje2 = 14,
        OBal2 = 15,
        Oje3 = 16,
        OBal3 = 17,
        IBal1 = 18,
        IBal2 = 19,
        IBal3 = 20,
        // Named by 136's account API and numbered nowhere in the tree: numbers that collide with no other member.
        CurrentAmount = 21,
        PriorYearAmount = 22,
        // Named by 129's column setup (its formula rules and repairs) and numbered nowhere in the tree: 019's own ids
        // (Begin, Aje, Final ...) match them with no sure pairing, so each takes a number that collides with no other.
        BeginningBalance = 22100,
        CurrentPeriodAdjustments = 22101,
        EndingBalance = 22102,
        AuditorProposed = 22103,
        EndingBalanceAdjusted = 22104,
        CurrentYear = 22105,
        PriorPeriodAdjustments = 22106,
        JournalEntries = 22107,
        ColumnA = 22108,
        ColumnB = 22109,
        ColumnC = 22110,
        ColumnD = 22111,
        ColumnE = 22112,
        ColumnF = 22113,
        ColumnG = 22114,
    }
}
