using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
	/// <summary>
	/// Contains business rules that should be applied before editing specific fields
	/// </summary>
	/// <remarks>
	/// Business rule examples include:
	/// - Taxonomy group lists cannot be edited
	/// - Only Taxonomy group lists can send to tax
	/// - Only Taxonomy group lists can use the m3 option
	/// - M3 Option only allowed when send to tax is set to true
	/// - Send to tax and M3 option not to be used on a "Z" marker group
	/// </remarks>
	public class GroupEditGuard : IGuardGroupEditing
	{
		/// <summary>
		/// Contains business rules  used for error handling
		/// </summary>
		private readonly IWrapErrorHandler _errorHandler;

		/// <summary>
		/// Contains business rules  used for getting grouping list data
		/// </summary>
		private readonly IGroupingListModel _groupingListModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupEditGuard"/> class.
		/// </summary>
		/// <param name="groupingListModel">The grouping list model.</param>
		/// <param name="errorHandler">The error handler.</param>
		public GroupEditGuard(IGroupingListModel groupingListModel, IWrapErrorHandler errorHandler)
		{
			_groupingListModel = groupingListModel;
			_errorHandler = errorHandler;
		}

		/// <summary>
		/// Determines whether this instance can create new the specified grouping list id.
		/// </summary>
		/// <param name="groupingListId">The grouping list id.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can create new the specified grouping list id; otherwise, <c>false</c>.
		/// </returns>
		public bool CanCreateNew(int groupingListId)
		{
			// Every call loads the grouping list again, because nothing is cached in this class.
			return (!IsTaxGroupingList(groupingListId));
		}

		/// <summary>
		/// Determines whether this instance can delete the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can delete the specified group; otherwise, <c>false</c>.
		/// </returns>
		public bool CanDelete(GroupViewModel group)
		{
			// Delete and rename share one rule: the list is not a tax list and the group is not
			// marked DoNotModify.
			return IsNonTaxAndModifiable(group);
		}

		/// <summary>
		/// Determines whether this instance can rename the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can rename the specified group; otherwise, <c>false</c>.
		/// </returns>
		public bool CanRename(GroupViewModel group)
		{
			return IsNonTaxAndModifiable(group);
		}

		/// <summary>
		/// Determines whether this instance can move the specified group up within the specified groups.
		/// </summary>
		/// <param name="groups">The groups.</param>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can move the specified group up the list; otherwise, <c>false</c>.
		/// </returns>
		public bool CanMoveUp(IList<GroupViewModel> groups, GroupViewModel group)
		{
			if (!GroupExistsInGroups(groups, group))
			{
				return false;
			}

			// The existence check above has already ruled out -1, so this only rejects index 0,
			// the first position. IndexOf and Contains find the group by the list's equality
			// comparison.
			if (groups.IndexOf(group) < 1)
			{
				return false; // Already at the beginning
			}

			return true;
		}

		/// <summary>
		/// Determines whether this instance can move the specified group down the list.
		/// </summary>
		/// <param name="groups">The groups.</param>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can move the specified group down the list; otherwise, <c>false</c>.
		/// </returns>
		public bool CanMoveDown(IList<GroupViewModel> groups, GroupViewModel group)
		{
			if (!GroupExistsInGroups(groups, group))
			{
				return false;
			}

			int index = groups.IndexOf(group);
			// The last position is Count - 1. For example, with 3 groups, index 2 cannot move
			// down. The earlier Contains check rules out an empty list.
			if (groups.Count - 1 == index)
			{
				return false; // Already at the end
			}

			return true;
		}

		/// <summary>
		/// Determines whether this instance can display the can send to tax.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can display the can send to tax; otherwise, <c>false</c>.
		/// </returns>
		public bool CanShowSendToTax(GroupViewModel group)
		{
			// The null check must come before group.GroupingListId is read, and no list is loaded
			// for a null group.
			if (group == null)
			{
				return false;
			}

			GroupingListDataModel groupingList = _groupingListModel.Load(group.GroupingListId);
			return (_groupingListModel.CanSendToTax(groupingList));
		}

		/// <summary>
		/// Determines whether this instance can display the can have m3 option.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can display the can have m3 option; otherwise, <c>false</c>.
		/// </returns>
		public bool CanShowM3Option(GroupViewModel group)
		{
			if (group == null)
			{
				return false;
			}

			GroupingListDataModel groupingList = _groupingListModel.Load(group.GroupingListId);
			return (_groupingListModel.CanUseM3Option(groupingList));
		}

		/// <summary>
		/// Determines whether this instance can edit group and the specified field name.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can edit with the specify field the  group; otherwise, <c>false</c>.
		/// </returns>
		public bool CanEditGroup(GroupViewModel group, string fieldName)
		{
		   switch (fieldName)
			{
				case "FirstLevelIndex": return CanEditFirstLevelIndex(group);
				// IndexIsSet comes first so a row with no FirstLevelIndex keeps all other fields
				// read-only. Because && short-circuits, the grouping list is then never loaded.
				case "Name": return (IndexIsSet(group) && CanEditName(group));
				case "AccountClass": return IndexIsSet(group);
				case "RatioClass": return IndexIsSet(group);
				case "M3OptionCode": return (IndexIsSet(group) && CanEditM3Option(group));
				case "SendToTax": return (IndexIsSet(group) && CanEditSendToTax(group));
				// The match is exact and case-sensitive, so an unknown field name, or one cased
				// differently, is never editable.
				default: return false;
			}
		}

		private bool IndexIsSet(GroupViewModel group)
		{
			// A null group has no index, so every field that requires one stays locked.
			if (group == null) { return false; }
			// An index made only of whitespace counts as not set.
			if (string.IsNullOrWhiteSpace(group.FirstLevelIndex))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Determines whether this instance can edit send to tax the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can edit send to tax the specified group; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool CanEditSendToTax(GroupViewModel group)
		{
			if (group == null)
			{
				return false;
			}

			GroupingListDataModel groupingList = _groupingListModel.Load(group.GroupingListId);
			// CanSendToTax on the loaded list decides whether this is a tax list, so the rule
			// follows that model rather than IsTaxGroupingList.
			if (!_groupingListModel.CanSendToTax(groupingList))
			{
				return false; // Only applicable to tax grouping list
			}

			// Avoid "Z" marker groups
			if (group.FirstLevelIndex == "Z")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether this instance can edit M3 option the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can edit M3 option the specified group; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool CanEditM3Option(GroupViewModel group)
		{
			if (group == null)
			{
				return false;
			}

			GroupingListDataModel groupingList = _groupingListModel.Load(group.GroupingListId);
			// M3 is gated by CanUseM3Option, a separate check from CanSendToTax, so both must hold
			// for M3 to be editable.
			if (!_groupingListModel.CanUseM3Option(groupingList))
			{
				return false; // Only applicable to tax grouping list
			}

			// Avoid "Z" marker groups
			if (group.FirstLevelIndex == "Z")
			{
				return false;
			}

			// This reads the group's current SendToTax flag, so clearing SendToTax makes M3
			// read-only. It does not reset any M3 code already stored.
			if (!group.SendToTax)
			{
				return false; // Only applicable to groups that will be sent to tax
			}

			return true;
		}

		/// <summary>
		/// Checks the TB link warning.
		/// </summary>
		/// <returns>True if message is Yes.</returns>
		public bool CheckTBLinkWarning()
		{
			// DisplayMessageBox returns the Visual Basic MsgBoxResult code, and 6 is Yes. Any
			// other answer, including No or a closed box, returns false.
			if (_errorHandler.DisplayMessageBox(MessageId.TBLinkWarning, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question) == 6)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether [is group exists in groups] [the specified groups].
		/// </summary>
		/// <param name="groups">The groups.</param>
		/// <param name="group">The group.</param>
		/// <returns></returns>
		private static bool GroupExistsInGroups(IList<GroupViewModel> groups, GroupViewModel group)
		{
			// A null list, a null group or a group absent from the list all count as not movable.
			if (groups == null)
			{
				return false;
			}

			if (group == null)
			{
				return false;
			}

			if (!groups.Contains(group))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether this instance is non tax and modifiable the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if the specified group is not tax and modifiable; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool IsNonTaxAndModifiable(GroupViewModel group)
		{
			if (group == null)
			{
				return false;
			}

			// Tax lists are locked whatever the group's own flag says. Checking the list first
			// means DoNotModify matters only for non-tax lists, but both paths give false.
			if (IsTaxGroupingList(group.GroupingListId))
			{
				return false;
			}

			if (group.DoNotModify)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether [is tax grouping list] [the specified grouping list id].
		/// </summary>
		/// <param name="groupingListId">The grouping list id.</param>
		/// <returns>
		/// 	<c>true</c> if [is tax grouping list] [the specified grouping list id]; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool IsTaxGroupingList(int groupingListId)
		{
			// The base class makes all tax decisions here. Subclasses can override this to change
			// which lists are locked.
			GroupingListDataModel groupingList = _groupingListModel.Load(groupingListId);
			return (_groupingListModel.IsTaxGroupingList(groupingList));
		}

		/// <summary>
		/// Determines whether this instance [can edit first level index] the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance [can edit first level index] the specified group; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool CanEditFirstLevelIndex(GroupViewModel group)
		{
			// A null group means a row not yet created. Its index stays open so the user can type
			// one in. CanEditGroup still locks every other field through IndexIsSet until an index
			// exists.
			if (group == null)	// New GroupViewModel is always editable. Edit later on when created
			{
				return true;
			}
			return IsNonTaxAndModifiable(group);
		}

		/// <summary>
		/// Determines whether this instance can edit name the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can edit name the specified group; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool CanEditName(GroupViewModel group)
		{
			return IsNonTaxAndModifiable(group);
		}
	}
}
