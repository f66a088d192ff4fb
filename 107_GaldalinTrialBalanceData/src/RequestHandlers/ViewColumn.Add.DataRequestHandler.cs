/*
 * Adds a view column. After the null check, UpdateDatabase passes the request's ViewColumn to the
 * view column queries' Add, and Completed is returned.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ViewColumnAddDataRequestHandler : IRequestHandler
    {
        public ViewColumnAddDataRequestHandler(IViewColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // Unlike the direct cast in the column add handler, as lets a wrong-type object
            // through as null, so it ends in ArgumentOutOfRangeException.
            var viewColumnAddDataRequest = request as ViewColumnAddDataRequest;

            return Handle(viewColumnAddDataRequest);
        }

        public RequestResult Handle(ViewColumnAddDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            UpdateDatabase(request);

            return RequestResult.Completed;
        }

        private void UpdateDatabase(ViewColumnAddDataRequest request)
        {
            // A null ViewColumn is not checked here and reaches Add as is.
            _dataQueries.Add(request.ViewColumn);
        }

        private readonly IViewColumnDataQueries _dataQueries;
    }
}
