/*
 * Puts a shared TBQuickLinkUpdate instance behind IWrapTBQuickLinkUpdate and loads its
 * quick-update info for one binder and trial balance as soon as the wrapper is built. Update calls
 * first reset the trial balance entity on that instance and then forward to it. Deleting a
 * subgroup takes two steps: DeleteSubGroupBegin adds the group to the update list without forcing
 * send-to-tax, and DeleteSubGroupCommit then calls CommitUpdate, so Begin must come first.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
    using PostSharp.Patterns.Diagnostics;
    using BL.TBTaxLink;
    using Interfaces.Integration.Wrappers;
    using Infrastructure;
    using Data;

    [Log(AttributeExclude = true)]
    public class TBQuickLinkUpdateWrapper : IWrapTBQuickLinkUpdate
    {
        readonly string _accountGroupingBinderGuid;
        readonly string _accountGroupingTrialBalanceGuid;
        readonly TBQuickLinkUpdate _quickLinkUpdate;

        public TBQuickLinkUpdateWrapper(TBQuickLinkUpdate quickLinkUpdate, string accountGroupingBinderGuid, string accountGroupingTrialBalanceGuid)
        {
            _quickLinkUpdate = quickLinkUpdate;
            _accountGroupingBinderGuid = accountGroupingBinderGuid;
            _accountGroupingTrialBalanceGuid = accountGroupingTrialBalanceGuid;
            // Loading in the constructor means every method below works on an instance already
            // primed with these two GUID strings, which LoadQuickUpdateInfo casts to BinderGuid
            // and WorkpaperGuid.
            LoadQuickUpdateInfo();
        }

        public TBQuickLinkUpdate.EnumDynaCheckResult CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType checkType, int groupListingId, int viewUId, int columnUid)
        {
            return _quickLinkUpdate.CheckDynalink(checkType, groupListingId, viewUId, columnUid);
        }
        /// <summary>
        /// groupingListId is not passed on; CheckCriteria runs against whatever state the wrapped
        /// instance already holds.
        /// </summary>
        public Infrastructure.GlobalEnums.EnumMessageResult CheckCriteria(int groupingListId)
        {
            return _quickLinkUpdate.CheckCriteria();
        }
        public void UpdateGroupWithSendToTax(int groupingListId, int id)
        {
            _quickLinkUpdate.ResetTrialBalanceEntity();
            _quickLinkUpdate.UpdateGroupWithSendToTax(groupingListId, id);
        }
        public void UpdateGroup(int groupingListId, int id)
        {
            _quickLinkUpdate.ResetTrialBalanceEntity();
            _quickLinkUpdate.UpdateGroup(groupingListId, id);
        }
        public void DeleteSubGroupBegin(int groupingListId, int id)
        {
            _quickLinkUpdate.ResetTrialBalanceEntity();
            _quickLinkUpdate.AddGroupOrSubgroupToUpdateList(groupingListId, id, forceSendToTax: false);
        }
        public void DeleteSubGroupCommit()
        {
            this._quickLinkUpdate.CommitUpdate();
        }
        private void LoadQuickUpdateInfo()
        {
            _quickLinkUpdate.LoadQuickUpdateInfo((BinderGuid)_accountGroupingBinderGuid, (WorkpaperGuid)_accountGroupingTrialBalanceGuid);
        }
    }
}
