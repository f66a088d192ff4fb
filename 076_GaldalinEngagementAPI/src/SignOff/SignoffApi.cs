/*
 * Serves read-only sign-off queries for a binder's workpapers, either for one workpaper or for
 * every workpaper in the binder. Each public method runs its work through the injected invoker and
 * opens a business-layer context for that work. It calls Validate before touching the binder's
 * workpapers, so a missing file room, a missing binder or an unassigned staff member stops the
 * query with an exception. The matching sign-off entities are then mapped one by one through
 * Translate into response DTOs.
 */
using System.Linq;
using Galdalin.Engagement.API.SignOffs;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.SignOff
{
    internal class SignoffApi : ISignoffApi
    {
        private readonly IApiInvoker _apiInvoker;

        public SignoffApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        public System.Collections.Generic.List<SignOffs.SignoffResponseDto> GetWorkpaperSignOffsForWorkpaper(
            IApiContext apiContext,
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            System.Collections.Generic.List<SignOffs.SignoffResponseDto> result =
                _apiInvoker.Invoke(apiContext, () =>
                {
                    // The context is disposed when the lambda returns, so every result has to be
                    // fully read inside this block.
                    using (BL.IContext context = BL.Context.Instance)
                    {
                        BL.Entities.IStaffEntity staff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IBinderEntity binder =
                            context.GetBinder(fileRoomGuid, binderGuid);
                        // The binder fetched above is only dereferenced after Validate, which
                        // looks it up again and throws if it is null, so a missing binder surfaces
                        // as ArgumentException rather than a null reference.
                        Validate(fileRoomGuid, binderGuid, context, staff,
                            apiContext.IsCentral);
                        // Find returns null when no workpaper matches the guid.
                        var workpaper = binder.Workpapers.Find(
                                w => w.WorkpaperGuid == workpaperGuid);
                        if (workpaper == null)
                            throw new System.ArgumentException("Workpaper does not exist.");
                        // ToList forces the sign-offs to be read while the context is still open;
                        // a lazy sequence would be enumerated after disposal.
                        return workpaper.Signoffs.Select(Translate).ToList();
                    }
                });
            return result;
        }

        public System.Collections.Generic.List<SignOffs.SignoffResponseDto> GetWorkpaperSignOffsForBinder(IApiContext apiContext,
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
            System.Collections.Generic.List<SignOffs.SignoffResponseDto> result =
                _apiInvoker.Invoke(apiContext, () =>
                {
                    using (BL.IContext context = BL.Context.Instance)
                    {
                        BL.Entities.IStaffEntity staff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IBinderEntity binder =
                            context.GetBinder(fileRoomGuid, binderGuid);
                        Validate(fileRoomGuid, binderGuid, context, staff,
                            apiContext.IsCentral);

                        // Flattens the sign-offs of all workpapers into one list in workpaper
                        // order, e.g. workpapers holding 2, 0 and 1 sign-offs yield 3 DTOs.
                        return binder.Workpapers
                            .Where(w => w.Signoffs.Any())
                            .SelectMany(w => w.Signoffs)
                            .Select(Translate).ToList();
                    }
                });
            return result;
        }

        private SignOffs.SignoffResponseDto Translate(BL.Entities.IWorkpaperSignOffEntity entity)
        {
            SignOffs.SignoffResponseDto workpaperSignoff;
            try
            {
                workpaperSignoff = new SignOffs.SignoffResponseDto
                {
                    WorkpaperName = entity.Workpaper.ToString(),
                    SignOffTypeId = entity.SignoffTypeId,
                    SignoffByName = entity.SignoffBy.ToString(),
                    SignoffDate = entity.SignoffDate,
                    Disabled = entity.Disabled
                };
            }
            catch (System.Exception)
            {
                throw;
            }

            return workpaperSignoff;
        }

        /// <summary>
        /// Runs its checks in this order: the guids and staff are present, the file room exists
        /// locally or centrally, the binder exists, and the staff member holds a rights group on
        /// that binder; the first failing check throws.
        /// </summary>
        private static void Validate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, BL.IContext context,
            BL.Entities.IStaffEntity staff, bool isCentral)
        {
            if (null == fileRoomGuid)
                throw new System.ArgumentNullException("fileRoomGuid");
            if (null == binderGuid)
                throw new System.ArgumentNullException("binderGuid");
            if (staff == null)
                throw new System.ArgumentNullException("staff");

            // The local file room is tried first, and the central one is only looked up when that
            // returns null; the cast gives both operands of ?? a common type.
            BL.Entities.IFileRoomEntity fileRoom =
                (BL.Entities.IFileRoomEntity) context.GetLocalFileRoom(fileRoomGuid)
                ?? context.GetCentralFileRoom(fileRoomGuid);
            if (fileRoom == null)
                throw new System.Exception("Fileroom does not exist.");

            BL.Entities.IBinderEntity binder =
                context.GetBinder(fileRoomGuid, binderGuid);
            if (binder == null)
                throw new System.ArgumentException("Binder does not exist.");

            // A null rights group means the staff member has no standing on this binder, which is
            // reported as unauthorized rather than as missing data.
            if (binder.GetStaffRightsGroup(staff) == null)
            {
                throw new System.UnauthorizedAccessException(Resource.MustBeAssignedToBinder);
            }
        }
    }
}
