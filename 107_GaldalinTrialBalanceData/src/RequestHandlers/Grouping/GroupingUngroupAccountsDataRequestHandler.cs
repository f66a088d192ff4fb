/*
 * Ungroups accounts by handing the request's Model to
 * IMapAccountGroupDataQueries.DeleteMapAccountGrouping, unlike the other grouping handlers, which
 * use IGroupingDataQueries. Completed is returned only when the delete succeeds; any exception is
 * printed to debug output and rethrown.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.Grouping;
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data.RequestHandlers.Grouping
{
    public class GroupingUngroupAccountsDataRequestHandler : IRequestHandler
    {
        private readonly IMapAccountGroupDataQueries _dataQueries;

        public GroupingUngroupAccountsDataRequestHandler(IMapAccountGroupDataQueries dataQueries)
        {
            this._dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // The hard cast throws InvalidCastException for any other request type; null passes
            // the cast and fails when Model is read.
            GroupingUngroupAccountsDataRequest dataRequest = (GroupingUngroupAccountsDataRequest)request;
            this.UpdateDatabase(dataRequest);
            
            return RequestResult.Completed;
        }

        private void UpdateDatabase(GroupingUngroupAccountsDataRequest request)
        {
            try
            {
                this._dataQueries.DeleteMapAccountGrouping(request.Model);
            }
            catch(Exception ex)
            {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
