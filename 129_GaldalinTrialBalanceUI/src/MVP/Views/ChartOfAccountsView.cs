// The chart of accounts dialog that ChartOfAccountsOrchestrator shows: its source is not in the tree (its callers say
// it is opened on the binder's default trial balance and hands back the trial balance selected when it is closed,
// which the caller then reloads). In its plainest working form it names that trial balance and closes with Close;
// TrialBalanceUponExit is the empty guid until the dialog has been closed.
using System.Windows.Forms;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class ChartOfAccountsView : ChartOfAccountsViewBase, IChartOfAccountsView
    {
        private readonly WorkpaperGuid _trialBalance;

        public ChartOfAccountsView(BinderGuid binderGuid, WorkpaperGuid defaultTrialBalance)
        {
            _trialBalance = defaultTrialBalance;
            var closeButton = new Button { Name = "_closeButton", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(new Label { Name = "_trialBalanceLabel", Dock = DockStyle.Fill, Text = "Trial balance: " + defaultTrialBalance });
            Controls.Add(closeButton);
            AcceptButton = closeButton;
            CancelButton = closeButton;
            Text = "Chart of Accounts";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(400, 120);
            FormClosed += (s, e) => TrialBalanceUponExit = _trialBalance;
        }

        public WorkpaperGuid TrialBalanceUponExit { get; private set; } = new WorkpaperGuid();
    }
}
