/*
 * Loads stored per-account balance figures from a data-query source into the balance structures of
 * a trial balance, either for a whole column at once or for one balance. The column path picks one
 * of three row kinds (client, common or other) by the column's balance type id and fetches every
 * row for the column's prior period. It then sorts those rows and the accounts by account id and
 * merge-joins them, so each account gets one balance per filled column, with zero where no row
 * exists. One fetch often fills several related columns, and journal-entry columns are filled only
 * for period 0. The single-balance path fetches one row and uses an all-zero row when none is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries.Balances
{
	/// <summary>
	/// Account-level balance queries: raw figures come from _dataQueries, and balance objects are
	/// built through the base class's Factory.
	/// </summary>
	public class AccountBalanceQueries : BalanceQueries<IAccountEntity>
	{
		/// <summary>
		/// The factory goes to the base class; the data queries are kept for both the column-wide
		/// and the single-balance loading paths.
		/// </summary>
		public AccountBalanceQueries(IEntityFactory factory,
			IBalanceDataQueries dataQueries) : base(factory)
		{
			_dataQueries = dataQueries;
		}

		#region Fields

		/// <summary>
		/// Supplies bulk rows (GetAll*) for whole columns and single rows (Get*) for one account
		/// and period.
		/// </summary>
		private readonly IBalanceDataQueries _dataQueries;

		#endregion

		#region Population Overrides

		/// <summary>
		/// Routes a requested column to the loader for its row kind. A column id not listed in the
		/// switch leaves the cube untouched.
		/// </summary>
		protected override void PopulateRawBalances(IBalanceCube<IAccountEntity> cube, IColumnEntity periodBalanceType)
		{
			// A consolidated column, or a prior period number above 10000, always goes to the
			// common loader whatever its column id.
			if (periodBalanceType.BalanceType.Category == BalanceTypeCategory.Consolidated ||
			    periodBalanceType.PriorPeriodNumber > 10000)
				PopulateRawBalances_Common(cube, periodBalanceType);
			else
				switch ((ColumnId) periodBalanceType.BalanceType.BalanceTypeIntId)
				{
					// Begin and Cje share one client row, so asking for either fills both where
					// they apply.
					case ColumnId.Begin:
					case ColumnId.Cje:
						PopulateRawBalances_Client(cube, periodBalanceType);
						break;
					case ColumnId.Unadj:
					case ColumnId.Aje:
					case ColumnId.Adj:
					case ColumnId.Rje:
					case ColumnId.Final:
					case ColumnId.FTje:
					case ColumnId.FTax:
						PopulateRawBalances_Common(cube, periodBalanceType);
						break;
					case ColumnId.STje:
					case ColumnId.STax:
					case ColumnId.Oje1:
					case ColumnId.OBal1:
					case ColumnId.Oje2:
					case ColumnId.OBal2:
					case ColumnId.Oje3:
					case ColumnId.OBal3:
					case ColumnId.IBal1:
					case ColumnId.IBal2:
					case ColumnId.IBal3:
						PopulateRawBalances_Other(cube, periodBalanceType);
						break;
				}
		}

		/// <summary>
		/// Fills the Begin column for the period and, only for period 0, the Cje column too, both
		/// from one fetch.
		/// </summary>
		private void PopulateRawBalances_Client(IBalanceCube<IAccountEntity> cube, IColumnEntity periodBalanceType)
		{
			Func<ClientBalanceDataModel, int> rawBalanceAccountIntId = rawBalance => rawBalance.AccountIntId;
			var periodNumber = periodBalanceType.PriorPeriodNumber;
			// Both lists must be sorted by AccountIntId because the merge join below walks them in
			// step.
			var entities = cube.TrialBalance.Accounts.OrderBy(a => a.AccountIntId).ToList();
			var rawBalances = _dataQueries.GetAllClientBalances(cube.TrialBalance.DataModel, periodNumber)
				.OrderBy(rawBalanceAccountIntId).ToList();

			PopulateRawBalances(cube, periodNumber, ColumnId.Begin, entities, rawBalances,
				rawBalanceAccountIntId, rawBalance => rawBalance.BeginningBalance);

			// periodNumber is nullable, so a null period fails this test and fills Begin only.
			if (periodNumber == 0)
				PopulateRawBalances(cube, periodNumber, ColumnId.Cje, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.ClientJournalEntries);
		}

		/// <summary>
		/// Fills up to seven columns from one fetch of common rows, or a single column for the
		/// consolidated case.
		/// </summary>
		private void PopulateRawBalances_Common(IBalanceCube<IAccountEntity> cube, IColumnEntity periodBalanceType)
		{
			Func<CommonBalanceDataModel, int> rawBalanceAccountIntId = rawBalance => rawBalance.AccountIntId;
			var periodNumber = periodBalanceType.PriorPeriodNumber;
			var entities = cube.TrialBalance.Accounts.OrderBy(a => a.AccountIntId).ToList();
			var rawBalances = _dataQueries.GetAllCommonBalances(cube.TrialBalance.DataModel, periodNumber)
				.OrderBy(rawBalanceAccountIntId).ToList();

			// On a consolidated trial balance, a consolidated column or any prior period above 0
			// gets only UnadjustedBalance, stored straight into the requested column instead of a
			// lookup by column id. For example, a consolidated balance with prior period 2
			// requesting Final still stores the unadjusted figure in that column.
			if (cube.TrialBalance.IsConsolidated &&
			    (periodBalanceType.BalanceType.Category == BalanceTypeCategory.Consolidated ||
			     periodBalanceType.PriorPeriodNumber > 0))
				PopulateRawBalances(cube, periodBalanceType, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.UnadjustedBalance);
			else
			{
				PopulateRawBalances(cube, periodNumber, ColumnId.Unadj, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.UnadjustedBalance);
				PopulateRawBalances(cube, periodNumber, ColumnId.Adj, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.AdjustedBalance);
				PopulateRawBalances(cube, periodNumber, ColumnId.Final, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.FinalBalance);
				PopulateRawBalances(cube, periodNumber, ColumnId.FTax, entities, rawBalances,
					rawBalanceAccountIntId, rawBalance => rawBalance.FederalTaxBalance);

				// Journal-entry columns are filled only for period 0; other periods get just the
				// four balance columns above.
				if (periodNumber == 0)
				{
					PopulateRawBalances(cube, periodNumber, ColumnId.Aje, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.AdjustingJournalEntries);
					PopulateRawBalances(cube, periodNumber, ColumnId.Rje, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.ReclassifyingJournalEntries);
					PopulateRawBalances(cube, periodNumber, ColumnId.FTje, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.FederalTaxJournalEntries);
				}
			}
		}

		/// <summary>
		/// Fills the pair of columns a requested column belongs to: a balance and, for period 0,
		/// its journal entries. Imported columns are filled alone.
		/// </summary>
		private void PopulateRawBalances_Other(IBalanceCube<IAccountEntity> cube, IColumnEntity periodBalanceType)
		{
			Func<OtherBalanceDataModel, int> rawBalanceAccountIntId = rawBalance => rawBalance.AccountIntId;
			var periodNumber = periodBalanceType.PriorPeriodNumber;
			var entities = cube.TrialBalance.Accounts.OrderBy(a => a.AccountIntId).ToList();
			var rawBalances = _dataQueries.GetAllOtherBalances(cube.TrialBalance.DataModel, periodNumber)
				.OrderBy(rawBalanceAccountIntId).ToList();

			switch ((ColumnId) periodBalanceType.BalanceType.BalanceTypeIntId)
			{
				// Requesting STje still fills STax first; STje follows only when the period is 0.
				case ColumnId.STje:
				case ColumnId.STax:
					PopulateRawBalances(cube, periodNumber, ColumnId.STax, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.StateTaxBalance);
					if (periodNumber == 0)
						PopulateRawBalances(cube, periodNumber, ColumnId.STje, entities, rawBalances,
							rawBalanceAccountIntId, rawBalance => rawBalance.StateTaxJournalEntries);
					break;

				case ColumnId.Oje1:
				case ColumnId.OBal1:
					PopulateRawBalances(cube, periodNumber, ColumnId.OBal1, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherBalanceOne);
					if (periodNumber == 0)
						PopulateRawBalances(cube, periodNumber, ColumnId.Oje1, entities, rawBalances,
							rawBalanceAccountIntId, rawBalance => rawBalance.OtherJournalEntriesOne);
					break;

				case ColumnId.Oje2:
				case ColumnId.OBal2:
					PopulateRawBalances(cube, periodNumber, ColumnId.OBal2, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherBalanceTwo);
					if (periodNumber == 0)
						PopulateRawBalances(cube, periodNumber, ColumnId.Oje2, entities, rawBalances,
							rawBalanceAccountIntId, rawBalance => rawBalance.OtherJournalEntriesTwo);
					break;

				case ColumnId.Oje3:
				case ColumnId.OBal3:
					PopulateRawBalances(cube, periodNumber, ColumnId.OBal3, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherBalanceThree);
					if (periodNumber == 0)
						PopulateRawBalances(cube, periodNumber, ColumnId.Oje3, entities, rawBalances,
							rawBalanceAccountIntId, rawBalance => rawBalance.OtherJournalEntriesThree);
					break;

				// Imported balances have no journal-entry partner, so each case fills exactly one
				// column for any period.
				case ColumnId.IBal1:
					PopulateRawBalances(cube, periodNumber, ColumnId.IBal1, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherImportedBalanceOne);
					break;

				case ColumnId.IBal2:
					PopulateRawBalances(cube, periodNumber, ColumnId.IBal2, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherImportedBalanceTwo);
					break;

				case ColumnId.IBal3:
					PopulateRawBalances(cube, periodNumber, ColumnId.IBal3, entities, rawBalances,
						rawBalanceAccountIntId, rawBalance => rawBalance.OtherImportedBalanceThree);
					break;
			}
		}

		/// <summary>
		/// Finds the trial balance column whose prior period and balance type id match, taking the
		/// first if several do, and runs the merge join for it.
		/// </summary>
		private void PopulateRawBalances<TRawBalance>(
			IBalanceCube<IAccountEntity> cube,
			short? periodNumber,
			ColumnId balanceType,
			List<IAccountEntity> entities,
			List<TRawBalance> rawBalances,
			Func<TRawBalance, int> rawBalanceAccountIntId,
			Func<TRawBalance, decimal> rawBalance)
		{
			var periodBalanceType = cube.TrialBalance.Columns
				.FirstOrDefault(c => c.PriorPeriodNumber == periodNumber &&
				                     c.BalanceType.BalanceTypeIntId == (int) balanceType);
			PopulateRawBalances(cube, periodBalanceType, entities, rawBalances, rawBalanceAccountIntId, rawBalance);
		}

		/// <summary>
		/// Builds a new balance list for one column with one balance per account in the entities
		/// list, then installs it in the cube under that column.
		/// </summary>
		private void PopulateRawBalances<TRawBalance>(
			IBalanceCube<IAccountEntity> cube,
			IColumnEntity periodBalanceType,
			List<IAccountEntity> entities,
			List<TRawBalance> rawBalances,
			Func<TRawBalance, int> rawBalanceAccountIntId,
			Func<TRawBalance, decimal> rawBalance)
		{
			// The list object is created first because each balance made below is tied to it
			// through CreateBalance.
			var balances = Factory.CreateBalanceList(cube, periodBalanceType);
			var balanceList = new List<IBalance<IAccountEntity>>();
			var balanceEnumerator = rawBalances.GetEnumerator();
			var entityEnumerator = entities.GetEnumerator();

			// This primes the raw enumerator on the first row. For an empty list, or after the
			// last row, Current is the default value, so the null tests below mean no raw rows
			// remain when the rows are reference types.
			balanceEnumerator.MoveNext();
			// Merge join over two lists both sorted by AccountIntId: each account gets exactly one
			// balance, matched rows consume one raw row, and a raw row whose id matches no account
			// is skipped. Example: accounts 1,2,3 with raw rows
			// 1,3 yield the stored values for 1 and 3 and zero for 2.
			while (entityEnumerator.MoveNext())
			{
				// Skipping raw rows with smaller ids also drops a duplicate row. Example: accounts
				// 5 and 7 with raw rows 5, 5, 7. Account 5 takes the first 5, the second 5 is
				// skipped while looking for 7, and account 7 takes row 7.
				while (balanceEnumerator.Current != null &&
				       rawBalanceAccountIntId(balanceEnumerator.Current) < entityEnumerator.Current.AccountIntId)
					balanceEnumerator.MoveNext();
				if (balanceEnumerator.Current != null &&
				    rawBalanceAccountIntId(balanceEnumerator.Current) == entityEnumerator.Current.AccountIntId)
				{
					// Only a matched row advances the raw enumerator here, so the next account
					// starts at the following row.
					balanceList.Add(Factory.CreateBalance(balances, entityEnumerator.Current, periodBalanceType,
						rawBalance(balanceEnumerator.Current)));
					balanceEnumerator.MoveNext();
				}
				else if (balanceEnumerator.Current == null ||
				         rawBalanceAccountIntId(balanceEnumerator.Current) != entityEnumerator.Current.AccountIntId)
					balanceList.Add(Factory.CreateBalance(balances, entityEnumerator.Current, periodBalanceType, 0m));
			}

			// The balances are attached only after the loop; assigning the cube indexer then
			// replaces whatever list that column held.
			balances.SetBalances(balanceList);
			cube[periodBalanceType] = balances;
		}

		#endregion

		#region Populate Balance Overrides

		/// <summary>
		/// Loads the raw figures for one existing balance. Unlike the column-wide dispatch there is
		/// no prior-period test, so only the consolidated category bypasses the column id switch.
		/// </summary>
		public override void PopulateBalance(IBalance<IAccountEntity> balance)
		{
			if (balance.PeriodBalanceType.BalanceType.Category == BalanceTypeCategory.Consolidated)
			{
				PopulateRawBalances_Common(balance);
			}
			else
				switch ((ColumnId) balance.PeriodBalanceType.BalanceType.BalanceTypeIntId)
				{
					case ColumnId.Begin:
					case ColumnId.Cje:
						PopulateRawBalances_Client(balance);
						break;
					case ColumnId.Unadj:
					case ColumnId.Aje:
					case ColumnId.Adj:
					case ColumnId.Rje:
					case ColumnId.Final:
					case ColumnId.FTje:
					case ColumnId.FTax:
						PopulateRawBalances_Common(balance);
						break;
					case ColumnId.STje:
					case ColumnId.STax:
					case ColumnId.Oje1:
					case ColumnId.OBal1:
					case ColumnId.Oje2:
					case ColumnId.OBal2:
					case ColumnId.Oje3:
					case ColumnId.OBal3:
					case ColumnId.IBal1:
					case ColumnId.IBal2:
					case ColumnId.IBal3:
						PopulateRawBalances_Other(balance);
						break;
				}
		}

		/// <summary>
		/// Fetches one client row for this account and period and passes Begin and, for period 0,
		/// Cje values to the base overload by column.
		/// </summary>
		private void PopulateRawBalances_Client(IBalance<IAccountEntity> balance)
		{
			var periodNumber = balance.PeriodBalanceType.PriorPeriodNumber;
			var accountIntId = balance.Entity.AccountIntId;
			var tb = balance.BalanceList.Cube.TrialBalance;

			// An account with no stored row gets a zero-filled model, so every column below
			// receives 0 instead of failing on a null row.
			var rawBalance = _dataQueries.GetClientBalance(tb.DataModel, accountIntId, periodNumber) ??
			                 CreateDefaultClientBalanceDataModel(accountIntId);

			PopulateRawBalance(balance, periodNumber, ColumnId.Begin, rawBalance.BeginningBalance);
			if (periodNumber == 0)
				PopulateRawBalance(balance, periodNumber, ColumnId.Cje, rawBalance.ClientJournalEntries);
		}

		/// <summary>
		/// Single-account form of the common loader, using the same column set and period 0 rule as
		/// the column-wide form.
		/// </summary>
		private void PopulateRawBalances_Common(IBalance<IAccountEntity> balance)
		{
			var periodNumber = balance.PeriodBalanceType.PriorPeriodNumber;
			var accountIntId = balance.Entity.AccountIntId;
			var tb = balance.BalanceList.Cube.TrialBalance;

			var rawBalance = _dataQueries.GetCommonBalance(tb.DataModel, accountIntId, periodNumber) ??
			                 CreateDefaultCommonBalanceDataModel(accountIntId);

			// For a consolidated column the unadjusted figure is written straight onto this
			// balance, and Balance is set to null, without the column lookup.
			if (balance.PeriodBalanceType.BalanceType.Category == BalanceTypeCategory.Consolidated)
			{
				balance.RawBalance = rawBalance.UnadjustedBalance;
				balance.Balance = null;
			}
			else
			{
				// Each call pairs a value with its column for the same period; which of them
				// affects this particular balance is decided by the base overload.
				PopulateRawBalance(balance, periodNumber, ColumnId.Unadj, rawBalance.UnadjustedBalance);
				PopulateRawBalance(balance, periodNumber, ColumnId.Adj, rawBalance.AdjustedBalance);
				PopulateRawBalance(balance, periodNumber, ColumnId.Final, rawBalance.FinalBalance);
				PopulateRawBalance(balance, periodNumber, ColumnId.FTax, rawBalance.FederalTaxBalance);

				if (periodNumber == 0)
				{
					PopulateRawBalance(balance, periodNumber, ColumnId.Aje, rawBalance.AdjustingJournalEntries);
					PopulateRawBalance(balance, periodNumber, ColumnId.Rje, rawBalance.ReclassifyingJournalEntries);
					PopulateRawBalance(balance, periodNumber, ColumnId.FTje, rawBalance.FederalTaxJournalEntries);
				}
			}
		}

		/// <summary>
		/// Single-account form of the other-row loader; the requested column picks which balance
		/// and journal-entry pair is passed on.
		/// </summary>
		private void PopulateRawBalances_Other(IBalance<IAccountEntity> balance)
		{
			var periodNumber = balance.PeriodBalanceType.PriorPeriodNumber;
			var accountIntId = balance.Entity.AccountIntId;
			var tb = balance.BalanceList.Cube.TrialBalance;

			var rawBalance = _dataQueries.GetOtherBalance(tb.DataModel, accountIntId, periodNumber) ??
			                 CreateDefaultOtherBalanceDataModel(accountIntId);

			switch ((ColumnId) balance.PeriodBalanceType.BalanceType.BalanceTypeIntId)
			{
				case ColumnId.STje:
				case ColumnId.STax:
					PopulateRawBalance(balance, periodNumber, ColumnId.STax, rawBalance.StateTaxBalance);
					if (periodNumber == 0)
						PopulateRawBalance(balance, periodNumber, ColumnId.STje,
							rawBalance.StateTaxJournalEntries);
					break;

				case ColumnId.Oje1:
				case ColumnId.OBal1:
					PopulateRawBalance(balance, periodNumber, ColumnId.OBal1, rawBalance.OtherBalanceOne);
					if (periodNumber == 0)
						PopulateRawBalance(balance, periodNumber, ColumnId.Oje1,
							rawBalance.OtherJournalEntriesOne);
					break;

				case ColumnId.Oje2:
				case ColumnId.OBal2:
					PopulateRawBalance(balance, periodNumber, ColumnId.OBal2, rawBalance.OtherBalanceTwo);
					if (periodNumber == 0)
						PopulateRawBalance(balance, periodNumber, ColumnId.Oje2,
							rawBalance.OtherJournalEntriesTwo);
					break;

				case ColumnId.Oje3:
				case ColumnId.OBal3:
					PopulateRawBalance(balance, periodNumber, ColumnId.OBal3, rawBalance.OtherBalanceThree);
					if (periodNumber == 0)
						PopulateRawBalance(balance, periodNumber, ColumnId.Oje3,
							rawBalance.OtherJournalEntriesThree);
					break;

				case ColumnId.IBal1:
					PopulateRawBalance(balance, periodNumber, ColumnId.IBal1, rawBalance.OtherImportedBalanceOne);
					break;

				case ColumnId.IBal2:
					PopulateRawBalance(balance, periodNumber, ColumnId.IBal2, rawBalance.OtherImportedBalanceTwo);
					break;

				case ColumnId.IBal3:
					PopulateRawBalance(balance, periodNumber, ColumnId.IBal3, rawBalance.OtherImportedBalanceThree);
					break;
			}
		}

		/// <summary>
		/// Resolves the column for a period and balance type on the balance's trial balance, taking
		/// the first match, then hands the value to the base overload with that column.
		/// </summary>
		protected void PopulateRawBalance(IBalance<IAccountEntity> balance, short? periodNumber, ColumnId balanceType,
			decimal? rawBalance)
		{
			var periodBalanceType = balance.BalanceList.Cube.TrialBalance.Columns
				.FirstOrDefault(c => c.PriorPeriodNumber == periodNumber &&
				                     c.BalanceType.BalanceTypeIntId == (int) balanceType);
			PopulateRawBalance(balance, periodBalanceType, rawBalance);
		}

		/// <summary>
		/// A zero row stands in for a missing client row, keeping the account id so the model still
		/// names its account.
		/// </summary>
		private static ClientBalanceDataModel CreateDefaultClientBalanceDataModel(int accountIntId) =>
			new ClientBalanceDataModel
			{
				AccountIntId = accountIntId,
				BeginningBalance = 0,
				ClientJournalEntries = 0
			};

		/// <summary>
		/// All seven common figures are zero, so an unstored account reads as zero in every common
		/// column.
		/// </summary>
		private static CommonBalanceDataModel CreateDefaultCommonBalanceDataModel(int accountIntId) =>
			new CommonBalanceDataModel
			{
				AccountIntId = accountIntId,
				UnadjustedBalance = 0,
				AdjustingJournalEntries = 0,
				AdjustedBalance = 0,
				ReclassifyingJournalEntries = 0,
				FinalBalance = 0,
				FederalTaxJournalEntries = 0,
				FederalTaxBalance = 0
			};

		/// <summary>
		/// All eleven other figures are zero, covering state tax, the three other pairs and the
		/// three imported balances.
		/// </summary>
		private static OtherBalanceDataModel CreateDefaultOtherBalanceDataModel(int accountIntId) =>
			new OtherBalanceDataModel
			{
				AccountIntId = accountIntId,
				StateTaxBalance = 0,
				StateTaxJournalEntries = 0,
				OtherBalanceOne = 0,
				OtherJournalEntriesOne = 0,
				OtherBalanceTwo = 0,
				OtherJournalEntriesTwo = 0,
				OtherBalanceThree = 0,
				OtherJournalEntriesThree = 0,
				OtherImportedBalanceOne = 0,
				OtherImportedBalanceTwo = 0,
				OtherImportedBalanceThree = 0
			};

		#endregion

		#region SetDirty Overrides

		/// <summary>
		/// Invalidating account balances empties seven balance collections on the trial balance,
		/// not just the account one.
		/// </summary>
		public override void SetDirty(IBalanceCube<IAccountEntity> cube)
		{
			cube.TrialBalance.AccountBalances.RemoveAll();
			cube.TrialBalance.SubgroupBalances.RemoveAll();
			cube.TrialBalance.GroupSubgroupNoneBalances.RemoveAll();
			cube.TrialBalance.GroupBalances.RemoveAll();
			cube.TrialBalance.RatioClassBalances.RemoveAll();
			cube.TrialBalance.AccountClassBalances.RemoveAll();
			cube.TrialBalance.AccountTypeBalances.RemoveAll();
		}

		/// <summary>
		/// Per-entity invalidation is not offered; callers must use the cube-wide overload.
		/// </summary>
		public override void SetDirty(IBalanceCube<IAccountEntity> cube, IAccountEntity entity)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
