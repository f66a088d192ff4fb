/*
 * Wraps a ClassificationConversionDataModel as a read-only entity whose properties read the
 * classification fields and description straight from that model on each access. The
 * IAoConvertQueries passed to the constructor is stored next to the model.
 */
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class ClassificationConversionEntity : IClassificationConversionEntity
    {
        private readonly ClassificationConversionDataModel _dataModel;
        private readonly IAoConvertQueries _queries;

        public ClassificationConversionEntity(ClassificationConversionDataModel dataModel, IAoConvertQueries queries)
        {
            _dataModel = dataModel;
            _queries = queries;
        }

        /// <summary>
        /// The model is exposed as is, so callers that need fields not mirrored by the properties
        /// below can reach them here.
        /// </summary>
        public ClassificationConversionDataModel DataModel => _dataModel;
        public string EngagementAccountClassification => _dataModel.EngagementAccountClassification;
        public string EngagementRatioClassification => _dataModel.EngagementRatioClassification;
        public string ExternalClassification => _dataModel.ExternalClassification;
        public string Description => _dataModel.Description;
    }
}
