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
        // Named by 129's journal entry summary (the command context it opens the entry dialog under) and numbered
        // nowhere in the tree: 1000 collides with no other member.
        ucmdSetupEvent = 1000,
        // Alias by which 129's account groupings dialog names its own command for the dialogs it opens.
        AccountGroupingsHTM = AccountGroupings,
    }
}
