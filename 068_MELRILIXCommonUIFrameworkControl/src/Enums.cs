/*
 * Enumerations for control options and dialog results. No member has an explicit value, so each
 * value is the member's position and each enum defaults to its first member. For example,
 * MultiSelectionType defaults to DateAndKeyword rather than None, while GALDALINMessageBoxButtons
 * and GALDALINDeleteFromTheSuiteResults default to None.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum DFSServiceType
    {
        DeleteFromService,
        UnassignFromService
    }

    /// <summary>
    /// Sorting has a general member plus separate ascending and descending members.
    /// </summary>
    public enum GridContextMenuItem
    {
        ExportMenuItem,
        ColumnExportMenuItem,
        PrintMenuItem,
        PreviewMenuItem,
        FindMenuItem,
        SortMenuItem,
        SortMenuItemAscending,
        SortMenuItemDescending,
        GroupbyFieldMenuItem,
        UnGroupFieldMenuItem,
        UnGroupAllMenuItem,
        ColumnSelectionMenuItem,
        HideColumnMenuItem,
        UnHideColumnMenuItem
    }

    public enum MultiSelectionType
    {
        DateAndKeyword,
        KeywordAndDate,
        DateAndDate,
        KeywordAndKeyword,
        None
    }

    public enum NumberTypes
    {
        Currency,
        Rate,
        Percentage,
        Number
    }

    public enum GALDALINDeleteFromTheSuiteReferencesType
    {
        ActiveReferences,
        HistoricalReferences
    }

    public enum GALDALINDeleteFromTheSuiteResults
    {
        None,
        Delete,
        Close,
        Cancel
    }

    public enum GALDALINMessageBoxButtons
    {
        None,
        Close,
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        SaveDontSave,
        SaveDontSaveCancel,
        RemoveCancel,
        RemoveDontRemove,
        RemoveDontRemoveCancel,
        DeleteCancel,
        DeleteDontDelete,
        DeleteDontDeleteCancel,
        SkipDontSkip,
        OpenCancel,
        TryAgainExit,
        Stop,
        Cancel,
        RecoverCancel
    }
}
