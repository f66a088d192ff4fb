// Interfaces that 148's entity and query classes implement and that its factories and callers use; their source is
// not in the tree. Each holds the members its implementing class gives (the class is named above each).
using Galdalin.Common.Data.Queries;
using Galdalin.Common.Exceptions;
using Galdalin.CommonLibrary.Common.Data.Queries;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities.Binder;
using Galdalin.Engagement.BL.Entities.DataQueries.Impl;
using Galdalin.Engagement.BL.Entities.DataQueries;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Queries.KC.impl;
using Galdalin.Engagement.BL.Entities.Queries.KC;
using Galdalin.Engagement.BL.Entities.Queries.KCBin.Impl;
using Galdalin.Engagement.BL.Entities.Queries.KCBin;
using Galdalin.Engagement.BL.Entities.Queries.impl;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.Binder.ChangeDescription;
using Galdalin.Engagement.BL.Features.Binder.Workpaper;
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.BL.Features.Staff.TeamAssignment;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>Implemented by StaffEntity.</summary>
    public interface IStaffEntity : IComparable
    {
        StaffDataModel DataModel { get; }
        List<StaffPhoneDataModel> PhoneDataModel { get; }
        /// <summary>
        /// StaffGuid is the key type of IStaffEntityQueries. Login offers a second lookup through
        /// GetByLogin.
        /// </summary>
        StaffGuid StaffGuid { get; }
        string Login { get; }
        string Title { get; }
        string LastName { get; }
        string FirstName { get; }
        string MiddleName { get; }
        string Initials { get; }
        bool IsBuiltIn { get; }
        IDepartmentEntity Department { get; }
        IPositionEntity Position { get; }
        string Phone { get; }
        string WorkEmail { get; }
        string HomeEmail { get; }
        bool Active { get; }
        string DefaultLocation { get; }
        IOfficeServerEntity HomeCfrServer { get; }
        IStaffRightsGroupEntity StaffGroup { get; }
        IStaffRightsGroupEntity AlternateStaffGroup { get; }
        string ArmUserId { get; }
        IStaffEntity CreatedBy { get; }
        DateTime CreatedDate { get; }
        IStaffEntity LastChangedBy { get; }
        DateTime LastChangedDate { get; }
        bool Deleted { get; }
        /// <summary>
        /// These typed overloads are chosen at compile time from the request's static type. A
        /// request held in an object variable binds to neither.
        /// </summary>
        void Handle( UpdateStaffEmailRequest request );
        void Handle( ChangePasswordRequest request );
        StaffItemData ItemData { get; }
        PasswordHistory PasswordHistory { get; }
    }

    /// <summary>Implemented by WorkpaperEntity.</summary>
    public interface IWorkpaperEntity : IComparable
    {
        WorkpaperDataModels DataModel { get; }
        DateTime? ModifiedDate { get; }
        RollForward RollForward { get; }
        string ReplaceFileWith { get; }
        WorkpaperGuid WorkpaperGuid { get; }
        IBinderEntity Binder { get; }
        ITabEntity Tab { get; }
        string Index { get; }
        string Name { get; }
        WorkpaperType WorkpaperType { get; }
        string FilePath { get; }
        bool IsTrash { get; }
        bool IsEmptiedFromTrash { get; }
        bool IsConflict { get; }
        bool IsInTrashOrConflict { get; }
        bool IsLocked { get; }
        bool IsFrozen { get; }
        bool IsPublished { get; }
        IStaffEntity CheckedOutBy { get; }
        ILocalFileRoomEntity CheckedOutByFileRoom { get; }
        AlternateWorkpaperGuid AlternateWorkpaperId { get; }
        TrialBalanceGuid TrialBalanceId { get; }
        List<IWorkpaperHistoryEntity> History { get; }
        List<IWorkpaperNoteEntity> Notes { get; }
        List<IWorkpaperSignOffEntity> Signoffs { get; }
        /// <summary>
        /// Unlike the typed Handle overloads on IStaffEntity, this one takes any object. A request
        /// type the entity does not handle still compiles, and only the implementation can reject
        /// it.
        /// </summary>
        void Handle(Object request);
    }

    /// <summary>Implemented by TeamEntity.</summary>
    public interface ITeamEntity : IComparable
    {
        TeamGuid TeamGuid { get; }
        string Name { get; }
        string Description { get; }
        bool Builtin { get; }
        bool AssignNewStaffToExistingBinder { get; }
        bool AssignToNewBinder { get; }
        DateTime LastChangedDate { get; }
        bool Deleted { get; }
        List<IStaffEntity> Staff { get; }
        /// <summary>
        /// Takes any object, so the compiler does not check that the request is one the team
        /// handles.
        /// </summary>
        void Handle(object request);
    }

    /// <summary>Implemented by StaffRightsGroupEntity.</summary>
    public interface IStaffRightsGroupEntity : IComparable
    {
        GroupRights GroupRights { get; }
        /// <summary>
        /// A short, matching the key type that IStaffRightsGroupEntityQueries is declared with.
        /// </summary>
        short StaffGroupId { get; }
        string Name { get; }
        string Description { get; }
        /// <summary>
        /// Nullable here, while ITeamEntity.LastChangedDate is not. Code that handles both must
        /// allow for null.
        /// </summary>
        System.DateTime? LastChangedDate { get; }
        bool Deleted { get; }
        List<IStaffEntity> Staff { get; }
        List<IStaffEntity> AlternateStaff { get; }
        byte[] Rights { get; }
    }

    /// <summary>Implemented by WorkpaperNoteEntity.</summary>
    public interface IWorkpaperNoteEntity
    {
        WorkpaperNoteGuid NoteGuid { get; }
        IWorkpaperEntity Workpaper { get; }
        WorkpaperNoteGuid ResponseToNoteGuid { get; }
        short NoteTypeId { get; }
        string Subject { get; }
        string Note { get; }
        DateTime CreatedDate { get; }
        IStaffEntity CreatedBy { get; }
        List<IStaffEntity> To { get; }
        bool ToAll { get; }
        DateTime? ClearedDate { get; }
        IStaffEntity ClearedBy { get; }
        bool Deleted { get; }
        double? Version { get; }
        short DbFlag { get; }
        Guid? LocationId { get; }
        DateTime? LastChangedDate { get; }
        IWorkpaperNoteEntity ResponseTo { get; }
        List<IWorkpaperNoteEntity> Responses { get; }
    }

    /// <summary>Implemented by WorkpaperSignOffEntity.</summary>
    public interface IWorkpaperSignOffEntity
    {
        IWorkpaperEntity Workpaper { get; }
        short SignoffTypeId { get; }
        IStaffEntity SignoffBy { get; }
        DateTime SignoffDate { get; }
        bool Disabled { get; }
        DateTime? LastChangedDate { get; }
    }

    /// <summary>Implemented by WorkpaperHistoryEntity.</summary>
    public interface IWorkpaperHistoryEntity
    {
        WorkpaperHistoryGuid WorkpaperHistoryGuid { get; }
        IWorkpaperEntity Workpaper { get; }
        int TransactionType { get; }
        System.DateTime TransactionDate { get; }
        string Name { get; }
        string Index { get; }
        IStaffEntity PerformedBy { get; }
        /// <summary>
        /// History keeps DbFlag as int and Version as a non-nullable double, while notes use short
        /// and double?. Copying from history to a note needs an explicit cast to short, and copying
        /// the other way needs a null check on Version.
        /// </summary>
        int DbFlag { get; }
        double Version { get; }
    }

    /// <summary>Implemented by WorkpaperNoteToEntity.</summary>
    public interface IWorkpaperNoteToEntity
    {
        BinderGuid BinderGuid { get; }
        FileRoomGuid FileRoomGuid { get; }
        WorkpaperNoteGuid NoteGuid { get; }
        IStaffEntity Staff { get; }
    }

    /// <summary>Implemented by TabNoteEntity.</summary>
    public interface ITabNoteEntity
    {
        TabNoteGuid NoteGuid { get; }
        BinderGuid BinderGuid { get; }
        FileRoomGuid FileRoomGuid { get; }
        TabGuid TabGuid { get; }
        TabNoteGuid ResponseToNoteGuid { get; }
        short TabNoteTypeId { get; }
        string Subject { get; }
        string Note { get; }
        DateTime CreatedDate { get; }
        IStaffEntity CreatedBy { get; }
        /// <summary>
        /// Nullable&lt;DateTime&gt; is the same type as DateTime?, so the two spellings used across
        /// these interfaces are interchangeable.
        /// </summary>
        Nullable<DateTime> ClearedDate { get; }
        IStaffEntity ClearedBy { get; }
        Nullable<double> Version { get; }
        short DbFlag { get; }
        Guid? LocationId { get; }
        Nullable<DateTime> LastChangedDate { get; }
    }

    /// <summary>Implemented by TabNoteToEntity.</summary>
    public interface ITabNoteToEntity
    {
        FileRoomGuid FileRoomGuid { get; }
        BinderGuid BinderGuid { get; }
        TabNoteGuid NoteGuid { get; }
        IStaffEntity Staff { get; }
    }

    /// <summary>Implemented by StaffInfoHistoryEntity.</summary>
    public interface IStaffInfoHistoryEntity
    {
        DateTime StartDate { get; }
        DateTime? EndDate { get; }
        string FirstName { get; }
        string MiddleName { get; }
        string LastName { get; }
        string StaffInitial { get; }
    }

}

