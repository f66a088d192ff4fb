/*
 * Holds one account's mapping to a grouping and its description; ToString renders it as
 * "AccountNumber => GroupingIndex" and needs Grouping set.
 */
using Galdalin.TrialBalance.Infrastructure;
// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  public class AccountAssignment
  {
    public IGroupingIdentity Grouping;
    public string GroupingDescription;
    public string AccountNumber;

    public override string ToString()
    {
      return AccountNumber + " => " + Grouping.GroupingIndex;
    }
  }
}
