/*
 * Declares the presenter for a screen that edits groups and their subgroups, called by the view
 * with the GroupViewModel and SubGroupViewModel rows it shows. AttachModel and AttachView both
 * take object, so the implementation decides which types it accepts. Group and subgroup members
 * mirror each other: per-field edit checks, per-field and whole-row validation returning
 * ValidationResult, initialize-then-save for new rows, value-change notices, deletes and moves.
 * The context-menu members cover help, cut, copy and paste of subgroups, look-up refreshes,
 * enabling features and resequencing groups.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    using System.Collections.Generic;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Models;
    using Galdalin.TrialBalance.BL.Models.GroupClassifications;

    public interface IGroupClassificationsPresenter
    {
        /// <summary>
        /// Business-layer command context held by the presenter; callers can only read it through
        /// this interface.
        /// </summary>
        ICommandContext CommandContext { get; }

        void AttachModel(object model);
        void AttachView(object view);
        void RefreshGroups();

        // Groups
        void GroupSelectionChanged(GroupViewModel group);
        bool CanEditGroup(GroupViewModel group, string fieldName);
        ValidationResult ValidateGroupField(GroupViewModel group,
            string fieldName, object proposedValue);
        void InitializeNewGroup(GroupViewModel group);
        ValidationResult ValidateGroup(GroupViewModel group);
        void SaveNewGroup(GroupViewModel group);
        void GroupValueChanged(GroupViewModel group, string fieldName,
            object proposedValue);
        /// <summary>
        /// The move methods receive the whole list as well as the row, so the implementation can
        /// see the row's neighbours when it moves it.
        /// </summary>
        void MoveDownGroup(IList<GroupViewModel> groups, GroupViewModel group);
        void MoveUpGroup(IList<GroupViewModel> groups, GroupViewModel group);
        void DeleteGroup(GroupViewModel toDelete);

        // Subgroups
        void SubGroupSelectionChanged(List<SubGroupViewModel> subGroups);
        bool CanEditSubGroup(SubGroupViewModel subGroup, string fieldName);
        ValidationResult ValidateSubGroupField(SubGroupViewModel subGroup,
            string fieldName, object proposedValue);
        void InitializeNewSubGroup(SubGroupViewModel subGroup);
        ValidationResult ValidateNewSubGroup(SubGroupViewModel subGroup);
        void SaveNewSubGroup(SubGroupViewModel subGroup);
        void SubGroupValueChanged(SubGroupViewModel subGroup, string fieldName);
        void DeleteSubGroups(IList<SubGroupViewModel> subGroups);
        void MoveDownSubGroup(IList<SubGroupViewModel> subGroups, SubGroupViewModel subGroup);
        void MoveUpSubGroup(IList<SubGroupViewModel> subGroups, SubGroupViewModel subGroup);
        /// <summary>
        /// Takes a list, so several subgroups can be promoted in one call.
        /// </summary>
        void PromoteSubGroup(IList<SubGroupViewModel> toPromote);

        // Context menu-related
        void LaunchHelp(System.IntPtr handle);
        /// <summary>
        /// The parameters match IGroupClassificationsView.FocusRows one for one: which grid is
        /// selected, then the row handle and field name for each grid.
        /// </summary>
        void LaunchClassifications(bool isGroupGridSelected, int groupRowHandle,
            string groupFieldName, int subGroupRowHandle, string subGroupFieldName);
        void PasteSubGroups();
        void SetCut();
        void SetCopy();
        void RefreshLookUpDataSources();
        void EnableSubGroupFeatures();
        void EnableGroupFeatures();
        void ResequenceGroups();
    }
}
