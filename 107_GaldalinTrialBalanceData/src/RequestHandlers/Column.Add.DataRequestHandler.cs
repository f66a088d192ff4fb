/*
 * Adds a column to the database on request: Handle casts the incoming object and passes its Column
 * straight to the column queries' Add, then reports Completed.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;

    public class ColumnAddDataRequestHandler : IRequestHandler
    {
        public ColumnAddDataRequestHandler(IColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // This is a direct cast, so a request of another type throws InvalidCastException,
            // while a null request passes the cast and fails only when Column is read.
            var columnAddDataRequest = (ColumnAddDataRequest) request;

            UpdateDatabase(columnAddDataRequest);

            return RequestResult.Completed;
        }

        private void UpdateDatabase(ColumnAddDataRequest request)
        { 
            _dataQueries.Add(request.Column);
        }

        private readonly IColumnDataQueries _dataQueries;
    }
}
