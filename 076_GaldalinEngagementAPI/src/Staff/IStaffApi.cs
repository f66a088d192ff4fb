using System;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Staff
{
    /// <summary>
    /// Contract for staff operations; every call takes the caller's API context first. Staff
    /// members are keyed by StaffGuid, while titles and departments are keyed by short ids. Note
    /// that GetStaffLastKnownUseDate takes a plain Guid rather than a StaffGuid, so callers holding
    /// a StaffGuid must pass its underlying value.
    /// </summary>
    public interface IStaffApi
    {
        /// <summary>
        /// Returns list of all staff members
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<StaffResponseDto> GetAll(IApiContext apiContext);

        /// <summary>
        /// Returns staff by staff guid
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="staffGuid"></param>
        /// <returns></returns>
        StaffResponseDto Get(IApiContext apiContext, StaffGuid staffGuid);

        /// <summary>
        /// Adds staff
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Add(IApiContext apiContext, StaffAddRequestDto request);

        /// <summary>
        /// Updates staff
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Update(IApiContext apiContext, StaffUpdateRequestDto request);

        /// <summary>
        /// Returns list of all staff Titles
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<StaffTitleResponseDto> GetAllStaffTitles(IApiContext apiContext);

        /// <summary>
        /// Returns staff title by staff title id
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="staffTitleId"></param>
        /// <returns></returns>
        StaffTitleResponseDto GetStaffTitle(IApiContext apiContext, short staffTitleId);

        /// <summary>
        /// Returns list of all available departments
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<StaffDepartmentResponseDto> GetAllStaffDepartments(IApiContext apiContext);

        /// <summary>
        /// Returns staff department by department id
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        StaffDepartmentResponseDto GetStaffDepartment(IApiContext apiContext, short departmentId);

        /// <summary>
        /// Returns staff last known use date
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="staffGuid"></param>
        /// <returns></returns>
        GetStaffLastKnownUseDateResponseDto GetStaffLastKnownUseDate(IApiContext apiContext, Guid staffGuid);

        /// <summary>
        /// Deletes staff
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="staffGuid"></param>
        void DeleteStaff(IApiContext apiContext, StaffGuid staffGuid);

        /// <summary>
        /// Returns one page of staff members for the given page number and page size. Whether
        /// numbering starts at zero or one, and what happens with non-positive values, is left to
        /// the implementation.
        /// </summary>
        List<StaffResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize);
    }
}
