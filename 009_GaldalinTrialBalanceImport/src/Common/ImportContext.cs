/*
 * Holds the legacy trial balance connection and trial balance entity that an import runs against.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.Import.Common
{
	public class ImportContext : IImportContext
	{
		public ITrialBalanceLegacyConnection TrialBalanceConnection { get; set; }

		public ITrialBalanceEntity TrialBalanceEntity { get; set; }
	}
}
