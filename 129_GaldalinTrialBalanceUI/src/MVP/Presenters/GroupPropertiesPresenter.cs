/*
 * Drives the dialog for adding or editing a group or subgroup. It decides the caption and which
 * send-to-tax and option code controls are shown or enabled, moves values between the view and the
 * model, and on OK saves through the matching model operation. A quick-link updater is loaded once
 * in the constructor and kept for the presenter's lifetime. On edits, changes to send-to-tax or
 * option code must first pass a prompt from the updater, and once saved they are pushed to it.
 * Callers are expected to run PrepareView, then RefreshView, then the change handlers, and
 * HandleOk last.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBTaxLink;
using static Galdalin.TrialBalance.BL.Tax.AOPTX;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class GroupPropertiesPresenter : GenericBasePresenter<IGroupPropertiesModel, IGroupPropertiesView>, IDisposable
    {
        /// <summary>
        /// Form id passed with a text id to Localizer.GetFormText to get the dialog caption for
        /// each mode.
        /// </summary>
        private const int FormId = 1800;
        /// <summary>
        /// Shared by IsQuickLinkCancelled, UpdateGroup and UpdateGroupQuicklink; it holds whatever
        /// info was loaded for the model's binder and workpaper.
        /// </summary>
        private readonly TBQuickLinkUpdate _quickLinkUpdate;

        public GroupPropertiesPresenter(ICommandContext commandContext,
            IGroupPropertiesModel model, IGroupPropertiesView view) : base(commandContext, model, view)
        {
            _quickLinkUpdate = new TBQuickLinkUpdate();
            // Loading here needs BinderGuid and WorkpaperGuid already set on the model when the
            // presenter is built.
            _quickLinkUpdate.LoadQuickUpdateInfo((BinderGuid)model.BinderGuid, (WorkpaperGuid)model.WorkpaperGuid);
        }

        /// <summary>
        /// Maps each of the four group modes to a fixed help context id; any other mode gives 0.
        /// </summary>
        public int HelpContextId
        {
            get
            {
                switch (Model.GroupOption)
                {
                    case GroupPropertiesModel.GroupPropertyOption.AddGroup:
                        return 502;
                    case GroupPropertiesModel.GroupPropertyOption.AddSubGroup:
                        return 503;
                    case GroupPropertiesModel.GroupPropertyOption.EditGroup:
                        return 500;
                    case GroupPropertiesModel.GroupPropertyOption.EditSubGroup:
                        return 501;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// None gives false, Parent follows the parent's send-to-tax flag, Specify gives true, and
        /// any other value gives false.
        /// </summary>
        private bool IsSendToTaxEnabledForSubGroup
        {
            get
            {
                switch (Model.SendToTaxOption)
                {
                    case SendToTaxOption.None:
                        return false;
                    case SendToTaxOption.Parent:
                        return Model.ParentSendToTax;
                    case SendToTaxOption.Specify:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Unlike the send-to-tax gate, Parent passes here whatever the parent's flag is. For
        /// example, Parent with ParentSendToTax false disables the send-to-tax checkbox but does
        /// not block the option code.
        /// </summary>
        private bool IsOptionCodeEnabledForSubGroup
        {
            get
            {
                SendToTaxOption option = Model.SendToTaxOption;
                switch (option)
                {
                    case SendToTaxOption.None:
                        return false;
                    case SendToTaxOption.Parent:
                        return true;
                    case SendToTaxOption.Specify:
                        return true;
                    default:
                        return false;
                }
            }
        }

        #region IDispose Implementation

        public void Dispose()
        {
            // Only the model is disposed, through a cast to IDisposable; a null model is skipped.
            if (Model != null) ((IDisposable)Model).Dispose();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Any mode other than the four listed leaves the view as it is.
        /// </summary>
        public void PrepareView()
        {
            switch (Model.GroupOption)
            {
                case GroupPropertiesModel.GroupPropertyOption.AddGroup:
                    PrepareViewAddGroup();
                    break;
                case GroupPropertiesModel.GroupPropertyOption.EditGroup:
                    PrepareViewEditGroup();
                    break;
                case GroupPropertiesModel.GroupPropertyOption.AddSubGroup:
                    PrepareViewAddSubGroup();
                    break;
                case GroupPropertiesModel.GroupPropertyOption.EditSubGroup:
                    PrepareViewEditSubGroup();
                    break;
            }

        }

        /// <summary>
        /// A new top-level group can't carry tax settings, so both tax controls are hidden and
        /// disabled and no warning is shown.
        /// </summary>
        private void PrepareViewAddGroup()
        {
            View.Text = Localizer.GetFormText(FormId, 1540);
            View.EnableTextControls(true);
            View.EnableSendToTax(false);
            View.EnableOptionCode(false);
            View.ShowOptionCode(false);
            View.ShowSendToTax(false);
            View.ShowWarning(false);
        }

        private void PrepareViewEditGroup()
        {
            View.Text = Localizer.GetFormText(FormId, 1550);
            // Text controls are only ever disabled here; for other groupings their enabled state
            // is left as the view already has it.
            if (Model.IsTaxGrouping)
            {
                View.EnableTextControls(false);
            }
            if (Model.IsMELRILIX04PlusOrAusOrCan)
            {
                View.ShowSendToTax(true);
                View.EnableSendToTax(!Model.IsZGroup);
                View.ShowOptionCode(Model.IsM3Eligible);
                // Option code is enabled only when all three hold. For example, M3-eligible with
                // send-to-tax on in a Z group gives a disabled option code.
                View.EnableOptionCode(Model.IsM3Eligible && Model.SendToTax && !Model.IsZGroup);
            }
            else
            {
                View.EnableSendToTax(false);
                View.ShowSendToTax(false);
                View.EnableOptionCode(false);
                View.ShowOptionCode(false);
            }
            View.ShowWarning(true);
        }

        private void PrepareViewAddSubGroup()
        {
            View.Text = Localizer.GetFormText(FormId, 1545);
            if (Model.IsMELRILIX04PlusOrAusOrCan)
            {
                View.ShowSendToTax(true);
                // Adds the subgroup's send-to-tax option to the group rule. With Parent, the
                // checkbox is enabled only if the parent sends to tax.
                View.EnableSendToTax(!Model.IsZGroup && IsSendToTaxEnabledForSubGroup);
                View.ShowOptionCode(Model.IsM3Eligible);
                // With option None this is false even if the other three conditions hold.
                View.EnableOptionCode(Model.IsM3Eligible && Model.SendToTax && !Model.IsZGroup &&
                    IsOptionCodeEnabledForSubGroup);
            }
            else
            {
                View.EnableSendToTax(false);
                View.ShowSendToTax(false);
                View.EnableOptionCode(false);
                View.ShowOptionCode(false);
            }
            View.ShowWarning(false);
        }

        private void PrepareViewEditSubGroup()
        {
            View.Text = Localizer.GetFormText(FormId, 1555);
            if (Model.IsMELRILIX04PlusOrAusOrCan)
            {
                View.ShowSendToTax(true);
                View.EnableSendToTax(!Model.IsZGroup && IsSendToTaxEnabledForSubGroup);
                View.ShowOptionCode(Model.IsM3Eligible);
                View.EnableOptionCode(Model.IsM3Eligible && Model.SendToTax && !Model.IsZGroup &&
                    IsOptionCodeEnabledForSubGroup);
            }
            else
            {
                View.EnableSendToTax(false);
                View.ShowSendToTax(false);
                View.EnableOptionCode(false);
                View.ShowOptionCode(false);
            }
            // Same control rules as adding a subgroup; only the caption and the warning differ.
            View.ShowWarning(true);
        }

        /// <summary>
        /// Ratio classes are not loaded here; they are filled by RefreshViewRatioClass, which
        /// HandleAccountClassChanged calls.
        /// </summary>
        public void RefreshView()
        {
            View.IndexText = Model.Index;
            View.DescriptionText = Model.Description;
            RefreshViewAccountClass();
            View.SendToTax = Model.SendToTax;
            RefreshViewOptionCode();
        }

        private void RefreshViewAccountClass()
        {
            // The list is assigned before the selected id so that the id can be matched against
            // the loaded items.
            View.AccountClassDataSource = Model.GetAccountClasses();
            View.AccountClassID = Model.AccountClassID;
        }

        private void RefreshViewRatioClass(int accountClassId)
        {
            View.RatioClassDataSource = Model.GetRatioClasses(accountClassId);
            View.RatioClassID = Model.RatioClassID;
            // The list is still loaded for an id of 0 or less, but the control is disabled. For
            // example, an account class id of 0 loads GetRatioClasses(0) and disables the ratio
            // class.
            View.EnableRatioClass(accountClassId > 0);
        }

        private void RefreshViewOptionCode()
        {
            // When no option codes come back, the option code list and text keep their previous
            // values.
            DataSet ds = Model.GetOptionCodes();
            if (ds != null)
            {
                View.OptionCodeDataSource = ds;
                View.OptionCodeText = Model.OptionCode;
            }
        }

        /// <summary>
        /// Copies all six inputs from the view into the model; HandleOk runs this first so
        /// ValidateInput checks what the user entered.
        /// </summary>
        private void RefreshModel()
        {
            Model.Index = View.IndexText;
            Model.Description = View.DescriptionText;
            Model.AccountClassID = View.AccountClassID;
            Model.RatioClassID = View.RatioClassID;
            Model.SendToTax = View.SendToTax;
            Model.OptionCode = View.OptionCodeText;
        }

        public void HandleAccountClassChanged()
        {
            Model.AccountClassID = View.AccountClassID;
            // Reloads the ratio classes for the new account class and reselects the model's
            // current RatioClassID in that list.
            RefreshViewRatioClass(Model.AccountClassID);
        }

        public void HandleRatioClassChanged()
        {
            Model.RatioClassID = View.RatioClassID;
        }

        public void HandleSendToTaxChanging()
        {
            // A tax year of 0 shows a critical message and disables the checkbox; any other year
            // lets the change go ahead.
            if (Model.TaxYear == 0)
            {
                ErrorHandler.DisplayMessageBox(MessageId.RolloverNoTaxYear, MsgBoxStyle.Critical);
                View.EnableSendToTax(false);
                return;
            }
        }

        public void HandleSendToTaxChanged()
        {
            Model.SendToTax = View.SendToTax;
            // Recomputes the option code state with the group-level condition; the subgroup option
            // gate used in PrepareView is not applied here.
            View.EnableOptionCode(Model.SendToTax && Model.IsM3Eligible && !Model.IsZGroup);
        }

        #endregion

        /// <summary>
        /// Returns false when validation fails, when the quick-link prompt is declined, or when an
        /// ErrorMessageException is caught and shown. Returns true after a save, or for an unknown
        /// mode without saving. Other exceptions reach the caller.
        /// </summary>
        public bool HandleOk()
        {
            bool result;

            try
            {
                RefreshModel();
                if (!Model.ValidateInput()) { return false; }

                switch (Model.GroupOption)
                {
                    case GroupPropertiesModel.GroupPropertyOption.AddGroup:
                        result = AddGroup();
                        break;
                    case GroupPropertiesModel.GroupPropertyOption.AddSubGroup:
                        result = AddSubGroup();
                        break;
                    case GroupPropertiesModel.GroupPropertyOption.EditGroup:
                        result = UpdateGroup();
                        break;
                    case GroupPropertiesModel.GroupPropertyOption.EditSubGroup:
                        result = UpdateSubGroup();
                        break;
                    default:
                        result = true;
                        break;
                }
            }
            catch (ErrorMessageException ex)
            {
                ex.DisplayErrorMessage();
                result = false;
            }
            return result;
        }

        private bool AddGroup()
        {

            bool result;

            // Any ErrorMessageException from the model is caught and shown by HandleOk, so this
            // only returns true.
            Model.AddGroup();
            result = true;

            return result;
        }

        private bool AddSubGroup()
        {

            bool result;

            // Same pattern as AddGroup: errors surface through HandleOk's catch.
            Model.AddSubGroup();
            result = true;

            return result;
        }

        private bool UpdateGroup()
        {
            bool result;
            // The prompt comes before any save, so declining it leaves the stored group unchanged.
            if (IsQuickLinkCancelled()) return false;

            if (Model.IsMELRILIX04PlusOrAusOrCan)
            {
                Model.UpdateGroupWithTax();
                // When subgroups inherit send-to-tax from the parent and the flag changed, the
                // model updates those subgroups and returns their ids so each can be pushed to the
                // updater.
                if ((Model.SendToTaxOption == SendToTaxOption.Parent)
                    && Model.SendToTaxChanged)
                {
                    var subGroupIds = Model.UpdateSubGroupSendToTax();
                    // Reset once before the loop; each subgroup id is then sent with the same
                    // grouping list id.
                    _quickLinkUpdate.ResetTrialBalanceEntity();
                    foreach (var subGroupId in subGroupIds)
                    {

                        _quickLinkUpdate.UpdateGroupWithSendToTax(Model.GroupingListID, subGroupId);
                    }
                }
            }
            else
            {
                Model.UpdateGroup();
            }
            // Runs on both branches, after the save, for the group itself.
            UpdateGroupQuicklink();

            result = true;
            return result;
        }

        private bool UpdateSubGroup()
        {
            bool result;
            // Same prompt-then-save order as UpdateGroup, without the cascade to other subgroups.
            if (IsQuickLinkCancelled()) return false;

            Model.UpdateSubGroup();
            UpdateGroupQuicklink();

            result = true;
            return result;
        }

        private bool IsQuickLinkCancelled()
        {
            bool result;
            // The updater's criteria are checked only when send-to-tax or the option code changed;
            // otherwise the save always proceeds.
            if (Model.SendToTaxChanged || Model.OptionCodeChanged)
            {
                // Only a No answer cancels. The view's send-to-tax and option code are then set
                // from the model before returning true.
                if (_quickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.No)
                {
                    View.SendToTax = Model.SendToTax;
                    View.OptionCodeText = Model.OptionCode;
                    result = true;
                    return result;
                }
            }

            result = false;
            return result;
        }

        /// <summary>
        /// Logs the group id and both change flags, then pushes each changed part to the updater.
        /// </summary>
        private void UpdateGroupQuicklink()
        {

            GaldalinTrace.WriteLineWithContext("Model.GroupID=" + Model.GroupID);
            GaldalinTrace.WriteLineWithContext("Model.SendToTaxChanged=" + Model.SendToTaxChanged);
            GaldalinTrace.WriteLineWithContext("Model.OptionCodeChanged=" + Model.OptionCodeChanged);


            // If both flags changed, the updater is reset twice, once before each of the two
            // updates.
            if (Model.SendToTaxChanged)
            {
                _quickLinkUpdate.ResetTrialBalanceEntity();
                _quickLinkUpdate.UpdateGroupWithSendToTax(Model.GroupingListID, Model.GroupID);
            }
            if (Model.OptionCodeChanged)
            {
                _quickLinkUpdate.ResetTrialBalanceEntity();
                _quickLinkUpdate.UpdateGroup(Model.GroupingListID, Model.GroupID);
            }
        }
    }
}
