/*
 * Reports a locally stored binder's tab and workpaper tree to a remote web API. The handler
 * authenticates and keeps the returned token and RSA key info on its request factory. It then
 * fetches a request DTO from the service, fills it with the binder structure or with an error
 * result, and posts it back. Staff, file room and binder are checked in turn. A failed check sets
 * ResultId to 1 and a message, and the DTO is still sent back. Any unsuccessful HTTP status
 * throws.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;
using Galdalin.Engagement.BL.WebApi;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerSetBinderStructureRequestHandler : IRequestHandler<EngagementOrganizerSetBinderStructureRequest>
    {
        private readonly IContext _entityContext;
        /// <summary>
        /// One factory per handler; AuthenticateSession stores the token and key info on it before
        /// the other two requests are built from it.
        /// </summary>
        private readonly EngagementOrganizerWebApiRequestFactory _webApiRequestFactory;

        public EngagementOrganizerSetBinderStructureRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
            _webApiRequestFactory = new EngagementOrganizerWebApiRequestFactory();
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the as cast and is passed on as
            // null.
            return Handle(request as EngagementOrganizerSetBinderStructureRequest);
        }


        public RequestResult Handle(EngagementOrganizerSetBinderStructureRequest request)
        {
           
            // Must run first, because it sets Token and RsaKeyInfo on the factory before the next
            // two requests are created.
            AuthenticateSession();

            var requestDto = GetSetBinderStructure(request);

            // Returns nothing; it either sets Tabs on requestDto in place or records an error
            // result there.
            GetBinderStructure(requestDto);

            SetBinderStructure(requestDto);

            return RequestResult.OK;

        }

        
        private void AuthenticateSession()
        {
            
            var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateAuthenticateRequest());

            if (!webApiResult.IsSuccessStatusCode)
            {
                throw new Exception("Failed to authenticate session");
            }
             
            // The key field of the response is itself JSON text, so it is deserialized a second
            // time into RsaKeyInfo below.
            var authResponse = JsonHelper.Deserialize<EngagementOrganizerAuthenticationResponseDto>(webApiResult.ResponseString);
            
            _webApiRequestFactory.Token = authResponse.access_token;
            
            _webApiRequestFactory.RsaKeyInfo = JsonHelper.Deserialize<RsaKeyInfo>(authResponse.key);
            
        }

        private EngagementOrganizerSetBinderStructureRequestDto GetSetBinderStructure(EngagementOrganizerSetBinderStructureRequest request)
        {
            var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateGetSetBinderStructureRequest(request));

            if (!webApiResult.IsSuccessStatusCode)
            {
                throw new Exception("Failed to Get SetBinderStructureRequest.");
            }

            return JsonHelper.Deserialize<EngagementOrganizerSetBinderStructureRequestDto>(webApiResult.ResponseString);

        }

        private void GetBinderStructure(EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            // The session's staff takes precedence over a lookup by the user id in the DTO, so
            // ValidateStaff can find a mismatch.
            var staff = CurrentWmSession.Staff ?? _entityContext.GetStaff((StaffGuid)requestDto.GaldalinUserId);

            if (!ValidateStaff(staff, requestDto))
                return;

            // The fallback takes the first local file room whose staff matches the requested user,
            // or null if there is none.
            var fileRoom = CurrentWmSession.FileRoom ?? _entityContext.GetAllLocalFileRooms().FirstOrDefault(lfr => (lfr.Local && lfr.Staff.StaffGuid == requestDto.GaldalinUserId));

            if (!ValidateFileroom(fileRoom, requestDto))
                return;

            var binder = _entityContext.GetBinder(fileRoom?.FileRoomGuid, (BinderGuid)requestDto.BinderUid);

            if (!ValidateBinder(binder, requestDto))
                return;

            // Only top-level, non-trash tabs are kept. Ordering by a bool puts false first, so the
            // unfiled workpapers tab always sorts last. For example, tabs with indexes 2 and 1
            // plus the unfiled tab with index 0 come out as 1, 2, then unfiled.
            requestDto.Tabs = binder.Tabs.Where(t => t.ParentTab == null && !t.IsTrash)
                                            .OrderBy(t => t.TabGuid == Constants.UnfiledWorkpapersTab)
                                            .ThenBy(t => t.Index)
                                            .ThenBy(t => t.Name)
                                            .Select(ToTabDto)
                                            .ToList();
        }

        /// <summary>
        /// On success the result fields keep whatever values were deserialized from the service.
        /// </summary>
        private bool ValidateStaff(IStaffEntity staff, EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            if (staff == null)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Invalid Staff";
                return false;
            }

            if (staff.StaffGuid != requestDto.GaldalinUserId)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Requested staff does not match the staff for the current Galdalin Engagement session.";
                return false;
            }

            return true;
        }

        private bool ValidateFileroom(IFileRoomEntity fileRoom, EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            if (fileRoom == null)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Requested staff does not have a profile on this machine.";
                return false;
            }

            // Compares the firm that owns the file room with the firm id carried in the DTO.
            if (_entityContext.GetFirm(fileRoom.FileRoomGuid).FirmGuid != requestDto.GaldalinFirmUid)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Requested firm does not match the firm for the current Galdalin Engagement session.";
                return false;
            }

            return true;
        }

        private bool ValidateBinder(IBinderEntity binder, EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            // A missing binder and a binder with null DataModels are both treated as not present
            // locally.
            if (binder?.DataModels == null)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Requested binder does not exist locally.";
                return false;
            }

            if (binder.Finalized)
            {
                requestDto.ResultId = 1;
                requestDto.ResultMessage = "Requested binder is finalized.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recurses through child tabs and drops trash items at each level. Child tabs and
        /// workpapers sort by Index then Name, with no special place for the unfiled tab.
        /// </summary>
        private EngagementOrganizerSetBinderStructureTabDto ToTabDto(ITabEntity tab)
        {
            return new EngagementOrganizerSetBinderStructureTabDto
            {
                Uid = tab.TabGuid,
                Index = tab.Index,
                Name = tab.Name,
                Tabs = tab.Tabs.Where(t => !t.IsTrash)
                                    .OrderBy(t => t.Index)
                                    .ThenBy(t => t.Name)
                                    .Select(ToTabDto)
                                    .ToList(),
                WorkPapers = tab.Workpapers.Where(w => !w.IsTrash)
                                    .OrderBy(w => w.Index)
                                    .ThenBy(w => w.Name)
                                    .Select(ToWorkpaperDto)
                                    .ToList()
            };
        }

        /// <summary>
        /// Type is sent as the enum's integer value in text, so a value of 3 becomes "3".
        /// </summary>
        private EngagementOrganizerSetBinderStructureWorkpaperDto ToWorkpaperDto(IWorkpaperEntity workpaper)
        {
            return new EngagementOrganizerSetBinderStructureWorkpaperDto
            {
                Uid = workpaper.WorkpaperGuid,
                Index = workpaper.Index,
                Name = workpaper.Name,
                Type = $"{(int)workpaper.WorkpaperType}"
            };
        }

        /// <summary>
        /// Sends back the DTO, whether it carries the binder tree or an error result; a non-success
        /// status throws.
        /// </summary>
        private void SetBinderStructure(EngagementOrganizerSetBinderStructureRequestDto requestDto)
        {
            var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateSetBinderStructureRequest(requestDto));

            if (!webApiResult.IsSuccessStatusCode)
            {
                throw new Exception("Failed to Set Binder Structure.");
            }
        }
    }
}
