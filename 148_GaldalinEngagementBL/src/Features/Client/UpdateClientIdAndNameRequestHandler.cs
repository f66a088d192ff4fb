/*
 * Applies a batch of client id and name updates. The batch is first filtered in place down to
 * requests that pass validation and actually change something. The remaining requests are then
 * sent as one data request through the data context's request sink. Finally, each remaining
 * request is applied to its client entity. The order matters: filtering runs first, so dropped
 * entries never reach either store.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.ClientId;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.BL.Entities;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.Client
{
    public class UpdateClientIdAndNameRequestHandler : IRequestHandler<BulkUpdateClientIdNameRequest>, IRequestHandler
    {
        private readonly IContext _entityContext;

        public UpdateClientIdAndNameRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }
            // Because the cast uses `as`, a request of another type becomes null, and the typed
            // overload then throws ArgumentNullException.
            return Handle(request as BulkUpdateClientIdNameRequest);
        }

        public RequestResult Handle(BulkUpdateClientIdNameRequest request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }
            SanitizeRequest(request);
            // If filtering left nothing, UpdateDatabase returns false and no entity is touched;
            // Executed is returned either way.
            if (UpdateDatabase(request))
            {
                UpdateEntity(request);
            }
            return RequestResult.Executed;
        }

        private bool UpdateDatabase(BulkUpdateClientIdNameRequest request)
        {
            if (request == null || !request.Requests.Any()) { return false; }

            var dataReq = new BulkUpdateClientIdNameDataRequest();
            // Each request is copied field by field into the data-layer shape so the sink receives
            // the whole batch in one call.
            dataReq.Requests.AddRange(request.Requests.Select(d => new BulkUpdateClientIdNameData
            { 
                ClientGuid = d.ClientGuid, 
                ClientId = d.ClientId, 
                ClientName = d.ClientName, 
                ClientName2 = d.ClientName2,
                EntityTypeName = d.EntityTypeName,
                LastChangedBy = d.LastChangedBy
            }));

            _entityContext.DataContext.RequestSink.Handle(dataReq);
            return true;
        }

        private void UpdateEntity(BulkUpdateClientIdNameRequest request)
        {
            foreach (var req in request.Requests)
            {
                // Each client is fetched again by guid and handles its own request, so the entity
                // is updated only after the data request was handled.
                _entityContext.GetClient(req.ClientGuid).Handle(req);
            }
        }

        private void SanitizeRequest(BulkUpdateClientIdNameRequest bulkRequest)
        {
            var newRequests = new List<UpdateClientIdAndNameRequest>();
            var now = DateTime.UtcNow;
            foreach(var request in bulkRequest.Requests)
            {
                try
                {
                    ValidateRequest(request);
                }
                catch (Exception)
                {
                    // An invalid entry is dropped from the batch instead of failing the whole
                    // batch.
                    continue;
                }

                var client = _entityContext.GetClient(request.ClientGuid);
                var hasNameUpdate = !string.IsNullOrEmpty(request.ClientName) && client.DataModel.name != request.ClientName;
                // A request is kept when a non-empty name differs, or the id, second name or
                // entity type name differs. For example, with an empty name and id changing from
                // A1 to A2, the request is kept.
                if (
                    hasNameUpdate |
                    (client.DataModel.clientid != request.ClientId ||
                    client.DataModel.name2 != request.ClientName2 ||
                    client.EntityType.Name != request.EntityTypeName))
                {
                    if (string.IsNullOrEmpty(request.ClientName))
                    {
                        // An empty name means keep the current one, so the write does not blank
                        // it.
                        request.ClientName = client.DataModel.name;
                    }
                    // Every kept request shares the single timestamp taken before the loop.
                    request.LastChangedDate = now;
                    newRequests.Add(request);
                }
            }

            // The list is replaced in place, so the caller's request object holds only the kept
            // entries.
            bulkRequest.Requests.Clear();
            bulkRequest.Requests.AddRange(newRequests);
        }

        private void ValidateRequest(UpdateClientIdAndNameRequest request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }
            var results = new List<ValidationResult>();
            // Passing true checks every annotated property, and all messages are joined into one
            // exception.
            if (!Validator.TryValidateObject(request, new ValidationContext(request), results, true))
            {
                throw new ArgumentException(string.Join("\r\n", results));
            }
            if (request.ClientGuid == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException("ClientGuid", "A valid Client must be specified");
            }

            var client = _entityContext.GetClient(request.ClientGuid);
            // A client whose DataModel is null counts as nonexistent.
            if (client.DataModel == null)
            {
                throw new ArgumentOutOfRangeException("ClientGuid", "Client does not exist");
            }
        }
    }
}
