namespace Galdalin.Engagement.BL
{
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.CommonLibrary.Services;
    using Galdalin.Engagement.BL.Entities;
    using Galdalin.Engagement.BL.Entities.Queries;
    using Galdalin.Engagement.BL.Features.KnowledgeCoach;
    using Galdalin.Engagement.BL.RequestHandlers;
    using Galdalin.Engagement.Data;
    using Galdalin.Engagement.Data.Commands;
    using Galdalin.Engagement.Data.DataModels.KCAdmin;
    using Galdalin.Engagement.Data.Queries;
    using Galdalin.Engagement.Infrastructure.Enums;
    using Galdalin.Engagement.Infrastructure.Guids;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents an engagement context.
    /// 
    /// Contexts are light-weight and not thread-safe.  Keep
    /// contexts in scope for the duration of a single unit of work.
    /// </summary>
    /// 
    public class Context : IContext
    {
        #region Static Members

        /// <summary>
        /// Holds the current context.
        /// </summary>
        /// <remarks>
        /// Returns the current context.  This context will be cleaned
        /// up after the current cycle (i.e. Web Request) is completed.
        /// </remarks>

        public static readonly IDisposableSingletonHolder<IContext, ContextHandle> Holder
            = new DisposableSingletonHolder<IContext, Context, ContextHandle>();

        /// <summary>
        /// Gets the current context instance
        /// </summary>

        public static IContext Instance
        {
            // This returns whatever context the holder holds for the current cycle. The holder's
            // handle disposes it when the cycle ends.
            get { return Holder.Instance; }
        }

        #endregion

        #region Fields

        private readonly IEntityFactory _entityFactory;
        private readonly IEntityQueryFactory _entityQueryFactory;

        private readonly IEntityCache<FileRoomGuid, IFirmEntity> _firms;
        private readonly IEntityCache<OfficeServerGuid, IOfficeServerEntity> _officeServers;
        private readonly IEntityCache<FileRoomGuid, ICentralFileRoomEntity> _centralFileRooms;
        private readonly IEntityCache<FileRoomGuid, ILocalFileRoomEntity> _localFileRooms;
        private readonly IEntityCache<ClientGuid, IClientEntity> _clients;
        private readonly IEntityCache<short, IEntityTypeEntity> _entityTypes;
        private readonly IEntityCache<short, IIndustryTypeEntity> _industryTypes;
        private readonly IEntityCache<(FileRoomGuid fileRoomGuid, BinderGuid binderGuid), IBinderEntity> _binders;
        private readonly IEntityCache<short, IBinderTypeEntity> _binderTypes;
        private readonly IEntityCache<short, IBinderStatusEntity> _binderStatuses;
        private readonly IEntityCache<TeamGuid, ITeamEntity> _teams;
        private readonly IEntityCache<short, IStaffRightsGroupEntity> _staffRightsGroup;
        private readonly IEntityCache<StaffGuid, IStaffEntity> _staff;
        private readonly IEntityCache<short, IDepartmentEntity> _departments;
        private readonly IEntityCache<short, IPositionEntity> _positions;
        private readonly IEntityCache<LicenseGuid, ILicenseTypeEntity> _licenseTypes;
        private readonly IEntityCache<LicenseAssignmentGuid, ILicenseEntity> _licenses;
        private readonly IEntityCache<GlobalOptionIds, IGlobalOptionEntity> _globalOptions;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new Context instance.
        /// </summary>

        public Context() : this(
            new EntityFactory(),
            new EntityQueryFactory(
                new DataQueryFactory()),
            Galdalin.Engagement.Data.DataContext.Instance,
            new RequestSink(new RequestHandlerFactory()))
        {
            // Initialize query and entity factories.

            _entityFactory.Initialize(_entityQueryFactory, this);
            // The entity factory is handed this context before the query factory is wired back to
            // it. Both factories must be initialized before any cache is read, because every cache
            // builds its queries through _entityQueryFactory.
            _entityQueryFactory.Initialize(_entityFactory);
        }

