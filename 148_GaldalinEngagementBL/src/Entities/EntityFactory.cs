/*
 * Builds business-layer entity objects, either around a bare identifier or around a data model
 * already read from storage. Initialize must run first to store a query factory and a context.
 * Each Create method then asks that query factory for the matching queries object and passes it,
 * and in most cases the shared context, into the new entity's constructor. Overloads that take a
 * data model return null when the model is null, while overloads that take a guid build the entity
 * without any check. Child entities such as contacts, tabs, workpapers, notes and sign-offs also
 * receive their parent client, binder or workpaper.
 */
using Galdalin.Engagement.BL.Entities.impl;
using Galdalin.Engagement.BL.Entities.impl.WmAdmin;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.KCBin;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// PostSharp's logging aspect is applied to the class, so calls to its methods are logged
    /// without logging code in their bodies.
    /// </summary>
    [Log]
    public class EntityFactory : IEntityFactory
    {
        /// <summary>
        /// The same context reference is handed to every entity that takes one, so all entities
        /// built after one Initialize call share it.
        /// </summary>
        private IContext _context;
        /// <summary>
        /// Each Create method calls the matching Create...Queries method on this factory once per
        /// entity it builds. Lookup entities such as entity type and industry type skip this call.
        /// </summary>
        private IEntityQueryFactory _entityQueryFactory;
        private Boolean _isInitialized;

        /// <summary>
        /// Must be called before any Create method that uses the query factory. Without it,
        /// _entityQueryFactory is null and those calls throw a NullReferenceException. Calling it
        /// again replaces both references, but only for entities built afterwards; entities already
        /// built keep the queries object and context they were given.
        /// </summary>
        public void Initialize(IEntityQueryFactory entityQueryFactory, IContext context)
        {
            _entityQueryFactory = entityQueryFactory;
            _context = context;
            _isInitialized = true;
        }

        #region CREATE METHODS

        #region CREATE FIRM METHODS
        /// <summary>
        /// The guid is passed through without a check, so the entity is built around the key alone.
        /// Any loading of firm data is left to FirmEntity and its queries object.
        /// </summary>
        public IFirmEntity CreateFirm(FirmGuid firmGuid)
        {
            return new FirmEntity(firmGuid, _entityQueryFactory.CreateFirmQueries());
        }

        /// <summary>
        /// A null model returns null before the query factory is touched, so a lookup result can be
        /// passed straight in. For example, a missing row gives a null model and then a null
        /// entity, not an exception.
        /// </summary>
        public IFirmEntity CreateFirm(FirmDataModel dataModel)
        {
            return (dataModel == null ? null : new FirmEntity(dataModel, _entityQueryFactory.CreateFirmQueries()));
        }
        #endregion

        #region CREATE OFFICE SERVER METHODS
        /// <summary>
        /// Unlike the firm overloads, office server entities also receive the shared context.
        /// </summary>
        public IOfficeServerEntity CreateOfficeServer(OfficeServerGuid officeServerGuid)
        {
            return new OfficeServerEntity(officeServerGuid, _entityQueryFactory.CreateOfficeServerQueries(), _context);
        }

        /// <summary>
        /// The office server entity is built from a CFRServerDataModel, so that model type is what
        /// callers pass here.
        /// </summary>
        public IOfficeServerEntity CreateOfficeServer(CFRServerDataModel dataModel)
        {
            return (dataModel == null ? null : new OfficeServerEntity(dataModel, _entityQueryFactory.CreateOfficeServerQueries(), _context));
        }
        #endregion

        #region CENTRAL FILE ROOM METHODS
        /// <summary>
        /// A central file room is keyed by a FileRoomGuid, the same key type the local file room
        /// overloads take.
        /// </summary>
        public ICentralFileRoomEntity CreateCentralFileRoom(FileRoomGuid fileRoomGuid)
        {
            return new CentralFileRoomEntity(fileRoomGuid, _entityQueryFactory.CreateCentralFileRoomQueries(), _context);
        }

        public ICentralFileRoomEntity CreateCentralFileRoom(CFRDataModel dataModel)
        {
            return (dataModel == null ? null : new CentralFileRoomEntity(dataModel, _entityQueryFactory.CreateCentralFileRoomQueries(), _context));
        }
        #endregion

        #region LOCAL FILE ROOM METHODS
        /// <summary>
        /// Local and central file rooms share the FileRoomGuid key type, so the method chosen, not
        /// the guid, decides which entity type is built.
        /// </summary>
        public ILocalFileRoomEntity CreateLocalFileRoom(FileRoomGuid fileRoomGuid)
        {
            return new LocalFileRoomEntity(fileRoomGuid, _entityQueryFactory.CreateLocalFileRoomQueries(), _context);
        }

        public ILocalFileRoomEntity CreateLocalFileRoom(LFRDataModel dataModel)
        {
            return (dataModel == null ? null : new LocalFileRoomEntity(dataModel, _entityQueryFactory.CreateLocalFileRoomQueries(), _context));
        }
        #endregion

        #region CREATE CLIENT GROUP METHODS
        /// <summary>
        /// A client group is created from a ClientGuid, not from a separate group key type.
        /// </summary>
        public IClientGroupEntity CreateClientGroup(ClientGuid clientGuid)
        {
            return new ClientGroupEntity(clientGuid, _entityQueryFactory.CreateClientGroupQueries());
        }

        public IClientGroupEntity CreateClientGroup(ClientGroupDataModel dataModel)
        {
            return (dataModel == null ? null : new ClientGroupEntity(dataModel, _entityQueryFactory.CreateClientGroupQueries()));
        }
        #endregion

        #region CLIENT METHODS
        public IClientEntity CreateClient(ClientGuid clientGuid)
        {
            return new ClientEntity(clientGuid, _entityQueryFactory.CreateClientQueries(), _context);
        }

        public IClientEntity CreateClient(ClientDataModel dataModel)
        {
            return (dataModel == null ? null : new ClientEntity(dataModel, _entityQueryFactory.CreateClientQueries(), _context));
        }
        #endregion

        #region CREATE CLIENTCONTACT METHODS
        /// <summary>
        /// The contact receives its owning client entity instead of the context. It holds whatever
        /// client the caller passes, and that client is not checked here.
        /// </summary>
        public IClientContactEntity CreateClientContact(ClientContactGuid clientContactGuid, IClientEntity client)
        {
            return new ClientContactEntity(clientContactGuid, _entityQueryFactory.CreateClientContactQueries(), client);
        }

        public IClientContactEntity CreateClientContact(ClientContactDataModel dataModel, IClientEntity client)
        {
            return (dataModel == null ? null : new ClientContactEntity(dataModel, _entityQueryFactory.CreateClientContactQueries(), client));
        }
        #endregion

        #region CREATE ENTITY TYPE METHODS
        /// <summary>
        /// Lookup entities like this one take only their data model, with no queries object and no
        /// context.
        /// </summary>
        public IEntityTypeEntity CreateEntityType(LU_EntityTypeDataModel dataModel)
        {
            return (dataModel == null ? null : new EntityTypeEntity(dataModel));
        }
        #endregion

        #region CREATE INDUSTRY TYPE METHODS
        public IIndustryTypeEntity CreateIndustryType(LU_IndustryTypeDataModel dataModel)
        {
            return (dataModel == null ? null : new IndustryTypeEntity(dataModel));
        }
        #endregion

        #region CREATE BINDER METHODS
        /// <summary>
        /// A binder is identified by the pair of file room guid and binder guid. Both are passed
        /// through without a check.
        /// </summary>
        public IBinderEntity CreateBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            return new BinderEntity(fileRoomGuid, binderGuid, _entityQueryFactory.CreateBinderQueries(), _context);
        }

        /// <summary>
        /// BinderDataModels is one bundled argument; if it is null, no binder is built and null is
        /// returned.
        /// </summary>
        public IBinderEntity CreateBinder(BinderDataModels dataModels)
        {
            return (dataModels == null ? null : new BinderEntity(dataModels, _entityQueryFactory.CreateBinderQueries(), _context));
        }
        #endregion

        #region CREATE BINDER TYPE METHODS
        public IBinderTypeEntity CreateBinderType(LU_BinderTypeDataModel dataModel)
        {
            return (dataModel == null ? null : new BinderTypeEntity(dataModel));
        }
        #endregion

        #region CREATE BINDER STATUS METHODS

        /// <summary>
        /// The system and custom status overloads both produce a BinderStatusEntity, so callers see
        /// one status type whichever table the row came from.
        /// </summary>
        public IBinderStatusEntity CreateBinderStatus(LU_SystemBinderStatusDataModel dataModel)
        {
            return (dataModel == null ? null : new BinderStatusEntity(dataModel));
        }

        public IBinderStatusEntity CreateBinderStatus(LU_CustomBinderStatusDataModel dataModel)
        {
            return (dataModel == null ? null : new BinderStatusEntity(dataModel));
        }
        #endregion

        #region CREATE TAB METHODS
        /// <summary>
        /// Tabs can only be built from a data model. A null model returns null whatever the binder
        /// is, and the binder itself is not checked.
        /// </summary>
        public ITabEntity CreateTab(IBinderEntity binder, TabDataModel dataModel)
        {
            return (dataModel == null ? null : new TabEntity(binder, dataModel, _entityQueryFactory.CreateTabQueries(), _context));
        }
        #endregion

        #region CREATE TAB NOTE METHODS
        /// <summary>
        /// Tab notes get the context but no queries object.
        /// </summary>
        public ITabNoteEntity CreateTabNote(TabNoteDataModel dataModel)
        {
            return (dataModel == null ? null : new TabNoteEntity(dataModel, _context));
        }
        #endregion

        #region CREATE TABNOTETO METHODS
        public ITabNoteToEntity CreateTabNoteTo(TabNoteToDataModel dataModel)
        {
            return (dataModel == null ? null : new TabNoteToEntity(dataModel, _context));
        }
        #endregion

        #region CREATE WORKPAPER METHODS
        /// <summary>
        /// The parent binder is stored with the workpaper, so the workpaper can be placed without
        /// reloading its binder.
        /// </summary>
        public IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
        {
            return new WorkpaperEntity(binder, workpaperGuid, _entityQueryFactory.CreateWorkpaperQueries(), _context);
        }

        public IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperDataModels dataModels)
        {
            return (dataModels == null ? null : new WorkpaperEntity(binder, dataModels, _entityQueryFactory.CreateWorkpaperQueries(), _context));
        }
        #endregion

        #region CREATE WORKPAPER HISTORY METHODS
        /// <summary>
        /// History, sign-off and note-to entities below take only their model and the context, plus
        /// the parent workpaper where one is given. The workpaper note is the exception: it also
        /// gets a queries object.
        /// </summary>
        public IWorkpaperHistoryEntity CreateWorkpaperHistory(IWorkpaperEntity workpaper, DocHistDataModel dataModel)
        {
            return (dataModel == null ? null : new WorkpaperHistoryEntity(workpaper, dataModel, _context));
        }
        #endregion

        #region CREATE WORKPAPERSIGNOFF METHODS
        public IWorkpaperSignOffEntity CreateWorkpaperSignOff(IWorkpaperEntity workpaper, DocSignOffDataModel dataModel)
        {
            return (dataModel == null ? null : new WorkpaperSignOffEntity(workpaper, dataModel, _context));
        }
        #endregion

        #region CREATE WORKPAPERNOTE METHODS
        public IWorkpaperNoteEntity CreateWorkpaperNote(IWorkpaperEntity workpaper, DocNoteDataModel dataModel)
        {
            return (dataModel == null ? null : new WorkpaperNoteEntity(workpaper, dataModel, _entityQueryFactory.CreateWorkpaperNoteQueries(), _context));
        }
        #endregion

        #region CREATE WORKPAPERNOTETO METHODS
        public IWorkpaperNoteToEntity CreateWorkpaperNoteTo(NoteToDataModel dataModel)
        {
            return (dataModel == null ? null : new WorkpaperNoteToEntity(dataModel, _context));
        }
        #endregion

        #region CREATE CONFLICT WORKPAPER METHODS
        /// <summary>
        /// A ConflictWorkpaperEntity is returned through the general IWorkpaperEntity interface, so
        /// callers handle it like any other workpaper.
        /// </summary>
        public IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, DocConflictDataModel dataModel)
        {
            return (dataModel == null ? null : new ConflictWorkpaperEntity(binder, dataModel, _entityQueryFactory.CreateConflictWorkpaperQueries(), _context));
        }

        /// <summary>
        /// Unlike the other guid overloads, this one loads the model first, using
        /// binder.FileRoom.FileRoomGuid and binder.BinderGuid with the workpaper guid. The binder
        /// and its FileRoom must be non-null. If GetDataModel returns null, the overload above
        /// returns null. Two queries objects are requested: one for the lookup and one inside the
        /// delegated call.
        /// </summary>
        public IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
        {
            return CreateConflictWorkpaper(binder, _entityQueryFactory.CreateConflictWorkpaperQueries().GetDataModel(binder.FileRoom.FileRoomGuid, binder.BinderGuid, workpaperGuid));
        }
        #endregion

        #region CREATE TEAM METHODS
        public ITeamEntity CreateTeam(TeamGuid teamGuid)
        {
            return new TeamEntity(teamGuid, _entityQueryFactory.CreateTeamQueries(), _context);
        }

        public ITeamEntity CreateTeam(TeamDataModel dataModel)
        {
            return (dataModel == null ? null : new TeamEntity(dataModel, _entityQueryFactory.CreateTeamQueries(), _context));
        }
        #endregion

        #region CREATE STAFF RIGHTSGROUP METHODS
        /// <summary>
        /// Rights groups are keyed by an Int16 id, not by a guid type. Each entity gets its own new
        /// RightsBuilder instead of a shared one.
        /// </summary>
        public IStaffRightsGroupEntity CreateStaffRightsGroup(Int16 staffRightsGroupid)
        {
            return new StaffRightsGroupEntity(staffRightsGroupid, _entityQueryFactory.CreateStaffRightsGroupQueries(), _context, new RightsBuilder());
        }

        public IStaffRightsGroupEntity CreateStaffRightsGroup(LU_RightsGroupDataModel dataModel)
        {
            return (dataModel == null ? null : new StaffRightsGroupEntity(dataModel, _entityQueryFactory.CreateStaffRightsGroupQueries(), _context, new RightsBuilder()));
        }
        #endregion

        #region CREATE STAFF METHODS
        public IStaffEntity CreateStaff(StaffGuid staffGuid)
        {
            return new StaffEntity(staffGuid, _entityQueryFactory.CreateStaffQueries(), _context);
        }

        public IStaffEntity CreateStaff(StaffDataModel dataModel)
        {
            return (dataModel == null ? null : new StaffEntity(dataModel, _entityQueryFactory.CreateStaffQueries(), _context));
        }
        #endregion

        #region CREATE DEPARTMENT METHODS
        public IDepartmentEntity CreateDepartment(LU_DepartmentDataModel dataModel)
        {
            return (dataModel == null ? null : new DepartmentEntity(dataModel));
        }
        #endregion

        #region CREATE POSITION METHODS
        public IPositionEntity CreatePosition(LU_StaffTitleDataModel dataModel)
        {
            return (dataModel == null ? null : new PositionEntity(dataModel));
        }
        #endregion

        #region CREATE LICENSETYPE METHODS
        /// <summary>
        /// Unlike the other lookup-style types, license types receive a queries object and the
        /// context.
        /// </summary>
        public ILicenseTypeEntity CreateLicenseType(LU_LicenseTypeDataModel dataModel)
        {
            return (dataModel == null ? null : new LicenseTypeEntity(dataModel, _entityQueryFactory.CreateLicenseTypeQueries(), _context));
        }
        #endregion

        #region CREATE LICENSE METHODS
        public ILicenseEntity CreateLicense(LicenseDataModel dataModel)
        {
            return (dataModel == null ? null : new LicenseEntity(dataModel, _entityQueryFactory.CreateLicenseQueries(), _context));
        }
        #endregion

        #region CREATE GLOBAL OPTION METHODS
        public IGlobalOptionEntity CreateGlobalOption(GlobalOptionDataModel dataModel)
        {
            return (dataModel == null ? null : new GlobalOptionEntity(dataModel));
        }
        #endregion

        #region CREATE KNOWLEDGE COACH METHODS
        /// <summary>
        /// The fully qualified type name selects the implementation in the impl namespace for the
        /// KnowledgeCoachEntity name.
        /// </summary>
        public IKnowledgeCoachEntity CreateKnowledgeCoachEntity(KnowledgeCoachDataModel dataModel)
        {
            return (dataModel == null ? null : new Galdalin.Engagement.BL.Entities.impl.KnowledgeCoachEntity(dataModel, _context));
        }

        /// <summary>
        /// The returned interface comes from the KnowledgeCoach feature namespace, and the
        /// implementation comes from the KCBin namespace. Only the model and the context are passed
        /// in.
        /// </summary>
        public Galdalin.Engagement.BL.Features.KnowledgeCoach.IBinderData_WorkpaperEntity CreateBinderData_WorkpaperEntity(KCBinderData_WorkpaperDataModel dataModel)
        {
            return (dataModel == null ? null : new Galdalin.Engagement.BL.Entities.impl.KCBin.BinderData_WorkpaperEntity(dataModel, _context));
        }
        #endregion

        #endregion //CREATE METHODS
    }
}
