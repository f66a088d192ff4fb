/*
 * Links a binder to a Knowledge Coach binder. The handler copies the request's binder, Knowledge
 * Coach binder and file room identifiers into a KnowledgeCoachDataModel, wraps it in an
 * AddKnowledgeCoachBinderRequest and passes it to the data context's request sink. The untyped
 * Handle casts with as, so a request of another type reaches the typed overload as null.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.BL.Features.Binder
{
    using Galdalin.Engagement.Data.Commands.KnowledgeCoach;

    public class AddKCBinderRequestHandler : IRequestHandler<AddKCBinderRequest>
    {
        private readonly IContext _entityContext;

        public AddKCBinderRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as AddKCBinderRequest);
        }

        public RequestResult Handle(AddKCBinderRequest request)
        {
            var dataModel = new AddKnowledgeCoachBinderRequest
                            {
                                DataModel = new KnowledgeCoachDataModel
                                            {
                                                Bid   = request.BinderId,
                                                KCBid = request.KCBinderId,
                                                LfrGuid = request.FileRoomId
                                            }
                            };

            _entityContext.DataContext.RequestSink.Handle(dataModel);

            // The result does not depend on the sink call: Accepted is returned whenever that call
            // returns.
            return RequestResult.Accepted;
        }
    }
}
