/*
 * Loads the trial balance for one binder and workpaper. It turns the matching journal columns into
 * unselected ColumnViewModel items, sorted by id.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class LegacyReportGeneralLedgerCreateModel : ILegacyReportGeneralLedgerCreateModel
	{
		private readonly BinderGuid _binderGuid;
		private readonly WorkpaperGuid _trialBalanceWorkpaperGuid;

		public LegacyReportGeneralLedgerCreateModel(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid)
		{
			_binderGuid = binderGuid;
			_trialBalanceWorkpaperGuid = trialBalanceWorkpaperGuid;
		}

		public List<ColumnViewModel> GetWriteupJournalTypes()
		{
			// ToList runs inside the using block, so the query is fully materialized before the
			// context is disposed.
			using ( var context = Context.Instance )
			{
				var trialBalance = context.GetTrialBalance( _binderGuid, _trialBalanceWorkpaperGuid );

				// A column is kept only if it is in the write-up/journal category, its id is at
				// least 2, and it is not a prior-period column. Example: ids 1, 5 and 2, all
				// current-period journal columns, yield 2 then 5. If nothing matches, the list is
				// empty.
				var result = trialBalance.Columns
					.Where( c => c.BalanceType.Category == BalanceTypeCategory.WriteupOrJournal )
					.Where( c => c.Id >= 2 )
					.Where( c => c.PriorPeriod.PriorPeriodNo == 0 ) // do not include prior period columns
					.OrderBy( c => c.Id )
					.Select( ToViewModel )
					.ToList();

				return result;
			}
		}

		private ColumnViewModel ToViewModel( IColumnEntity columnEntity )
		{
			// Description becomes Name, and Selected keeps its default false.
			var result = new ColumnViewModel {Name = columnEntity.Description, Id = columnEntity.Id, Abbreviation = columnEntity.Abbreviation};

			return result;
		}
	}
}
