/*
 * Hands out data-query objects, one per kind of record. Each is built on first request and then
 * kept in a private field so later requests reuse it. Every Create method follows the same
 * pattern: if its field is still null, it constructs the concrete query class with a delegate that
 * returns DataContext.Instance, stores the result and returns it; otherwise it returns the stored
 * object. The fields are the only state, each is written only by its own Create method, and
 * nothing here resets them, so callers may invoke the methods in any order.
 */
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;

namespace Galdalin.Engagement.Data.Queries
{
    /// <summary>
    /// Caching is per factory instance, so two DataQueryFactory objects never share query objects.
    /// Code that needs one shared set of query objects must share the same factory.
    /// </summary>
    public class DataQueryFactory : IDataQueryFactory
    {
        /// <summary>
        /// Each field starts null and holds the query object once its Create method has run; a null
        /// field only means that method has not yet been called on this factory.
        /// </summary>
        private IBinDataQueries _binDataQueries;
        private IBinderDataQueries _binderDataQueries;
        private IBinderLastSyncDateDataQueries _binderLastSyncDateDataQueries;
        private IBinderStaffAlternateRightsGroupDataQueries _binderStaffAlternateRightsGroupDataQueries;
        private IBinderStaffDataQueries _binderStaffDataQueries;
        private IBinderSyncHistoryDataQueries _binderSyncHistoryDataQueries;
        private IBinderTeamDataQueries _binderTeamDataQueries;
        private IBinderTypeDataQueries _binderTypeDataQueries;
        private ICentralFileRoomClientDataQueries _centralFileRoomClientDataQueries;
        private ICentralFileRoomDataQueries _centralFileRoomDataQueries;
        private IClientAddressDataQueries _clientAddressDataQueries;
        private IClientContactDataQueries _clientContactDataQueries;
        private IClientContactPhoneDataQueries _clientContactPhoneDataQueries;
        private IClientDataQueries _clientDataQueries;
        private IClientGroupDataQueries _clientGroupDataQueries;
        private IClientPhoneDataQueries _clientPhoneDataQueries;
        private IConflictWorkpaperDataQueries _conflictWorkpaperDataQueries;
        private ICustomBinderStatusDataQueries _customBinderStatusDataQueries;
        private IDepartmentDataQueries _departmentDataQueries;
        private IEntityTypeDataQueries _entityTypeDataQueries;
        private IFirmDataQueries _firmDataQueries;
        private IGlobalOptionDataQueries _globalOptionsDataQueries;
        private IIndustryTypeDataQueries _industryTypeDataQueries;
        private ILicenseDataQueries _licenseDataQueries;
        private ILicenseTypeDataQueries _licenseTypeDataQueries;
        private ILocalFileRoomClientDataQueries _localFileRoomClientDataQueries;
        private ILocalFileRoomDataQueries _localFileRoomDataQueries;
        private IOfficeServerDataQueries _officeServerDataQueries;
        private IPositionDataQueries _positionDataQueries;
        private IStaffDataQueries _staffDataQueries;
        private IStaffPhoneDataQueries _staffPhoneDataQueries;
        private IStaffRightsGroupAssignmentDataQueries _staffRightsGroupAssignmentDataQueries;
        private IStaffRightsGroupDataQueries _staffRightsGroupDataQueries;
        private IStaffTeamAssignmentDataQueries _staffTeamAssignmentDataQueries;
        private ISystemBinderStatusDataQueries _systemBinderStatusDataQueries;
        private ITabDataQueries _tabDataQueries;
        private ITabNoteDataQueries _tabNoteDataQueries;
        private ITabNoteToDataQueries _tabNoteToDataQueries;
        private ITeamDataQueries _teamDataQueries;
        private IWorkpaperDataQueries _workpaperDataQueries;
        private IWorkpaperHistoryDataQueries _workpaperHistoryDataQueries;
        private IWorkpaperNoteDataQueries _workpaperNoteDataQueries;
        private IWorkpaperSignOffDataQueries _workpaperSignOffDataQueries;
        /// <summary>
        /// Backs CreateWorkpaperNoteToDataQueries; the field name does not match the method name,
        /// so trace it from the method when looking for where it is set.
        /// </summary>
        private IWorkpaperNoteToDataQueries _workpaperWorkpaperNoteToDataQueries;
        private IKnowledgeCoachDataQueries _knowledgeCoachDataQueries;
        /// <summary>
        /// The KCAdmin and KCBin fields name their types through those prefixes rather than through
        /// a using directive, unlike the WmAdmin and WmBin types imported at the top.
        /// </summary>
        private KCAdmin.IKCBinderDataQueries _kcBinderDataQueries;
        private KCBin.IBinderData_WorkpaperDataQueries _kcBinderDataWorpaperDataQueries;
        private KCBin.IKCWorkpaperOtherInfoDataQueries _kcWorkpaperOtherInfoDataQueries;
        private KCAdmin.IKCTitleDataQueries _kCTitleDataQueries;

