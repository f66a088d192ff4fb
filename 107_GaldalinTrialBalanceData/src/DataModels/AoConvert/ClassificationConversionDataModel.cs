/*
 * Plain data holder of four text values, pairing engagement account and ratio classifications with
 * an external classification and a description.
 */
namespace Galdalin.TrialBalance.Data.DataModels.AoConvert
{
    public class ClassificationConversionDataModel
    {
        public string EngagementAccountClassification { get; set; }
        public string EngagementRatioClassification { get; set; }
        public string ExternalClassification { get; set; }
        public string Description { get; set; }
    }
}
