/*
 * Declares the callback signatures used as event types by the pane and risk interfaces. Most take
 * nothing and return void, two queries return bool, the drill-down pair carry RiskEventArgs, and
 * the refresh handler passes a workpaper instance id and a flag.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public delegate void RefreshNotificationHandler(string refreshedWorkpaperInstanceId, bool isRefresh);

    public delegate void RiskAdded();

    /// <summary>
    /// RiskDrillDown carries the serializable attribute, while RiskNodeDrillDown below has the same
    /// RiskEventArgs signature without it.
    /// </summary>
    [Serializable]
    public delegate void RiskDrillDown(RiskEventArgs refreshargs);
    public delegate void RiskNodeDrillDown(RiskEventArgs refreshargs);
    
    public delegate bool QueryActiveDocumentdelegate();
    public delegate bool QueryAutomaticRefreshState();
    public delegate void RunRulesBackProcess();

    public delegate void ViewAnswerEffects();
    public delegate void WorkpaperRefreshCommandReceivedHandler();
    public delegate void ProgramStepPaneSizeChanged();

    public delegate void RefreshWorkpaperFromAddIns();
}
