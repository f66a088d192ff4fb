/*
 * Builds the overridable members of a consolidated grouping list from an override list that may be
 * null. Vendor type and tax type are always taken from the override list. The name stays
 * "Consolidation" and the year stays 0 unless the tax type comes out nonzero. In that case both
 * are copied from the override list.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedOverrideGroupingListMemberBuilder : IBuildConsolidatedOverrideGroupingListMembers
    {
        private const string ConsolidatedGroupingListNameDefault = "Consolidation";
        
        public ConsolidatedGroupingListOverridableMembers Get(IGroupingListEntity overrideGroupingList) {
            var members = new ConsolidatedGroupingListOverridableMembers {
                GroupName = ConsolidatedGroupingListNameDefault,
                Year = 0,
                VendorTypeId = GetOverRideVendorTypeId(overrideGroupingList),
                TaxType = GetOverrideTaxEntityId(overrideGroupingList)
            };
            // A nonzero tax type can only come from a non-null list, so the null branches of the
            // name and year helpers are not reached from here.
            if (members.TaxType != 0) {
                members.GroupName = GetOverrideGroupingListName(overrideGroupingList);
                members.Year = GetOverideVendorTypeYear(overrideGroupingList);
            }
            return members;
        }
        
        /// <summary>
        /// Returns the list's Name as it stands, even if it is empty; only a null list falls back
        /// to the default name.
        /// </summary>
        public string GetOverrideGroupingListName(IGroupingListEntity overrideGroupingList) {
            if (overrideGroupingList == null) {
                return ConsolidatedGroupingListNameDefault;
            }
            return overrideGroupingList.Name;
        }
        
        public short GetOverRideVendorTypeId(IGroupingListEntity groupingList) {
            if (groupingList == null) {
                return 0;
            }
            if (!groupingList.VendorTypeId.HasValue) {
                return 0;
            }
            // A stored -1 is treated the same as a missing vendor type and gives 0.
            if (groupingList.VendorTypeId.Value == -1) {
                return 0;
            }
            return groupingList.VendorTypeId.Value;
        }
        
        /// <summary>
        /// A null list gives 0, as does an entity number in the 100s or 200s; otherwise the entity
        /// number is returned as stored.
        /// </summary>
        public short GetOverrideTaxEntityId(IGroupingListEntity groupingList) {
            if (groupingList == null) {
                return 0;
            }
            short taxEntityId = groupingList.TaxEntityNumber;
            // Values from 0 to 5 skip both range checks. Examples: 150 and 250 become 0, while 7,
            // 300 and -2 are returned unchanged.
            if (taxEntityId < 0 || taxEntityId > 5) {
                if ((taxEntityId >= 100 && taxEntityId <= 199) || (taxEntityId >= 200 && taxEntityId <= 299)) {
                    taxEntityId = 0;
                }
            }
            return taxEntityId;
        }
        
        public short GetOverideVendorTypeYear(IGroupingListEntity groupingList) {
            if (groupingList == null) {
                return 0;
            }
            return groupingList.CreationYear;
        }
    }
}
