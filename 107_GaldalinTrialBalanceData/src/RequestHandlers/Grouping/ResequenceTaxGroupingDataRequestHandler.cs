/*
 * Resequences tax groupings and then saves the request's ZGroup, returning Completed when both
 * calls succeed. Exceptions are printed to debug output and rethrown.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data.RequestHandlers.Grouping
{
  public class ResequenceTaxGroupingDataRequestHandler : IRequestHandler
  {
    private readonly IGroupingDataQueries _dataQueries;

    public ResequenceTaxGroupingDataRequestHandler(IGroupingDataQueries dataQueries)
    {
      this._dataQueries = dataQueries;
    }

    public RequestResult Handle(object request)
    {
      ResequenceTaxGroupingDataRequest dataRequest = (ResequenceTaxGroupingDataRequest)request;
      this.UpdateDatabase(dataRequest);

      return RequestResult.Completed;
    }

    private void UpdateDatabase(ResequenceTaxGroupingDataRequest request)
    {
      try
      {
        // Resequencing runs before ZGroup is updated; if it throws, Update is never called, and
        // any change made by the first call is not undone here.
        this._dataQueries.ResequenceTaxGrouping(request.GroupingListModel, request.TaxVendorYearModel);
        this._dataQueries.Update(request.ZGroup);

      }
      catch(Exception ex)
      {
        Debug.Print(ex.ToString());
        throw;
      }
    }
  }
}
