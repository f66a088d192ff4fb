namespace Galdalin.TrialBalance.BL.Enums
{
    /// <summary>
    /// Kind of content a column holds.
    /// </summary>
    public enum BalanceTypeCategory
    {
        Index,
        Description,
        Balance,
        JournalEntry,
        Variance,
        WorkpaperReference,
        Consolidated,
        // Named by 018 (a column whose figures are computed, skipped when a legacy report's columns are read) and
        // numbered nowhere in the tree: it takes the next number, which collides with no other member.
        Computed,
        // Named by 009 and 037 (the trial balance workbook's column formats, edit mode and data checks) and numbered nowhere
        // in the tree: each takes the next number, which collides with no other member.
        Unknown,
        AnyEndingBalance,
        PriorPeriod,
        Amount,
        Flag,
        Text,
        Percentage,
        Count,
        Change,
        VariancePercent,
        NetResult,
        Combined,
        CrossCombined,
        OtherBalanceColumn,
        GroupingListColumn,
        AccountTypeBalance,
        JournalEntryDetailColumn,
        JournalEntryColumn,
        Adjustments,
        AdjustedBalance,
        Code,
        Closing,
        Period,
        Cumulative,
        Net,
        ColumnData,
        // Alias by which 037 names the workpaper reference column.
        WPRef = WorkpaperReference,
        // Aliases by which 129's consolidate and general ledger report dialogs name the trial balance and journal columns.
        TrialBalance = Balance,
        Journal = JournalEntry,
        WriteupOrJournal = JournalEntry,
        // Aliases by which 129's journal entry dialogs name the journal entry columns.
        J = JournalEntry,
        AdjustingEntries = JournalEntry,
        // Aliases by which 129's column setup names the balance, workpaper reference and computed columns.
        Standard = Balance,
        Workpaper = WorkpaperReference,
        Formula = Computed,
        // Named by 129's column setup (columns it never lists) and numbered nowhere in the tree: 22100 collides with no other.
        ReferencedDetail = 22100,
    }
}
