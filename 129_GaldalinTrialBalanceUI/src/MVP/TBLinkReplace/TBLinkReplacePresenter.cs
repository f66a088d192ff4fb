/*
 * Mediates between the link-replace dialog and its model. RefreshView copies the model's state
 * into the view, the change handlers copy the user's choices back into the model, and HandleOk
 * passes the model's trial balance and replace type to the action. The trial balance list offers
 * only workpapers that are not in trash or conflict, ordered by index and then by name.
 */
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
    public class TBLinkReplacePresenter :
        GenericBasePresenter<TBLinkReplaceModel, ITBLinkReplaceView>
    {
        private readonly ITBLinkReplaceAction _linkReplaceAction;
        private readonly IErrorHandler _errorHandler;

        public TBLinkReplacePresenter(
            ICommandContext commandContext,
            TBLinkReplaceModel model,
            ITBLinkReplaceView view,
            IErrorHandler errorHandler,
            ITBLinkReplaceAction linkReplaceAction) : base(commandContext, model, view)
        {
            _errorHandler = errorHandler;
            _linkReplaceAction = linkReplaceAction;
        }

        public void RefreshView()
        {
            RefreshView_TrialBalances();
            RefreshView_ReplaceType();
        }

        private void RefreshView_TrialBalances()
        {
            var trialBalance = Model.TrialBalance;
            var viewModels = CommandContext.Binder
                .GetTrialBalanceWorkpapers()
                .Where(tb => !tb.IsInTrashOrConflict)
                .OrderBy(tb => tb.Index)
                .ThenBy(tb => tb.Name)
                .Select(tb => new TrialBalanceLinkReplaceViewModel(tb))
                .ToList();
            View.TrialBalances = viewModels;

            // First throws if the model's trial balance is not among the filtered workpapers, for
            // example when it is in trash or conflict or is null.
            View.TrialBalance = viewModels.First(tbvm => tbvm.TrialBalance == trialBalance);
        }

        private void RefreshView_ReplaceType()
        {
            View.LinkReplaceType = Model.LinkReplaceType;
        }

        public void HandleOk()
        {
            _linkReplaceAction.Replace(Model.TrialBalance, Model.LinkReplaceType);
        }

        public void HandleTrialBalance_Changed()
        {
            // The view exposes wrapper view models, while the model keeps the underlying trial
            // balance entity that HandleOk passes on.
            Model.TrialBalance = View.TrialBalance.TrialBalance;
        }

        public void HandleLinkReplaceType_Changed()
        {
            if (View.LinkReplaceType == LinkReplaceType.ReplaceSelectedTBLink &&
                _linkReplaceAction.SelectedTBLink == null)
            {
                _errorHandler.DisplayMessageBox(MessageId.LinkReplaceNoSectionSelected);
                View.LinkReplaceType = Model.LinkReplaceType;
            }

            Model.LinkReplaceType = View.LinkReplaceType;
        }
    }
}
