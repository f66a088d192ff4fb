/*
 * Declares the session object the business layer works through. It carries a timestamp, a request
 * sink and the data context. It also has getters that return firms, file rooms, clients, binders,
 * staff, lookups, licenses, global options and Knowledge Coach data as entities. Most getters come
 * in all-items, single-key and paged forms. ClearCachedData and the narrower ClearCached methods
 * sit beside them, so a getter's result may come from a cache that those calls reset.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.Data.DataModels.KCAdmin;

namespace Galdalin.Engagement.BL
{
    /// <summary>
    /// The context is IDisposable, so whoever creates one is responsible for disposing it.
    /// </summary>
    public interface IContext : IDisposable
    {
        /// <summary>
        /// TimeStamp has no setter; UpdateTimeStamp is the member that refreshes it.
        /// </summary>
        DateTime TimeStamp { get; }
        IRequestSink RequestSink { get; }
        IDataContext DataContext { get; }

        void UpdateTimeStamp();
        /// <summary>
        /// This clears everything cached, while the ClearCached methods below each reset a single
        /// area: licenses, binders, clients or staff.
        /// </summary>
        void ClearCachedData();
        List<IFirmEntity> GetAllFirms();
        IFirmEntity GetFirm(FileRoomGuid fileRoomGuid);
        IFirmEntity GetFirm();
        List<IOfficeServerEntity> GetAllOfficeServers();
        IOfficeServerEntity GetOfficeServer(OfficeServerGuid officeServerGuid);
        List<ICentralFileRoomEntity> GetAllCentralFileRooms();
        ICentralFileRoomEntity GetCentralFileRoom(FileRoomGuid fileRoomGuid);
        List<ILocalFileRoomEntity> GetAllLocalFileRooms();
        ILocalFileRoomEntity GetLocalFileRoom(FileRoomGuid fileRoomGuid);
        /// <summary>
        /// A local file room can also be found by its staff owner plus a machine name string, such
        /// as IWrapEnvironment.MachineName.
        /// </summary>
        ILocalFileRoomEntity GetLocalFileRoom(StaffGuid staffGuid, string machineName);
        List<IClientEntity> GetAllClients();
        /// <summary>
        /// This overload takes a FileRoomGuid to limit clients to one file room; GetAllBinders has
        /// the same pair of forms.
        /// </summary>
        List<IClientEntity> GetAllClients(FileRoomGuid fileroomGuid);
        IClientEntity GetClient(ClientGuid clientGuid);
        IEntityTypeEntity GetEntityType(short entityTypeId);
        List<IEntityTypeEntity> GetAllEntityTypes();
        IIndustryTypeEntity GetIndustryType(short industryTypeId);
        List<IIndustryTypeEntity> GetAllIndustryTypes();
        List<IBinderEntity> GetAllBinders();
        List<IBinderEntity> GetAllBinders(FileRoomGuid fileRoomGuid);
        /// <summary>
        /// Needs both keys, like the guid overload of IEntityFactory.CreateBinder.
        /// </summary>
        IBinderEntity GetBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        List<IBinderTypeEntity> GetAllBinderTypes();
        IBinderTypeEntity GetBinderType(short binderTypeId);
        IBinderStatusEntity GetBinderStatus(short binderStatusId);
        List<ITeamEntity> GetAllTeams();
        ITeamEntity GetTeam(TeamGuid teamGuid);
        List<IStaffRightsGroupEntity> GetAllStaffRightsGroups();
        IStaffRightsGroupEntity GetStaffRightsGroup(short staffRightsGroupId);
        List<IStaffEntity> GetAllStaff();
        IStaffEntity GetStaff(StaffGuid staffGuid);
        List<IDepartmentEntity> GetAllDepartments();
        IDepartmentEntity GetDepartment(short departmentId);
        List<IPositionEntity> GetAllPositions();
        IPositionEntity GetPosition(short positionId);
        List<ILicenseTypeEntity> GetAllLicenseTypes();
        ILicenseTypeEntity GetLicenseType(LicenseGuid licenseGuid);
        List<ILicenseEntity> GetAllLicenses();
        ILicenseEntity GetLicense(LicenseAssignmentGuid licenseAssignmentGuid);
        /// <summary>
        /// Returns a path string for a file room, the kind of value the path helpers take as
        /// fileRoomWorkpapersPath.
        /// </summary>
        string GetFileRoomWorkpaperPath(FileRoomGuid fileRoomId);
        List<IGlobalOptionEntity> GetGlobalOptions();
        /// <summary>
        /// Looks up staff by a login string rather than by StaffGuid.
        /// </summary>
        IStaffEntity GetStaffByUserId(string login);
        IGlobalOptionEntity GetGlobalOption(GlobalOptionIds id);
        /// <summary>
        /// Passes a global option change request to the context; NotifyStaffXmlDataChange is the
        /// argument-free counterpart for staff XML data.
        /// </summary>
        void Notify(ChangeGlobalOptionDataRequest dataRequest);
        void NotifyStaffXmlDataChange();
        void ClearCachedLicenses();
        void ClearCachedBinders();
        void ClearCachedClients();
        void ClearCachedStaff();
        /// <summary>
        /// Takes a plain Guid for the staff id, unlike GetStaff, which takes a StaffGuid.
        /// </summary>
        List<IStaffEntity> GetStaffOtherByInitials(Guid staffId, string initials);

        /// <summary>
        /// Each paged getter takes a page number and a page size. Whether pageNumber starts at 0 or
        /// 1 is set by the implementation, so check that before relying on the first page.
        /// </summary>
        List<IStaffEntity> GetPageStaff(int pageNumber, int pageSize);
        List<IBinderTypeEntity> GetPageBinderTypes(int pageNumber, int pageSize);
        List<IBinderEntity> GetPageBinder(int pageNumber, int pageSize);
        List<IClientEntity> GetPageClient(int pageNumber, int pageSize);
        List<ILocalFileRoomEntity> GetPageLocalFileRooms(int pageNumber, int pageSize);
        List<ICentralFileRoomEntity> GetPageCentralFileRooms(int pageNumber, int pageSize);
        List<IFirmEntity> GetPageFirms(int pageNumber, int pageSize);
        List<ILicenseEntity> GetPageLicense(int pageNumber, int pageSize);
        List<ILicenseTypeEntity> GetPageLicenseTypes(int pageNumber, int pageSize);
        List<IDepartmentEntity> GetPageDepartments(int pageNumber, int pageSize);
        List<IEntityTypeEntity> GetPageEntityType(int pageNumber, int pageSize);
        List<IGlobalOptionEntity> GetPageGlobalOptions(int pageNumber, int pageSize);
        List<IIndustryTypeEntity> GetPageIndustryTypes(int pageNumber, int pageSize);
        List<IOfficeServerEntity> GetPageOfficeServer(int pageNumber, int pageSize);
        List<IPositionEntity> GetPagePosition(int pageNumber, int pageSize);
        List<IStaffRightsGroupEntity> GetPageStaffRightsGroup(int pageNumber, int pageSize);
        List<ITeamEntity> GetPageTeams(int pageNumber, int pageSize);

        #region Knowledge Coach

        /// <summary>
        /// Returns the Knowledge Coach link for a binder in a file room; its KCBinderGUID is the
        /// plain Guid that GetAllKCWorkpapers takes.
        /// </summary>
        IKnowledgeCoachEntity GetKnowledgeCoachEntity(BinderGuid binderId, FileRoomGuid fileRoomId);
        List<IBinderData_WorkpaperEntity> GetAllKCWorkpapers(Guid kcBinderGuid);

        /// <summary>
        /// Both guids are nullable, so a caller may pass either one, both or neither.
        /// </summary>
        string GetKCWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid);
        /// <summary>
        /// Looks up a title by its version guid; GetNextYearKCTile also takes a version guid but
        /// returns a string.
        /// </summary>
        KCTitleDataModel GetCurrentKCTitle(Guid titleVersion);
        string GetNextYearKCTile(Guid titleVersionID);

        #endregion Knowledge Coach
    }
}
