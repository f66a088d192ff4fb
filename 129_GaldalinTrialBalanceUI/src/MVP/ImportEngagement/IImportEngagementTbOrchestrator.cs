/*
 * Runs the import flow, then reports through ImportOk whether it succeeded.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using System;

    public interface IImportEngagementTbOrchestrator
    {
        Boolean ImportOk { get; }
        void RunWithStateMgr();
    }
}