namespace Galdalin.Engagement.BL.Entities.Queries
{
    /// <summary>Implemented by StaffRightsGroupEntityQueries.</summary>
    public interface IStaffRightsGroupEntityQueries : IEntityQueries<IStaffRightsGroupEntity, short>
    {
        LU_RightsGroupDataModel GetDataModel(short staffRightsGroupId);
        List<Staff_RightsGroupDataModel> GetStaff(short staffRightsGroupdId);
    }

    /// <summary>Implemented by StaffEntityQueries.</summary>
    public interface IStaffEntityQueries : IEntityQueries<IStaffEntity, StaffGuid>
    {
        List<IStaffEntity> GetOthersByInitials(StaffGuid staffId, string initials);
        StaffDataModel GetDataModel(StaffGuid staffGuid);
        List<StaffPhoneDataModel> GetPhoneDataModels(StaffGuid staffGuid);
        List<Staff_RightsGroupDataModel> GetStaffRightsGroupAssignmentDataModels(StaffGuid staffGuid);
        IStaffEntity GetByLogin(string login);
    }

    /// <summary>Implemented by OfficeServerEntityQueries.</summary>
    public interface IOfficeServerEntityQueries : IEntityQueries<IOfficeServerEntity, OfficeServerGuid>
    {
        CFRServerDataModel GetDataModel(OfficeServerGuid officeServerGuid);
    }

