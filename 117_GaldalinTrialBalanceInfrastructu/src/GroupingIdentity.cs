/*
 * Identifies a group or a subgroup by a dotted index of the form group.subgroup. It is built
 * either by parsing a combined index or from its two parts. In both cases GroupingIndex is rebuilt
 * through FormatGroupingIndex, so it stays consistent with the parts it was made from. Equality
 * and hashing use only GroupingIndex, so any IGroupingIdentity implementation with the same index
 * string compares equal.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Extensions;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class GroupingIdentity : IGroupingIdentity, IEquatable<IGroupingIdentity>
    {
        private string groupingIndex;
        private string groupIndex;
        private string subgroupIndex;

        public static IGroupingIdentity CreateFromGroupingIndex(string groupingIndex)
        {
            return new GroupingIdentity(groupingIndex);
        }

        public static IGroupingIdentity CreateFromGroupIndex(string taxGroupIndex)
        {
            return new GroupingIdentity(taxGroupIndex, string.Empty);
        }

        public static IGroupingIdentity Create(string groupIndex, string subgroupIndex)
        {
            return new GroupingIdentity(groupIndex, subgroupIndex);
        }

        private GroupingIdentity(string groupingIndex)
        {
            // Only elements 0 and 1 of the split are read and trimmed. For example, " 12 . 3 "
            // gives group "12" and subgroup "3", and GroupingIndex becomes "12.3".
            var idComponents = groupingIndex.Split('.');
            GroupIndex = idComponents.GetElementSafely(0).Trim();
            SubgroupIndex = idComponents.GetElementSafely(1).Trim();

            GroupingIndex = FormatGroupingIndex(GroupIndex, SubgroupIndex);
        }

        public GroupingIdentity(string groupIndex, string subgroupIndex)
        {
            GroupIndex = groupIndex;
            // A null subgroup is normalised to empty, so IsSubgroup is false and
            // FormatGroupingIndex returns the bare group. groupIndex itself is stored as given.
            SubgroupIndex = subgroupIndex ?? string.Empty;

            GroupingIndex = FormatGroupingIndex(GroupIndex, SubgroupIndex);
        }

        public string GroupingIndex
        {
            get
            {
                return groupingIndex;
            }

            set
            {
                groupingIndex = value;
            }
        }

        public string GroupIndex
        {
            get
            {
                return groupIndex;
            }

            private set
            {
                groupIndex = value;
            }
        }

        public string SubgroupIndex
        {
            get
            {
                return subgroupIndex;
            }

            private set
            {
                subgroupIndex = value;
            }
        }

        public int SuffixNumber
        {
            get
            {
                // Parses the last dot-separated piece of the subgroup. For "3" it returns 3, for
                // "A" it returns 0, and for an empty subgroup Split yields a single empty piece,
                // which also gives 0.
                var groupingIdComponents = SubgroupIndex.Split('.');
                return int.TryParse(groupingIdComponents.Last(), out int number) ? number : 0;
            }
        }

        public bool IsSubgroup
        {
            get
            {
                return !string.IsNullOrEmpty(SubgroupIndex);
            }
        }

        public static string FormatGroupingIndex(string groupIndex, string subgroupIndex)
        {
            // For example, ("12", "") gives "12" and ("12", "3") gives "12.3".
            return string.IsNullOrEmpty(subgroupIndex) ? groupIndex : $"{groupIndex}.{subgroupIndex}";
        }

        public bool Equals(IGroupingIdentity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;
            // This is an ordinal, case-sensitive comparison of the combined index strings.
            return GroupingIndex.Equals(other.GroupingIndex);
        }

        public override bool Equals(object obj)
        {
            // Objects that are not an IGroupingIdentity become null here and compare unequal.
            return Equals(obj as IGroupingIdentity);
        }

        public override int GetHashCode()
        {
            // The hash uses the same string as Equals, so identities that compare equal also hash
            // equal.
            return GroupingIndex.GetHashCode();
        }

        public override string ToString()
        {
            return GroupingIndex;
        }
    }
}
