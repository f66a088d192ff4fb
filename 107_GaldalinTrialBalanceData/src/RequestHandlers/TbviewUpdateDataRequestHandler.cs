/*
 * Applies a trial balance view update through the view data commands. The untyped entry point
 * casts to the update request, and a null or foreign input reaches the typed overload as null and
 * throws ArgumentOutOfRangeException. Otherwise the request is passed unchanged to Update.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class TbviewUpdateDataRequestHandler : IRequestHandler
    {
        private readonly ITbviewDataCommands _dataCommands;

        public TbviewUpdateDataRequestHandler(ITbviewDataCommands dataCommands)
        {
            _dataCommands = dataCommands;
        }

        public RequestResult Handle(object request)
        {
            // An `as` cast never throws, so the type check is left to the null guard in the typed
            // overload.
            return Handle(request as TbviewUpdateDataRequest);
        }

        public RequestResult Handle(TbviewUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // Completed is returned only when Update finishes without throwing; no result from the
            // store is inspected.
            _dataCommands.Update(request);
            return RequestResult.Completed;
        }

    }
}