    /// <summary>Implemented by LocalFileRoomEntityQueries.</summary>
    public interface ILocalFileRoomEntityQueries : IEntityQueries<ILocalFileRoomEntity, FileRoomGuid>
    {
        LFRDataModel GetDataModel(FileRoomGuid guid);
        List<LFR_ClientDataModel> GetAllLocalFileRoomClientDataModels(FileRoomGuid fileRoomGuid);
        /// <summary>
        /// Besides lookup by its FileRoomGuid key, a local file room can be found from a staff
        /// member and a machine name.
        /// </summary>
        ILocalFileRoomEntity Get(StaffGuid staffGuid, string machineName);
    }

    /// <summary>Implemented by LicenseTypeEntityQueries.</summary>
    public interface ILicenseTypeEntityQueries : IEntityQueries<ILicenseTypeEntity, LicenseGuid>
    {
        LU_LicenseTypeDataModel GetDataModel(LicenseGuid licenseGuid);
    }

    /// <summary>Implemented by LicenseEntityQueries.</summary>
    public interface ILicenseEntityQueries : IEntityQueries<ILicenseEntity, LicenseAssignmentGuid>
    {
        LicenseDataModel GetDataModel(LicenseAssignmentGuid licenseAssignmentGuid);
    }

    /// <summary>Implemented by FirmEntityQueries.</summary>
    public interface IFirmEntityQueries : IEntityQueries<IFirmEntity, FileRoomGuid>
    {
        /// <summary>
        /// Takes no key and returns a nullable int, so callers must handle a null result.
        /// </summary>
        int? GetAccountNumber();
        /// <summary>
        /// The firm entity is keyed by FileRoomGuid alone, but its address and phones also need the
        /// FirmGuid.
        /// </summary>
        FirmAddressDataModel GetAddressDataModel(FileRoomGuid fileRoomGuid, FirmGuid firmGuid);
        List<FirmPhoneDataModel> GetPhoneDataModels(FileRoomGuid fileRoomGuid, FirmGuid firmGuid);
    }

