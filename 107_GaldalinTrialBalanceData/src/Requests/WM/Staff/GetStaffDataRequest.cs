/*
 * Pairs the staff lookup input, StaffGuid, with a nested RequestResults object that a handler
 * fills in place. Results is created once in the constructor and has no setter, so callers read
 * the outcome from the same request instance they passed in.
 */
using System;
namespace Galdalin.TrialBalance.Data.Requests.WM.Staff
{
  public class GetStaffDataRequest
  {
    /// <summary>
    /// Readonly and assigned in the constructor, so it is never null; handlers change its
    /// properties rather than replacing it.
    /// </summary>
    private readonly GetStaffDataRequest.RequestResults _results;
    private Guid _StaffGuid;
    public GetStaffDataRequest()
    {
      this._results = new GetStaffDataRequest.RequestResults();
    }

    public Guid StaffGuid
    {
      get
      {
        return this._StaffGuid;
      }
      set
      {
        this._StaffGuid = value;
      }
    }

    public GetStaffDataRequest.RequestResults Results
    {
      get
      {
        return this._results;
      }
    }

    /// <summary>
    /// Succeeded starts false and the other two start null; GetStaffDataRequestHandler sets
    /// Exception on failure and leaves DataModel untouched.
    /// </summary>
    public class RequestResults
    {
      private bool _success;
      private Exception _exception;
      private Galdalin.TrialBalance.Data.DataModels.WmAdmin.StaffDataModel _dataModel;
      public bool Succeeded
      {
        get
        {
          return this._success;
        }
        set
        {
          this._success = value;
        }
      }
      public Exception Exception
      {
        get
        {
          return this._exception;
        }
        set
        {
          this._exception = value;
        }
      }
      public Galdalin.TrialBalance.Data.DataModels.WmAdmin.StaffDataModel DataModel
      {
        get
        {
          return this._dataModel;
        }
        set
        {
          this._dataModel = value;
        }
      }
    }
  }
}
