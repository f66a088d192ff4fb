namespace Galdalin.TrialBalance.BL.Enums
{
    /// <summary>
    /// Identifies a user command; the first member, ToBeDetermined, is the default when none is
    /// set.
    /// </summary>
    public enum CommandId
    {
        ToBeDetermined,
        AccountGroupings,
        ChartOfAccounts,
        Classifications,
        Consolidate,
        CustomSheetName,
        FundsSetup,
        GroupingListOptions,
        ImportCheckSourceTB,
        ImportEngagementTB,
        ImportPasteFunds,
        ImportPasteTrialBalance,
        ImportPasteWizard,
        ImportQuickBooks,
        ImportRoundingAccount,
        ImportTargetTB,
        ImportConversionWizard,
        JournalEntryDetail,
        JournalEntrySummary,
        LegacyReportColumns,
        LegacyReportProperties,
        LegacyReportWriteupCreate,
        LegacyReportGeneralLedgerCreate,
        /// <summary>
        /// Members have no explicit values, so inserting one shifts the numbers of every member
        /// after it.
        /// </summary>
        QuickBooksCopyToClipboard,
        QuickLinkActivateUpdates,
        QuickView,
        ReportCreate,
        ReportFundsColumns,
        ReportProperties,
        TBColumnSetup,
        TBEditMode,
        TBLinkCopy,
        TBLinkDateFormatCommand,
        TBLinkDisconnect,
        TBLinkDrillDown,
        TBLinkInsertAction,
        TBLinkInsertNonmodal,
        TBLinkPaste,
        TBLinkReconnect,
        TBLinkReplace,
        TrialBalanceProperties,
        WriteupJournalEntry,
        WriteupOptions,
        MELRILIXFootnoteInsert,
        Help,
        NameDateLinkInsert,
        NameDateLinkQuery,
        TickmarkDefinition,
        TickmarkInsert,
        TickmarkToolbar,
        WMPrintEvents,
        WorkbookProperties,
        WorkpaperFreeze,
        WorkpaperNoteCreate,
        WorkpaperPublish,
        WorkpaperRefresh,
        SpellCheck,
        WorkpaperSaveToBinder,
        WorkpaperUnfreeze,
        WPRefInsertAction,
        WPRefInsertModal,
        WPRefInsertNonmodal,
        WPRefOpen,
        /// <summary>
        /// Host application events sent through the same command path.
        /// </summary>
        ExcelApplicationEvent,
        ExcelCommandEvent,
        WordApplicationEvent,
        WordCommandEvent,
    }
}
