namespace Galdalin.TrialBalance.BL
{
    /// <summary>
    /// Explicit numeric values identify each command, so existing numbers must not be renumbered or
    /// reused.
    /// </summary>
    public enum TBOperation
    {
        //Toolbar
        con_Name = 1,
        con_Date = 2,
        con_Refresh = 3,
        con_CopyTBLink = 4,
        con_PasteTBLink = 5,
        con_TBLinkFunction = 6,
        con_DrillDownTBLink = 7,
        con_CreateLS = 8,
        con_JESummary = 9,
        con_AccGrouping = 10,
        con_TBColumnSetup = 11,
        con_TBImport = 12,
        con_EditConstant = 13,
        con_WUJournal = 14,
        con_Consoli = 15,

        //WorkPaper
        con_InsertTM = 16,
        con_InsertWPRef = 17,
        con_OpenWPRef = 18,
        con_FreezeWorkpaper = 19,
        con_UnfreezeWorkpaper = 20,
        con_CreateWPNote = 21,
        con_ButtonQuickLinkJumpToTaxByGroup = 22,

        //Comment
        con_NewComment = 23,
        con_ShowAllComment = 24,
        con_DeleteCommnet = 25,

        //Source
        con_CheckSourceTB = 26,
        // Named by 085's tickmark toolbar and numbered nowhere in the tree: 27 collides with no other member.
        AutoTickMarkMenuItem = 27,
    }
}
