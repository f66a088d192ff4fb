using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Microsoft.Office.Interop.Excel;
using Xunit;
using static Galdalin.TrialBalance.UI.Tests.TBLinkInsertPresenterTests;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class LegacyReportCreateOrchestratorTests
    {
        // The legacy report create job as RunWithStateMgr runs it inside the state manager (Run): the legacy reports'
        // globals set for the Excel host and the binder, the dialog made, joined to its presenter and loaded. Its load
        // opens the trial balance's data (AoDB.Configure), which stops here, where the product is not installed (no
        // application folder, so no data context), before the dialog shows; no form is left open.
        [Fact]
        public void Creating_a_legacy_report_loads_the_dialog_up_to_the_trial_balance_data()
        {
            var context = new Answering<ICommandContext>(new Dictionary<string, object>
            {
                { "get_BinderGuid", (BinderGuid)Guid.NewGuid() }, { "get_WorkpaperGuid", (WorkpaperGuid)Guid.NewGuid() },
            }).Object;
            var excel = new Answering<_Application>(new Dictionary<string, object>()).Object;

            var error = Assert.ThrowsAny<Exception>(() => new LegacyReportCreateOrchestrator(context).Run(excel, 0, false));

            Assert.Contains("AoDB.Configure", error.StackTrace);
            Assert.Contains("LegacyReportCreateView.Form_Load", error.StackTrace);
            Assert.Empty(System.Windows.Forms.Application.OpenForms);
        }
    }
}
