/*
 * Deletes a grouping by passing the request's Model to IGroupingDataQueries.Delete. Completed is
 * returned only when Delete does not throw; a failure is printed to debug output and rethrown to
 * the caller.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data.RequestHandlers.Grouping
{
  public class GroupingDeleteDataRequestHandler : IRequestHandler
  {
    private readonly IGroupingDataQueries _dataQueries;

    public GroupingDeleteDataRequestHandler(IGroupingDataQueries dataQueries)
    {
      this._dataQueries = dataQueries;
    }

    public RequestResult Handle(object request)
    {
      // The hard cast throws InvalidCastException for any other request type; null passes the cast
      // and fails when Model is read.
      GroupingDeleteDataRequest dataRequest = (GroupingDeleteDataRequest)request;
      this.UpdateDatabase(dataRequest);
      
      return RequestResult.Completed;
    }

    private void UpdateDatabase(GroupingDeleteDataRequest request)
    {
      try
      {
        this._dataQueries.Delete(request.Model);
      }
      catch(Exception ex)
      {
        Debug.Print(ex.ToString());
        throw;
      }
    }
  }
}
