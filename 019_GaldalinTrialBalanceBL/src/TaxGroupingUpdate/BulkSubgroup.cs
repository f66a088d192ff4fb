/*
 * Holds one subgroup row bound for a bulk grouping file: the owning group entity, the group and
 * subgroup indexes, a description and a line number. Instances come only from the static Create
 * factory, and every field is readonly. GroupIndex and SubgroupIndex are not stored; they are read
 * through the held identity object on each access.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal class BulkSubgroup : IBulkSubgroup
    {
        private readonly IGroupEntity _groupEntity;
        private readonly IGroupingIdentity _groupingIdentity;
        private readonly string _description;
        private readonly int _lineNum;

        /// <summary>
        /// Private, so the only way to build the type is through Create. Arguments are kept exactly
        /// as given, with no null or range checks.
        /// </summary>
        private BulkSubgroup(IGroupEntity groupEntity, IGroupingIdentity groupingIdentity, string description, int lineNum)
        {
            _groupEntity = groupEntity;
            _groupingIdentity = groupingIdentity;
            _description = description;
            _lineNum = lineNum;
        }

        [SuppressMessage("ReSharper", "ConvertToAutoPropertyWhenPossible", Justification = "Better readability of the implementation.")]
        public IGroupEntity GroupEntity
        {
            get { return _groupEntity; }
        }

        [SuppressMessage("ReSharper", "ConvertToAutoPropertyWhenPossible", Justification = "Better readability of the implementation.")]
        public string GroupIndex
        {
            // Delegates to the identity on every get rather than caching. If that object's indexes
            // change after Create, these properties report the new values.
            get { return _groupingIdentity.GroupIndex; }
        }

        [SuppressMessage("ReSharper", "ConvertToAutoPropertyWhenPossible", Justification = "Better readability of the implementation.")]
        public string SubgroupIndex
        {
            get { return _groupingIdentity.SubgroupIndex; }
        }

        [SuppressMessage("ReSharper", "ConvertToAutoPropertyWhenPossible", Justification = "Better readability of the implementation.")]
        public string Description
        {
            get { return _description; }
        }

        [SuppressMessage("ReSharper", "ConvertToAutoPropertyWhenPossible", Justification = "Better readability of the implementation.")]
        public int LineNum
        {
            get { return _lineNum; }
        }

        /// <summary>
        /// Returns the interface, which is all that GroupingsTextFile.FormatRow needs to build a
        /// row.
        /// </summary>
        public static IBulkSubgroup Create(IGroupEntity groupEntity, IGroupingIdentity groupingIdentity, string description, int lineNum)
        {
            return new BulkSubgroup(groupEntity, groupingIdentity, description, lineNum);
        }
    }
}
