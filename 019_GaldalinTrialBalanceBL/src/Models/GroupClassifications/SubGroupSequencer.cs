/*
 * Reorders sub groups by swapping a view model with its neighbour in the list. The two Sequence
 * values are exchanged and each is written through the data layer. The two list slots are then
 * swapped, so the list order follows the new sequences. NextSequence gets the sequence for a new
 * group from the data layer and never returns less than 1.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
	public class SubGroupSequencer : ISequenceSubgroups
	{
		private readonly IGroupClassificationsDal _dal;


		public SubGroupSequencer(IGroupClassificationsDal dal)
		{
			_dal = dal;
		}

		public void MoveUp(IList<SubGroupViewModel> modelList, SubGroupViewModel model)
		{
			if (modelList == null)
			{
				throw new ArgumentNullException(nameof(modelList));
			}

			if (model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			var indexModelPosition = modelList.IndexOf(model);
			var oldModelPosition = model.Sequence;
			// An index below 1 means the model is first (0) or not in the list (-1), and both
			// cases leave everything unchanged.
			if (indexModelPosition < 1)
			{
				return;
			}

			var indexUpPosition = indexModelPosition - 1;
			var upModel = modelList[indexUpPosition];

			var oldUpPosition = upModel.Sequence;

			// Example: if A has Sequence 1 and B has Sequence 2, moving B up gives B 1 and A 2,
			// and the list becomes B, A.
			model.Sequence = oldUpPosition;
			upModel.Sequence = oldModelPosition;

			_dal.UpdateGroupSequence(model.Id, model.Sequence);
			_dal.UpdateGroupSequence(upModel.Id, upModel.Sequence);

			modelList[indexModelPosition] = upModel;
			modelList[indexUpPosition] = model;
		}

		public void MoveDown(IList<SubGroupViewModel> modelList, SubGroupViewModel model)
		{
			if (modelList == null)
			{
				throw new ArgumentNullException(nameof(modelList));
			}

			if (model == null)
			{
				throw new ArgumentNullException(nameof(model));
			}


			var indexModelPosition = modelList.IndexOf(model);
			var oldModelPosition = model.Sequence;

			// Not being found, or already being last, means there is no lower neighbour to swap
			// with, so nothing changes.
			if (indexModelPosition < 0 || indexModelPosition + 1 >= modelList.Count)
			{
				return;
			}

			var indexDownPosition = indexModelPosition + 1;
			var downModel = modelList[indexDownPosition];

			var oldDownPosition = downModel.Sequence;

			model.Sequence = oldDownPosition;
			downModel.Sequence = oldModelPosition;

			_dal.UpdateGroupSequence(model.Id, model.Sequence);
			_dal.UpdateGroupSequence(downModel.Id, downModel.Sequence);

			modelList[indexModelPosition] = downModel;
			modelList[indexDownPosition] = model;
		}


		public int NextSequence(int groupingListId, int groupId)
		{
			var nextSequence = _dal.DAL_GetNextGroupingSeq(groupingListId);

			// Only groupingListId drives the lookup, and a result of 0 or less is raised to 1.
			if (nextSequence < 1)
			{
				nextSequence = 1;
			}

			return nextSequence;
		}
	}
}
