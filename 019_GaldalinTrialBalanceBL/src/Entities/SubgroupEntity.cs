/*
 * Wraps a stored grouping record as a subgroup under a parent group, exposing its fields and
 * computing balances from the group's trial balance. Mapped accounts are kept in a
 * SemiEagerProperty. The four-argument constructor initializes it up front from a mapping list,
 * while MappedAccounts passes it a loader that calls GetMappedAccounts without that list. Handling
 * an ungroup request resets the holder. Column balances come from a subgroup link keyed by both
 * indexes, and the temp and permanent balances sum journal lines posted to mapped accounts.
 */
namespace Galdalin.TrialBalance.BL.Entities 
{
	using System.Collections.Generic;
	using System.Linq;
	using Infrastructure;
	using Galdalin.CommonLibrary.Infrastructure;
	using Galdalin.TrialBalance.BL.Queries;
	using Galdalin.TrialBalance.BL.Requests;
	using Galdalin.TrialBalance.BL.TBLink;
	using Galdalin.TrialBalance.Data.DataModels.TbBin;
	using Galdalin.TrialBalance.Infrastructure;

	public class SubgroupEntity : ISubgroupEntity
	{
		private readonly SemiEagerProperty<List<IAccountEntity>> _accountMappings = new SemiEagerProperty<List<IAccountEntity>>();
		private readonly GroupingDataModel _dataModel;
		private readonly IGroupingListEntityQueries _entityQueries;
		private readonly IGroupEntity _group;

		public SubgroupEntity(IGroupEntity group, GroupingDataModel dataModel, IGroupingListEntityQueries entityQueries)
		{
			this._group = group;
			this._dataModel = dataModel;
			this._entityQueries = entityQueries;
		}

		public SubgroupEntity(
			IGroupEntity group, GroupingDataModel dataModel, 
			IGroupingListEntityQueries entityQueries, 
			List<MapAccountGroupingDataModel> accountMappings)
		{
			this._group = group;
			this._dataModel = dataModel;
			this._entityQueries = entityQueries;

			// Keeps only the mappings whose GroupingIntId equals this record's Id, so one list
			// covering many subgroups can be passed in. An empty result still initializes the
			// holder with whatever GetMappedAccounts returns.
			accountMappings = accountMappings
				.Where(am => am.GroupingIntId == dataModel.Id)
				.ToList();

			var accounts = _entityQueries.GetMappedAccounts(group.GroupingList.TrialBalance, this._dataModel, accountMappings).ToList();

			_accountMappings.Initialize(accounts);
		}


		#region ISubgroupEntity Members

		public int Id { get { return _dataModel.Id; } }

		public string FirstLevelIndex { get { return _dataModel.FirstLevelIndex; } }

		public string SecondLevelIndex { get { return _dataModel.SecondLevelIndex; } }

		public string Name { get { return _dataModel.Name; } }

		/// <summary>
		/// Worked out from both indexes through GroupingIdentity on every read rather than stored.
		/// </summary>
		public int SuffixNumber { get { return GroupingIdentity.Create(FirstLevelIndex, SecondLevelIndex).SuffixNumber; } }

		public int Sequence { get { return _dataModel.Sequence; } }

		public IAccountClassEntity AccountClass
		{
			// Yields null when no account class matches AccountClassId; RatioClass below behaves
			// the same way.
			get { return _group.GroupingList.TrialBalance.AccountClasses.FirstOrDefault(a => a.AccountClassIntId == this._dataModel.AccountClassId); }
		}

		public IRatioClassEntity RatioClass
		{
			get { return this._group.GroupingList.TrialBalance.RatioClasses.FirstOrDefault(a => a.RatioClassIntId == this._dataModel.RatioClassId); }
		}

		public bool SendToTax
		{
			// False when the flag is "T" in either case, so "t" and "T" both give false, or when
			// the first-level index is exactly "Z".
			get { return _dataModel.SendDataToTaxFlag.ToUpper() != "T" && FirstLevelIndex != "Z"; }
		}

		public string OptionCode { get { return _dataModel.OptionCode; } }

		public int LineNumInTaxReturn { get { return _dataModel.LineNumInTaxReturn; } }

		public IGroupEntity ParentGroup { get { return _group; } }

		public List<IAccountEntity> MappedAccounts
		{
			get
			{
				return _accountMappings.Get(() => _entityQueries.GetMappedAccounts(_group.GroupingList.TrialBalance, _dataModel));
			}
		}

		public decimal GetBalance(IColumnEntity column)
		{
			// A new link is built on every call. The casts below rely on the factory returning a
			// SubgroupTBLink for the Subgroup type.
			ITBLink link = TBLinkFactory.CreateTBLink(TBLinkType.Subgroup, _group.GroupingList.TrialBalance.Binder);
			link.TrialBalanceName = _group.GroupingList.TrialBalance.Name;
			link.BalanceTypePeriodMappingIntID = column.Id;
			link.GroupingListIntID = _group.GroupingList.Id;
			((SubgroupTBLink) link).GroupIndex.Target = FirstLevelIndex;
			((SubgroupTBLink) link).SubgroupIndex.Target = SecondLevelIndex;

			return (decimal)link.Value;
		}

		public decimal GetBookBalance()
		{
			// Book balance reads the SumOfBetween column, tax balance the tax column itself, and
			// prior-year tax balance its PriorYearColumn.
			return GetBalance(_group.GroupingList.TrialBalance.TaxSoftwareInterface.Column.SumOfBetween);
		}

		public decimal GetTempBalance(out bool linesExist)
		{
			// Only journal entries of type 8 are used, and of those only lines with M3Type 1 whose
			// account is among MappedAccounts. For example, lines of 100 debit and 30 credit sum
			// to 70.
			var journalLines = _group.GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == 8)
				.SelectMany(je => je.Lines)
				.Where(l => l.M3Type == 1 && MappedAccounts.Any(a => a == l.Account))
				.ToList();

			linesExist = journalLines.Any();
			// linesExist tells "no lines" apart from lines that net to zero, since both cases
			// return 0.
			if (!linesExist) return 0;

			return journalLines.Sum(l => l.Debit - l.Credit);
		}

		public decimal GetPermBalance(out bool linesExist)
		{
			// Same as GetTempBalance but keeps lines with M3Type 2.
			var journalLines = _group.GroupingList.TrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == 8)
				.SelectMany(je => je.Lines)
				.Where(l => l.M3Type == 2 && MappedAccounts.Any(a => a == l.Account))
				.ToList();

			linesExist = journalLines.Any();
			if (!linesExist) return 0;

			return journalLines.Sum(l => l.Debit - l.Credit);
		}

		public decimal GetTaxBalance()
		{
			return GetBalance(_group.GroupingList.TrialBalance.TaxSoftwareInterface.Column);
		}

		public decimal GetPriorYearTaxBalance()
		{
			return GetBalance(_group.GroupingList.TrialBalance.TaxSoftwareInterface.Column.PriorYearColumn);
		}

		public GroupingDataModel DataModel { get { return _dataModel; } }

		#endregion

		#region Handle(GroupingUngroupAccountsRequest request)
		public void Handle(GroupingUngroupAccountsRequest request)
		{
			// Resets the mapped-accounts holder; the next MappedAccounts read goes through Get
			// with the query-based loader.
			_accountMappings.Reset();
		}

		#endregion

	}
}
