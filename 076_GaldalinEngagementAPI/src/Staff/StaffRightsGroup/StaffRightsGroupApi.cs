/*
 * Gives read access to staff rights groups: all of them, one by id, or one page. Every method runs
 * inside the injected invoker and opens a business-layer context for that call. It first passes
 * ValidateStaffRights, which admits only a caller whose own staff group id is 0; every other
 * caller gets UnauthorizedAccessException. Groups that are read are copied into response DTOs by
 * Translate.
 */
using System.Linq;

namespace Galdalin.Engagement.API.Staff.StaffRightsGroup
{
    internal class StaffRightsGroupApi : IStaffRightsGroupApi
    {
        private readonly IApiInvoker _apiInvoker;

        public StaffRightsGroupApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        public System.Collections.Generic.List<StaffRightsGroupResponseDto> GetAll(IApiContext apiContext)
        {
            System.Collections.Generic.List<StaffRightsGroupResponseDto> result =
                _apiInvoker.Invoke(apiContext, () =>
                {
                    using (BL.IContext context = BL.Context.Instance)
                    {
                        // The access check runs before any group is read, so a rejected caller
                        // sees no group data.
                        ValidateStaffRights(apiContext, context);
                        // Groups marked Deleted are left out, and ToList runs the query before the
                        // context is disposed.
                        return context.GetAllStaffRightsGroups()
                            .Where(s => !s.Deleted)
                            .Select(Translate).ToList();
                    }
                });
            return result;
        }

        public StaffRightsGroupResponseDto Get(IApiContext apiContext, short rightsGroupId)
        {
            StaffRightsGroupResponseDto result =
                _apiInvoker.Invoke(apiContext, () =>
                {
                    using (BL.IContext context = BL.Context.Instance)
                    {
                        ValidateStaffRights(apiContext, context);
                        BL.Entities.IStaffRightsGroupEntity group =
                            context.GetStaffRightsGroup(rightsGroupId);
                        // Deleted groups are treated as absent, so a deleted id and an unknown id
                        // throw the same exception.
                        if (group == null || group.Deleted)
                        {
                            throw new System.Exception("Not a valid Rights Group Id");
                        }

                        return Translate(group);
                    }
                });
            return result;
        }

        public System.Collections.Generic.List<StaffRightsGroupResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize)
        {
            System.Collections.Generic.List<StaffRightsGroupResponseDto> result =
                _apiInvoker.Invoke(apiContext, () =>
                {
                    using (BL.IContext context = BL.Context.Instance)
                    {
                        ValidateStaffRights(apiContext, context);
                        // Paging and its bounds are handled by the context; the returned page is
                        // mapped as it comes, with no Deleted filter applied here.
                        return
                            context.GetPageStaffRightsGroup(pageNumber, pageSize).Select(Translate).ToList();
                    }
                });
            return result;
        }

        private StaffRightsGroupResponseDto Translate(BL.Entities.IStaffRightsGroupEntity entity)
        {
            try
            {
                return new StaffRightsGroupResponseDto
                {
                    StaffGroupId = entity.StaffGroupId,
                    Name = entity.Name,
                    Description = entity.Description,
                    LastChangedDate = entity.LastChangedDate
                };
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validates staff rights as per requirement i.e specifically for this use case.
        /// </summary>
        private static void ValidateStaffRights(IApiContext apiContext, BL.IContext entityContext)
        {
            // A missing context of either kind is reported as insufficient rights rather than as a
            // null argument.
            if (apiContext == null || entityContext == null)
            {
                throw new System.UnauthorizedAccessException(Resource.InsufficientRights);
            }

            BL.Entities.IStaffEntity staff = entityContext.GetStaff(apiContext.StaffGuid);
            // Only staff whose group id is exactly 0 pass; a staff member with no group, or with
            // group id 1, is rejected the same way as an unknown staff guid.
            if (staff == null || staff.StaffGroup == null || staff.StaffGroup.StaffGroupId != 0)
            {
                throw new System.UnauthorizedAccessException(Resource.InsufficientRights);
            }
        }
    }
}
