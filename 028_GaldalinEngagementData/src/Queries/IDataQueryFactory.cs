/*
 * Single factory for the data query interfaces, with one Create method per interface, spanning the
 * WmAdmin, WmBin, KCAdmin and KCBin namespaces it imports. Callers obtain a query object here and
 * then use it; where that interface extends IDataQueries, reads go through the GetAll,
 * GetAll(keys) and GetAllKeys trio. None of the methods take arguments, so any connection or
 * context a query needs has to come from the factory's implementation.
 */
using Galdalin.Engagement.Data.Queries.KCAdmin;
using Galdalin.Engagement.Data.Queries.KCBin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;

namespace Galdalin.Engagement.Data.Queries
{
    public interface IDataQueryFactory
    {
        IFirmDataQueries CreateFirmDataQueries();
        IOfficeServerDataQueries CreateOfficeServerDataQueries();
        /// <summary>
        /// Central and local file rooms each have a room query and a room-client query, matching
        /// the CentralFileRoomClient and LocalFileRoomClient caches on IDataContext.
        /// </summary>
        ICentralFileRoomDataQueries CreateCentralFileRoomDataQueries();
        ICentralFileRoomClientDataQueries CreateCentralFileRoomClientDataQueries();
        ILocalFileRoomDataQueries CreateLocalFileRoomDataQueries();
        ILocalFileRoomClientDataQueries CreateLocalFileRoomClientDataQueries();
        IClientGroupDataQueries CreateClientGroupDataQueries();
        IClientDataQueries CreateClientDataQueries();
        IClientAddressDataQueries CreateClientAddressDataQueries();
        IClientPhoneDataQueries CreateClientPhoneDataQueries();
        IClientContactDataQueries CreateClientContactDataQueries();
        IClientContactPhoneDataQueries CreateClientContactPhoneDataQueries();
        IEntityTypeDataQueries CreateEntityTypeDataQueries();
        IIndustryTypeDataQueries CreateIndustryTypeDataQueries();
        /// <summary>
        /// Binder queries key on a (file room guid, binder guid) pair and return BinderDataModels
        /// bundles rather than single rows.
        /// </summary>
        IBinderDataQueries CreateBinderDataQueries();
        IBinderTypeDataQueries CreateBinderTypeDataQueries();
        ISystemBinderStatusDataQueries CreateSystemBinderStatusDataQueries();
        ICustomBinderStatusDataQueries CreateCustomBinderStatusDataQueries();
        IBinderTeamDataQueries CreateBinderTeamDataQueries();
        /// <summary>
        /// IDataContext also exposes this return type, along with the alternate rights group and
        /// workpaper ones, through its own Get accessors.
        /// </summary>
        IBinderStaffDataQueries CreateBinderStaffDataQueries();
        IBinDataQueries CreateBinDataQueries();
        IBinderStaffAlternateRightsGroupDataQueries CreateBinderStaffAlternateRightsGroupDataQueries();
        IBinderSyncHistoryDataQueries CreateBinderSyncHistoryDataQueries();
        IBinderLastSyncDateDataQueries CreateBinderLastSyncDateDataQueries();
        ITabDataQueries CreateTabDataQueries();
        ITabNoteDataQueries CreateTabNoteDataQueries();
        ITabNoteToDataQueries CreateTabNoteToDataQueries();
        IWorkpaperDataQueries CreateWorkpaperDataQueries();
        IWorkpaperHistoryDataQueries CreateWorkpaperHistoryDataQueries();
        IWorkpaperSignOffDataQueries CreateWorkpaperSignOffDataQueries();
        IWorkpaperNoteDataQueries CreateWorkpaperNoteDataQueries();
        IWorkpaperNoteToDataQueries CreateWorkpaperNoteToDataQueries();
        IConflictWorkpaperDataQueries CreateConflictWorkpaperDataQueries();
        ITeamDataQueries CreateTeamDataQueries();
        IStaffTeamAssignmentDataQueries CreateStaffTeamAssignmentDataQueries();
        IStaffRightsGroupDataQueries CreateStaffRightsGroupDataQueries();
        IStaffRightsGroupAssignmentDataQueries CreateStaffRightsGroupAssignmentDataQueries();
        IStaffDataQueries CreateStaffDataQueries();
        IStaffPhoneDataQueries CreateStaffPhoneDataQueries();
        IDepartmentDataQueries CreateDepartmentDataQueries();
        IPositionDataQueries CreatePositionDataQueries();
        ILicenseTypeDataQueries CreateLicenseTypeDataQueries();
        ILicenseDataQueries CreateLicenseDataQueries();
        IGlobalOptionDataQueries CreateGlobalOptionsDataQueries();

        //KC BIN Data Queries
        IKnowledgeCoachDataQueries CreateKnowledgeCoachDataQueries();

        //KC Admin Data Querries
        IKCBinderDataQueries CreateKCBinderDataQueries();
        /// <summary>
        /// These sit under the KC Admin heading, yet the interfaces returned here and on the next
        /// line are declared in the KCBin namespace.
        /// </summary>
        IBinderData_WorkpaperDataQueries CreateBinderDataWorkpaperDataQueries();
        IKCWorkpaperOtherInfoDataQueries CreateKCWorkpaperOtherInfoDataQueries();
        /// <summary>
        /// Title queries take a title version guid, and the next year's title comes back as a
        /// string rather than a model.
        /// </summary>
        IKCTitleDataQueries CreateKCTitleDataQueries();
    }
}