        /// <summary>
        /// Returns the same object on every call after the first, so callers may keep the reference
        /// or call again without creating extra instances.
        /// </summary>
        public IFirmDataQueries CreateFirmDataQueries()
        {
            // Worked trace: on the first call _firmDataQueries is null, so the right side of ??
            // runs, constructs FirmDataQueries and assigns it to the field; the assignment
            // expression yields that object as the return value. On the second call the field is
            // non-null, and ?? returns it without running the constructor.
            return _firmDataQueries ?? (_firmDataQueries = new FirmDataQueries(() => DataContext.Instance));
        }

        public IOfficeServerDataQueries CreateOfficeServerDataQueries()
        {
            // A lambda is passed instead of the value of DataContext.Instance, so the property is
            // read only when the query object invokes the delegate, not when the factory builds
            // it; the query sees whatever Instance returns at that later moment.
            return _officeServerDataQueries ?? (_officeServerDataQueries = new OfficeServerDataQueries(() => DataContext.Instance));
        }

        public ICentralFileRoomDataQueries CreateCentralFileRoomDataQueries()
        {
            return _centralFileRoomDataQueries ?? (_centralFileRoomDataQueries = new CentralFileRoomDataQueries(() => DataContext.Instance));
        }

        public ICentralFileRoomClientDataQueries CreateCentralFileRoomClientDataQueries()
        {
            return _centralFileRoomClientDataQueries ?? (_centralFileRoomClientDataQueries = new CentralFileRoomClientDataQueries(() => DataContext.Instance));
        }

        public ILocalFileRoomDataQueries CreateLocalFileRoomDataQueries()
        {
            return _localFileRoomDataQueries ?? (_localFileRoomDataQueries = new LocalFileRoomDataQueries(() => DataContext.Instance));
        }

        public ILocalFileRoomClientDataQueries CreateLocalFileRoomClientDataQueries()
        {
            return _localFileRoomClientDataQueries ?? (_localFileRoomClientDataQueries = new LocalFileRoomClientDataQueries(() => DataContext.Instance));
        }

