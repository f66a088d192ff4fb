/*
 * Represents one grouping list, exposing its stored fields from GroupingListDataModel and
 * obtaining its groups, mapped accounts and tax vendor details through IGroupingListEntityQueries,
 * each held in a LazyProperty. Groups are built from the mapped accounts, so the request handlers
 * reset both holders together when properties, tax groups or groupings change. An ungroup request
 * is passed to the first-level group or first subgroup whose Id matches. Only when none matches is
 * the group list itself reset.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class GroupingListEntity : IGroupingListEntity
    {
        private readonly GroupingListDataModel _dataModel;
        private readonly IGroupingListEntityQueries _entityQueries;
        /// <summary>
        /// The first-level groups depend on MappedAccounts, so every handler that resets this
        /// holder also resets _mapAccounts.
        /// </summary>
        private readonly LazyProperty<List<IGroupEntity>> _firstLevelGroupings = new LazyProperty<List<IGroupEntity>>();
        private readonly LazyProperty<List<MapAccountGroupingDataModel>> _mapAccounts = new LazyProperty<List<MapAccountGroupingDataModel>>();
        private readonly LazyProperty<ITaxVendorEntity> _aoptxVendor = new LazyProperty<ITaxVendorEntity>();
        private readonly LazyProperty<ITaxVendorYearEntity> _aoptxVendorYear = new LazyProperty<ITaxVendorYearEntity>();
        private readonly ITrialBalanceEntity _trialBalance;

        public GroupingListEntity(ITrialBalanceEntity trialBalance, GroupingListDataModel dataModel,
            IGroupingListEntityQueries entityQueries)
        {
            _trialBalance = trialBalance;
            _dataModel = dataModel;
            _entityQueries = entityQueries;
        }

        /// <summary>
        /// The mapped accounts are fetched for this list's data model. This holder is the only one
        /// given an empty list rather than null as the second argument to Get.
        /// </summary>
        private List<MapAccountGroupingDataModel> MappedAccounts =>
            _mapAccounts.Get(() => _entityQueries.GetMappedAccountDataModels(_dataModel), new List<MapAccountGroupingDataModel>());

        public int Id => _dataModel.Id;
        public short CreationYear => _dataModel.CreationYear;
        public string DoNotDeleteFlag => _dataModel.DoNotDeleteFlag;
        public short M3Status => _dataModel.M3Status;
        public string Name => _dataModel.Name;
        public string SelectedGroupingListFlag => _dataModel.SelectedGroupingListFlag;
        public int Sequence => _dataModel.Sequence;
        public short TaxEntityNumber => _dataModel.TaxEntityNumber;
        public short? VendorTypeId => _dataModel.VendorTypeId;

        /// <summary>
        /// The query receives this entity, its data model and MappedAccounts, so reading Groups can
        /// also trigger loading of the mapped accounts first.
        /// </summary>
        public List<IGroupEntity> Groups => _firstLevelGroupings.Get(() =>
            _entityQueries.GetFirstLevelGroupings(this, _dataModel, MappedAccounts), null);

        public ITrialBalanceEntity TrialBalance => _trialBalance;

        public ITaxVendorEntity TaxVendor => _aoptxVendor.Get(() => _entityQueries.GetAoptxVendor(this), null);

        public ITaxVendorYearEntity TaxVendorYear => _aoptxVendorYear.Get(() => _entityQueries.GetAoptxVendorYear(this), null);

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// This handler and the next three do the same thing: they reset both holders and do not
        /// read the request's contents.
        /// </summary>
        public void Handle(TaxPropertyAddRequest request)
        {
            _firstLevelGroupings.Reset();
            _mapAccounts.Reset();
        }

        public void Handle(TaxPropertyDeleteRequest request)
        {
            _firstLevelGroupings.Reset();
            _mapAccounts.Reset();
        }

        public void Handle(TaxGroupAddRequest request)
        {
            _firstLevelGroupings.Reset();
            _mapAccounts.Reset();
        }

        public void Handle(GroupingDeleteRequest request)
        {
            _firstLevelGroupings.Reset();
            _mapAccounts.Reset();
        }

        /// <summary>
        /// The mapped accounts are always reset. The group tree is kept whenever a group or
        /// subgroup with request.GroupId exists, and that node handles the request itself.
        /// </summary>
        public void Handle(GroupingUngroupAccountsRequest request)
        {
            _mapAccounts.Reset();

            // The first level is checked first. For example, a GroupId of 7 that matches a
            // first-level group with Id 7 is handled there, and subgroups are never searched.
            var group = Groups.FirstOrDefault(g => g.Id == request.GroupId);
            if (group != null)
            {
                group.Handle(request);
                return;
            }

            // Only the direct Subgroups of each first-level group are searched, and the first
            // non-null match in group order wins.
            var subgroup = Groups.Select(g => g.Subgroups.FirstOrDefault(sg => sg.Id == request.GroupId))
                .FirstOrDefault(sg => sg != null);
            if (subgroup != null)
            {
                subgroup.Handle(request);
                return;
            }

            // No group or subgroup has the requested Id, so the cached first-level list is reset
            // as a whole.
            _firstLevelGroupings.Reset();
        }
    }
}
