/*
 * Handles a GetStaffDataRequest by checking that StaffGuid is set, fetching the staff model for
 * that guid through IStaffDataQueries, and writing either the model or the caught exception into
 * request.Results. Query failures are traced and recorded rather than rethrown, so Handle still
 * returns Completed for them; only a null request or an empty guid throws.
 */
using System;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Data.Requests.WM.Staff
{
  using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
  public class GetStaffDataRequestHandler : IRequestHandler<GetStaffDataRequest>, IRequestHandler
  {
    private readonly IStaffDataQueries _dataQueries;

    public GetStaffDataRequestHandler(IStaffDataQueries dataQueries)
    {
      this._dataQueries = dataQueries;
    }
    public RequestResult Handle(GetStaffDataRequest request)
    {
      if (request == null)
        throw new ArgumentNullException("request");
      this.Validate(request);

      try
      {
        StaffDataModel model = this._dataQueries.Get(request.StaffGuid);
        // DataModel is assigned before Succeeded is set to true, so a true flag means the model
        // from this call is in place.
        request.Results.DataModel = model;
        request.Results.Succeeded = true;
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        request.Results.Exception = ex;
        request.Results.Succeeded = false;
      }
      return RequestResult.Completed;
    }

    public RequestResult Handle(object request)
    {
      if (request == null)
        throw new ArgumentNullException("request");
      // Any object that is not a GetStaffDataRequest becomes null through the as cast, so the
      // typed overload throws ArgumentNullException for it too.
      return this.Handle(request as GetStaffDataRequest);
    }

    private void Validate(GetStaffDataRequest request)
    {
      // Guid.Empty is the default for an unset StaffGuid; it is rejected before any query runs.
      if (request.StaffGuid == Guid.Empty)
      {
        throw new ArgumentOutOfRangeException("request", "staff id is required");
      }
    }
  }
}