        public IClientGroupDataQueries CreateClientGroupDataQueries()
        {
            return _clientGroupDataQueries ?? (_clientGroupDataQueries = new ClientGroupDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// Client, address, phone and contact queries are separate cached objects, so requesting
        /// one does not build the others.
        /// </summary>
        public IClientDataQueries CreateClientDataQueries()
        {
            return _clientDataQueries ?? (_clientDataQueries = new ClientDataQueries(() => DataContext.Instance));
        }

        public IClientAddressDataQueries CreateClientAddressDataQueries()
        {
            return _clientAddressDataQueries ?? (_clientAddressDataQueries = new ClientAddressDataQueries(() => DataContext.Instance));
        }

        public IClientPhoneDataQueries CreateClientPhoneDataQueries()
        {
            return _clientPhoneDataQueries ?? (_clientPhoneDataQueries = new ClientPhoneDataQueries(() => DataContext.Instance));
        }

        public IClientContactDataQueries CreateClientContactDataQueries()
        {
            return _clientContactDataQueries ?? (_clientContactDataQueries = new ClientContactDataQueries(() => DataContext.Instance));
        }

        public IClientContactPhoneDataQueries CreateClientContactPhoneDataQueries()
        {
            return _clientContactPhoneDataQueries ?? (_clientContactPhoneDataQueries = new ClientContactPhoneDataQueries(() => DataContext.Instance));
        }

        public IEntityTypeDataQueries CreateEntityTypeDataQueries()
        {
            return _entityTypeDataQueries ?? (_entityTypeDataQueries = new EntityTypeDataQueries(() => DataContext.Instance));
        }

        public IIndustryTypeDataQueries CreateIndustryTypeDataQueries()
        {
            return _industryTypeDataQueries ?? (_industryTypeDataQueries = new IndustryTypeDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// Binder queries are cached apart from the binder type, status, team and staff queries;
        /// each of those is built only when its own Create method is called.
        /// </summary>
        public IBinderDataQueries CreateBinderDataQueries()
        {
            return _binderDataQueries ?? (_binderDataQueries = new BinderDataQueries(() => DataContext.Instance));
        }

        public IBinderTypeDataQueries CreateBinderTypeDataQueries()
        {
            return _binderTypeDataQueries ?? (_binderTypeDataQueries = new BinderTypeDataQueries(() => DataContext.Instance));
        }

        public ISystemBinderStatusDataQueries CreateSystemBinderStatusDataQueries()
        {
            return _systemBinderStatusDataQueries ?? (_systemBinderStatusDataQueries = new SystemBinderStatusDataQueries(() => DataContext.Instance));
        }

        public ICustomBinderStatusDataQueries CreateCustomBinderStatusDataQueries()
        {
            return _customBinderStatusDataQueries ?? (_customBinderStatusDataQueries = new CustomBinderStatusDataQueries(() => DataContext.Instance));
        }

        public IBinderTeamDataQueries CreateBinderTeamDataQueries()
        {
            return _binderTeamDataQueries ?? (_binderTeamDataQueries = new BinderTeamDataQueries(() => DataContext.Instance));
        }

        public IBinderStaffDataQueries CreateBinderStaffDataQueries()
        {
            return _binderStaffDataQueries ?? (_binderStaffDataQueries = new BinderStaffDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// Same lazy pattern. The BinDataQueries instance stays in _binDataQueries for as long as
        /// this factory exists.
        /// </summary>
        public IBinDataQueries CreateBinDataQueries()
        {
            return _binDataQueries ?? (_binDataQueries = new BinDataQueries(() => DataContext.Instance));
        }

        public IBinderStaffAlternateRightsGroupDataQueries CreateBinderStaffAlternateRightsGroupDataQueries()
        {
            return _binderStaffAlternateRightsGroupDataQueries ?? (_binderStaffAlternateRightsGroupDataQueries = new BinderStaffAlternateRightsGroupDataQueries(() => DataContext.Instance));
        }

        public IBinderSyncHistoryDataQueries CreateBinderSyncHistoryDataQueries()
        {
            return _binderSyncHistoryDataQueries ?? (_binderSyncHistoryDataQueries = new BinderSyncHistoryDataQueries(() => DataContext.Instance));
        }

        public IBinderLastSyncDateDataQueries CreateBinderLastSyncDateDataQueries()
        {
            return _binderLastSyncDateDataQueries ?? (_binderLastSyncDateDataQueries = new BinderLastSyncDateDataQueries(() => DataContext.Instance));
        }
        /// <summary>
        /// These methods take no arguments, so one cached tab or tab-note query object serves every
        /// caller, whatever tab or note it works with.
        /// </summary>
        public ITabDataQueries CreateTabDataQueries()
        {
            return _tabDataQueries ?? (_tabDataQueries = new TabDataQueries(() => DataContext.Instance));
        }

        public ITabNoteDataQueries CreateTabNoteDataQueries()
        {
            return _tabNoteDataQueries ?? (_tabNoteDataQueries = new TabNoteDataQueries(() => DataContext.Instance));
        }

        public ITabNoteToDataQueries CreateTabNoteToDataQueries()
        {
            return _tabNoteToDataQueries ?? (_tabNoteToDataQueries = new TabNoteToDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// The workpaper, history, sign-off, note and conflict queries each have their own field.
        /// Changing one of these methods leaves the cached instances of the others untouched.
        /// </summary>
        public IWorkpaperDataQueries CreateWorkpaperDataQueries()
        {
            return _workpaperDataQueries ?? (_workpaperDataQueries = new WorkpaperDataQueries(() => DataContext.Instance));
        }

        public IWorkpaperHistoryDataQueries CreateWorkpaperHistoryDataQueries()
        {
            return _workpaperHistoryDataQueries ?? (_workpaperHistoryDataQueries = new WorkpaperHistoryDataQueries(() => DataContext.Instance));
        }

        public IWorkpaperSignOffDataQueries CreateWorkpaperSignOffDataQueries()
        {
            return _workpaperSignOffDataQueries ?? (_workpaperSignOffDataQueries = new WorkpaperSignOffDataQueries(() => DataContext.Instance));
        }

        public IWorkpaperNoteDataQueries CreateWorkpaperNoteDataQueries()
        {
            return _workpaperNoteDataQueries ?? (_workpaperNoteDataQueries = new WorkpaperNoteDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// Constructs WorkpaperNoteToDataQueries but stores it in
        /// _workpaperWorkpaperNoteToDataQueries. The null check and the assignment must name the
        /// same field, or the cache would be bypassed and a new object built on every call.
        /// </summary>
        public IWorkpaperNoteToDataQueries CreateWorkpaperNoteToDataQueries()
        {
            return _workpaperWorkpaperNoteToDataQueries ?? (_workpaperWorkpaperNoteToDataQueries = new WorkpaperNoteToDataQueries(() => DataContext.Instance));
        }

        public IConflictWorkpaperDataQueries CreateConflictWorkpaperDataQueries()
        {
            return _conflictWorkpaperDataQueries ?? (_conflictWorkpaperDataQueries = new ConflictWorkpaperDataQueries(() => DataContext.Instance));
        }

        public ITeamDataQueries CreateTeamDataQueries()
        {
            return _teamDataQueries ?? (_teamDataQueries = new TeamDataQueries(() => DataContext.Instance));
        }

        public IStaffTeamAssignmentDataQueries CreateStaffTeamAssignmentDataQueries()
        {
            return _staffTeamAssignmentDataQueries ?? (_staffTeamAssignmentDataQueries = new StaffTeamAssignmentDataQueries(() => DataContext.Instance));
        }

        public IStaffRightsGroupDataQueries CreateStaffRightsGroupDataQueries()
        {
            return _staffRightsGroupDataQueries ?? (_staffRightsGroupDataQueries = new StaffRightsGroupDataQueries(() => DataContext.Instance));
        }

        public IStaffRightsGroupAssignmentDataQueries CreateStaffRightsGroupAssignmentDataQueries()
        {
            return _staffRightsGroupAssignmentDataQueries ?? (_staffRightsGroupAssignmentDataQueries = new StaffRightsGroupAssignmentDataQueries(() => DataContext.Instance));
        }

        /// <summary>
        /// Staff, staff phone, team assignment and rights group queries are cached independently,
        /// like every other kind here.
        /// </summary>
        public IStaffDataQueries CreateStaffDataQueries()
        {
            return _staffDataQueries ?? (_staffDataQueries = new StaffDataQueries(() => DataContext.Instance));
        }

        public IStaffPhoneDataQueries CreateStaffPhoneDataQueries()
        {
            return _staffPhoneDataQueries ?? (_staffPhoneDataQueries = new StaffPhoneDataQueries(() => DataContext.Instance));
        }

        public IDepartmentDataQueries CreateDepartmentDataQueries()
        {
            return _departmentDataQueries ?? (_departmentDataQueries = new DepartmentDataQueries(() => DataContext.Instance));
        }
        /// <summary>
        /// Like its neighbours, returns the stored object once built; the first call pays the
        /// construction cost and later calls only read the field.
        /// </summary>
        public IPositionDataQueries CreatePositionDataQueries()
        {
            return _positionDataQueries ?? (_positionDataQueries = new PositionDataQueries(() => DataContext.Instance));
        }
        public ILicenseTypeDataQueries CreateLicenseTypeDataQueries()
        {
            return _licenseTypeDataQueries ?? (_licenseTypeDataQueries = new LicenseTypeDataQueries(() => DataContext.Instance));
        }


        public ILicenseDataQueries CreateLicenseDataQueries()
        {
            return _licenseDataQueries ?? (_licenseDataQueries = new LicenseDataQueries(() => DataContext.Instance));
        }


        /// <summary>
        /// Returns the GlobalOptionDataQueries held in _globalOptionsDataQueries, building it on
        /// the first call to this method.
        /// </summary>
        public IGlobalOptionDataQueries CreateGlobalOptionsDataQueries()
        {
            return _globalOptionsDataQueries ?? (_globalOptionsDataQueries = new GlobalOptionDataQueries(() => DataContext.Instance));
        }

        // KnowledgeCoach
        public KCAdmin.IKCBinderDataQueries CreateKCBinderDataQueries()
        {
            // The return type is the interface from KCAdmin while the concrete class comes from
            // KCAdmin.impl, so callers see only the interface.
            return _kcBinderDataQueries ?? (_kcBinderDataQueries = new KCAdmin.impl.KCBinderDataQueries(() => DataContext.Instance));
        }

        public IKnowledgeCoachDataQueries CreateKnowledgeCoachDataQueries()
        {
            // IKnowledgeCoachDataQueries and its concrete class are named without a prefix, unlike
            // the KCAdmin and KCBin types around them.
            return _knowledgeCoachDataQueries ?? (_knowledgeCoachDataQueries = new KnowledgeCoachDataQueries(() => DataContext.Instance));
        }

        public KCBin.IBinderData_WorkpaperDataQueries CreateBinderDataWorkpaperDataQueries()
        {
            // Unlike the other KCBin concrete classes constructed here, this one is named directly
            // under KCBin rather than under KCBin.impl.
            return _kcBinderDataWorpaperDataQueries ?? (_kcBinderDataWorpaperDataQueries = new KCBin.BinderData_WorkpaperDataQueries(() => DataContext.Instance));
        }

        public KCBin.IKCWorkpaperOtherInfoDataQueries CreateKCWorkpaperOtherInfoDataQueries()
        {
            // Builds the KCBin.impl class on the first call and keeps it in
            // _kcWorkpaperOtherInfoDataQueries; later calls return that stored object.
            return _kcWorkpaperOtherInfoDataQueries ?? (_kcWorkpaperOtherInfoDataQueries = new KCBin.impl.KCWorkpaperOtherInfoDataQueries(() => DataContext.Instance));
        }

        public KCAdmin.IKCTitleDataQueries CreateKCTitleDataQueries()
        {
            // Last of the cached objects. Like the others, it is never released or replaced once
            // built, so any state a query object holds stays with it for every caller of this
            // factory.
            return _kCTitleDataQueries ?? (_kCTitleDataQueries = new KCAdmin.impl.KCTitleDataQueries(() => DataContext.Instance));
        }
    }
}
