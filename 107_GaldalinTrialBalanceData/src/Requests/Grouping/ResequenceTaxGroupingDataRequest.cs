/*
 * Bundles three independent models for one resequencing request: a grouping list, a tax vendor
 * year and a single grouping. None is checked or defaulted, so any of them may be null when the
 * request is read.
 */
namespace Galdalin.TrialBalance.Data.Requests.Grouping
{
  using Galdalin.TrialBalance.Data.DataModels.TbBin;
  using Galdalin.TrialBalance.Data.DataModels.Aoptx;
  public class ResequenceTaxGroupingDataRequest
	{
		private GroupingListDataModel _groupingListModel;
		private TaxVendorYearDataModel _taxVendorYearModel;
		private GroupingDataModel _groupingModel;

		public GroupingListDataModel GroupingListModel
		{
			get
			{
				return this._groupingListModel;
			}
			set
			{
				this._groupingListModel = value;
			}
		}
		public TaxVendorYearDataModel TaxVendorYearModel
		{
			get
			{
				return this._taxVendorYearModel;
			}
			set
			{
				this._taxVendorYearModel = value;
			}
		}
    /// <summary>
    /// ZGroup reads and writes _groupingModel, so search for both names when tracing where this
    /// grouping is set.
    /// </summary>
    public GroupingDataModel ZGroup
    {
      get
      {
        return this._groupingModel;
      }
      set
      {
        this._groupingModel = value;
      }
    }
  }
}