        /// <summary>
        /// This constructor does not initialize the factories. A caller who uses it directly must
        /// call Initialize on both factories, as the parameterless constructor does, before running
        /// any lookup.
        /// </summary>
        public Context(
            EntityFactory entityFactory,
            Entities.Queries.EntityQueryFactory entityQueryFactory,
            IDataContext dataContext,
            IRequestSink requestSink)
        {
            _entityFactory = entityFactory;
            _entityQueryFactory = entityQueryFactory;
            DataContext = dataContext;
            RequestSink = requestSink;

            // Each cache takes a factory method instead of a query object, so a new query is built
            // for each load. The selector gives the key that each loaded entity is stored under.
            _firms = new EntityCache<FileRoomGuid, IFirmEntity>(
                _entityQueryFactory.CreateFirmQueries, e => e.FileRoomGuid);

            _officeServers = new EntityCache<OfficeServerGuid, IOfficeServerEntity>(
                _entityQueryFactory.CreateOfficeServerQueries, e => e.OfficeServerGuid);

            _centralFileRooms = new EntityCache<FileRoomGuid, ICentralFileRoomEntity>(
                _entityQueryFactory.CreateCentralFileRoomQueries, e => e.FileRoomGuid);

            _localFileRooms = new EntityCache<FileRoomGuid, ILocalFileRoomEntity>(
                _entityQueryFactory.CreateLocalFileRoomQueries, e => e.FileRoomGuid);

            _clients = new EntityCache<ClientGuid, IClientEntity>(
                _entityQueryFactory.CreateClientQueries, e => e.ClientGuid, false);

            _entityTypes = new EntityCache<short, IEntityTypeEntity>(
                _entityQueryFactory.CreateEntityTypeQueries, e => e.EntityTypeId);

            _industryTypes = new EntityCache<short, IIndustryTypeEntity>(
                _entityQueryFactory.CreateIndustryTypeQueries, e => e.IndustryTypeId);

            // Binders are keyed by file room and binder guid together. The same binder guid in two
            // file rooms gives two separate entries, and a lookup must supply both parts.
            _binders = new EntityCache<(FileRoomGuid fileRoomGuid, BinderGuid binderGuid), IBinderEntity>(
                _entityQueryFactory.CreateBinderQueries, e => (e.FileRoom.FileRoomGuid, e.BinderGuid), false);

            _binderTypes = new EntityCache<short, IBinderTypeEntity>(
                _entityQueryFactory.CreateBinderTypeQueries, e => e.BinderTypeId);

            _binderStatuses = new EntityCache<short, IBinderStatusEntity>(
                _entityQueryFactory.CreateBinderStatusQueries, e => e.BinderStatusId);

            _teams = new EntityCache<TeamGuid, ITeamEntity>(
                _entityQueryFactory.CreateTeamQueries, e => e.TeamGuid);

            _staffRightsGroup = new EntityCache<short, IStaffRightsGroupEntity>(
                _entityQueryFactory.CreateStaffRightsGroupQueries, e => e.StaffGroupId);

            _staff = new EntityCache<StaffGuid, IStaffEntity>(
                _entityQueryFactory.CreateStaffQueries, e => e.StaffGuid, false);

            _departments = new EntityCache<short, IDepartmentEntity>(
                _entityQueryFactory.CreateDepartmentQueries, e => e.DepartmentId);

            _positions = new EntityCache<short, IPositionEntity>(
                _entityQueryFactory.CreatePositionQueries, e => e.PositionId);

            _licenseTypes = new EntityCache<LicenseGuid, ILicenseTypeEntity>(
                _entityQueryFactory.CreateLicenseTypeQueries, e => e.LicenseGuid);

            _licenses = new EntityCache<LicenseAssignmentGuid, ILicenseEntity>(
                _entityQueryFactory.CreateLicenseQueries, e => e.LicenseAssignmentGuid);

            _globalOptions = new EntityCache<GlobalOptionIds, IGlobalOptionEntity>(
                _entityQueryFactory.CreateGlobalOptionsQueries, e => e.Id, false);

            // The stamp records local time when the context is built. UpdateTimeStamp moves it
            // forward on a refresh.
            UpdateTimeStamp();
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Disposes the current context by releasing the
        /// data context.
        /// </summary>

        public void Dispose()
        {
            // Each reference is set to null after Dispose, so a second call to Dispose skips both
            // and does not dispose them twice.
            if (DataContext != null)
            {
                DataContext.Dispose();
                DataContext = null;
            }

            if (RequestSink != null)
            {
                RequestSink.Dispose();
                RequestSink = null;
            }

            // The caches are cleared only after the data context and request sink are released, so
            // cached entities do not outlive the context.
            ClearCachedData();

            // The class has no finalizer of its own. This call stops finalization for any subclass
            // that adds one.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Time Stamps

        /// <summary>
        /// Gets the time stamp of the last data context creation or refresh
        /// </summary>

        public DateTime TimeStamp
        {
            get;
            private set;
        }

        /// <summary>
        /// Updates the time stamp
        /// </summary>

        public void UpdateTimeStamp()
        {
            // DateTime.Now is local time, so comparing stamps across time zones or a clock change
            // can give odd intervals.
            this.TimeStamp = DateTime.Now;
        }

        #endregion

        #region Access to Data Context

        public IRequestSink RequestSink
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current data context
        /// </summary>

        public IDataContext DataContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Clears any cached data held by the engagement context.
        /// </summary>

        public void ClearCachedData()
        {
            // The global option cache is left out of this list.
            // Notify(ChangeGlobalOptionDataRequest) is the only method that clears it.
            _firms.Clear();
            _officeServers.Clear();
            _centralFileRooms.Clear();
            _localFileRooms.Clear();
            _clients.Clear();
            _entityTypes.Clear();
            _industryTypes.Clear();
            _binders.Clear();
            _binderTypes.Clear();
            _binderStatuses.Clear();
            _teams.Clear();
            _staffRightsGroup.Clear();
            _staff.Clear();
            _departments.Clear();
            _positions.Clear();
            _licenseTypes.Clear();
            _licenses.Clear();
        }

        #endregion

        #region Firms

        /// <summary>
        /// Gets all firms
        /// </summary>
        /// <returns>A list of firm entities</returns>
        public List<IFirmEntity> GetAllFirms()
        {
            return this._firms.GetAll();
        }

        /// <summary>
        /// Gets a specific firm by file room Guid
        /// </summary>
        /// <param name="fileRoomGuid">Unique identifier of the firm</param>
        /// <returns>A firm entity</returns>
        public IFirmEntity GetFirm(FileRoomGuid fileRoomGuid)
        {
            // In central mode every firm lookup uses the empty guid as its key, whatever file room
            // was asked for. All callers then share one cached firm entry.
            var fileRoomId = Galdalin.Engagement.Data.DataContext.SingletonIsCentral ? (FileRoomGuid)Guid.Empty : fileRoomGuid;
            return this._firms.Get(fileRoomId);
        }

        /// <summary>
        /// Gets the firm of the current session's file room
        /// </summary>
        /// <returns>A firm entity</returns>
        public IFirmEntity GetFirm()
        {
            // In central mode the session's file room is never read, so this overload works
            // without a current session.
            var fileRoomGuid = Galdalin.Engagement.Data.DataContext.SingletonIsCentral ? (FileRoomGuid)Guid.Empty : CurrentWmSession.FileRoomGuid;
            // The guid passed here is already resolved. GetFirm(FileRoomGuid) checks central mode
            // again, which gives the same result.
            return this.GetFirm(fileRoomGuid);
        }

        #endregion

        #region Office Servers

        /// <summary>
        /// Gets all office servers
        /// </summary>
        /// <returns>A list of office server entities</returns>
        public List<IOfficeServerEntity> GetAllOfficeServers()
        {
            return this._officeServers.GetAll();
        }

        /// <summary>
        /// Gets a specific office server by Guid
        /// </summary>
        /// <param name="officeServerGuid">Unique identifier of the office server</param>
        /// <returns>A office server entity</returns>
        public IOfficeServerEntity GetOfficeServer(OfficeServerGuid officeServerGuid)
        {
            return this._officeServers.Get(officeServerGuid);
        }

        #endregion

        #region Central File Rooms

        /// <summary>
        /// Gets all central file rooms
        /// </summary>
        /// <returns>A list of central file room entities</returns>
        public List<ICentralFileRoomEntity> GetAllCentralFileRooms()
        {
            return this._centralFileRooms.GetAll();
        }

        /// <summary>
        /// Gets a specific central file room by Guid
        /// </summary>
        /// <param name="fileRoomGuid">Unique identifier of the central file room</param>
        /// <returns>A central file room entity</returns>
        public ICentralFileRoomEntity GetCentralFileRoom(FileRoomGuid fileRoomGuid)
        {
            return this._centralFileRooms.Get(fileRoomGuid);
        }

        #endregion

        #region Local File Rooms

        /// <summary>
        /// Gets all local file rooms
        /// </summary>
        /// <returns>A list of local file room entities</returns>
        public List<ILocalFileRoomEntity> GetAllLocalFileRooms()
        {
            return this._localFileRooms.GetAll();
        }

        /// <summary>
        /// Gets a specific local file room by file room Guid
        /// </summary>
        /// <param name="fileRoomGuid">Unique identifier of the local file room</param>
        /// <returns>A file room entity</returns>
        public ILocalFileRoomEntity GetLocalFileRoom(FileRoomGuid fileRoomGuid)
        {
            return this._localFileRooms.Get(fileRoomGuid);
        }

        public ILocalFileRoomEntity GetLocalFileRoom(StaffGuid staffGuid, string machineName)
        {
            // This lookup by staff and machine name bypasses the local file room cache and does
            // not add its result to it.
            return this._entityQueryFactory.CreateLocalFileRoomQueries().Get(staffGuid, machineName);
        }

        #endregion

        #region Clients

        /// <summary>
        /// Gets all clients
        /// </summary>
        /// <returns>A list of client entities</returns>
        public List<IClientEntity> GetAllClients()
        {
            return this._clients.GetAll();
        }

        public List<IClientEntity> GetAllClients(FileRoomGuid fileroomGuid)
        {
            var clients = this._entityQueryFactory.CreateClientQueries().GetAll(fileroomGuid);
            // Cache
            clients.ForEach(c => _clients.Cache(c.ClientGuid, c));

            return clients;
        }

        /// <summary>
        /// Gets a specific client by clientGuid
        /// </summary>
        /// <param name="clientGuid">Unique identifier of the client</param>
        /// <returns>A client entity</returns>
        public IClientEntity GetClient(ClientGuid clientGuid)
        {
            var client = _clients.Get(clientGuid);
            // On a miss a client entity is built from the guid and cached. Later calls return that
            // instance rather than asking the cache again.
            if (client == null)
            {
                client = this._entityFactory.CreateClient(clientGuid);
                _clients.Cache(clientGuid, client);
            }

            return client;
        }

        #endregion

        #region EntityTypes

        /// <summary>
        /// Gets an EntityType entity given its id
        /// </summary>
        /// <param name="entityTypeId">EntityTypeId as defined in the TbEntityType table</param>
        /// <returns>The EntityType entity</returns>
        public IEntityTypeEntity GetEntityType(Int16 entityTypeId)
        {
            return this._entityTypes.Get(entityTypeId);
        }

        /// <summary>
        /// Gets all known EntityType entities
        /// </summary>
        /// <returns>List of EntityType entities</returns>
        public List<IEntityTypeEntity> GetAllEntityTypes()
        {
            return this._entityTypes.GetAll();
        }

        #endregion

        #region IndustryTypes

        /// <summary>
        /// Gets a IndustryType entity given its id
        /// </summary>
        /// <param name="industryTypeId">IndustryTypeId as defined in the TbIndustryType table</param>
        /// <returns>The IndustryType entity</returns>
        public IIndustryTypeEntity GetIndustryType(Int16 industryTypeId)
        {
            return this._industryTypes.Get(industryTypeId);
        }

        /// <summary>
        /// Gets all known IndustryType entities
        /// </summary>
        /// <returns>List of IndustryType entities</returns>
        public List<IIndustryTypeEntity> GetAllIndustryTypes()
        {
            return this._industryTypes.GetAll();
        }

        #endregion

        #region Binders

        public List<IBinderEntity> GetAllBinders()
        {
            return this._binders.GetAll();
        }

        public List<IBinderEntity> GetAllBinders(FileRoomGuid fileRoomGuid)
        {
            var binders = this._entityQueryFactory.CreateBinderQueries().GetAll(fileRoomGuid);
            // Cache
            binders.ForEach(b => _binders.Cache((fileRoomGuid, b.BinderGuid), b));

            return binders;
        }

        /// <summary>
        /// Gets an specific binder given its fileroom and binder Guids
        /// </summary>
        /// <param name="fileRoomGuid">Unique identifier for the binder's file room</param>
        /// <param name="binderGuid">Unique identifier for the binder</param>
        /// <returns>The binder requested or a NullBinderEntity if the id is null or an empty guid</returns>
        public IBinderEntity GetBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            // A null or empty binder guid never reaches the cache. Each call returns a new
            // NullBinderEntity, so callers must not compare these results by reference.
            if (binderGuid == null || binderGuid.IsEmptyGuid)
            {
                return new NullBinderEntity();
            }

            (FileRoomGuid fileRoomGuid, BinderGuid binderGuid) key = (fileRoomGuid, binderGuid);
            // Both key parts must match exactly. A binder cached under a different file room guid
            // is a miss here.
            var binder = _binders.Get(key);
            if (binder == null)
            {
                // On a miss the entity factory builds the binder and it is cached under the same
                // key. Later calls in this context then return this same instance.
                binder = this._entityFactory.CreateBinder(fileRoomGuid, binderGuid);
                _binders.Cache(key, binder);
            }

            return binder;
        }

        #endregion

        #region BinderTypes

        /// <summary>
        /// Gets all known BinderType entities
        /// </summary>
        /// <returns>List of BinderType entities</returns>
        public List<IBinderTypeEntity> GetAllBinderTypes()
        {
            return this._binderTypes.GetAll();
        }

        /// <summary>
        /// Gets an BinderType entity given its id
        /// </summary>
        /// <param name="binderTypeId">BinderTypeId as defined in the TbBinderType table</param>
        /// <returns>An BinderType entity</returns>
        public IBinderTypeEntity GetBinderType(Int16 binderTypeId)
        {
            return this._binderTypes.Get(binderTypeId);
        }

        #endregion

        #region BinderStatus

        /// <summary>
        /// Gets a BinderStatus entity given its id
        /// </summary>
        /// <param name="binderStatusId">BinderStatusId as defined in the TbBinderStatus table</param>
        /// <returns>An BinderStatus entity</returns>
        public IBinderStatusEntity GetBinderStatus(Int16 binderStatusId)
        {
            return this._binderStatuses.Get(binderStatusId);
        }

        #endregion

        #region Teams

        /// <summary>
        /// Returns all teams
        /// </summary>
        /// <returns>A list of team entities</returns>
        public List<ITeamEntity> GetAllTeams()
        {
            return this._teams.GetAll();
        }

        /// <summary>
        /// Returns a specific team by TeamGuid
        /// </summary>
        /// <param name="teamGuid">Unique identifier of the team</param>
        /// <returns>A team entity</returns>
        public ITeamEntity GetTeam(TeamGuid teamGuid)
        {
            return this._teams.Get(teamGuid);
        }

        #endregion

        #region StaffRightsGroup

        /// <summary>
        /// Returns all StaffRightsGroups
        /// </summary>
        /// <returns>A list of staff right groups entities</returns>
        public List<IStaffRightsGroupEntity> GetAllStaffRightsGroups()
        {
            return this._staffRightsGroup.GetAll();
        }

        /// <summary>
        /// Returns a specific StaffRightsGroup by staffRightsGroupId
        /// </summary>
        /// <param name="staffRightsGroupId">Unique identifier of the Staff Rights Group</param>
        /// <returns>A staff right group entity</returns>
        public IStaffRightsGroupEntity GetStaffRightsGroup(Int16 staffRightsGroupId)
        {
            return this._staffRightsGroup.Get(staffRightsGroupId);
        }

        #endregion

        #region Staff

        /// <summary>
        /// Returns all staff
        /// </summary>
        /// <returns>A list of staff entities</returns>
        public List<IStaffEntity> GetAllStaff()
        {
            return this._staff.GetAll();
        }

        /// <summary>
        /// Returns a specific staff by staffGuid
        /// </summary>
        /// <param name="staffGuid">Unique identifier of the staff</param>
        /// <returns>A staff entity</returns>
        public IStaffEntity GetStaff(StaffGuid staffGuid)
        {
            return this._staff.Get(staffGuid);
        }

        /// <summary>
        /// Returns a staff entity given the user login
        /// </summary>
        /// <param name="login">User login</param>
        /// <returns>A staff entity</returns>
        public IStaffEntity GetStaffByUserId(string login)
        {
            // This lookup always queries by login and never reads the cache. Only a found staff
            // member is cached, so a missing login is queried again on every call.
            IStaffEntity staff = this._entityQueryFactory.CreateStaffQueries().GetByLogin(login);
            if (staff != null)
            {
                this._staff.Cache(staff.StaffGuid, staff);
            }
            return staff;
        }

        #endregion

        #region Departments

        /// <summary>
        /// Returns a list of all departments
        /// </summary>
        /// <returns>List of DepartmentEntities</returns>
        public List<IDepartmentEntity> GetAllDepartments()
        {
            return this._departments.GetAll();
        }

        /// <summary>
        /// Returns a department of a given Id
        /// </summary>
        /// <param name="departmentId">Department Id</param>
        /// <returns>A DepartmentEntity</returns>
        public IDepartmentEntity GetDepartment(Int16 departmentId)
        {
            return this._departments.Get(departmentId);
        }

        #endregion

        #region Positions

        /// <summary>
        /// Returns a list of all positions
        /// </summary>
        /// <returns>List of PositionEntities</returns>
        public List<IPositionEntity> GetAllPositions()
        {
            return this._positions.GetAll();
        }

        /// <summary>
        /// Get a specific position given its Id
        /// </summary>
        /// <param name="positionId">Position Id</param>
        /// <returns>A PositionEntity</returns>
        public IPositionEntity GetPosition(Int16 positionId)
        {
            return this._positions.Get(positionId);
        }

        #endregion

        #region LicenseTypes

        /// <summary>
        /// Returns all license types
        /// </summary>
        /// <returns>A list of license type entities</returns>
        public List<ILicenseTypeEntity> GetAllLicenseTypes()
        {
            return this._licenseTypes.GetAll();
        }

        /// <summary>
        /// Returns specific license type entity by licenseGuid
        /// </summary>
        /// <param name="licenseGuid">A unique identifier of a license type</param>
        /// <returns>A license type entity</returns>
        public ILicenseTypeEntity GetLicenseType(LicenseGuid licenseGuid)
        {
            return this._licenseTypes.Get(licenseGuid);
        }

        #endregion

        #region Licenses

        /// <summary>
        /// Returns all licenses
        /// </summary>
        /// <returns>A list of license entities</returns>
        public List<ILicenseEntity> GetAllLicenses()
        {
            return this._licenses.GetAll();
        }

        /// <summary>
        /// Returns specific license entity by licenseAssignmentGuid
        /// </summary>
        /// <param name="licenseAssignmentGuid">A unique identifier of a license</param>
        /// <returns>A license entity</returns>
        public ILicenseEntity GetLicense(LicenseAssignmentGuid licenseAssignmentGuid)
        {
            return this._licenses.Get(licenseAssignmentGuid);
        }

        #endregion

        public string GetFileRoomWorkpaperPath(FileRoomGuid fileRoomId)
        {
            // Central file rooms are tried first. A local file room is only looked up when no
            // central one has this guid.
            IFileRoomEntity fr = GetCentralFileRoom(fileRoomId) ?? (IFileRoomEntity)GetLocalFileRoom(fileRoomId);
            if (fr == null)
            {
                // A guid that matches neither kind of file room throws instead of returning a null
                // path.
                throw new ArgumentOutOfRangeException("fileRoomId");
            }

            return fr.WorkpaperPath;
        }

        #region GlobalOption

        public List<IGlobalOptionEntity> GetGlobalOptions()
        {
            return _globalOptions.GetAll();
        }

        public IGlobalOptionEntity GetGlobalOption(GlobalOptionIds id)
        {
            // All options are loaded through the cache, then searched one by one. If no option has
            // this id the result is null.
            return GetGlobalOptions().FirstOrDefault(o => o.Id == id);
        }

        public void Notify(ChangeGlobalOptionDataRequest dataRequest)
        {
            // The request's contents are ignored. Any change empties the whole global option
            // cache, and the next read loads every option again.
            this._globalOptions.Clear();
        }
        #endregion

        /// <summary>
        /// This clears the same staff cache as ClearCachedStaff.
        /// </summary>
        public void NotifyStaffXmlDataChange()
        {
            this._staff.Clear();
        }

        public void ClearCachedLicenses()
        {
            this._licenses.Clear();
        }

        public void ClearCachedBinders()
        {
            this._binders.Clear();
        }

        public void ClearCachedClients()
        {
            this._clients.Clear();
        }

        public void ClearCachedStaff()
        {
            this._staff.Clear();
        }

        public List<IStaffEntity> GetStaffOtherByInitials(Guid staffId, string initials)
        {
            // The plain Guid is cast to StaffGuid. Every staff member returned is cached under its
            // own guid, not under staffId.
            var others = this._entityQueryFactory.CreateStaffQueries().GetOthersByInitials((StaffGuid)staffId, initials);
            // cache
            foreach (var staff in others)
            {
                this._staff.Cache(staff.StaffGuid, staff);
            }

            return others;
        }

        #region Pager

        public List<IStaffEntity> GetPageStaff(int pageNumber, int pageSize)
        {
            // The query gives only the keys for the page. The entities come through the cache, so
            // ones already loaded in this context are reused.
            var pageKeys = this._entityQueryFactory.CreateStaffQueries().GetPageKeys(pageNumber, pageSize);
            return this._staff.Get(pageKeys);
        }
        public List<IBinderTypeEntity> GetPageBinderTypes(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateBinderTypeQueries().GetPageKeys(pageNumber, pageSize);
            return this._binderTypes.Get(pageKeys);
        }

        public List<IBinderEntity> GetPageBinder(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateBinderQueries().GetPageKeys(pageNumber, pageSize);
            // The page keys must be file room and binder pairs, the same shape as the binder cache
            // key.
            return this._binders.Get(pageKeys);
        }

        public List<IClientEntity> GetPageClient(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateClientQueries().GetPageKeys(pageNumber, pageSize);
            return this._clients.Get(pageKeys);
        }

        public List<ILocalFileRoomEntity> GetPageLocalFileRooms(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateLocalFileRoomQueries().GetPageKeys(pageNumber, pageSize);
            return this._localFileRooms.Get(pageKeys);
        }

        public List<ICentralFileRoomEntity> GetPageCentralFileRooms(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateCentralFileRoomQueries().GetPageKeys(pageNumber, pageSize);
            return this._centralFileRooms.Get(pageKeys);
        }

        public List<IFirmEntity> GetPageFirms(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateFirmQueries().GetPageKeys(pageNumber, pageSize);
            return this._firms.Get(pageKeys);
        }
        public List<ILicenseEntity> GetPageLicense(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateLicenseQueries().GetPageKeys(pageNumber, pageSize);
            return this._licenses.Get(pageKeys);
        }
        public List<ILicenseTypeEntity> GetPageLicenseTypes(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateLicenseTypeQueries().GetPageKeys(pageNumber, pageSize);
            return this._licenseTypes.Get(pageKeys);
        }

        public List<IDepartmentEntity> GetPageDepartments(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateDepartmentQueries().GetPageKeys(pageNumber, pageSize);
            return this._departments.Get(pageKeys);
        }

        public List<IEntityTypeEntity> GetPageEntityType(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateEntityTypeQueries().GetPageKeys(pageNumber, pageSize);
            return this._entityTypes.Get(pageKeys);
        }

        public List<IGlobalOptionEntity> GetPageGlobalOptions(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateGlobalOptionsQueries().GetPageKeys(pageNumber, pageSize);
            // Global options are paged through their own query, even though GetGlobalOption always
            // reads the full list.
            return this._globalOptions.Get(pageKeys);
        }

        public List<IIndustryTypeEntity> GetPageIndustryTypes(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateIndustryTypeQueries().GetPageKeys(pageNumber, pageSize);
            return this._industryTypes.Get(pageKeys);
        }

        public List<IOfficeServerEntity> GetPageOfficeServer(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateOfficeServerQueries().GetPageKeys(pageNumber, pageSize);
            return this._officeServers.Get(pageKeys);
        }

        public List<IPositionEntity> GetPagePosition(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreatePositionQueries().GetPageKeys(pageNumber, pageSize);
            return this._positions.Get(pageKeys);
        }

        public List<IStaffRightsGroupEntity> GetPageStaffRightsGroup(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateStaffRightsGroupQueries().GetPageKeys(pageNumber, pageSize);
            return this._staffRightsGroup.Get(pageKeys);
        }

        public List<ITeamEntity> GetPageTeams(int pageNumber, int pageSize)
        {
            var pageKeys = this._entityQueryFactory.CreateTeamQueries().GetPageKeys(pageNumber, pageSize);
            return this._teams.Get(pageKeys);
        }

        #endregion

        #region Workpapers for Current Engagement

        public List<IBinderEntity> GetAllClientBinders(ClientGuid clientGuid)
        {
            var clients = this._entityQueryFactory.CreateBinderQueries().GetAll(clientGuid);
            // Cache
            clients.ForEach(b => _binders.Cache((b.FileRoom.FileRoomGuid, b.BinderGuid), b));

            return clients;
        }

        public List<IBinderEntity> GetAllClientBinders(FileRoomGuid fileRoomGuid, ClientGuid clientGuid)
        {
            var fileRoomId = fileRoomGuid;
            var clients = this._entityQueryFactory.CreateBinderQueries().GetAll(fileRoomId, clientGuid);
            // Cache
            clients.ForEach(b => _binders.Cache((fileRoomId, b.BinderGuid), b));

            return clients;
        }
        #endregion

        /// <summary>
        /// Gets current instance
        /// </summary>
        /// <param name="keepCache">Keep cached data</param>
        /// <returns>A context instance</returns>
        public static IContext GetInstance(bool keepCache = false)
        {
            // The flag is inverted before it reaches the holder. The default keepCache = false
            // asks the holder to clear, and true asks it to keep.
            return Holder.GetInstance(!keepCache);
        }

        #region Knowledge Coach

        public IKnowledgeCoachEntity GetKnowledgeCoachEntity(BinderGuid binderId, FileRoomGuid fileRoomId)
        {
            // Knowledge Coach lookups go straight to their queries, and nothing here caches the
            // results.
            return this._entityQueryFactory.CreateKnowledgeCoachEntityQueries().GetKnowledgeCoachEntity(binderId, fileRoomId);
        }

        public IBinderData_WorkpaperEntity GetKCWorkpaper(Guid kcWorkpaperGuid, Guid kcBinderGuid)
        {
            return this._entityQueryFactory.CreateKCBinderDataWorkpaperQueries().GetKCWorkpaper(kcWorkpaperGuid, kcBinderGuid);
        }

        public List<IBinderData_WorkpaperEntity> GetAllKCWorkpapers(Guid kcBinderGuid)
        {
            return this._entityQueryFactory.CreateKCBinderDataWorkpaperQueries().GetAllKCWorkpapers(kcBinderGuid);
        }

        /// <summary>
        /// Both guids are nullable and are passed on unchanged. How a null is handled is up to the
        /// query.
        /// </summary>
        public string GetKCWorkpaperOtherInfo(Guid? binderGuid, Guid? workPaperGuid) =>
            this._entityQueryFactory.CreateKCWorkpaperOtherInfoQueries().GetKcWorkpaperOtherInfo(binderGuid, workPaperGuid);

        public KCTitleDataModel GetCurrentKCTitle(Guid titleVersion) =>
            this._entityQueryFactory.CreateKCTitleInforQuereis().GetCurrentKCTitle(titleVersion);

        public string GetNextYearKCTile(Guid titleVersionID) =>
            this._entityQueryFactory.CreateKCTitleInforQuereis().GetNextYearKCTile(titleVersionID);

        #endregion
    }
}
