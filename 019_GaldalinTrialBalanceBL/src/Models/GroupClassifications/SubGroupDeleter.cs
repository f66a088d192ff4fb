/*
 * Deletes sub groups from a grouping list. DeleteSubGroups checks the request, asks the user to
 * confirm through a yes/no message box, runs one quick link criteria check for the whole batch,
 * and then deletes each sub group in turn. Each single deletion first resets the tax journal entry
 * type. It then wraps the data-layer delete in a quick link begin/commit pair. Last, it removes
 * the view model from the caller's list, so the list matches what was deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data.GroupClassifications;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
	public class SubGroupDeleter : IDeleteSubGroups
	{
		private readonly IGroupClassificationsDal _dal;
		private readonly IWrapErrorHandler _errorHandler;
		private readonly IGroupingListModel _groupingListModel;
		private readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;

		public SubGroupDeleter(IGroupClassificationsDal dal, IWrapErrorHandler errorHandler,
			IWrapTBQuickLinkUpdate tbQuickLinkUpdate, IGroupingListModel groupingListModel)
		{
			_dal = dal;
			_errorHandler = errorHandler;
			_tbQuickLinkUpdate = tbQuickLinkUpdate;
			_groupingListModel = groupingListModel;
		}


		/// <summary>
		///     Deletes sub groups after confirmation and quick link check
		/// </summary>
		public void DeleteSubGroups(IList<SubGroupViewModel> allSubGroups, IList<SubGroupViewModel> toDelete)
		{
			if (allSubGroups == null)
			{
				throw new ArgumentNullException(nameof(allSubGroups));
			}
			if (toDelete == null)
			{
				throw new ArgumentNullException(nameof(toDelete));
			}
			if (!toDelete.Any())
			{
				return;
			}

			// Null entries are dropped before the membership check, so they are not counted by it
			// and never reach the delete loop.
			toDelete = toDelete.Where(t => t != null).ToList();

			// Intersect returns distinct shared items. A count lower than toDelete.Count means an
			// item is missing from allSubGroups or appears twice in toDelete, and either case
			// throws.
			int common = allSubGroups.Intersect(toDelete).Count();
			if (common != toDelete.Count)
			{
				throw new ArgumentOutOfRangeException(nameof(toDelete), "not all subgroups to delete are in all subgroups");
			}

			if (CheckSubGroupDeleteConfirmation())
			{
				// The quick link check runs once, using only the first item's grouping list id,
				// and its answer applies to every item in the batch.
				if (CheckQuickLink(toDelete.First()))
				{
					foreach (var item in toDelete)
					{
						Delete(allSubGroups, item);
					}
				}
			}
		}


		public void Delete(IList<SubGroupViewModel> allSubGroups, SubGroupViewModel toDelete)
		{
			//i didnt put quick link code here because you my want to call this multiple times
			// but still only have 1 quick link update.

			DeleteSubGroup(allSubGroups, toDelete);
		}


		/// <summary>
		///     Deletes sub group
		/// </summary>
		public virtual void DeleteSubGroup(IList<SubGroupViewModel> allSubGroups, SubGroupViewModel subgroupToDelete)
		{
			if (allSubGroups == null)
			{
				throw new ArgumentNullException(nameof(allSubGroups));
			}
			if (subgroupToDelete == null)
			{
				throw new ArgumentNullException(nameof(subgroupToDelete));
			}


			if (!allSubGroups.Contains(subgroupToDelete))
			{
				throw new ArgumentOutOfRangeException(nameof(subgroupToDelete), "is not in all subgroups");
			}


			// Journal entry types are reset first. The quick link begin, the data-layer delete and
			// the commit then run in that order.
			_groupingListModel.SetM3TypeOnFederalTaxJournalEntriesToGroupOrSubgroupDefault(
				subgroupToDelete.GroupingListId,
				subgroupToDelete.Id);

			_tbQuickLinkUpdate.DeleteSubGroupBegin(subgroupToDelete.GroupingListId, subgroupToDelete.Id);

			_dal.DeleteGroup(subgroupToDelete.Id);
			_tbQuickLinkUpdate.DeleteSubGroupCommit();

			// The view model leaves the caller's list only after the commit returns, so an
			// exception in any earlier step leaves it in place.
			allSubGroups.Remove(subgroupToDelete);
		}




		public virtual bool CheckQuickLink(SubGroupViewModel toDelete)
		{
			var result = _tbQuickLinkUpdate.CheckCriteria(toDelete.GroupingListId);
			// Only an explicit Cancel stops the deletion, and every other result lets it go ahead.
			if (result == GlobalEnums.EnumMessageResult.Cancel)
			{
				return false;
			}
			return true;
		}

		public virtual bool CheckSubGroupDeleteConfirmation()
		{
			// Only a Yes answer confirms, so No or any other returned value gives false.
			if (_errorHandler.DisplayMessageBox(MessageId.ReorganizeWarning, MsgBoxStyle.YesNo)
			    == (int)MsgBoxResult.Yes)
			{
				return true;
			}

			return false;
		}
	}
}
