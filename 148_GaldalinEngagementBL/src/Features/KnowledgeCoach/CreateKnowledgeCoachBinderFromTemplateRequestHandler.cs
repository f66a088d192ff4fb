/*
 * Links a new KnowledgeCoach binder to an existing binder that was built from an unzipped
 * template. The file room is looked up locally first, then centrally, and a fresh KC binder guid
 * is generated. One wrapper receives the user's security XML and the template's KC.xml before
 * anything is saved. Next, the binder link is stored and each KnowledgeCoach workpaper is reset
 * and pushed to KnowledgeCoach. Binder-level calls run last, once every workpaper has been sent.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.IO;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml;
using Galdalin.Engagement.Data.Commands.KnowledgeCoach;
using Galdalin.Engagement.Data.Commands;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
	internal class CreateKnowledgeCoachBinderFromTemplateRequestHandler : IRequestHandler<CreateKnowledgeCoachBinderFromTemplateRequest>
	{
		private readonly IContext _entityContext;

		public CreateKnowledgeCoachBinderFromTemplateRequestHandler(IContext entityContext)
		{
			_entityContext = entityContext;
		}

		public RequestResult Handle(object request)
		{
			// A request of any other type reaches the typed overload as null.
			return Handle(request as CreateKnowledgeCoachBinderFromTemplateRequest);
		}

		public RequestResult Handle(CreateKnowledgeCoachBinderFromTemplateRequest request)
		{
			// Casting the local result to the shared interface lets ?? fall back to the central
			// file room when no local one exists.
			var fileRoom = (Entities.IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);
			var binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
			// This is a new guid, distinct from request.BinderGuid, and every later KnowledgeCoach
			// call is keyed by it.
			var kcBinderGuid = Guid.NewGuid();

			var wmToKcApi = new WmToKcApiWrapper();
			//get the user security xml from knowledgecoach
			//pass into SetUserSecurityXml
			wmToKcApi.GetKcUserSecurityXml(request.LoggedInStaffGuid);
			// A missing KC.xml throws here, before the binder link or any workpaper change is
			// saved.
			wmToKcApi.SetKcXml(Path.Combine(request.UnzippedBinderTemplatePath, "KC.xml"), kcBinderGuid);
			//create the kc binder and set the bid

			var addKnowledgeCoachBinderRequest = new AddKnowledgeCoachBinderRequest
			{
				DataModel = new Data.DataModels.WmBin.KnowledgeCoachDataModel()
				{
					Bid = (Guid)request.BinderGuid,
					KCBid = kcBinderGuid,
					LfrGuid = (Guid)request.FileRoomGuid
				}
			};

			// Saves the mapping of binder, KC binder and file room guids.
			_entityContext.DataContext.RequestSink.Handle(addKnowledgeCoachBinderRequest);

			// Only KnowledgeCoach workpapers are touched, and any other type is left as it is.
			foreach (var workpaper in binder.Workpapers.Where(w => w.WorkpaperType == WorkpaperType.KnowledgeCoach))
			{
				// The cleared flag is saved below and then sent to KnowledgeCoach, so both stores
				// hold false.
				workpaper.DataModel.Doc.KT_OpenedAfterRF = false;
				var updateRequest = new UpdateWorkpaperPropertiesDataRequest
				{
					DataModel = workpaper.DataModel.Doc,
					WorkpaperHistoryTransactionType = null
				};

				_entityContext.DataContext.RequestSink.Handle(updateRequest);

				workpaper.Handle(request);

				// Reads KT_OpenedAfterRF from the workpaper's data model, so it sends the value
				// set above.
				wmToKcApi.UpdateWorkpaperOpenAfterRf(workpaper, kcBinderGuid);
				wmToKcApi.UpdateWorkpaeperRollForwardSettings(workpaper, kcBinderGuid);
			}

			// The binder name and template path come from the existing binder and the request, not
			// from KC.xml.
			wmToKcApi.SetBinderdIdCdpToAllPhysicalWorkpapers(fileRoom, kcBinderGuid, binder.BinderName,
				request.UnzippedBinderTemplatePath);
			wmToKcApi.SetBinderInformation((BinderGuid)kcBinderGuid, request.FileRoomGuid, request.ClientGuid,
				request.BinderGuid, request.LoggedInStaffGuid, request.UnzippedBinderTemplatePath);
			wmToKcApi.UpdateBinderAfterRollforward(fileRoom, kcBinderGuid, request.LoggedInStaffGuid, binder.BinderName,
				request.UnzippedBinderTemplatePath);
			return RequestResult.Success;
		}
	}
}
