/*
 * Declares the factory that turns guids, ids or loaded data models into this layer's business
 * entities. These range from firms and file rooms down to workpapers, notes, staff, licenses and
 * Knowledge Coach records. Initialize hands the factory an entity query factory and the shared
 * IContext. Creators for child entities take the parent entity as an argument, binding each tab,
 * workpaper or note to the binder or workpaper that owns it. Lookups such as binder types,
 * departments and positions are built only from their lookup data models.
 */
using System;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.Data.DataModels.KCBin;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IEntityFactory
    {
        /// <summary>
        /// None of the Create methods takes a query factory or context, so this call is the only
        /// way an implementation receives them.
        /// </summary>
        void Initialize(IEntityQueryFactory entityQueryFactory, IContext context);

        /// <summary>
        /// Many entities have two overloads: one takes a guid or id and loads the data, the other
        /// takes a data model already in hand.
        /// </summary>
        IFirmEntity CreateFirm(FirmGuid firmGuid);
        IFirmEntity CreateFirm(FirmDataModel dataModel);

        IOfficeServerEntity CreateOfficeServer(OfficeServerGuid officeServerGuid);
        IOfficeServerEntity CreateOfficeServer(CFRServerDataModel dataModel);

        ICentralFileRoomEntity CreateCentralFileRoom(FileRoomGuid fileRoomGuid);
        ICentralFileRoomEntity CreateCentralFileRoom(CFRDataModel dataModel);

        ILocalFileRoomEntity CreateLocalFileRoom(FileRoomGuid fileRoomGuid);
        ILocalFileRoomEntity CreateLocalFileRoom(LFRDataModel dataModel);

        IClientGroupEntity CreateClientGroup(ClientGuid clientGuid);
        IClientGroupEntity CreateClientGroup(ClientGroupDataModel dataModel);

        IClientEntity CreateClient(ClientGuid clientGuid);
        IClientEntity CreateClient(ClientDataModel dataModel);
        IClientContactEntity CreateClientContact(ClientContactGuid clientContactGuid, IClientEntity client);
        IClientContactEntity CreateClientContact(ClientContactDataModel dataModel, IClientEntity client);

        IEntityTypeEntity CreateEntityType(LU_EntityTypeDataModel dataModel);

        IIndustryTypeEntity CreateIndustryType(LU_IndustryTypeDataModel dataModel);

        /// <summary>
        /// The guid overload needs the file room guid as well, matching IContext.GetBinder, so a
        /// binder is addressed by both keys together.
        /// </summary>
        IBinderEntity CreateBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        IBinderEntity CreateBinder(BinderDataModels dataModels);

        IBinderTypeEntity CreateBinderType(LU_BinderTypeDataModel dataModel);

        /// <summary>
        /// A binder status can be built from either the system or the custom status lookup model,
        /// and both yield the same IBinderStatusEntity type.
        /// </summary>
        IBinderStatusEntity CreateBinderStatus(LU_SystemBinderStatusDataModel dataModel);
        IBinderStatusEntity CreateBinderStatus(LU_CustomBinderStatusDataModel dataModel);

        /// <summary>
        /// Tabs, like workpapers below, take the owning binder along with their data, which ties
        /// each child to that parent.
        /// </summary>
        ITabEntity CreateTab(IBinderEntity binder, TabDataModel dataModel);
        ITabNoteEntity CreateTabNote(TabNoteDataModel dataModel);
        ITabNoteToEntity CreateTabNoteTo(TabNoteToDataModel dataModel);

        IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperDataModels dataModels);
        IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);

        /// <summary>
        /// History, sign-off and note entities take the workpaper they belong to, while the note-to
        /// entities take only their data model.
        /// </summary>
        IWorkpaperHistoryEntity CreateWorkpaperHistory(IWorkpaperEntity workpaper, DocHistDataModel dataModel);
        IWorkpaperSignOffEntity CreateWorkpaperSignOff(IWorkpaperEntity workpaper, DocSignOffDataModel dataModel);
        IWorkpaperNoteEntity CreateWorkpaperNote(IWorkpaperEntity workpaper, DocNoteDataModel dataModel);
        IWorkpaperNoteToEntity CreateWorkpaperNoteTo(NoteToDataModel dataModel);

        /// <summary>
        /// Conflict workpapers come back as IWorkpaperEntity too, built from a
        /// DocConflictDataModel, the same type held in IBinderEntity.ConflictWorkpapers.
        /// </summary>
        IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, DocConflictDataModel dataModel);
        IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);

        ITeamEntity CreateTeam(TeamGuid teamGuid);
        ITeamEntity CreateTeam(TeamDataModel dataModel);

        /// <summary>
        /// Rights groups are keyed by a short id, the same key IContext.GetStaffRightsGroup uses.
        /// </summary>
        IStaffRightsGroupEntity CreateStaffRightsGroup(short staffRightsGroupid);
        IStaffRightsGroupEntity CreateStaffRightsGroup(LU_RightsGroupDataModel dataModel);

        IStaffEntity CreateStaff(StaffGuid staffGuid);
        IStaffEntity CreateStaff(StaffDataModel dataModel);

        IDepartmentEntity CreateDepartment(LU_DepartmentDataModel dataModel);

        IPositionEntity CreatePosition(LU_StaffTitleDataModel dataModel);
        ILicenseTypeEntity CreateLicenseType(LU_LicenseTypeDataModel dataModel);
        ILicenseEntity CreateLicense(LicenseDataModel dataModel);
        IGlobalOptionEntity CreateGlobalOption(GlobalOptionDataModel dm);

        #region Knowledge Coach

        /// <summary>
        /// Knowledge Coach entities are created only from data models; neither has a guid overload.
        /// </summary>
        IKnowledgeCoachEntity CreateKnowledgeCoachEntity(KnowledgeCoachDataModel dataModel);
        IBinderData_WorkpaperEntity CreateBinderData_WorkpaperEntity(KCBinderData_WorkpaperDataModel dataModel);

        #endregion Knowledge Coach
    }

    /// <summary>
    /// Entity type lookup returned by IClientEntity.EntityType, keyed by a short id.
    /// </summary>
    public interface IEntityTypeEntity : IComparable
    {
        short EntityTypeId { get; }
        string Name { get; }
        string Description { get; }
    }
}
