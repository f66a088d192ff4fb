/*
 * Deletes a trial balance view through the view data commands rather than a query object. The
 * untyped request is cast, null or another type throws ArgumentOutOfRangeException, and otherwise
 * the whole request is passed to Delete.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class TbviewDeleteDataRequestHandler : IRequestHandler
    {
        private readonly ITbviewDataCommands _dataCommands;

        public TbviewDeleteDataRequestHandler(ITbviewDataCommands dataCommands)
        {
            _dataCommands = dataCommands;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as TbviewDeleteDataRequest);
        }

        public RequestResult Handle(TbviewDeleteDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // The delete receives the request itself, so it works from whatever keys that request
            // carries.
            _dataCommands.Delete(request);
            return RequestResult.Completed;
        }
    }
}
