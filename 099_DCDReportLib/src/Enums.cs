namespace DCDReportLib
{
    /// <summary>
    /// The global options (USP_GlobalOption_sel's Optionid) that hold the DCD report's default filters, as
    /// 137 (DCDScheduledReport) reads them. The tree never numbers them: 624-628 follow the highest known global
    /// option id (623, 106's GlobalOptionIds) and collide with none.
    /// </summary>
    public enum eGlobalOption
    {
        BinderType = 624,
        UnFinalized = 625,
        DateRange = 626,
        Start = 627,
        End = 628
    }

    /// <summary>
    /// The trace level of the report's debug lines. The tree never numbers it: 5 is the level DCDFormState
    /// traces its own control-state failures at, above the normal level (3).
    /// </summary>
    public enum DCDTraceLevel
    {
        eDebug = 5
    }

    /// <summary>
    /// The help topics of the print preview. The tree never numbers it: 300 is the admin help topic the
    /// Handler opens on F1 while the print preview is open.
    /// </summary>
    public enum EpOnlineHelpFilenames
    {
        ProceduresinEPAdmin_HTM = 300
    }
}
