/*
 * Declares one classification conversion: its data model plus engagement account and ratio
 * classifications, an external classification and a description.
 */
using Galdalin.TrialBalance.Data.DataModels.AoConvert;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IClassificationConversionEntity
    {
        ClassificationConversionDataModel DataModel { get; }
        string EngagementAccountClassification { get; }
        string EngagementRatioClassification { get; }
        string ExternalClassification { get; }
        string Description { get; }
    }
}
