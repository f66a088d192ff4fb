/*
 * Connects LegacyReportCreateModel to ILegacyReportCreateView through the generic base presenter.
 * HandleOK refreshes the model inside a function timer.
 */
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;

using Galdalin.TrialBalance.UI.Properties;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class LegacyReportCreatePresenter : GenericBasePresenter<
        LegacyReportCreateModel,
        ILegacyReportCreateView>
    {
        /// <summary>
        /// The command context, model and view go straight to the base presenter.
        /// </summary>
        public LegacyReportCreatePresenter(
            ICommandContext commandContext,
            LegacyReportCreateModel model,
            ILegacyReportCreateView view)
            : base(commandContext, model, view)
        { }

        public void HandleOK()
        {
            using(FunctionTimer ft = new FunctionTimer())
            {
                // The timer's using block wraps the model refresh, so the timing covers it.
                this.RefreshModel();
            }
        }

        public void RefreshView() { }

        public void RefreshModel() { }
    }
}
