/*
 * Represents one first-level grouping of a trial balance grouping list, wrapping a
 * GroupingDataModel and exposing its fields, subgroups, mapped accounts, tax line and balances.
 * The constructor builds the subgroups and seeds the mapped-account cache through
 * IGroupingListEntityQueries; the tax line is fetched only when first read. Book, tax and
 * prior-year balances are read through a TB link built from the trial balance binder, a column id,
 * the grouping list id and the first-level index. Temporary and permanent balances instead sum
 * debit minus credit over lines of RJ journal entries. "Detail" variants use the GroupSubgroupNone
 * link type and count only accounts mapped directly to this group, not to its subgroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.TbBinData;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Responses;
using Galdalin.TrialBalance.Infrastructure.DataAccess;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class GroupEntity : IGroupEntity
    {
        /// <summary>
        /// Account cache, seeded in the constructor and cleared by Handle so MappedAccounts reloads
        /// it.
        /// </summary>
        private readonly SemiEagerProperty<List<IAccountEntity>> _accountMappings;
        private readonly GroupingDataModel _dataModel;
        private readonly IGroupingListEntityQueries _entityQueries;
        private readonly IGroupingListEntity _groupingList;
        private readonly List<ISubgroupEntity> _subgroups;
        /// <summary>
        /// Filled by GetTaxLine on the first TaxLine read.
        /// </summary>
        private readonly LazyProperty<ITaxLineEntity> _taxLine = new LazyProperty<ITaxLineEntity>();

        public GroupEntity(GroupingDataModel dataModel, IGroupingListEntity groupingList,
            IGroupingListEntityQueries entityQueries, List<GroupingDataModel> subgroupDataModels,
            List<MapAccountGroupingDataModel> accountMappings)
        {
            _accountMappings = new SemiEagerProperty<List<IAccountEntity>>();

            _dataModel = dataModel;
            _groupingList = groupingList;
            _entityQueries = entityQueries;
            // Subgroups are built from the full mapping list before it is narrowed below, so they
            // still see mappings that point at their own ids.
            _subgroups = _entityQueries.GetSecondLevelGroupings(this, subgroupDataModels, accountMappings);

            // Reassigns the parameter to keep only this group's mappings; with mappings for groups
            // 5 and 7, group 5 keeps only those with GroupingIntId 5.
            accountMappings = accountMappings.Where(am => am.GroupingIntId == dataModel.Id).ToList();
            
            var ama = _entityQueries.GetMappedAccounts(groupingList.TrialBalance, _dataModel, accountMappings).ToList();
            // Seeding the cache here means the first MappedAccounts read returns this list instead
            // of running the loader.
            _accountMappings.Initialize(ama);
        }

        public int Id
        {
            get { return _dataModel.Id; }
        }

        public IGroupingListEntity GroupingList
        {
            get { return _groupingList; }
        }

        public GroupingDataModel DataModel
        {
            get { return _dataModel; }
        }

        public string FirstLevelIndex
        {
            get { return _dataModel.FirstLevelIndex; }
        }

        public string Name
        {
            get { return _dataModel.Name; }
        }

        public IAccountClassEntity AccountClass
        {
            get
            {
                return _groupingList.TrialBalance.AccountClasses.FirstOrDefault(
                    a => a.AccountClassIntId == _dataModel.AccountClassId);
            }
        }

        public IRatioClassEntity RatioClass
        {
            get
            {
                return _groupingList.TrialBalance.RatioClasses.FirstOrDefault(a => a.RatioClassIntId == _dataModel.RatioClassId);
            }
        }

        public bool SendToTax
        {
            // False when the flag is "T" in either case or the first-level index is "Z"; a flag of
            // "t" gives false, "F" with index "A" gives true.
            get { return _dataModel.SendDataToTaxFlag.ToUpper() != "T" && FirstLevelIndex != "Z"; }
        }

        public string OptionCode
        {
            get { return _dataModel.OptionCode; }
        }

        public int LineNumInTaxReturn
        {
            get { return _dataModel.LineNumInTaxReturn; }
        }

        public int Sequence
        {
            get { return _dataModel.Sequence; }
        }

        public List<ISubgroupEntity> Subgroups
        {
            get { return _subgroups; }
        }

        public List<IAccountEntity> MappedAccounts
        {
            get
            {
                // The loader queries by trial balance and data model alone, unlike the constructor
                // call, which also passes the pre-filtered mappings.
                return _accountMappings.Get(() => _entityQueries.GetMappedAccounts(GroupingList.TrialBalance, _dataModel));
            }
        }

        public ITaxLineEntity TaxLine
        {
            get { return _taxLine.Get(() => _entityQueries.GetTaxLine(this)); }
        }

        public decimal GetBalance(IColumnEntity column)
        {
            // The Group link type reads the group total; the column id picks the balance type and
            // period, and the first-level index picks the group.
            ITBLink tbLink = TBLinkFactory.CreateTBLink(TBLinkType.Group, GroupingList.TrialBalance.Binder);
            tbLink.TrialBalanceName = GroupingList.TrialBalance.Name;
            tbLink.BalanceTypePeriodMappingIntID = column.Id;
            tbLink.GroupingListIntID = GroupingList.Id;
            tbLink.Target = FirstLevelIndex;

            return (decimal)tbLink.Value;
        }

        public decimal GetBookBalance()
        {
            // Book balance is the value of the SumOfBetween column linked to the tax software
            // interface column.
            return GetBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column.SumOfBetween);
        }

        public decimal GetTempBalance(out bool linesExist)
        {
            // Keeps Temporary lines of RJ entries whose account is one of this group's mapped
            // accounts or any subgroup's, compared with ==.
            List<IJournalEntryLineEntity> lines = GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == (int)JournalEntryType.RJ)
                .SelectMany(je => je.Lines).Where(l => l.M3Type == NetDepTransaction.Temporary && (MappedAccounts.Any(a => a == l.Account) || Subgroups.Any(sg => sg.MappedAccounts.Any(a => a == l.Account)))).ToList();

            linesExist = lines.Any();

            // Debit minus credit per line; lines of 100/40 and 0/25 give 60 - 25 = 35. The flag
            // lets callers tell "no lines" from a net of zero.
            return linesExist ? lines.Sum(l => l.Debit - l.Credit) : 0;
        }

        public decimal GetPermBalance(out bool linesExist)
        {
            // Same selection as GetTempBalance but for Permanent lines.
            List<IJournalEntryLineEntity> lines = GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == (int)JournalEntryType.RJ)
                .SelectMany(je => je.Lines).Where(l => l.M3Type == NetDepTransaction.Permanent && (MappedAccounts.Any(a => a == l.Account) || Subgroups.Any(sg => sg.MappedAccounts.Any(a => a == l.Account)))).ToList();

            linesExist = lines.Any();

            // Returns 0 with linesExist false when nothing matched.
            return linesExist ? lines.Sum(l => l.Debit - l.Credit) : 0;
        }

        public decimal GetTaxBalance()
        {
            return GetBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column);
        }

        public decimal GetPriorYearTaxBalance()
        {
            return GetBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column.PriorYearColumn);
        }

        public decimal GetDetailBalance(IColumnEntity column)
        {
            // Same link fields as GetBalance, but the GroupSubgroupNone type.
            ITBLink tbLink = TBLinkFactory.CreateTBLink(TBLinkType.GroupSubgroupNone, GroupingList.TrialBalance.Binder);
            tbLink.TrialBalanceName = GroupingList.TrialBalance.Name;
            tbLink.BalanceTypePeriodMappingIntID = column.Id;
            tbLink.GroupingListIntID = GroupingList.Id;
            tbLink.Target = FirstLevelIndex;

            return (decimal)tbLink.Value;
        }

        public decimal GetDetailBookBalance()
        {
            return GetDetailBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column.SumOfBetween);
        }

        public decimal GetDetailTempBalance(out bool linesExist)
        {
            // Unlike GetTempBalance, subgroup accounts are left out.
            List<IJournalEntryLineEntity> lines = GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == (int)JournalEntryType.RJ)
                .SelectMany(je => je.Lines).Where(l => l.M3Type == NetDepTransaction.Temporary && MappedAccounts.Any(a => a == l.Account)).ToList();

            linesExist = lines.Any();

            return linesExist ? lines.Sum(l => l.Debit - l.Credit) : 0;
        }

        public decimal GetDetailPermBalance(out bool linesExist)
        {
            // Permanent lines on directly mapped accounts only.
            List<IJournalEntryLineEntity> lines = GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == (int)JournalEntryType.RJ)
                .SelectMany(je => je.Lines).Where(l => l.M3Type == NetDepTransaction.Permanent && MappedAccounts.Any(a => a == l.Account)).ToList();

            linesExist = lines.Any();

            return linesExist ? lines.Sum(l => l.Debit - l.Credit) : 0;
        }

        public decimal GetDetailTaxBalance()
        {
            return GetDetailBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column);
        }

        public decimal GetDetailPriorYearTaxBalance()
        {
            return GetDetailBalance(GroupingList.TrialBalance.TaxSoftwareInterface.Column.PriorYearColumn);
        }

        public void Handle(GroupingUngroupAccountsRequest request)
        {
            // Ungrouping changes which accounts map here, so the cache is cleared and the next
            // MappedAccounts read reloads it.
            _accountMappings.Reset();
        }
    }
}