    /// <summary>Implemented by ClientGroupEntityQueries.</summary>
    public interface IClientGroupEntityQueries
    {
        /// <summary>
        /// Not an IEntityQueries. Client group lookups go by ClientGuid, the same key type as
        /// IClientEntityQueries.
        /// </summary>
        ClientGroupDataModel GetDataModel(ClientGuid clientGuid);
        IClientGroupEntity Get(ClientGuid clientGuid);
    }

    /// <summary>Implemented by ClientEntityQueries.</summary>
    public interface IClientEntityQueries : IEntityQueries<IClientEntity, ClientGuid>
    {
        List<IClientEntity> GetAll(FileRoomGuid fileroomGuid);
        ClientDataModel GetDataModel(ClientGuid clientGuid);
        ClientAddressDataModel GetAddressDataModel(ClientGuid clientGuid);
        List<ClientPhoneDataModel> GetPhoneDataModels(ClientGuid clientGuid);
        List<IClientContactEntity> GetContacts(IClientEntity client);
    }

    /// <summary>Implemented by ClientContactEntityQueries.</summary>
    public interface IClientContactEntityQueries
    {
        ClientContactDataModel GetDataModel(ClientContactGuid clientContactGuid);
        List<ClientContactPhoneDataModel> GetPhoneDataModels(ClientContactGuid clientContactGuid);
    }

    /// <summary>Implemented by CentralFileRoomEntityQueries.</summary>
    public interface ICentralFileRoomEntityQueries : IEntityQueries<ICentralFileRoomEntity, FileRoomGuid>
    {
        CFRDataModel GetDataModel(FileRoomGuid cfrGuid);
        List<CFR_ClientDataModel> GetAllCentralFileRoomClientDataModels(FileRoomGuid fileRoomGuid);
    }

    /// <summary>Implemented by BinderEntityQueries.</summary>
    public interface IBinderEntityQueries : IEntityQueries<IBinderEntity, (FileRoomGuid FileRoomGuid, BinderGuid BinderGuid)>
    {
        List<IBinderEntity> GetAll(FileRoomGuid fileroomGuid);
        /// <summary>
        /// A binder is found only by the file-room and binder GUID pair, the same pair as the tuple
        /// key of these queries. A BinderGuid alone does not select one here.
        /// </summary>
        BinderDataModels GetDataModels(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        List<ITabEntity> GetTabs(IBinderEntity binder);
        List<IWorkpaperEntity> GetWorkpapers(IBinderEntity binder);
        List<IWorkpaperEntity> GetConflictWorkpapers(IBinderEntity binder);
        List<Binder_TeamDataModel> GetTeamAssignedDataModels(IBinderEntity binder);
        List<Binder_Staff_AssignedDataModel> GetStaffAssignedDataModels(IBinderEntity binder);
        List<Binder_Staff_AltRightsGroupDataModel> GetAlternateStaffRightsGroupDataModels(IBinderEntity binder);
        DateTime? GetLastSyncDate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        /// <summary>
        /// The three GetAll overloads narrow differently: by file room, by file room and client, or
        /// by client alone. Overloads are chosen by argument types, so another GetAll taking one
        /// FileRoomGuid or one ClientGuid would clash and not compile.
        /// </summary>
        List<IBinderEntity> GetAll(FileRoomGuid fileRoomGuid, ClientGuid clientGuid);
        List<IBinderEntity> GetAll(ClientGuid clientGuid);
    }

    /// <summary>Implemented by ConflictWorkpaperEntityQueries.</summary>
    public interface IConflictWorkpaperEntityQueries
    {
        /// <summary>
        /// Conflict workpapers need all three GUIDs. This interface does not extend IEntityQueries,
        /// so it declares no key-based lookup besides this one.
        /// </summary>
        DocConflictDataModel GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    }

    /// <summary>Implemented by PositionEntityQueries.</summary>
    public interface IPositionEntityQueries : IEntityQueries<IPositionEntity, short>
    {
    }

