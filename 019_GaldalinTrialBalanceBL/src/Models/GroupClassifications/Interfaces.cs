/*
 * Declares the contracts for editing group and subgroup classifications: storing individual
 * fields, ordering items within a list, deciding which edits are allowed, validating proposed
 * values, and translating grouping data models into view values. Each save method takes the whole
 * view model, so the implementation reads the field it writes from that object. Validation methods
 * take a proposed value alongside the current view model, so a check can weigh the new value
 * against the current record and its siblings. Subgroup operations also receive the parent
 * GroupViewModel.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
	/// <summary>
	/// Has one update method per editable group field, each taking the whole group, plus
	/// InsertNewGroup.
	/// </summary>
	public interface ISaveGroups
	{
		void UpdateFirstLevelIndex(GroupViewModel group);
		void UpdateSecondLevelIndex(GroupViewModel group);
		void UpdateGroupingLevel(GroupViewModel group);
		void UpdateName(GroupViewModel group);
		void UpdateAccountClass(GroupViewModel group);
		void UpdateRatioClass(GroupViewModel group);
		void UpdateSendToTax(GroupViewModel group);
		void UpdateM3Option(GroupViewModel group);
		void UpdateSequence(GroupViewModel group);
		void InsertNewGroup(GroupViewModel group);
	}

	/// <summary>
	/// Mirrors ISaveGroups for subgroups and adds a whole-record Update. UpdateGroupInTax takes a
	/// GroupViewModel, not a subgroup.
	/// </summary>
	public interface ISaveSubGroups
	{
		void UpdateFirstLevelIndex(SubGroupViewModel subGroup);
		void UpdateName(SubGroupViewModel subGroup);
		void UpdateAccountClass(SubGroupViewModel subGroup);
		void UpdateRatioClass(SubGroupViewModel subGroup);
		void UpdateSendToTax(SubGroupViewModel subGroup);
		void UpdateM3Option(SubGroupViewModel subGroup);
		void UpdateSequence(SubGroupViewModel subGroup);
		void SaveNewSubGroup(SubGroupViewModel subGroup);
		void UpdateSecondLevelIndex(SubGroupViewModel subGroup);
		void Update(SubGroupViewModel subgroup);
		void UpdateGroupInTax(GroupViewModel group);
	}

	/// <summary>
	/// MoveUp and MoveDown take the list together with the item to move, so the implementation can
	/// find that item's neighbours in the list. NextSequence here needs only a grouping list id.
	/// </summary>
	public interface ISequenceGroups
	{
		void MoveUp(System.Collections.Generic.IList<GroupViewModel> modelList, GroupViewModel model);
		void MoveDown(System.Collections.Generic.IList<GroupViewModel> modelList, GroupViewModel model);
		int NextSequence(int groupingListId);
		void ResequenceGroups(System.Collections.Generic.IList<GroupViewModel> groups);
	}

	public interface ISequenceSubgroups
	{
		void MoveUp(System.Collections.Generic.IList<SubGroupViewModel> modelList, SubGroupViewModel model);
		void MoveDown(System.Collections.Generic.IList<SubGroupViewModel> modelList, SubGroupViewModel model);
		/// <summary>
		/// Unlike the group version, the next sequence here also depends on the group id.
		/// </summary>
		int NextSequence(int groupingListId, int groupId);
	}

	/// <summary>
	/// Each Can method takes the current selection as a List, so one call answers for a
	/// multi-selection. CanPaste takes a CutOrCopySubGroupsModel in place of a selection.
	/// </summary>
	public interface ISubGroupModel
	{
		bool CanEdit(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName);
		bool CanDelete(GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanPromote(System.Collections.Generic.IEnumerable<GroupViewModel> groups, GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanRename(GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanNew(GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanCut(GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanCopy(GroupViewModel selectedGroup, System.Collections.Generic.List<SubGroupViewModel> subGroups);
		bool CanPaste(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel);
		bool CanMoveUp(System.Collections.Generic.IList<SubGroupViewModel> currentSubGroups, System.Collections.Generic.List<SubGroupViewModel> selected);
		bool CanMoveDown(System.Collections.Generic.IList<SubGroupViewModel> currentSubGroups, System.Collections.Generic.List<SubGroupViewModel> selected);
		void InitializeNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup);
		ValidationResult ValidateField(GroupViewModel group, SubGroupViewModel subGroup, string fieldName, object proposedValue);
		ValidationResult ValidateNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup);
		void FieldChanged(SubGroupViewModel subGroup, string fieldName);
		void MoveDown(System.Collections.Generic.IList<SubGroupViewModel> subGroupList, SubGroupViewModel model);
		void MoveUp(System.Collections.Generic.IList<SubGroupViewModel> modelList, SubGroupViewModel modelDown);
		void SaveNew(GroupViewModel group, SubGroupViewModel subGroupViewModel);
		void DeleteSubGroups(GroupViewModel group, System.Collections.Generic.IList<SubGroupViewModel> subGroups);
		/// <summary>
		/// A copy paste returns a new SubGroupViewModel for the target group. A cut paste returns
		/// nothing and works on the subgroup it is passed.
		/// </summary>
		SubGroupViewModel InitializeCopyPasteSubGroup(GroupViewModel targetGroup, SubGroupViewModel sourceSubGroup);
		void InitializeCutPasteSubGroup(GroupViewModel targetGroup, SubGroupViewModel subGroup);
		void Delete(GroupViewModel group, SubGroupViewModel subGroup);
	}

	/// <summary>
	/// There are two TranslateDoNotModify overloads: one takes an isZGroup flag, as
	/// TranslateSendToTaxFlag does, and one does not.
	/// </summary>
	public interface ITranslateGroupDataModels
	{
		string TranslateOptionCode(Data.DataModels.TbBin.GroupingDataModel groupingDataModel);
		bool TranslateSendToTaxFlag(Data.DataModels.TbBin.GroupingDataModel groupingDataModel,
			bool isZGroup);
		bool TranslateDoNotModify(Data.DataModels.TbBin.GroupingDataModel groupingDataModel, bool isZGroup);
		bool TranslateDoNotModify(Data.DataModels.TbBin.GroupingDataModel groupingDataModel);
	}

	/// <summary>
	/// Typed field checks take the proposed value as a nullable int, bool or string, so an unset
	/// value can be passed. ValidateName and ValidateFirstLevelIndex also receive the sibling
	/// groups to compare against. ValidateGroupField takes a field name and an untyped value.
	/// </summary>
	public interface IValidateGroups
	{
		ValidationResult ValidateName(System.Collections.Generic.IList<GroupViewModel> groups, GroupViewModel group, string name);
		ValidationResult ValidateFirstLevelIndex(System.Collections.Generic.IEnumerable<GroupViewModel> groups, GroupViewModel group, string firstLevelIndex);
		ValidationResult ValidateRatioClass(GroupViewModel group, int? ratioClassAbbreviation);
		ValidationResult ValidateAccountClass(GroupViewModel group, int? accountClass);
		ValidationResult ValidateM3Option(GroupViewModel group, string m3OptionCode);
		ValidationResult ValidateSendToTax(GroupViewModel group, bool? proposed);
		ValidationResult ValidateGroup(System.Collections.Generic.IList<GroupViewModel> groups, GroupViewModel group);
		ValidationResult ValidateGroupField(System.Collections.Generic.IList<GroupViewModel> groups,
			GroupViewModel groupViewModel, string fieldName, object proposedValue);
	}

	/// <summary>
	/// Every check receives the parent group as well as the subgroup. ValidateSubGroup checks a
	/// whole subgroup, and ValidateField takes a field name and an untyped value.
	/// </summary>
	public interface IValidateSubGroups
	{
		ValidationResult ValidateName(GroupViewModel group, SubGroupViewModel subGroup, string proposed);
		ValidationResult ValidateSecondLevelIndex(GroupViewModel group, SubGroupViewModel subGroup, string proposed);
		ValidationResult ValidateAccountClass(GroupViewModel group, SubGroupViewModel subGroup, int? proposedValue);
		ValidationResult ValidateRatio(GroupViewModel group, SubGroupViewModel subGroup, int? proposedValue);
		ValidationResult ValidateM3Option(GroupViewModel group, SubGroupViewModel subGroup, string proposed);
		ValidationResult ValidateSendToTax(GroupViewModel group, SubGroupViewModel subGroup, bool? proposedValue);
		ValidationResult ValidateFirstLevelIndex(GroupViewModel group, SubGroupViewModel subGroup, string proposedValue);
		ValidationResult ValidateSubGroup(GroupViewModel group, SubGroupViewModel subGroup);
		ValidationResult ValidateField(GroupViewModel group, SubGroupViewModel subGroup, string fieldName, object proposedValue);
	}
}
