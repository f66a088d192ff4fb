/*
 * Bundles a group, a list of sub-groups and a flag telling cut from copy, all as plain mutable
 * properties with no checks tying them together.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class CutOrCopySubGroupsModel
    {
        public CutOrCopySubGroupsModel()
        {
        }

        /// <summary>
        /// Defaults to false, so a new instance counts as a copy until the flag is set.
        /// </summary>
        private bool _isCut;
        public bool IsCut
        {
            get
            {
                return _isCut;
            }
            set
            {
                _isCut = value;
            }
        }

        private GroupViewModel _group;
        public GroupViewModel Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }

        /// <summary>
        /// Starts as null rather than an empty list, so callers must check before iterating.
        /// </summary>
        private List<SubGroupViewModel> _subGroups;
        public List<SubGroupViewModel> SubGroups
        {
            get
            {
                return _subGroups;
            }
            set
            {
                _subGroups = value;
            }
        }
    }
}
