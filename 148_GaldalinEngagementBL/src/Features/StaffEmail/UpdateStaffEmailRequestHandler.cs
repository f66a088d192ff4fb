/*
 * Changes a staff member's email. It looks up the staff entity, validates the new address through
 * the context's request sink, writes the change to the data layer, and then applies it to the
 * in-memory entity.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.StaffEmail
{
  public class UpdateStaffEmailRequestHandler : IRequestHandler<UpdateStaffEmailRequest>, IRequestHandler
    {
      private readonly IContext _entityContext;

      public UpdateStaffEmailRequestHandler(IContext entityContext) => _entityContext = entityContext;

      /// <summary>
      /// A non-matching request type becomes null, which yields ValidationFailure rather than an
      /// exception.
      /// </summary>
      public RequestResult Handle(object request)
      {
        return Handle(request as UpdateStaffEmailRequest);
      }

      /// <summary>
      /// Handles a request to update staff email.
      /// </summary>
      /// <param name="request">The request.</param>
      /// <returns></returns>
      public RequestResult Handle(UpdateStaffEmailRequest request)
      {
        if (request == null)
          return RequestResult
            .ValidationFailure;

        var entity = _entityContext.GetStaff(request.StaffGuid);

        if (entity == null)
          return RequestResult.ValidationFailure;

        if (!ValidateRequest(request))
          return RequestResult.ValidationFailure;

        // The database is written before the entity. If the data sink throws, the entity keeps its
        // old email.
        UpdateDatabase(request);

        UpdateEntity(entity, request);

        return RequestResult.Success;
      }

      private bool ValidateRequest(UpdateStaffEmailRequest request)
      {
          // A null or empty email is accepted without a format check, so an email can be cleared.
          if (string.IsNullOrEmpty(request.Email))
          {return true;

          }
        var StaffEmailValidateRequest = new StaffEmailValidateRequest()
        {
          StaffEmailAddress = request.Email
        };

        // This relies on the sink routing the request to the handler that sets Isvalid. If nothing
        // handles it, Isvalid stays false and the update is rejected.
        _entityContext.RequestSink.Handle(StaffEmailValidateRequest);

        return (StaffEmailValidateRequest.Isvalid);
      }

      private void UpdateDatabase(UpdateStaffEmailRequest request)
      {
        var updateRequest = new UpdateStaffEmailDataRequest
        {
          StaffGuid = request.StaffGuid,
          Email = request.Email
        };

        // The RequestResult returned by the data sink is not inspected.
        _entityContext.DataContext.RequestSink
          .Handle(updateRequest);
      }

      private void UpdateEntity(IStaffEntity entity,
        UpdateStaffEmailRequest request)
      {
        entity.Handle(request);
      }
    }
}
