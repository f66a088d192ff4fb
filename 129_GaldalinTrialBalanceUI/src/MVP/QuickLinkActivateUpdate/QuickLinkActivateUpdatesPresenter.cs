/*
 * Loads trial balance quick-link rows from the model into a binding list shown by the view, and
 * handles changes to a row's status. Before the change is applied, Handle_EditValueChanging may
 * show a Yes/No warning that is chosen by ValidateDynalinks, and it records the answer in the
 * row's Reserved value. Once the edit is committed, Handle_EditValueChanged sets Status to false
 * and sends a model-built request through the entity context's request sink.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models.QuickLinkActivate;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System.ComponentModel.Design;

namespace Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate
{
    public class QuickLinkActivateUpdatesPresenter :
        GenericBasePresenter<QuickLinkActivateUpdatesModel, IQuickLinkActivateUpdatesView>
    {
        [NotNull]
        private readonly IContext _entityContext;

        public delegate void DelegateQuickLinkActivateUpdatesAction(QuikLinkDynaLinkBreakRequest request);
		
        /// <summary>
        /// One list instance is kept for the presenter's lifetime. RefreshView empties and refills
        /// it rather than replacing it.
        /// </summary>
        readonly BindingList<QuickLinkActivateUpdatesViewModel> _dataList =
            new BindingList<QuickLinkActivateUpdatesViewModel>();

        public QuickLinkActivateUpdatesPresenter([NotNull] ICommandContext commandContext,
            [NotNull] QuickLinkActivateUpdatesModel model,
            [NotNull] IQuickLinkActivateUpdatesView view, IContext entityContext)
            : base(commandContext, model, view)
        {
            try
            {
                // The context is stored here for Handle_EditValueChanged, which sends requests
                // through its RequestSink.
                _entityContext = entityContext;
                RefreshView();
            }
            catch (Exception)
            {                
                throw;
            }
        }

        public void Handle_EditValueChanged(QuickLinkActivateUpdatesViewModel viewModel)
        {
            try
            {
                // Status is forced to false whatever value was edited, so the model builds its
                // request from a row marked inactive.
                viewModel.Status = false;
                var request = Model.CreateActionRequest(viewModel);
                _entityContext.RequestSink.Handle(request);
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns true only when the user answers No. In that case Status has already been set
        /// back to true.
        /// </summary>
        public bool Handle_EditValueChanging(QuickLinkActivateUpdatesViewModel viewModel)
        {
            var commanded = false;
            try
            {
                commanded = false;
                // The prompt is shown only when Status converts to true and Reserved is not 3. For
                // example, Status true with Reserved 1 prompts, while Reserved 3 falls to the else
                // branch.
                if (Convert.ToBoolean(viewModel.Status) && 
                    !(viewModel.Reserved == 3 && viewModel.Reserved != 0))
                {
                    var messageId = ValidateDynalinks(viewModel);
                    // The flags make No the default button. The int result is compared against
                    // DialogResult.Yes.
                    if (ErrorHandler.HandleError(messageId, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.DefaultButton2) == (int)DialogResult.Yes)
                    {
                        viewModel.Reserved = 1;
                    }
                    else
                    {
                        viewModel.Status = true;
                        commanded = true;
                    }
                }
                else
                {
                    // Rows that skip the prompt are marked with Reserved 3.
                    viewModel.Reserved = 3;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return commanded;
        }

        /// <summary>
        /// Starts from DynaLinkBrkMsg. Under Gfx login, desktop-update entries plus a Gfx dynalink
        /// give PlsUpdateLocalDynaLnkMsg, and a Gfx dynalink alone gives
        /// PlsUpdateLocalDynaLnkGFXMsg. Otherwise, desktop-update entries plus an Access dynalink
        /// give PlsUpdateLocalDynaLnkMsg.
        /// </summary>
        private MessageId ValidateDynalinks(QuickLinkActivateUpdatesViewModel viewModel)
        {
            try
            {
                MessageId messageId = MessageId.DynaLinkBrkMsg;

                if (Model.GfxLogin)
                {
                    if (Model.HasDesktopUpdatesEntries(Model.BinderGuid, viewModel.TrialBalanceGuid) &&
                        Model.IsGfxDynalinked(Model.BinderGuid, viewModel.TrialBalanceGuid))
                    {
                        messageId = MessageId.PlsUpdateLocalDynaLnkMsg;
                    }
                    else if (Model.IsGfxDynalinked(Model.BinderGuid, viewModel.TrialBalanceGuid))
                    {
                        messageId = MessageId.PlsUpdateLocalDynaLnkGFXMsg;
                    }
                }
                else
                {
                    if (Model.HasDesktopUpdatesEntries(Model.BinderGuid, viewModel.TrialBalanceGuid) &&
                        Model.IsAccessDynalinked(Model.BinderGuid, viewModel.TrialBalanceGuid))
                    {
                        messageId = MessageId.PlsUpdateLocalDynaLnkMsg;
                    }
                }

                return messageId;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Clears and repopulates the shared list from the model, then reassigns it as the view's
        /// data source.
        /// </summary>
        public void RefreshView()
        {
            try
            {
                _dataList.Clear();
                foreach (var viewModel in Model.LoadTrialBalanceQuickLinkData()) 
                    _dataList.Add(viewModel);

                View.TrialBalanceDataSource = _dataList;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
