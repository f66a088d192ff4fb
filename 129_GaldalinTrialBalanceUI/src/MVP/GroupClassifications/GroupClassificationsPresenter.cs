using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.CodeAnnotations;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public class GroupClassificationsPresenter : IGroupClassificationsPresenter
    {
        private readonly int _groupingListId;
        public bool IsReadOnly { get; set; }
        private readonly string _trialBalanceGuid;
        private readonly IWrapChmHelper _chmHelper;
        private readonly Func<ClassificationsOrchestrator> _classificationOrchestratorFactory;
        private IList<SubGroupViewModel> _currentSubGroups;
        private BindingList<GroupViewModel> _groups;

        /// <summary> 
        /// Return One or more items that are being copied. 
        /// </summary>
        /// <returns>One or more items that are being copied.</returns>
        public CutOrCopySubGroupsModel CutOrCopy { get; set; }

        private IGroupClassificationsModel _model;
        public GroupViewModel SelectedGroup { get; set; }

        public List<SubGroupViewModel> SelectedSubGroups { get; set; }

        private IGroupClassificationsView _view;

      
        /// <summary>
        /// IsReadOnly is settable after construction, and every command check reads it afresh on
        /// each call.
        /// </summary>
        public GroupClassificationsPresenter(int groupingListId, bool isReadOnly, string trialBalanceGuid, IWrapChmHelper chmHelper, Func<ClassificationsOrchestrator> classificationOrchestratorFactory)
        {
            _groupingListId = groupingListId;
            IsReadOnly = isReadOnly;
            _trialBalanceGuid = trialBalanceGuid;
            _chmHelper = chmHelper;
            _classificationOrchestratorFactory = classificationOrchestratorFactory;
        }

        // used for testing
        public GroupClassificationsPresenter(IWrapChmHelper chmHelper, Func<ClassificationsOrchestrator> classificationOrchestratorFactory)
        {
            _chmHelper = chmHelper;
            _classificationOrchestratorFactory = classificationOrchestratorFactory;
        }

        public ICommandContext CommandContext { get; set; }


        public void AttachModel(object model)
        {
            _model = (IGroupClassificationsModel) model;
        }

        public void AttachView(object view)
        {
            _view = (IGroupClassificationsView) view;
        }

        public void LaunchHelp(IntPtr handle)
        {
            // The window handle is not used; help opens the fixed topic from the main help path.
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 353);
        }

        /// <summary>
        /// Reinitializes the classification engine and sets the focus on the selected rows in the classifications form.
        /// </summary>
        /// <param name="isGroupGridSelected">Indicates whether the groups grid has the focus, or the sub-group grid.</param>
        /// <param name="groupRowHandle">The handle of the selected group row.</param>
        /// <param name="groupFieldName">The group field with the focus.</param>
        /// <param name="subGroupRowHandle">The handle of the selected sub group row.</param>
        /// <param name="subGroupFieldName">The sub-group field with the focus.</param>
        /// <remarks>
        /// The groups and sub-groups may have been edited directly in the grids on the classifications form, or the user may have visited 
        /// the classifications engine to edit them. In either case, we need to read the groups and sub-group info from the database again.
        /// 
        /// The engine is run explicitly to ensure changes that were made directly to the classification fields (on the engagement fields tab)
        /// of the return lines, are reflected in the groups and sub-groups that could be edited from the client trial balance window.
        /// 
        /// The client trial balance is not currently refreshed by explicitly close/opening the workpaper, since it introduces all kinds 
        /// of glitches in the display, so we'll lose any edits in groups or sub-groups that haven't been saved.
        /// </remarks>
        public void LaunchClassifications(bool isGroupGridSelected, int groupRowHandle, string groupFieldName, int subGroupRowHandle, string subGroupFieldName)
        {
            // open the classifications engine to synchronize all the group & sub-group info into the 
            // db before getting the groups from database
            // then refresh the displayed groups from the database
            var orchestrator = _classificationOrchestratorFactory();
            // The engine runs before anything is reread, so edits made to the classification
            // fields of the return lines reach the database first; reading the groups earlier
            // would show the older values.
            orchestrator.Run((WorkpaperGuid)_trialBalanceGuid, true);

            // and reset the account classes back to the base values
            _model.ResetAccountClasses();

            // since data in db may have been altered, get the latest info from db.
            RefreshLookUpDataSources();
            // Lookup sources are refreshed before the groups so the grids already hold the current
            // classes, ratios, send-to-tax and M3 options when the new group rows bind to them.
            RefreshGroups();

            // then set the focus on the selected rows in the classifications form
            _view.FocusRows(isGroupGridSelected, groupRowHandle, groupFieldName, subGroupRowHandle, subGroupFieldName);
            // Focus goes back to the classification button last, after the grid rows have been
            // focused, so it is the control that holds focus when this returns.
            _view.FocusClassificationButton();
        }

        /// <summary> 
        /// If the group contains sub groups, paste the sub groups into the group. 
        /// </summary>
        public void PasteSubGroups()
        {
            _model.PasteSubGroups(SelectedGroup, CutOrCopy);

            // A cut is consumed by one paste, so the buffer is cleared and paste stays disabled
            // until the next cut; a copy stays in the buffer and can be pasted into further
            // groups.
            if (CutOrCopy.IsCut) CutOrCopy = null;
        }

        /// <summary>
        /// Sets the current selected group and subgroups into the cut buffer.
        /// </summary>
        public void SetCut()
        {
            // Nothing is buffered without a group and at least one selected sub-group; the
            // previous buffer is then kept unchanged.
            if (SelectedGroup == null) return;

            if (SelectedSubGroups == null || SelectedSubGroups.Count < 1) return;

            // The selection is copied into a new list, so later changes to SelectedSubGroups do
            // not alter what is pasted.
            CutOrCopy = new CutOrCopySubGroupsModel()
            {
                IsCut = true,
                Group = SelectedGroup,
                SubGroups = new List<SubGroupViewModel>(SelectedSubGroups)
            };
        }

        /// <summary>
        /// Sets the current selected group and subgroups into the copy buffer.
        /// </summary>
        public void SetCopy()
        {
            // Same rule as for cut: without a group and at least one sub-group the previous buffer
            // stays as it was.
            if (SelectedGroup == null) return;

            if (SelectedSubGroups == null || SelectedSubGroups.Count < 1) return;

            CutOrCopy = new CutOrCopySubGroupsModel()
            {
                IsCut = false,
                Group = SelectedGroup,
                SubGroups = new List<SubGroupViewModel>(SelectedSubGroups)
            };
        }

        /// <summary>
        /// Virtual so it can be overridden, for example by a test double.
        /// </summary>
        public virtual BindingList<SendToTaxViewModel> GetSendToTaxModels()
        {
            var data = _model.LoadSendToMaxModels();

            var result = new BindingList<SendToTaxViewModel>();
            // The loaded items are copied into a fresh BindingList so the lookup column gets its
            // own bindable list.
            foreach (var item in data)
            {
                result.Add(item);
            }

            return result;
        }

        public FilterableBindingList<RatioClassViewModel> GetRatioClasses()
        {
            return _model.GetRatioClasses();
        }

        [Profile]
        public virtual void EnableGroupFeatures()
        {
            // Every command is disabled in read-only mode whatever the model reports, so the model
            // checks only decide the editable case.
            _view.EnableDelete(!IsReadOnly && _model.CanDeleteGroup(SelectedGroup));
            _view.EnableRename(!IsReadOnly && _model.CanRenameGroup(SelectedGroup));
            _view.EnableNew(!IsReadOnly && _model.CanNewGroup(_groupingListId, SelectedGroup));
            _view.EnableNewSubGroup(!IsReadOnly && _model.CanNewSubGroups(SelectedGroup, SelectedSubGroups));
            // While the group grid is active, cut, copy and promote apply only to sub-groups, so
            // they are always disabled here; EnableSubGroupFeatures sets them again when
            // sub-groups are selected.
            _view.EnableCopy(false);
            _view.EnableCut(false);
            _view.EnablePromote(false);
            _view.EnablePaste(!IsReadOnly && _model.CanPasteSubGroups(SelectedGroup, CutOrCopy));
            _view.EnableMoveUp(!IsReadOnly && _model.CanMoveUpGroup(_groups, SelectedGroup));
            _view.EnableMoveDown(!IsReadOnly && _model.CanMoveDownGroup(_groups, SelectedGroup));
        }

        public void ResequenceGroups()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The early return still passes through the finally block, so the cursor is reset
                // in read-only mode too.
                if (IsReadOnly)
                {
                    return;
                }

                _model.ResequenceGroups(_groups);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        [Profile]
        public virtual void RefreshGroups()
        {
            try
            {
                // The finally block restores the default cursor even if loading the groups throws.
                Cursor.Current = Cursors.WaitCursor;

                var groupingList = _model.GetGroupingList(_groupingListId);

                _view.ShowM3OptionColumn(_model.ShowM3Option(groupingList));
                _view.ShowSendToTaxColumn(_model.ShowSendToTax(groupingList));

                // _groups is replaced on each refresh; validation, saving, deleting, moves and
                // promotion all work against this latest list.
                _groups = _model.GetGroups(groupingList);

                _view.SetGroups(_groups);

                // The enabled state is recomputed because the group list behind the move and new
                // checks has just been replaced.
                EnableGroupFeatures();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        [Profile]
        public virtual void RefreshLookUpDataSources()
        {
            var classes = _model.LoadAccountClasses();
            var ratios = GetRatioClasses();
            var sendToTax = GetSendToTaxModels();
            var options = _model.GetM3OptionsFor(_groupingListId);
            _view.SetLookupDataSources(classes, ratios, sendToTax, options);
        }

        public ValidationResult ValidateNewSubGroup(SubGroupViewModel subGroup)
        {
            return _model.ValidateNewSubGroup(SelectedGroup, subGroup);
        }

        public void GroupSelectionChanged(GroupViewModel group)
        {
            SelectedGroup = group;

            // With no selected group, an empty list is passed so the sub-group grid is cleared.
            var subGroups = new BindingList<SubGroupViewModel>();
            // If the group's sub-groups are not a BindingList, the cast yields null and the view
            // and the move checks receive null instead of an empty list.
            if (group != null)
                subGroups = group.SubGroups as BindingList<SubGroupViewModel>;

            _currentSubGroups = subGroups;

            _view.SetSubGroups(SelectedGroup, subGroups);
            _view.FocusGroupGrid();
        }

        public bool CanEditGroup(GroupViewModel group, string fieldName)
        {
            var result = _model.CanEditGroup(group, fieldName);

            // The model is asked even in read-only mode, but its answer is overridden to false.
            return !IsReadOnly && result;
        }

        public void InitializeNewGroup(GroupViewModel group)
        {
            _model.InitializeNewGroup(_groupingListId, group);
        }

        public ValidationResult ValidateGroup(GroupViewModel group)
        {
            return _model.ValidateNewGroup(_groups, group);
        }

        public ValidationResult ValidateGroupField(GroupViewModel group, string fieldName, object proposedValue)
        {
            return _model.ValidateGroupField(_groups, @group, fieldName, proposedValue);
        }

        public void GroupValueChanged(GroupViewModel group, string fieldName, object proposedValue)
        {
            _model.GroupFieldChanged(group, fieldName);
        }

        public void MoveDownGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            _model.MoveDownGroup(groups, group);
        }

        public void MoveUpGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            _model.MoveUpGroup(groups, group);
        }

        public void SaveNewGroup(GroupViewModel group)
        {
            _model.SaveNewGroup(_groups, group);
        }

        public void DeleteGroup(GroupViewModel toDelete)
        {
            _model.DeleteGroup(_groups, toDelete);
        }

        [Profile]
        public virtual void EnableSubGroupFeatures()
        {
            // Same buttons as EnableGroupFeatures, now judged against the selected sub-groups; the
            // move checks use the list shown for the current group.
            _view.EnableDelete(!IsReadOnly && _model.CanDeleteSubGroups(SelectedGroup, SelectedSubGroups));
            _view.EnablePromote(!IsReadOnly && _model.CanPromoteSubGroups(_groups, SelectedGroup, SelectedSubGroups));
            _view.EnableRename(!IsReadOnly && _model.CanRenameSubGroups(SelectedGroup, SelectedSubGroups));
            _view.EnableNew(!IsReadOnly && _model.CanNewGroup(_groupingListId, SelectedGroup));
            _view.EnableNewSubGroup(!IsReadOnly && _model.CanNewSubGroups(SelectedGroup, SelectedSubGroups));
            _view.EnableCut(!IsReadOnly && _model.CanCutSubGroups(SelectedGroup, SelectedSubGroups));
            _view.EnableCopy(!IsReadOnly && _model.CanCopySubGroups(SelectedGroup, SelectedSubGroups));
            _view.EnablePaste(!IsReadOnly && _model.CanPasteSubGroups(SelectedGroup, CutOrCopy));
            _view.EnableMoveUp(!IsReadOnly && _model.CanMoveUpSubGroup(_currentSubGroups, SelectedSubGroups));
            _view.EnableMoveDown(!IsReadOnly && _model.CanMoveDownSubGroup(_currentSubGroups, SelectedSubGroups));
        }

        public void SubGroupSelectionChanged(List<SubGroupViewModel> subGroups)
        {
            SelectedSubGroups = subGroups;
            EnableSubGroupFeatures();
        }

        public bool CanEditSubGroup(SubGroupViewModel subGroup, string fieldName)
        {
            // Read-only mode refuses sub-group edits before the model is asked.
            if (IsReadOnly) return false;

            return _model.CanEditSubGroup(SelectedGroup, subGroup, fieldName);
        }

        public void InitializeNewSubGroup(SubGroupViewModel subGroup)
        {
            // In read-only mode the new sub-group is left uninitialized.
            if (IsReadOnly) return;

            _model.InitializeNewSubGroup(_groupingListId, SelectedGroup, subGroup);
        }

        public ValidationResult ValidateSubGroupField(SubGroupViewModel subGroup, string fieldName, object proposedValue)
        {
            return _model.ValidateSubGroupField(SelectedGroup, subGroup, fieldName, proposedValue);
        }

        public void SubGroupValueChanged(SubGroupViewModel subGroup, string fieldName)
        {
            // In read-only mode field changes are not passed on to the model.
            if (IsReadOnly) return;

            _model.SubGroupFieldChanged(subGroup, fieldName);
        }

        public void MoveDownSubGroup(IList<SubGroupViewModel> subGroups, SubGroupViewModel subGroup)
        {
            _model.MoveDownSubGroup(subGroups, subGroup);
        }

        public void MoveUpSubGroup(IList<SubGroupViewModel> subGroups, SubGroupViewModel subGroup)
        {
            _model.MoveUpSubGroup(subGroups, subGroup);
        }

        public void SaveNewSubGroup(SubGroupViewModel subGroup)
        {
            _model.SaveNewSubGroup(SelectedGroup, subGroup);
        }

        public void DeleteSubGroups(IList<SubGroupViewModel> subGroups)
        {
            _model.DeleteSubGroups(SelectedGroup, subGroups);
        }

        public void PromoteSubGroup(IList<SubGroupViewModel> toPromote)
        {
            _model.PromoteSubGroup(_groupingListId, _groups, SelectedGroup, toPromote);

            // Promotion changes the groups themselves, so the shared flag requests a refresh of
            // the dependent displays.
            InternalGlobals.NeedsRefresh = true;
        }
    }
}
