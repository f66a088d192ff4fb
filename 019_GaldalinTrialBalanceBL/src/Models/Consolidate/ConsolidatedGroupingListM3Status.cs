/*
 * Decides the M3 status of a consolidated grouping list. If the model finds the year, vendor type
 * and tax type ineligible, the result is 0. An existing consolidated list keeps its own status.
 * Otherwise the override list's status, or 0 when there is no override list, is adjusted against
 * the other grouping lists of the consolidated trial balance.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.GroupingListOptions;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListM3Status : IComputeConsolidatedGroupingListM3Status
    {
        private readonly IM3StatusModel _m3StatusModel;
        
        public ConsolidatedGroupingListM3Status(IM3StatusModel m3StatusModel) {
            _m3StatusModel = m3StatusModel;
        }
        
        public short GetConsolidatedGroupingListM3Status(IGroupingListEntity overrideGroupingList, ITrialBalanceEntity consolidatedTrialBalance, IGroupingListEntity consolidatedGroupingList, ConsolidatedGroupingListOverridableMembers overrideMembers) {
            if (!_m3StatusModel.IsM3StatusEligible(overrideMembers.Year, overrideMembers.VendorTypeId, overrideMembers.TaxType)) {
                return 0;
            }
            if (consolidatedGroupingList != null) {
                return consolidatedGroupingList.M3Status;
            }
            short m3Status = 0;
            if (overrideGroupingList != null) {
                m3Status = overrideGroupingList.M3Status;
            }
            // Lists with Id 0 are left out of the check. Example: an override status of 1 while
            // another list already has status 1 gives 2.
            if (consolidatedTrialBalance.GroupingLists.Where(gl => gl.Id != 0).Any(gl => 1 == gl.M3Status) && m3Status == 1) {
                return 2;
            }
            // Example: an override status of 2 while no list has status 1 gives 1. Every other
            // pairing returns the override status unchanged.
            if (!consolidatedTrialBalance.GroupingLists.Where(gl => gl.Id != 0).Any(gl => 1 == gl.M3Status) && m3Status == 2) {
                return 1;
            }
            return m3Status;
        }
    }
}
