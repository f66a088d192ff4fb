/*
 * Wraps a tax grouping conversion data model and exposes its tax type, engagement grouping,
 * external grouping and description as read-only properties. Each property reads straight from the
 * model on every access, so the entity always reflects the current model values. The queries
 * object is only stored.
 */
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
	public class TaxGroupingConversionEntity : ITaxGroupingConversionEntity
	{
		#region Fields

		private readonly TaxGroupingConversionDataModel _dataModel;
		private readonly IAoConvertQueries _queries;

		#endregion

		#region Constructors

		public TaxGroupingConversionEntity(TaxGroupingConversionDataModel dataModel,
			IAoConvertQueries queries)
		{
			_dataModel = dataModel;
			_queries = queries;
		}

		#endregion

		#region Public properties

		#region ITaxGroupingConversionEntity members

		public TaxGroupingConversionDataModel DataModel
		{
			get { return _dataModel; }
		}

		public TaxType TaxType
		{
			get { return _dataModel.TaxType; }
		}

		public IGroupingIdentity EngagementGrouping
		{
			get { return _dataModel.EngagementGrouping; }
		}

		public IGroupingIdentity ExternalGrouping
		{
			get { return _dataModel.ExternalGrouping; }
		}

		/// <summary>
		/// The value comes from the model's general Description field, not from a field named for
		/// the engagement group.
		/// </summary>
		public string EngagementGroupDescription
		{
			get { return _dataModel.Description; }
		}

		#endregion

		#endregion
	}
}