    /// <summary>Implemented by IndustryTypeEntityQueries.</summary>
    public interface IIndustryTypeEntityQueries : IEntityQueries<IIndustryTypeEntity, short>
    {
    }

    /// <summary>Implemented by GlobalOptionEntityQueries.</summary>
    public interface IGlobalOptionEntityQueries : IEntityQueries<IGlobalOptionEntity, GlobalOptionIds>
    {
    }

    /// <summary>Implemented by EntityTypeEntityQueries.</summary>
    public interface IEntityTypeEntityQueries : IEntityQueries<IEntityTypeEntity, short>
    {
    }

    /// <summary>Implemented by DepartmentEntityQueries.</summary>
    public interface IDepartmentEntityQueries : IEntityQueries<IDepartmentEntity, short>
    {
    }

    /// <summary>Implemented by BinderTypeEntityQueries.</summary>
    public interface IBinderTypeEntityQueries : IEntityQueries<IBinderTypeEntity, short>
    {
    }

    /// <summary>Implemented by BinderStatusEntityQueries.</summary>
    public interface IBinderStatusEntityQueries : IEntityQueries<IBinderStatusEntity, short>
    {
    }

    /// <summary>Implemented by EntityQueryFactory.</summary>
    public interface IEntityQueryFactory
    {
        void Initialize( IEntityFactory entityFactory);
        IFirmEntityQueries CreateFirmQueries();
        IOfficeServerEntityQueries CreateOfficeServerQueries();
        ICentralFileRoomEntityQueries CreateCentralFileRoomQueries();
        ILocalFileRoomEntityQueries CreateLocalFileRoomQueries();
        IClientGroupEntityQueries CreateClientGroupQueries();
        IClientEntityQueries CreateClientQueries();
        IClientContactEntityQueries CreateClientContactQueries();
        IEntityTypeEntityQueries CreateEntityTypeQueries();
        IIndustryTypeEntityQueries CreateIndustryTypeQueries();
        IBinderEntityQueries CreateBinderQueries();
        IBinderTypeEntityQueries CreateBinderTypeQueries();
        IBinderStatusEntityQueries CreateBinderStatusQueries();
        ITabEntityQueries CreateTabQueries();
        IWorkpaperEntityQueries CreateWorkpaperQueries();
        IConflictWorkpaperEntityQueries CreateConflictWorkpaperQueries();
        IWorkpaperNoteEntityQueries CreateWorkpaperNoteQueries();
        ITeamEntityQueries CreateTeamQueries();
        IStaffRightsGroupEntityQueries CreateStaffRightsGroupQueries();
        IStaffEntityQueries CreateStaffQueries();
        IDepartmentEntityQueries CreateDepartmentQueries();
        IPositionEntityQueries CreatePositionQueries();
        ILicenseTypeEntityQueries CreateLicenseTypeQueries();
        ILicenseEntityQueries CreateLicenseQueries();
        IGlobalOptionEntityQueries CreateGlobalOptionsQueries();
        IKnowledgeCoachEntityQueries CreateKnowledgeCoachEntityQueries();
        IBinderData_WorkpaperEntityQueries CreateKCBinderDataWorkpaperQueries();
        IKCWorkpaperOtherInfoQueries CreateKCWorkpaperOtherInfoQueries();
        IKCTitleInfoQueries CreateKCTitleInforQuereis();
    }

}

namespace Galdalin.Engagement.BL.Entities.Queries.impl
{
    /// <summary>Implemented by KnowledgeCoachEntityQueries.</summary>
    public interface IKnowledgeCoachEntityQueries
    {
        /// <summary>
        /// Parameters run binder, then file room, which is the reverse of the binder queries' order
        /// (file room, then binder). BinderGuid and FileRoomGuid are separate types, so a swapped
        /// call fails to compile instead of looking up the wrong binder.
        /// </summary>
        IKnowledgeCoachEntity GetKnowledgeCoachEntity(BinderGuid binderId, FileRoomGuid fileRoomId);
    }

}


namespace Galdalin.Engagement.BL.Entities.Queries
{
    /// <summary>Queries StaffInfoHistoryEntity loads its data model with (no class in the tree implements it).</summary>
    public interface IStaffInfoHistoryEntityQueries
    {
        StaffInfoHistoryDataModel GetDataModel(StaffGuid staffGuid);
    }
}
