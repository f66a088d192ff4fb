/*
 * Runs legacy report creation under state management. The consolidate flag picks which TBProcess
 * is used, TBStateMgr.Run is given the command context and that process, and the work itself is a
 * call to Run with the same arguments. Any exception from that run is traced and shown to the
 * user.
 */
using System;
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;

using Galdalin.TrialBalance.DAL.IDAO;
using Galdalin.TrialBalance.DAL;

using Galdalin.TrialBalance.UI.Properties;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public partial class LegacyReportCreateOrchestrator: Orchestrator<
        LegacyReportCreateModel,
        ILegacyReportCreateView,
        LegacyReportCreatePresenter>
    {
        public LegacyReportCreateOrchestrator(ICommandContext commandContext)
            : base(commandContext) { }

        public void RunWithStateMgr(_Application myApp,
            int iGroupingListID, bool bIsConsolidate)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Consolidate true selects ConsolidateLCRSR and false selects GenerateLCRSR,
                    // so one entry point serves both report modes.
                    TBProcess process = (bIsConsolidate ? TBProcess.ConsolidateLCRSR : TBProcess.GenerateLCRSR);

                    TBStateMgr.Run(_commandContext, process, () => {
                        // The lambda captures the three arguments unchanged, so Run does its work
                        // inside whatever TBStateMgr.Run sets up for the chosen process.
                        Run(myApp, iGroupingListID, bIsConsolidate);
                    });
                }
                catch (Exception ex)
                {
                    // The exception is logged and then shown in an error box titled with the
                    // calling function's name, so it does not propagate to the caller.
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(
                        Reflector.GetFunctionName(true), ex);
                }
            }
        }

      }
}
