/*
 * Pairs the legacy trial balance connection with the trial balance entity that an import uses.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.Import.Common
{
  public interface IImportContext
  {
    ITrialBalanceLegacyConnection TrialBalanceConnection { get; }
    ITrialBalanceEntity TrialBalanceEntity { get; }
  }
}
