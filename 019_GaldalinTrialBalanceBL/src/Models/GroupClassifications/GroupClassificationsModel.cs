/*
 * Acts as one front over several injected collaborators. They load grouping lists, account and
 * ratio classes, M3 options and send-to-tax entries, and decide whether the M3 and send-to-tax
 * options apply to a grouping list. Each public method here hands its work to one collaborator.
 * The account and ratio class lists are also adjusted so that a null entry sits at index 0. The
 * group and subgroup operations in the other parts of this partial class use the same fields and
 * the shared Changes flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public partial class GroupClassificationsModel : IGroupClassificationsModel, IDisposable
    {
        private readonly ILoadAccountClasses _accountClassLoader;
        private readonly IGroupingListModel _groupingListModel;
        private readonly IGroupModel _groupModel;
        private readonly ILoadM3Options _m3OptionLoader;
        private readonly ILoadSendToTaxes _sendToTaxLoader;
        private readonly ISubGroupModel _subGroupModel;
        private readonly IMoveSubGroups _subGroupMover;

        public GroupClassificationsModel(IGroupingListModel groupingListModel, ILoadAccountClasses accountClassLoader, IGroupModel groupModel,
            ISubGroupModel subGroupModel, ILoadM3Options m3OptionLoader, ILoadSendToTaxes sendToTaxLoader, IMoveSubGroups subGroupMover)
        {
            _groupingListModel = groupingListModel;
            _groupModel = groupModel;
            _subGroupModel = subGroupModel;
            _m3OptionLoader = m3OptionLoader;
            _sendToTaxLoader = sendToTaxLoader;
            _subGroupMover = subGroupMover;
            _accountClassLoader = accountClassLoader;
        }

        public GroupingListDataModel GetGroupingList(int groupingListId)
        {
            return _groupingListModel.Load(groupingListId);
        }

        public void ResetAccountClasses()
        {
            // The cache is cleared only when the loader also implements IResetableCache; for any
            // other loader this call does nothing.
            if(_accountClassLoader is IResetableCache resetableCache)
            {
                resetableCache.Reset();
            }
        }

        public BindingList<AccountClassViewModel> LoadAccountClasses()
        {
            var bindingList = _accountClassLoader.LoadAccountClasses();

            // Keeps exactly one leading null: an empty list becomes [null], [A, B] becomes [null,
            // A, B], and a list whose first entry is already null is returned without a second
            // null added.
            if (bindingList.Count < 1 || bindingList[0] != null)
            {
                bindingList.Insert(0, null);
            }

            return new BindingList<AccountClassViewModel>(bindingList);
        }

        public FilterableBindingList<RatioClassViewModel> GetRatioClasses()
        {
            // Uses the same leading-null rule as LoadAccountClasses, applied to the ratio classes
            // gathered from all loaded account classes.
            var bindingList = _accountClassLoader.LoadAccountClasses().AllRatioClassesInAccountClasses();

            if (bindingList.Count < 1 || bindingList[0] != null)
            {
                bindingList.Insert(0, null);
            }

            return bindingList.AsFilterableBindingList();
        }
        
        public FilterableBindingList<M3OptionViewModel> GetM3OptionsFor(int groupingListId)
        {
            return _m3OptionLoader.Load(groupingListId);
        }
        
        public bool ShowM3Option(GroupingListDataModel groupingList)
        {
            return _groupingListModel.CanUseM3Option(groupingList);
        }
        
        public IEnumerable<SendToTaxViewModel> LoadSendToMaxModels()
        {
            return _sendToTaxLoader.Load();
        }

        public bool ShowSendToTax(GroupingListDataModel groupingList)
        {
            return _groupingListModel.CanSendToTax(groupingList);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty hook for the dispose pattern; a derived class overrides it and releases its own
        /// resources when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
