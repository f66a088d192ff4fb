/*
 * Adds a grouping by passing the request's Model to IGroupingDataQueries.Add and returns Completed
 * once Add returns. Exceptions from Add are printed to debug output and then rethrown, so no
 * result is returned on failure.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.ManageTaxGroupings;
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data.RequestHandlers.Grouping
{
  public class GroupingAddDataRequestHandler : IRequestHandler
  {
    private readonly IGroupingDataQueries _dataQueries;

    public GroupingAddDataRequestHandler(IGroupingDataQueries dataQueries)
    {
      this._dataQueries = dataQueries;
    }

    public RequestResult Handle(object request)
    {
      // A direct cast is used, so a request of another type throws InvalidCastException, and a
      // null request fails later when Model is read.
      GroupingAddDataRequest dataRequest = (GroupingAddDataRequest)request;
      this.UpdateDatabase(dataRequest);

      return RequestResult.Completed;
    }

    private void UpdateDatabase(GroupingAddDataRequest request)
    {
      try
      {
        this._dataQueries.Add(request.Model);
      }
      catch(Exception ex)
      {
        Debug.Print(ex.ToString());
        throw;
      }
    }
  }
}
