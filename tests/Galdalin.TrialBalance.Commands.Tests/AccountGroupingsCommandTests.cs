using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

// The account groupings window as the add-ins and the legacy COM facade open it: 035's AccountGroupingsCommand runs
// 129's AccountGroupingsOrchestrator under the state manager, which builds the window, then its model and presenter.
public class AccountGroupingsCommandTests
{
    [Fact]
    public void The_window_is_built_and_its_model_goes_on_to_the_trial_balance()
    {
        var trialBalance = StandIn.Of<IWorkpaperEntity>(new Dictionary<string, object> { { "IsTrialBalance", true } });
        var binder = StandIn.Of<IBinderEntity>(new Dictionary<string, object> { { "Workpapers", new List<IWorkpaperEntity> { trialBalance } } });
        var modelAsked = false;
        var context = StandIn.Of<ICommandContext>(new Dictionary<string, object>
        {
            { "Binder", binder },
            { "BinderGuid", (BinderGuid)"{0B0E8A39-3F0A-4F6E-9A0A-0C1D2E3F4A5B}" },
            // Only the model asks for it, and the orchestrator makes the model once the window stands.
            { "DefaultTrialBalanceWorkpaperGuid", (Func<object>)(() => { modelAsked = true; return null; }) },
        });

        // The state manager's files lie in the user's document folder, which the engagement program names: with none
        // here it says so in message boxes (closed by the timer on their message loop) and runs the command. The
        // presenter's first refresh then stops at the trial balance database's path (no install path here), which the
        // state manager passes on to the caller, so the window is disposed unshown and the refresh flag is not written.
        var refresh = true;
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            };
            timer.Start();
            Assert.ThrowsAny<Exception>(() => AccountGroupingsCommand.Invoke(context, 1, ref refresh));
        }

        Assert.True(modelAsked);
        Assert.True(refresh);
    }
}
