/*
 * Carries one GroupingDataModel whose property stores and returns the reference as given, null
 * until set.
 */
namespace Galdalin.TrialBalance.Data.Requests.ManageTaxGroupings
{
	using Galdalin.TrialBalance.Data.DataModels.TbBin;
	public class GroupingAddDataRequest
	{
		private GroupingDataModel _model;
		public GroupingDataModel Model
		{
			get
			{
				return this._model;
			}
			set
			{
				this._model = value;
			}
		}
	}
}
