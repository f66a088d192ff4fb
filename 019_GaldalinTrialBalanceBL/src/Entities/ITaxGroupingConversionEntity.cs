/*
 * Pairs an engagement grouping with an external grouping for one tax type. It keeps the underlying
 * data model and the engagement group's description.
 */
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface ITaxGroupingConversionEntity
  {
    TaxGroupingConversionDataModel DataModel { get; }

    TaxType TaxType { get; }

    IGroupingIdentity EngagementGrouping { get; }

    IGroupingIdentity ExternalGrouping { get; }

    string EngagementGroupDescription { get; }
  }
}
