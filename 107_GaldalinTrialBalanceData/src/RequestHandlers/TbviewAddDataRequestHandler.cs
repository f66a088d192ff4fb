/*
 * Adds a Tbview by handing the whole request straight to the Tbview data commands, with no model
 * built in between, and then reports completion.
 */
using System;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers {
    public class TbviewAddDataRequestHandler : IRequestHandler
    {
        private readonly ITbviewDataCommands _dataCommands;

        public TbviewAddDataRequestHandler(ITbviewDataCommands dataCommands)
        {
            _dataCommands = dataCommands;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as TbviewAddDataRequest);
        }

        public RequestResult Handle(TbviewAddDataRequest request)
        {
            // A null request, or one of another type turned null by the cast, throws
            // ArgumentOutOfRangeException before any command runs.
            if (request == null)
                throw new ArgumentOutOfRangeException("request");

            _dataCommands.Add(request);

            return RequestResult.Completed;
        }
    }
}
