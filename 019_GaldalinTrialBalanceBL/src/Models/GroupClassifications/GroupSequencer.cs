/*
 * Keeps the Sequence values of groups and sub-groups consistent and saves them. MoveUp and
 * MoveDown swap a model's Sequence with its neighbour in the list, save both models, and swap
 * their positions, so list order keeps following Sequence. NextSequence gets the next value for a
 * grouping list from the data layer and never returns less than 1. ResequenceGroups renumbers the
 * groups 1..n in Sequence order, then renumbers each group's sub-groups 1..n. Only items whose
 * number changes are saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupSequencer : ISequenceGroups
    {
        private readonly IGroupClassificationsDal _dal;
        private readonly ISaveGroups _saver;
        private readonly ISaveSubGroups _subGroupSaver;

        public GroupSequencer(IGroupClassificationsDal dal, ISaveGroups saver,
            ISaveSubGroups subGroupSaver)
        {
            _saver = saver;
            _dal = dal;
            _subGroupSaver = subGroupSaver;
        }

        public void MoveUp(IList<GroupViewModel> modelList, GroupViewModel model)
        {
            if (modelList == null)
            {
                throw new ArgumentNullException("modelList");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // A model that is not in the list gives -1, which fails the check below, so MoveUp
            // does nothing.
            var index = modelList.IndexOf(model);
            var currentSeq = model.Sequence;

            if (index >= 1) //Check for the first record
            {
                var indexUp = index - 1;

                var upModel = modelList[indexUp];

                var upSeq = upModel.Sequence;
                // For example, a model with Sequence 5 at index 2, under a neighbour with Sequence
                // 3, ends with 3 while the neighbour gets 5. Both are saved and their list slots
                // are swapped.
                model.Sequence = upSeq;
                upModel.Sequence = currentSeq;

                _saver.UpdateSequence(model);
                _saver.UpdateSequence(upModel);

                // Swapping the list entries keeps display order matching the swapped Sequence
                // values.
                modelList[index] = upModel;
                modelList[indexUp] = model;
            }
        }

        public void MoveDown(IList<GroupViewModel> modelList, GroupViewModel model)
        {
            if (modelList == null)
            {
                throw new ArgumentNullException("modelList");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            var index = modelList.IndexOf(model);
            var currentSeq = model.Sequence;

            if (index + 1 < modelList.Count) //Check for the last record
            {
                var indexDown = index + 1;

                var downModel = modelList[indexDown];


                // Mirrors MoveUp with the following item. A model already at the end of the list
                // is left unchanged.
                var downSeq = downModel.Sequence;
                model.Sequence = downSeq;
                downModel.Sequence = currentSeq;

                _saver.UpdateSequence(model);
                _saver.UpdateSequence(downModel);

                modelList[index] = downModel;
                modelList[indexDown] = model;
            }
        }

        public int NextSequence(int groupingListId)
        {
            var sequence = _dal.DAL_GetNextGroupingSeq(groupingListId);

            // A data-layer result below 1, such as 0, is raised to 1, so numbering always starts
            // at 1.
            if (sequence < 1)
            {
                sequence = 1;
            }

            return sequence;
        }

        public void ResequenceGroups(IList<GroupViewModel> groups)
        {
            var counter = 1;
            // Sorts a copy, so the caller's list order is left as it was and only the Sequence
            // values change. For example, sequences 2,5,9 become 1,2,3 with three saves, while
            // 1,2,4 saves only the last one, as 3. Because OrderBy is stable, tied sequences keep
            // their list order and get consecutive numbers.
            groups = groups.OrderBy(g => g.Sequence).ToList();
            foreach (var group in groups)
            {
                if (counter != group.Sequence)
                {
                    group.Sequence = counter;
                    _saver.UpdateSequence(group);
                }

                counter++;

                // Each group's sub-groups are numbered independently from 1. SubGroups must not be
                // null, because OrderBy throws on a null source.
                ResequenceSubGroups(group.SubGroups);
            }
        }

        /// <summary>
        /// Uses the same renumbering rule as the groups but saves through the sub-group saver.
        /// </summary>
        public virtual void ResequenceSubGroups(IList<SubGroupViewModel> subGroups)
        {
            var counter = 1;
            subGroups = subGroups.OrderBy(s => s.Sequence).ToList();
            foreach (var subGroup in subGroups)
            {
                if (counter != subGroup.Sequence)
                {
                    subGroup.Sequence = counter;
                    _subGroupSaver.UpdateSequence(subGroup);
                }

                counter++;
            }
        }
    }
}
