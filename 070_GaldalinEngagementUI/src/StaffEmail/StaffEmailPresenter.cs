/*
 * Turns view actions into business-layer requests sent through the context's request sink, and
 * reads the results back from those same request objects.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.StaffEmail
{
  public class StaffEmailPresenter : IStaffEmailPresenter
  {
    private readonly IStaffEmailView _view;
    private readonly StaffGuid _staffGuid;
    private readonly IContext _entityContext;

    public StaffEmailPresenter(IStaffEmailView view, IContext entityContext, StaffGuid staffGuid)
    {
      _view = view;
      _entityContext = entityContext;
      _staffGuid = staffGuid;
    }

    /// <summary>
    /// Handle fills the request in place, so the error text and validity are read from it after the
    /// call returns.
    /// </summary>
    public bool ValidateEmailAddress(string emailAddress, out string errorMessage)
    {
      var request = new StaffEmailValidateRequest() { StaffEmailAddress = emailAddress };

      _entityContext.RequestSink.Handle(request);
      errorMessage = request.ErrorMessage;

      return request.Isvalid;
    }

    /// <summary>
    /// Pairs the given e-mail with the staff id captured at construction; the outcome is not
    /// reported back to the caller.
    /// </summary>
    public void UpdateStaffEmail(string email)
    {
      var request = new UpdateStaffEmailRequest()
      {
        StaffGuid = _staffGuid,
        Email = email,
      };

      _entityContext.RequestSink.Handle(request);
    }
  }
}
