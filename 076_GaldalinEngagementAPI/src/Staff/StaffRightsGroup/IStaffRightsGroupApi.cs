using System.Collections.Generic;

namespace Galdalin.Engagement.API.Staff.StaffRightsGroup
{
    /// <summary>
    /// Contract for reading staff rights groups. It only reads; it has no add, update or delete.
    /// Groups are keyed by a short id, not a guid.
    /// </summary>
    public interface IStaffRightsGroupApi
    {
        /// <summary>
        /// Returns list of all staff Rights Group
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<StaffRightsGroupResponseDto> GetAll(IApiContext apiContext);

        /// <summary>
        /// Returns Rights Group by StaffRights Group Guid
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="rightsGroupId"></param>
        /// <returns></returns>
        StaffRightsGroupResponseDto Get(IApiContext apiContext, short rightsGroupId);

        /// <summary>
        /// Returns one page of rights groups for the given page number and page size. Numbering
        /// base and range checks belong to the implementation.
        /// </summary>
        List<StaffRightsGroupResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize);
    }
}
