/*
 * Exposes an IContext by forwarding each member to the Instance supplied by its
 * DisposableSingletonHandle<IContext> base, so callers can hold the handle where a context is
 * expected. Apart from GetGlobalOption, every method and property calls the same-named member of
 * Instance with its arguments unchanged and returns its result, adding no caching, checks or error
 * handling. The class declares no fields of its own: cached data, timestamps and change
 * notifications all live in Instance, and the handle's lifetime and disposal come from the base
 * type.
 */
namespace Galdalin.Engagement.BL
{
    using Features.KnowledgeCoach;
    using CommonLibrary;
    using CommonLibrary.Infrastructure;
    using CommonLibrary.Infrastructure.Requests;
    using Data;
    using Data.Commands;
    using Data.DataModels.KCAdmin;
    using Entities;
    using Infrastructure.Enums;
    using Infrastructure.Guids;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Deriving from the handle base while also implementing IContext lets this object stand in for
    /// the context itself. A member added to IContext is meant to get a one-line pass-through here
    /// in the same pattern, so the handle stays a thin proxy.
    /// </summary>
    public class ContextHandle : DisposableSingletonHandle<IContext>, IContext
    {
        /// <summary>
        /// Read from Instance on every access rather than captured, so a read after UpdateTimeStamp
        /// sees whatever value Instance stored.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return Instance.TimeStamp;
            }
        }

        /// <summary>
        /// The handle keeps no timestamp of its own, so the update is visible to every holder of
        /// the same Instance, not just to this handle.
        /// </summary>
        public void UpdateTimeStamp()
        {
            Instance.UpdateTimeStamp();
        }

        public IRequestSink RequestSink
        {
            get
            {
                return Instance.RequestSink;
            }
        }

        public IDataContext DataContext
        {
            get
            {
                return Instance.DataContext;
            }
        }

        /// <summary>
        /// Clears whatever Instance caches in general; the narrower ClearCached* methods further
        /// down also go straight to Instance, and which data each one drops is decided there.
        /// </summary>
        public void ClearCachedData()
        {
            Instance.ClearCachedData();
        }

        #region Firm data

        public List<IFirmEntity> GetAllFirms()
        {
            return Instance.GetAllFirms();
        }

        /// <summary>
        /// Two overloads reach Instance separately. The parameterless one adds no default file room
        /// here; Instance alone decides which firm it returns.
        /// </summary>
        public IFirmEntity GetFirm(FileRoomGuid fileRoomGuid)
        {
            return Instance.GetFirm(fileRoomGuid);
        }

        public IFirmEntity GetFirm()
        {
            return Instance.GetFirm();
        }
        #endregion

        #region OfficeServer

        public List<IOfficeServerEntity> GetAllOfficeServers()
        {
            return Instance.GetAllOfficeServers();
        }

        public IOfficeServerEntity GetOfficeServer(OfficeServerGuid officeServerGuid)
        {
            return Instance.GetOfficeServer(officeServerGuid);
        }
        #endregion

        #region CentralFileRoom

        public List<ICentralFileRoomEntity> GetAllCentralFileRooms()
        {
            return Instance.GetAllCentralFileRooms();
        }

        public ICentralFileRoomEntity GetCentralFileRoom(FileRoomGuid fileRoomGuid)
        {
            return Instance.GetCentralFileRoom(fileRoomGuid);
        }
        #endregion

        #region LocalFileRoom

        public List<ILocalFileRoomEntity> GetAllLocalFileRooms()
        {
            return Instance.GetAllLocalFileRooms();
        }

        public ILocalFileRoomEntity GetLocalFileRoom(FileRoomGuid fileRoomGuid)
        {
            return Instance.GetLocalFileRoom(fileRoomGuid);
        }

        /// <summary>
        /// Looks up a local file room by the pair of staff guid and machine name. The string is
        /// passed as given, so casing, empty names and a missing match are handled by Instance.
        /// </summary>
        public ILocalFileRoomEntity GetLocalFileRoom(StaffGuid staffGuid, string machineName)
        {
            return Instance.GetLocalFileRoom(staffGuid, machineName);
        }
        #endregion

        #region Client

        public List<IClientEntity> GetAllClients()
        {
            return Instance.GetAllClients();
        }

        public List<IClientEntity> GetAllClients(FileRoomGuid fileRoomGuid)
        {
            return Instance.GetAllClients(fileRoomGuid);
        }

        public IClientEntity GetClient(ClientGuid clientGuid)
        {
            return Instance.GetClient(clientGuid);
        }
        #endregion

        #region EntityType

        /// <summary>
        /// Short ids here and in the lookups below are forwarded untouched; whether an unknown id
        /// yields null or an exception depends on Instance.
        /// </summary>
        public IEntityTypeEntity GetEntityType(short entityTypeId)
        {
            return Instance.GetEntityType(entityTypeId);
        }

        public List<IEntityTypeEntity> GetAllEntityTypes()
        {
            return Instance.GetAllEntityTypes();
        }
        #endregion

        #region IndustryType

        public IIndustryTypeEntity GetIndustryType(short industryTypeId)
        {
            return Instance.GetIndustryType(industryTypeId);
        }

        public List<IIndustryTypeEntity> GetAllIndustryTypes()
        {
            return Instance.GetAllIndustryTypes();
        }
        #endregion

        #region Binder

        public List<IBinderEntity> GetAllBinders()
        {
            return Instance.GetAllBinders();
        }

        /// <summary>
        /// Same lookup as the parameterless overload but limited to one file room; the lower-case
        /// parameter name has no effect on the call.
        /// </summary>
        public List<IBinderEntity> GetAllBinders(FileRoomGuid fileroomguid)
        {
            return Instance.GetAllBinders(fileroomguid);
        }

        /// <summary>
        /// A binder is found by both its file room and its own guid, and both are handed on in that
        /// order.
        /// </summary>
        public IBinderEntity GetBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            return Instance.GetBinder(fileRoomGuid, binderGuid);
        }
        #endregion

        #region BinderType

        public List<IBinderTypeEntity> GetAllBinderTypes()
        {
            return Instance.GetAllBinderTypes();
        }

        public IBinderTypeEntity GetBinderType(short binderTypeId)
        {
            return Instance.GetBinderType(binderTypeId);
        }
        #endregion

        #region BinderStatus

        public IBinderStatusEntity GetBinderStatus(short binderStatusId)
        {
            return Instance.GetBinderStatus(binderStatusId);
        }
        #endregion

        #region Team

        public List<ITeamEntity> GetAllTeams()
        {
            return Instance.GetAllTeams();
        }

        public ITeamEntity GetTeam(TeamGuid teamGuid)
        {
            return Instance.GetTeam(teamGuid);
        }
        #endregion

        #region StaffRightsGroup

        public List<IStaffRightsGroupEntity> GetAllStaffRightsGroups()
        {
            return Instance.GetAllStaffRightsGroups();
        }

        public IStaffRightsGroupEntity GetStaffRightsGroup(short staffRightsGroupId)
        {
            return Instance.GetStaffRightsGroup(staffRightsGroupId);
        }

        #endregion

        #region Staff

        public List<IStaffEntity> GetAllStaff()
        {
            return Instance.GetAllStaff();
        }

        public IStaffEntity GetStaff(StaffGuid staffGuid)
        {
            return Instance.GetStaff(staffGuid);
        }
        #endregion

        #region Department

        public List<IDepartmentEntity> GetAllDepartments()
        {
            return Instance.GetAllDepartments();
        }

        public IDepartmentEntity GetDepartment(short departmentId)
        {
            return Instance.GetDepartment(departmentId);
        }
        #endregion

        #region Position

        public List<IPositionEntity> GetAllPositions()
        {
            return Instance.GetAllPositions();
        }

        public IPositionEntity GetPosition(short positionId)
        {
            return Instance.GetPosition(positionId);
        }
        #endregion

        #region LicenseType

        public List<ILicenseTypeEntity> GetAllLicenseTypes()
        {
            return Instance.GetAllLicenseTypes();
        }

        public ILicenseTypeEntity GetLicenseType(LicenseGuid licenseGuid)
        {
            return Instance.GetLicenseType(licenseGuid);
        }
        #endregion

        #region License

        public List<ILicenseEntity> GetAllLicenses()
        {
            return Instance.GetAllLicenses();
        }

        public ILicenseEntity GetLicense(LicenseAssignmentGuid licenseAssignmentGuid)
        {
            return Instance.GetLicense(licenseAssignmentGuid);
        }
        #endregion

        #region GetFileRoomData
        /// <summary>
        /// The path string is returned exactly as Instance builds it; no normalising or existence
        /// check is done here.
        /// </summary>
        public string GetFileRoomWorkpaperPath(FileRoomGuid fileRoomId)
        {
            return Instance.GetFileRoomWorkpaperPath(fileRoomId);
        }
        #endregion

        #region Options
        public List<IGlobalOptionEntity> GetGlobalOptions()
        {
            return Instance.GetGlobalOptions();
        }

        /// <summary>
        /// The login string goes to Instance unchanged, so matching rules such as case sensitivity
        /// are Instance's.
        /// </summary>
        public IStaffEntity GetStaffByUserId(string login)
        {
            return Instance.GetStaffByUserId(login);
        }

        /// <summary>
        /// The only member with logic of its own. It fetches the full option list through
        /// GetGlobalOptions on every call and returns the first entry whose Id equals the argument,
        /// or null when none does. Example: for a list with Ids A, B, B, asking for B returns the
        /// first B and asking for C returns null. If the list itself were null, FirstOrDefault
        /// would throw ArgumentNullException.
        /// </summary>
        public IGlobalOptionEntity GetGlobalOption(GlobalOptionIds id)
        {
            return GetGlobalOptions().FirstOrDefault(o => o.Id == id);
        }

        /// <summary>
        /// Passes a global option change request to Instance; any refresh of cached options that
        /// follows happens there, not in this handle.
        /// </summary>
        public void Notify(ChangeGlobalOptionDataRequest dataRequest)
        {
            Instance.Notify(dataRequest);
        }

        /// <summary>
        /// Forwards the staff XML change signal with no payload; Instance decides what to reload.
        /// </summary>
        public void NotifyStaffXmlDataChange()
        {
            Instance.NotifyStaffXmlDataChange();
        }
        #endregion

        #region ClearCachedData
        /// <summary>
        /// These four clears act on Instance's caches, so data already handed out stays with its
        /// callers while later reads go back to Instance.
        /// </summary>
        public void ClearCachedLicenses()
        {
            Instance.ClearCachedLicenses();
        }

        public void ClearCachedBinders()
        {
            Instance.ClearCachedBinders();
        }

        public void ClearCachedClients()
        {
            Instance.ClearCachedClients();
        }

        public void ClearCachedStaff()
        {
            Instance.ClearCachedStaff();
        }
        #endregion

        #region  API 
        /// <summary>
        /// Passes the staff guid and initials through; which staff count as "other" and how
        /// initials are compared is defined by Instance.
        /// </summary>
        public List<IStaffEntity> GetStaffOtherByInitials(Guid staffId, string initials)
        {
            return Instance.GetStaffOtherByInitials(staffId, initials);
        }
        /// <summary>
        /// The paging methods from here to GetPageTeams pass pageNumber and pageSize unchanged.
        /// Zero, negative or oversized values are not checked here, and whether pages start at 0 or
        /// 1 is set by Instance.
        /// </summary>
        public List<IStaffEntity> GetPageStaff(int pageNumber, int pageSize)
        {
            return Instance.GetPageStaff(pageNumber, pageSize);
        }
        public List<IBinderTypeEntity> GetPageBinderTypes(int pageNumber, int pageSize)
        {
            return Instance.GetPageBinderTypes(pageNumber, pageSize);
        }
        public List<IBinderEntity> GetPageBinder(int pageNumber, int pageSize)
        {
            return Instance.GetPageBinder(pageNumber, pageSize);
        }
        public List<IClientEntity> GetPageClient(int pageNumber, int pageSize)
        {
            return Instance.GetPageClient(pageNumber, pageSize);
        }
        public List<ILocalFileRoomEntity> GetPageLocalFileRooms(int pageNumber, int pageSize)
        {
            return Instance.GetPageLocalFileRooms(pageNumber, pageSize);
        }
        public List<ICentralFileRoomEntity> GetPageCentralFileRooms(int pageNumber, int pageSize)
        {
            return Instance.GetPageCentralFileRooms(pageNumber, pageSize);
        }
        public List<IFirmEntity> GetPageFirms(int pageNumber, int pageSize)
        {
            return Instance.GetPageFirms(pageNumber, pageSize);
        }
        public List<ILicenseEntity> GetPageLicense(int pageNumber, int pageSize)
        {
            return Instance.GetPageLicense(pageNumber, pageSize);
        }
        public List<ILicenseTypeEntity> GetPageLicenseTypes(int pageNumber, int pageSize)
        {
            return Instance.GetPageLicenseTypes(pageNumber, pageSize);
        }
        public List<IDepartmentEntity> GetPageDepartments(int pageNumber, int pageSize)
        {
            return Instance.GetPageDepartments(pageNumber, pageSize);
        }
        public List<IEntityTypeEntity> GetPageEntityType(int pageNumber, int pageSize)
        {
            return Instance.GetPageEntityType(pageNumber, pageSize);
        }
        public List<IGlobalOptionEntity> GetPageGlobalOptions(int pageNumber, int pageSize)
        {
            return Instance.GetPageGlobalOptions(pageNumber, pageSize);
        }
        public List<IIndustryTypeEntity> GetPageIndustryTypes(int pageNumber, int pageSize)
        {
            return Instance.GetPageIndustryTypes(pageNumber, pageSize);
        }
        public List<IOfficeServerEntity> GetPageOfficeServer(int pageNumber, int pageSize)
        {
            return Instance.GetPageOfficeServer(pageNumber, pageSize);
        }
        public List<IPositionEntity> GetPagePosition(int pageNumber, int pageSize)
        {
            return Instance.GetPagePosition(pageNumber, pageSize);
        }
        public List<IStaffRightsGroupEntity> GetPageStaffRightsGroup(int pageNumber, int pageSize)
        {
            return Instance.GetPageStaffRightsGroup(pageNumber, pageSize);
        }
        public List<ITeamEntity> GetPageTeams(int pageNumber, int pageSize)
        {
            return Instance.GetPageTeams(pageNumber, pageSize);
        }
            #endregion

        #region Knowledge Coach

        /// <summary>
        /// Note the argument order: binder guid first, then file room guid, unlike GetBinder, which
        /// takes the file room first.
        /// </summary>
        public IKnowledgeCoachEntity GetKnowledgeCoachEntity(BinderGuid binderId, FileRoomGuid fileRoomId)
        {
            return Instance.GetKnowledgeCoachEntity(binderId, fileRoomId);
        }
        /// <summary>
        /// Takes a plain Guid rather than a BinderGuid, so the caller must pass the Knowledge Coach
        /// binder's raw id.
        /// </summary>
        public List<IBinderData_WorkpaperEntity> GetAllKCWorkpapers(Guid kcBinderGuid)
        {
            return Instance.GetAllKCWorkpapers(kcBinderGuid);
        }
        /// <summary>
        /// Both guids are nullable and forwarded as they are, nulls included; the handle does not
        /// require either one.
        /// </summary>
        public string GetKCWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid)
        {
            return Instance.GetKCWorkpaperOtherInfo(binderGuid, workPaperGuid);
        }
        /// <summary>
        /// Returns the title data model for the given title version straight from Instance.
        /// </summary>
        public KCTitleDataModel GetCurrentKCTitle(Guid titleVersion) 
        {
            return Instance.GetCurrentKCTitle(titleVersion);
        }
        /// <summary>
        /// Returns the string Instance produces for the given title version id; the handle does not
        /// inspect or parse it.
        /// </summary>
        public string GetNextYearKCTile(Guid titleVersionID) 
        {
            return Instance.GetNextYearKCTile(titleVersionID);
        }

        #endregion
    }
}
