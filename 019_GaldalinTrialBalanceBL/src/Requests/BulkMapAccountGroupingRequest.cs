/*
 * Holds the inputs for one bulk grouping-map call: the trial balance, workpaper, binder and file
 * room identifiers, the grouping list, lock and machine names, and the list of mapping models.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class BulkMapAccountGroupingRequest
    {
        public long TrialBalanceIntId { get; set; }
        /// <summary>
        /// Set directly here, unlike the bulk balance request, which takes its guid from its first
        /// item.
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public int GroupingListId { get; set; }
        public string LockOwnerName { get; set; }
        public string TargetMachineName { get; set; }
        public List<UpdateInputMapGroupingDataModel> Models { get; set; }
    }
}
