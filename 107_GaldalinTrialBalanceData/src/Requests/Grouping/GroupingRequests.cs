/*
 * Declares two request types, each a plain settable holder for a single GroupingDataModel with no
 * validation or defaults, so Model stays null until a caller sets it.
 */
namespace Galdalin.TrialBalance.Data.Requests.Grouping
{
	using Galdalin.TrialBalance.Data.DataModels.TbBin;
	public class GroupingDeleteDataRequest
	{
		private GroupingDataModel _Model;
		public GroupingDataModel Model
		{
			get
			{
				return this._Model;
			}
			set
			{
				this._Model = value;
			}
		}
	}

	public class GroupingUngroupAccountsDataRequest
	{
		private GroupingDataModel _Model;
		public GroupingDataModel Model
		{
			get
			{
				return this._Model;
			}
			set
			{
				this._Model = value;
			}
		}
	}
}
