/*
 * Opens the classifications dialog modally for the current binder and a given default trial
 * balance, then reports whether the model recorded a change. Run builds the model, wires a
 * presenter to the view, and refreshes the view once before showing it. After the dialog returns,
 * it copies the model's Changed flag onto this object.
 */
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public class ClassificationsOrchestrator : Orchestrator<ClassificationsModel, IClassificationsView, ClassificationsPresenter>
    {
        public bool Changed { get; private set; }

        public ClassificationsOrchestrator(ICommandContext commandContext)
            : base(commandContext)
        {
        }

        public virtual void Run(WorkpaperGuid defaultTrialBalance, bool fromGroupClassification = false)
        {
            // Cleared before the dialog opens; nothing in this method sets it back to true.
            InternalGlobals.NeedsRefresh = false;

            using (ClassificationsView view = new ClassificationsView())
            {
                ClassificationsModel model = new ClassificationsModel(_commandContext.BinderGuid, defaultTrialBalance, fromGroupClassification);

                var presenter = new ClassificationsPresenter(_commandContext, model, view);
                view.AttachToPresenter(presenter);
                presenter.RefreshView();

                view.ShowDialog();
                // ShowDialog blocks until the dialog closes, so the model's flag is final when
                // read here.
                Changed = model.Changed;
                view.Close();
            }
        }

    }
}
