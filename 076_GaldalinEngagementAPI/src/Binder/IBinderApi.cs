/*
 * Declares the binder operations open to callers: reading binders, their staff and team
 * assignments and binder types; adding, updating, deleting and packaging binders; and rolling one
 * forward. Every member takes an IApiContext as its first argument, so each call carries the
 * caller's machine, token and staff identity. Calls that act on a single existing binder identify
 * it by a FileRoomGuid paired with a BinderGuid, or by a request DTO.
 */
using System.Collections.Generic;

using Galdalin.Engagement.API.Binder.RollForward;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
    public interface IBinderApi
    {
        List<BinderResponseDto> GetAll(IApiContext apiContext);

        List<BinderResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileRoomGuid);

        BinderResponseDto Get(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);

        /// <summary>
        /// The templateFilePath parameter is optional, so callers can add a binder without giving a
        /// template path.
        /// </summary>
        void Add(IApiContext apiContext, BinderAddRequestDto request, string templateFilePath = "");

        void Update(IApiContext apiContext, BinderUpdateRequestDto request);

        /// <summary>
        /// Assign, BulkAssign, UnAssign and BulkUnAssign each have a staff overload and a team
        /// overload. The request DTO type passed in picks which one runs.
        /// </summary>
        void Assign(IApiContext apiContext, AssignStaffRequestDto request);

        List<BinderStaffAssignedResponseDto> GetBinderStaff(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);

        void BulkAssign(IApiContext apiContext, BulkAssignStaffRequestDto request);

        void UnAssign(IApiContext apiContext, UnassignStaffRequestDto request);

        void BulkUnAssign(IApiContext apiContext, BulkUnassignStaffRequestDto request);

        void Assign(IApiContext apiContext, AssignTeamRequestDto request);

        List<BinderTeamAssignedResponseDto> GetBinderTeams(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);

        void BulkAssign(IApiContext apiContext, BulkAssignTeamsRequestDto request);

        void UnAssign(IApiContext apiContext, UnassignTeamRequestDto request);

        void BulkUnAssign(IApiContext apiContext, BulkUnassignTeamsRequestDto request);

        List<BinderTypeResponseDto> GetAllBinderTypes(IApiContext apiContext);

        BinderTypeResponseDto GetBinderType(IApiContext apiContext, short binderTypeId);

        void Delete(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);

        void CreateBinderPackage(IApiContext apiContext, CreateBinderPackageRequestDto request);

        /// <summary>
        /// Returns one page of binders, chosen by pageNumber and pageSize, instead of the full list
        /// that GetAll returns.
        /// </summary>
        List<BinderResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize);

        List<BinderTypeResponseDto> GetPageBinderTypes(IApiContext apiContext, int pageNumber, int pageSize);

        /// <summary>
        /// This is the only call that changes data and also returns a value: it returns a
        /// BinderGuid where the others return void.
        /// </summary>
        BinderGuid RollForwardBinder(IApiContext apiContext, RollForwardBinderRequestDto request);
    }
}
